using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A top-level object stored in a table: loaded, created or saved through owner. The
	/// properties it arrives with are also the server state that later saves are diffed against.
	/// The player object is saved with createIfMissing, since the server may not hold it yet.
	/// </summary>
	internal class DatabaseObjectImpl : LoadedDatabaseObject
	{
		public DatabaseObjectImpl(BigDB owner, string table, string key, string version, List<PlayerIOChannel.PropertyUpdate> properties, bool isPlayerObject)
			: base(new ObjectPropertyProvider(properties))
		{
			this.owner = owner;
			this.table = table;
			this.key = key;
			this.createIfMissing = isPlayerObject;
			Core.Version = version;
			Core.ServerState = properties ?? new List<PlayerIOChannel.PropertyUpdate>();
		}
	}
}
