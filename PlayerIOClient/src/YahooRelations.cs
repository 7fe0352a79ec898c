namespace PlayerIOClient {
	/// <summary>
	/// The current Yahoo! user's friends and the users they ignore, as the last Yahoo.Refresh
	/// loaded them.
	/// </summary>
	public abstract class YahooRelations {
		public abstract YahooProfile[] Friends { get; }
		public abstract bool IsBlocked(string userId);
	}
}
