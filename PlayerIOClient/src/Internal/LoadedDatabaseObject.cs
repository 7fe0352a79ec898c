namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A DatabaseObject whose first values come from a provider, such as an object nested in a
	/// value received over the channel.
	/// </summary>
	internal class LoadedDatabaseObject : DatabaseObject
	{
		public LoadedDatabaseObject(InitialValueProvider<string> provider) : base(provider) { }
	}
}
