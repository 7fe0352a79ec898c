namespace PlayerIOClient {
	/// <summary>
	/// Yahoo! profiles: the current user's, and others' by id.
	/// </summary>
	public abstract class YahooProfiles {
		public abstract YahooProfile MyProfile { get; }
		public abstract void ShowProfile(string userId, Callback closedCallback);
		public abstract void LoadProfiles(string[] userIds, Callback<YahooProfile[]> successCallback, Callback<PlayerIOError> errorCallback);
	}
}
