/*
 * Keeps the Yahoo friend profiles and ignored user ids from the latest social refresh. Refreshed
 * replaces both collections, and Friends and IsBlocked read them.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Friends and ignored users from the last successful Yahoo refresh; empty until then.
	/// </summary>
	internal class YahooRelations_Impl : YahooRelations
	{
		internal Channel Channel;
		private YahooProfile[] friends = new YahooProfile[0];
		private List<string> ignored = new List<string>();

		/// <summary>
		/// The yahoo argument is not stored; only the channel is kept.
		/// </summary>
		public YahooRelations_Impl(Channel channel, Yahoo_optional yahoo)
		{
			Channel = channel;
		}

		public override YahooProfile[] Friends { get { return friends; } }

		public override bool IsBlocked(string userId)
		{
			return ignored.Contains(userId);
		}

		internal void Refreshed(Channel.SocialRefreshOutput content)
		{
			// The new array replaces the old friends rather than adding to them.
			friends = content.Friends.ConvertToArray(p => (YahooProfile)new YahooProfile_Impl(p));
			// A null ignored list becomes empty, so IsBlocked returns false instead of failing.
			ignored = content.Ignored ?? new List<string>();
		}
	}
}
