namespace PlayerIOClient {
	/// <summary>
	/// The PlayerInsight state of the connected user (players online, segments) and the events the
	/// game reports about them.
	/// </summary>
	public abstract class PlayerInsight {
		public abstract int PlayersOnline { get; }
		/// <summary>
		/// The user's segment in the given group, or null.
		/// </summary>
		public abstract string GetSegment(string segmentGroup);
		public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void SetSegments(string[] playerInsightSegments, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void TrackInvitedBy(string invitingUserId, string invitationChannel, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void TrackEvent(string eventType, int value, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void TrackExternalPayment(string currency, int amount, Callback successCallback, Callback<PlayerIOError> errorCallback);
	}
}
