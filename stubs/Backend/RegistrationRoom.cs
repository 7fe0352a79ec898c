// Stand-in for the game's backend server: the room type "Registration13", where the game sends
// one message and reads one reply (RegistrationManager). Its state is kept in the records of
// SharedGameData: PrivateData (each account's user name and password), ShareCode,
// FacebookProfile, LeaderboardEntry and PercentileRange, the last four in their BigDB tables.
using System;
using System.Collections.Generic;
using SharedGameData;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>
		/// The reply (type, then values) to a message of the registration room from user.
		/// </summary>
		object[] Registration(Account user, string type, object[] args)
		{
			string facebookId, name;
			switch (type) {
				case "Initialization": {
					// (user name, password, Facebook token, display name) -> Initialized(name, server time)
					var account = FindSimple(Arg(args, 0));
					if (account != user || account.Private.password != Arg(args, 1))
						return new object[] { "Error", "The user name and password are not the connected user's" };
					if (ReadFacebookToken(Arg(args, 2), out facebookId, out name)) {
						var linked = Get<FacebookProfile>(Constants.TABLE_NAME_FACEBOOK_PROFILE, FacebookProfile.GetKey(facebookId));
						if (linked != null && linked.playerId != user.Id)
							return new object[] { "Error", "The Facebook account belongs to another player" };
						Put(Constants.TABLE_NAME_FACEBOOK_PROFILE, FacebookProfile.GetKey(facebookId), Saved(new FacebookProfile(user.Id, facebookId, name)));
					}
					if (Arg(args, 3) != "")
						user.Name = Arg(args, 3);
					// The game reads the name from the player object (displayName).
					var player = Get(Constants.TABLE_NAME_PLAYER_OBJECTS, user.Id) ?? new PlayerIOClient.DatabaseObject();
					Put(Constants.TABLE_NAME_PLAYER_OBJECTS, user.Id, player.Set("displayName", user.Name));
					return new object[] { "Initialized", user.Name, DateTime.UtcNow.ToBinary() };
				}
				case "CreateShareCode": {
					var code = new ShareCode { timestamp = DateTime.UtcNow, shareCode = NewKey(8).ToUpperInvariant(), playerId = user.Id };
					Put(Constants.TABLE_NAME_SHARE_CODE, code.Key, Saved(code));
					return new object[] { "ShareCode", code.shareCode };
				}
				case "RedeemShareCode": {
					// A code moves the account once: it is used up here.
					string key = ShareCode.GetKey(Arg(args, 0).Trim().ToUpperInvariant());
					var code = Get<ShareCode>(Constants.TABLE_NAME_SHARE_CODE, key);
					Account owner;
					if (code == null || !accounts.TryGetValue(code.playerId, out owner))
						return new object[] { "ShareCodeInvalid" };
					Table(Constants.TABLE_NAME_SHARE_CODE).Remove(key);
					return new object[] { "ShareCodeValid", owner.Private.username, owner.Private.password };
				}
				case "LookupFacebook": {
					if (!ReadFacebookToken(Arg(args, 0), out facebookId, out name))
						return new object[] { "Error", "Unknown Facebook access token" };
					var profile = Get<FacebookProfile>(Constants.TABLE_NAME_FACEBOOK_PROFILE, FacebookProfile.GetKey(facebookId));
					Account owner;
					if (profile == null || !accounts.TryGetValue(profile.playerId, out owner))
						return new object[] { "AccountDoesNotExist" };
					return new object[] { "AccountAlreadyExists", owner.Private.username, owner.Private.password };
				}
				case "SetFacebookId": {
					if (!ReadFacebookToken(Arg(args, 0), out facebookId, out name))
						return new object[] { "Error", "Unknown Facebook access token" };
					foreach (var profile in Table(Constants.TABLE_NAME_FACEBOOK_PROFILE).Values)
						if (profile.Key == facebookId || StringProperty(profile, "playerId") == user.Id)
							return new object[] { "FacebookIdAlreadySet" };
					Put(Constants.TABLE_NAME_FACEBOOK_PROFILE, FacebookProfile.GetKey(facebookId), Saved(new FacebookProfile(user.Id, facebookId, name)));
					return new object[] { "FacebookIdUpdated" };
				}
				case "SetPercentileScore":
					return new object[] { "PercentileScoreSet", SetPercentileScore(user, Arg(args, 0), Convert.ToInt32(args.Length > 1 ? args[1] : 0)) };
				default:
					return new object[] { "Error", "Unknown message type " + type };
			}
		}

		static string Arg(object[] args, int index)
		{
			return index < args.Length && args[index] != null ? args[index].ToString() : "";
		}

		static string StringProperty(StoredObject obj, string name)
		{
			var value = Property(obj.Properties, name);
			return value == null ? null : value.String;
		}

		/// <summary>
		/// Keeps the user's best score of the leaderboard day on the level (PercentileLeaderboard),
		/// renews that day's percentile ranges (PercentileRanges) from all its scores, and gives
		/// the stored score; a negative score stores nothing.
		/// </summary>
		int SetPercentileScore(Account user, string level, int score)
		{
			var settings = GameSettings();
			DateTime day = settings.Today(DateTime.UtcNow);
			string dayKey = "-" + day.ToString("yyyyMMdd");
			string key = LeaderboardEntry.GetKey(level, user.Id) + dayKey;
			var entry = Get<LeaderboardEntry>(Constants.TABLE_NAME_PERCENTILE_LEADERBOARD, key);
			if (score < 0)   // no score: the game sends -1 when it only reads the board (GUISummaryScreen.UpdateLeaderboard)
				return entry == null ? score : entry.score;
			if (entry == null || entry.score < score) {
				entry = new LeaderboardEntry { date = day, level = level, playerId = user.Id, playerName = user.Name, score = score };
				Put(Constants.TABLE_NAME_PERCENTILE_LEADERBOARD, key, Saved(entry));
			}
			var point = new List<Ch.Value> { new Ch.Value { ValueType = Ch.PropertyType.String, String = level }, new Ch.Value { ValueType = Ch.PropertyType.DateTime, DateTime = UnixMillis(day) } };
			var scores = Range(Constants.TABLE_NAME_PERCENTILE_LEADERBOARD, Constants.INDEX_NAME_PERCENTILE_LEADERBOARD_LEVEL_HIGH_SCORES, point, point, 0).ConvertAll(o => (int)Number(Property(o.Properties, "score")));
			int brackets = settings.percentileBracketsCount;
			if (brackets >= 2) {
				scores.Reverse();
				var range = new PercentileRange { date = day, level = level, ranges = new int[brackets] };
				for (int i = 0; i < brackets; i++)
					range.ranges[i] = scores[i * (scores.Count - 1) / (brackets - 1)];
				Put(Constants.TABLE_NAME_PERCENTILE_RANGES, level + dayKey, Saved(range));
			}
			return entry.score;
		}
	}
}
