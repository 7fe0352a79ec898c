namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A DatabaseArray whose first values come from a provider, such as an array nested in a value
	/// received over the channel.
	/// </summary>
	internal class LoadedDatabaseArray : DatabaseArray
	{
		public LoadedDatabaseArray(InitialValueProvider<int> provider) : base(provider) { }
	}
}
