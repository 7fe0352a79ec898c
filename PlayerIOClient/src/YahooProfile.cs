using System;

namespace PlayerIOClient {
	/// <summary>
	/// A Yahoo! user's public profile.
	/// </summary>
	public abstract class YahooProfile {
		public abstract string UserId { get; }
		public abstract string DisplayName { get; }
		public abstract string AvatarUrl { get; }
		public abstract DateTime LastOnline { get; }
		public abstract string CountryCode { get; }
	}
}
