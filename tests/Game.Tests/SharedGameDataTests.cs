/*
 * Checks that SharedGameData records come back unchanged after two round trips: through a BigDB
 * implementation over an in-memory channel, and through their byte form. It also checks how
 * leaderboard keys are built, when the leaderboard day turns, and the XP-to-level curve. Every
 * BigDB test passes its object through storeAndLoad, so what it asserts is what the wire returns.
 */
using System;
using PlayerIOClient;
using PlayerIOClient.Internal;
using SharedGameData;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The records of SharedGameData: stored in BigDB objects and read back through the wire,
	/// their byte form, leaderboard keys and days, and the XP curve.
	/// </summary>
	public class SharedGameDataTests
	{
		/// <summary>
		/// Creates the object in table "T" under key "k", then loads it back. The result is read
		/// straight after Load, so it is set only if the callback runs during that call.
		/// </summary>
		static DatabaseObject storeAndLoad(DatabaseObject obj)
		{
			var db = new BigDBImpl(new DatabaseObjectTests.MemoryChannel());
			db.CreateObject("T", "k", obj, null);
			DatabaseObject loaded = null;
			db.Load("T", "k", o => loaded = o);
			return loaded;
		}

		[Fact]
		public void LeaderboardEntryRoundTripsThroughADatabaseObject()
		{
			var entry = new LeaderboardEntry { date = new DateTime(2024, 1, 5, 10, 0, 0), level = "L1", playerId = "fb12", playerName = null, score = 42 };
			var obj = new DatabaseObject();
			entry.SaveToDatabaseObject(obj);

			var back = new LeaderboardEntry();
			back.LoadFromDatabaseObject(storeAndLoad(obj));

			Assert.Equal(entry.date, back.date);
			Assert.Equal("L1", back.level);
			Assert.Equal("fb12", back.playerId);
			// The null playerName comes back as "" after the database trip, while the byte form in
			// ByteFormRoundTrips keeps null.
			Assert.Equal("", back.playerName);
			Assert.Equal(42, back.score);
		}

		[Fact]
		public void GameSettingsLoadFromTheFirstChildOfTheirRecord()
		{
			var settings = new GameSettingsServerData { leaderboardSwapUTCTimeOfDay = "06:30:00", percentileBracketsCount = 4 };
			var child = new DatabaseObject();
			settings.SaveToDatabaseObject(child);
			var record = new DatabaseObject().Set("current", child).Set("other", new DatabaseObject());

			var back = new GameSettingsServerData();
			// Only the first child enumerated is loaded, so this passes only if "current", added
			// first, is still enumerated first after the load.
			foreach (var kvp in storeAndLoad(record)) {
				back.LoadFromDatabaseObject((DatabaseObject)kvp.Value);
				break;
			}

			Assert.Equal("06:30:00", back.leaderboardSwapUTCTimeOfDay);
			Assert.Equal(4, back.percentileBracketsCount);
		}

		[Fact]
		public void ByteFormRoundTrips()
		{
			var entry = new LeaderboardEntry { date = new DateTime(2024, 1, 5, 0, 0, 0, DateTimeKind.Utc), level = null, playerId = "p", playerName = "Ann", score = -3 };
			var back = BaseData.CreateFromBytes<LeaderboardEntry>(entry.WriteToBytes());
			Assert.Equal(entry.date, back.date);
			Assert.Null(back.level);
			Assert.Equal("p", back.playerId);
			Assert.Equal("Ann", back.playerName);
			Assert.Equal(-3, back.score);

			var settings = BaseData.CreateFromBytes<GameSettingsServerData>(new GameSettingsServerData { leaderboardSwapUTCTimeOfDay = null, percentileBracketsCount = 7 }.WriteToBytes());
			Assert.Null(settings.leaderboardSwapUTCTimeOfDay);
			Assert.Equal(7, settings.percentileBracketsCount);
		}

		[Fact]
		public void LeaderboardKeysAreClamped()
		{
			// The player id is cut from 35 to 30 characters and the level from 20 to 16, joined as
			// player-level; nulls become "null".
			Assert.Equal(new string('p', 30) + "-" + new string('l', 16), LeaderboardEntry.GetKey(new string('l', 20), new string('p', 35)));
			Assert.Equal("null-null", LeaderboardEntry.GetKey(null, null));
			Assert.Equal(123L, LeaderboardEntry.GetFacebookId("fb123"));
		}

		[Fact]
		public void TheLeaderboardDayTurnsAtTheSwapHour()
		{
			var settings = new GameSettingsServerData();
			// With default settings, 10:00 UTC on the 5th still counts as the 4th, while 17:00
			// counts as the 5th. So the default swap time lies after 10:00 and no later than
			// 17:00.
			Assert.Equal(new DateTime(2024, 1, 4), settings.Today(new DateTime(2024, 1, 5, 10, 0, 0, DateTimeKind.Utc)));
			Assert.Equal(new DateTime(2024, 1, 5), settings.Today(new DateTime(2024, 1, 5, 17, 0, 0, DateTimeKind.Utc)));
		}

		[Fact]
		public void XpAndLevelsConvertBothWays()
		{
			// 400 XP is the threshold for level 3 (399 is still level 2), and converting level 3
			// back gives the same 400.
			Assert.Equal(2, BaseSecureProfileData.ConvertXPToLevel(399));
			Assert.Equal(3, BaseSecureProfileData.ConvertXPToLevel(400));
			Assert.Equal(400, BaseSecureProfileData.ConvertLevelToXP(3));
		}
	}
}
