using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The properties of a vault item, read from the channel.
	/// </summary>
	internal class CoreData : DatabaseCore<string>
	{
		public CoreData(List<PlayerIOChannel.PropertyUpdate> properties) : base(new ObjectPropertyProvider(properties)) { }
	}
}
