/*
 * Defines the game's stored records and the constants that name the database tables, keys and
 * indices they live under. Every record derives from BaseData, which pairs an abstract Load/Save
 * against a PlayerIO DatabaseObject with an optional compact binary form. Callers go through
 * LoadFromDatabaseObject/SaveToDatabaseObject. By default these just forward to Load/Save, but the
 * secure profile overrides them to handle its shared stats first and then calls the subclass hook.
 * The binary form runs through public WriteToBytes/ReadFromBytes wrappers that call protected
 * per-type overloads, and each type's write order must match its read order exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// These are const fields, so their values are copied into any assembly that uses them at
    /// compile time. Changing one therefore needs every user rebuilt, and stored data is only found
    /// again if the names still match.
    /// </summary>
    public class Constants
    {
        public const int PLAYERIO_MAX_OBJECT_QUERY_LIMIT = 1000;
        public const int HIGH_SCORES_LEADERBOARD_LIMIT = 100;
        public const int HIGH_SCORES_MINIMUM_SCORE = 0;
        /// <summary>
        /// Together with the minimum of 0, this admits every non-negative int score.
        /// </summary>
        public const int HIGH_SCORES_MAXIMUM_SCORE = int.MaxValue;

        public const string ANONYMOUS_PLAYER_ID = "simpleanonymous";

        // Tables
        public const string TABLE_NAME_PLAYER_OBJECTS = "PlayerObjects";
        public const string TABLE_NAME_SECURE_PROFILE_DATA = "SecureProfileData";
        public const string TABLE_NAME_TUNING_DATA = "TuningData";
        public const string TABLE_NAME_SCHEDULER_HISTORY = "SchedulerHistory";
        public const string TABLE_NAME_FACEBOOK_PROFILE = "FacebookProfile";
        public const string TABLE_NAME_PRIVATE_DATA = "PrivateData";
        public const string TABLE_NAME_SHARE_CODE = "ShareCode";
        public const string TABLE_NAME_ALL_TIME_LEADERBOARD = "AllTimeLeaderboard";
        public const string TABLE_NAME_PERCENTILE_LEADERBOARD = "PercentileLeaderboard";
        public const string TABLE_NAME_PERCENTILE_RANGES = "PercentileRanges";

        // Keys
        public const string TABLE_KEY_LAST_MODIFIED_DATA = "LastModifiedBy";
        public const string TABLE_KEY_GAMESETTINGS_DATA = "GameSettings";
        public const string TABLE_KEY_SCHEDULER_JOBS = "SchedulerJobs";
        public const string TABLE_KEY_PROFILE_DATA = "profileData";

        // Indices
        public const string INDEX_NAME_LAST_SCHEDULER_JOB = "ByJobBySuccessByDate";
        public const string INDEX_NAME_ALL_TIME_LEADERBOARD_LEVEL_HIGH_SCORES = "ByLevelByScore";
        public const string INDEX_NAME_PERCENTILE_LEADERBOARD_DAILY_HIGH_SCORES = "ByDateByScore";
        public const string INDEX_NAME_PERCENTILE_LEADERBOARD_LEVEL_HIGH_SCORES = "ByLevelByDateByScore";
        public const string INDEX_NAME_PERCENTILE_LEADERBOARD_PLAYER = "ByPlayerIdByLevelByDate";
        public const string INDEX_NAME_PERCENTILE_RANGE_LOOKUP = "ByLevelByDate";
        public const string INDEX_NAME_LAST_TIMESTAMP = "ByTimestamp";
        public const string INDEX_NAME_FACEBOOK_ID = "ByFacebookId";

    }

    /// <summary>
    /// Base for every stored record: subclasses map their fields to and from a DatabaseObject and
    /// may also override the binary hooks.
    /// </summary>
    public abstract class BaseData
    {
        /// <summary>
        /// Each instance starts with its own empty DatabaseObject, not one shared between
        /// instances.
        /// </summary>
        public DatabaseObject databaseObject = new DatabaseObject();

        public abstract void Load(DatabaseObject dbObj);
        public abstract void Save(DatabaseObject dbObj);

        /// <summary>
        /// The default just forwards to Load; BaseSecureProfileData overrides this to read its
        /// common fields before calling Load.
        /// </summary>
        public virtual void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            Load(dbObj);
        }

        public virtual void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            Save(dbObj);
        }

        /* Convenience methods for serialization. */
        public byte[] WriteToBytes()
        {
            // Disposing the BinaryWriter flushes it into the MemoryStream, and
            // MemoryStream.ToArray still returns the written bytes after the stream is closed.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    // Dispatches to the protected overload; types that don't override it get
                    // BaseData's empty body and so produce a zero-length array.
                    WriteToBytes(w);
                }
                ms.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The bytes must come from WriteToBytes on the same type, because fields are read back
        /// positionally; too few bytes makes the reader throw EndOfStreamException.
        /// </summary>
        public void ReadFromBytes(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (BinaryReader r = new BinaryReader(ms))
                {
                    ReadFromBytes(r);
                }
            }
        }

        protected virtual void WriteToBytes(BinaryWriter bw)
        {
        }

        protected virtual void ReadFromBytes(BinaryReader br)
        {
        }

        /// <summary>
        /// Activator.CreateInstance&lt;T&gt; needs a public parameterless constructor, so an
        /// abstract T fails here; CreateFromBytes&lt;LeaderboardEntry&gt;(entry.WriteToBytes())
        /// yields a separate copy of entry.
        /// </summary>
        public static T CreateFromBytes<T>(byte[] bytes) where T : BaseData
        {
            T obj = (T)System.Activator.CreateInstance<T>();
            obj.ReadFromBytes(bytes);
            return obj;
        }
    }


    /// <summary>
    /// Profile statistics shared by all secure profiles; the overridden load/save methods handle
    /// these, and subclasses add their own fields through Load/Save.
    /// </summary>
    [System.Serializable]
    public abstract class BaseSecureProfileData : BaseData
    {
        /// <summary>
        /// Inside the load and save overrides below, the dbObj parameter shadows this field, so
        /// those methods never touch it.
        /// </summary>
        public DatabaseObject dbObj;
        public bool isFullAdmin;
        public bool isModAdmin;
        public bool isSchedulerAdmin;
        /// <summary>
        /// Keyed by the id as a string; the int overloads below convert with ToString, so 5 and "5"
        /// address the same entry.
        /// </summary>
        public Dictionary<string, int> achievementProgress = new Dictionary<string, int>();
        public Dictionary<string, int> challengeProgress = new Dictionary<string, int>();
        public int xp;
        public int gamesWon;
        public int gamesLost;
        public int gamesForfeited;
        public int tournamentsWon;
        public int tournamentsLost;
        public DateTime dailyRewardsTimestamp = DateTime.MinValue;
        public int dailyRewardsConsecutiveDays;

        public int level { get { return ConvertXPToLevel(xp); } }
        /// <summary>
        /// This is total xp divided by the threshold of the next level, not progress within the
        /// current level. For example, xp 150 is level 2, the level 3 threshold is 400, and the
        /// result is 0.375.
        /// </summary>
        public float xpPercent { get { return (float)xp / ConvertLevelToXP(level + 1); } }

        public int GetAchievementProgress(int achievementId)
        {
            return GetAchievementProgress(achievementId.ToString());
        }

        /// <summary>
        /// An absent id reads as 0 and is not added to the dictionary.
        /// </summary>
        public int GetAchievementProgress(string achievementId)
        {
            if (achievementProgress.ContainsKey(achievementId))
            {
                return achievementProgress[achievementId];
            }
            return 0;
        }

        public int GetChallengeProgress(int challengeId)
        {
            return GetChallengeProgress(challengeId.ToString());
        }

        public int GetChallengeProgress(string challengeId)
        {
            if (challengeProgress.ContainsKey(challengeId))
            {
                return challengeProgress[challengeId];
            }
            return 0;
        }

        /// <summary>
        /// Level rises each time the square root of xp passes another multiple of 10: xp 0 to 99
        /// gives level 1, 100 gives 2, and 400 gives 3.
        /// </summary>
        public static int ConvertXPToLevel(int xpValue)
        {
            return (int)System.Math.Floor(0.1f * System.Math.Sqrt(xpValue)) + 1;
        }

        /// <summary>
        /// Inverse of ConvertXPToLevel, giving the xp at which a level begins: level 1 maps to 0, 2
        /// to 100 and 3 to 400.
        /// </summary>
        public static int ConvertLevelToXP(int level)
        {
            // level = 0.1 * sqrt(xp) + 1;
            float subTerm = (level - 1) / 0.1f;
            // xp = ((level - 1) * 10)^2
            return (int)System.Math.Floor(subTerm * subTerm);
        }

        /// <summary>
        /// Writes the shared stats first and calls the subclass Save last, so a subclass writing
        /// one of these same keys would overwrite it.
        /// </summary>
        public override void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            dbObj.Set("isFullAdmin", isFullAdmin);
            dbObj.Set("isModAdmin", isModAdmin);
            dbObj.Set("isSchedulerAdmin", isSchedulerAdmin);
            dbObj.Set("xp", xp);

            dbObj.Set("gamesWon", gamesWon);
            dbObj.Set("gamesLost", gamesLost);
            dbObj.Set("gamesForfeited", gamesForfeited);
            dbObj.Set("tournamentsWon", tournamentsWon);
            dbObj.Set("tournamentsLost", tournamentsLost);

            dbObj.Set("dailyRewardsTimestamp", dailyRewardsTimestamp);
            dbObj.Set("dailyRewardsConsecutiveDays", dailyRewardsConsecutiveDays);

            {
                // A fresh nested object is built on each save, so an id removed from the
                // dictionary also disappears from the stored record.
                DatabaseObject o = new DatabaseObject();
                foreach (var kvp in achievementProgress)
                {
                    o.Set(kvp.Key, kvp.Value);
                }
                dbObj.Set("achievements", o);
            }

            {
                DatabaseObject o = new DatabaseObject();
                foreach (var kvp in challengeProgress)
                {
                    o.Set(kvp.Key, kvp.Value);
                }
                dbObj.Set("challenges", o);
            }

            Save(dbObj);
        }

        /// <summary>
        /// Each field is overwritten only when its key is present, so a missing key keeps whatever
        /// value the instance already holds, which for a new instance is the field's initializer.
        /// </summary>
        public override void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            if (dbObj.Contains("isFullAdmin")) { isFullAdmin = dbObj.GetBool("isFullAdmin"); }
            if (dbObj.Contains("isModAdmin")) { isModAdmin = dbObj.GetBool("isModAdmin"); }
            if (dbObj.Contains("isSchedulerAdmin")) { isSchedulerAdmin = dbObj.GetBool("isSchedulerAdmin"); }
            if (dbObj.Contains("achievements"))
            {
                var o = dbObj.GetObject("achievements");
                // Clearing first makes the stored nested object the complete source of the
                // dictionary. Without it, entries missing from storage would survive from earlier
                // state.
                achievementProgress.Clear();
                foreach (var key in o.Properties)
                {
                    achievementProgress[key] = o.GetInt(key);
                }
            }
            if (dbObj.Contains("challenges"))
            {
                var o = dbObj.GetObject("challenges");
                challengeProgress.Clear();
                foreach (var key in o.Properties)
                {
                    challengeProgress[key] = o.GetInt(key);
                }
            }
            if (dbObj.Contains("xp")) { xp = dbObj.GetInt("xp"); }
            if (dbObj.Contains("gamesWon")) { gamesWon = dbObj.GetInt("gamesWon"); }
            if (dbObj.Contains("gamesLost")) { gamesLost = dbObj.GetInt("gamesLost"); }
            if (dbObj.Contains("gamesForfeited")) { gamesForfeited = dbObj.GetInt("gamesForfeited"); }
            if (dbObj.Contains("tournamentsWon")) { tournamentsWon = dbObj.GetInt("tournamentsWon"); }
            if (dbObj.Contains("tournamentsLost")) { tournamentsLost = dbObj.GetInt("tournamentsLost"); }
            if (dbObj.Contains("dailyRewardsTimestamp")) { dailyRewardsTimestamp = dbObj.GetDateTime("dailyRewardsTimestamp"); }
            if (dbObj.Contains("dailyRewardsConsecutiveDays")) { dailyRewardsConsecutiveDays = dbObj.GetInt("dailyRewardsConsecutiveDays"); }

            // The subclass hook runs after the common fields are set, matching the save order.
            Load(dbObj);
        }
    }

    /// <summary>
    /// Adds a display name and Facebook id to the shared profile stats; both default to empty
    /// strings.
    /// </summary>
    [System.Serializable]
    public class SecureProfileData : BaseSecureProfileData
    {
        public string displayName = "";
        public string facebookId = "";

        public SecureProfileData()
        {
        }

        /// <summary>
        /// Absent keys leave the current values untouched, in the same way as the base class load.
        /// </summary>
        public override void Load(DatabaseObject dbObj)
        {
            if (dbObj.Contains("displayName")) { displayName = dbObj.GetString("displayName"); }
            if (dbObj.Contains("facebookId")) { facebookId = dbObj.GetString("facebookId"); }
        }

        public override void Save(DatabaseObject dbObj)
        {
            // Both fields are written on every save, including when they are empty.
            dbObj.Set("displayName", displayName);
            dbObj.Set("facebookId", facebookId);
        }
    }

    /// <summary>
    /// Pairs a date and level string with an array of int ranges.
    /// </summary>
    [System.Serializable]
    public class PercentileRange : BaseData
    {
        public DateTime date;
        public string level;
        public int[] ranges;

        /// <summary>
        /// Missing keys fall back to MinValue, "" and null ranges. A null array therefore means the
        /// key was absent, while an empty stored array loads as a zero-length array.
        /// </summary>
        public override void Load(DatabaseObject dbObj)
        {
            date = dbObj.GetDateTime("date", DateTime.MinValue);
            level = dbObj.GetString("level", "");

            if (dbObj.Contains("ranges"))
            {
                DatabaseArray a = dbObj.GetArray("ranges");
                ranges = new int[a.Count];
                for (int i = 0; i < a.Count; ++i)
                {
                    // An element that can't be read as an int becomes 0 rather than failing the
                    // load.
                    ranges[i] = a.GetInt(i, 0);
                }
            }
            else
            {
                ranges = null;
            }
        }

        /// <summary>
        /// Null level and ranges are left out instead of written, so on reload a null level comes
        /// back as "" and null ranges stay null.
        /// </summary>
        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("date", date);
            
            if (level != null)
            {
                dbObj.Set("level", level);
            }

            if (ranges != null)
            {
                // Elements are set at indices 0..n-1 in order, so the stored array keeps the same
                // order as the int array.
                DatabaseArray a = new DatabaseArray();
                for (int i = 0; i < ranges.Length; ++i)
                {
                    a.Set(i, ranges[i]);
                }
                dbObj.Set("ranges", a);
            }
        }
    }

    /// <summary>
    /// One player's score with date, level and name; it stores through Load/Save and also has a
    /// binary form.
    /// </summary>
    [System.Serializable]
    public class LeaderboardEntry : BaseData
    {
        public DateTime date;
        public string level;
        public string playerId;
        public string playerName;
        public int score;

        /// <summary>
        /// An id of the form "fb" + digits gives the number, so "fb12345" becomes 12345. The prefix
        /// check is case-sensitive, so "FB1" gives 0, and so do null, "", or a non-numeric tail
        /// like "fbabc", because a failed TryParse sets id to 0.
        /// </summary>
        public static long GetFacebookId(string playerId)
        {
            long id = 0;
            if (!string.IsNullOrEmpty(playerId) && playerId.StartsWith("fb"))
            {
                long.TryParse(playerId.Substring(2), out id);
            }
            return id;
        }

        /// <summary>
        /// The key puts playerId first, even though level is the first parameter, so level "Level1"
        /// with playerId "fb123" gives "fb123-Level1". Each part is cut to its length limit and a
        /// null becomes the text "null". Because of this, ids that share their first 30 characters
        /// produce the same key, and so do a null and the literal string "null".
        /// </summary>
        public static string GetKey(string level, string playerId)
        {
            // 30 + 1 + 16 = 47 chars

            // playerId may be max of 30 chars, level max of 16 chars
            string playerIdClamped = playerId;

            // playerIdClamped still equals playerId here, so this is the null check on the
            // argument itself.
            if (playerIdClamped == null)
            {
                playerIdClamped = "null";
            }
            else if (playerId.Length > 30)
            {
                playerIdClamped = playerId.Substring(0, 30);
            }

            string levelClamped = level;

            if (level == null)
            {
                levelClamped = "null";
            }
            else if (level.Length > 16)
            {
                levelClamped = level.Substring(0, 16);
            }

            return playerIdClamped + "-" + levelClamped;
        }

        /// <summary>
        /// Missing keys load as MinValue, "" or 0 rather than failing.
        /// </summary>
        public override void Load(DatabaseObject dbObj)
        {
            date = dbObj.GetDateTime("date", DateTime.MinValue);
            level = dbObj.GetString("level", "");
            playerId = dbObj.GetString("playerId", "");
            playerName = dbObj.GetString("playerName", "");
            score = dbObj.GetInt("score", 0);
        }

        /// <summary>
        /// Null strings are left out, so after a save and reload they come back as "" instead of
        /// null.
        /// </summary>
        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("date", date);

            if (level != null)
            {
                dbObj.Set("level", level);
            }

            if (playerId != null)
            {
                dbObj.Set("playerId", playerId);
            }

            if (playerName != null)
            {
                dbObj.Set("playerName", playerName);
            }

            dbObj.Set("score", score);
        }


        /// <summary>
        /// Binary layout: the date as an Int64 from ToBinary, which keeps its Kind, then for each
        /// string a presence bool followed by the length-prefixed string when true, then the Int32
        /// score. Unlike Save/Load, this round-trips nulls as nulls.
        /// </summary>
        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(date.ToBinary());
            
            bw.Write(level != null);
            if (level != null) { bw.Write(level); }
            
            bw.Write(playerId != null);
            if (playerId != null) { bw.Write(playerId); }
            
            bw.Write(playerName != null);
            if (playerName != null) { bw.Write(playerName); }
            
            bw.Write(score);
        }

        /// <summary>
        /// Reads must follow the exact order of WriteToBytes; reordering either side alone shifts
        /// every later field onto the wrong bytes.
        /// </summary>
        protected override void ReadFromBytes(BinaryReader br)
        {
            date = DateTime.FromBinary(br.ReadInt64());
            if (br.ReadBoolean()) { level = br.ReadString(); }
            else { level = null; }
            if (br.ReadBoolean()) { playerId = br.ReadString(); }
            else { playerId = null; }
            if (br.ReadBoolean()) { playerName = br.ReadString(); }
            else { playerName = null; }
            score = br.ReadInt32();
        }
    }

    /// <summary>
    /// A const string, copied into each assembly that references it at compile time.
    /// </summary>
    public class ServerVersion
    {
        public const string version = "13";
    }

    /// <summary>
    /// Each method has an empty body, so any message passed to these calls is discarded.
    /// </summary>
    public static class Print
    {
        public static void Log(string message) {}
        public static void LogWarning(string message) {}
        public static void LogError(string message) {}
    }

    /// <summary>
    /// A scheduled job description; startDate is kept as a string and is not parsed here.
    /// </summary>
    [System.Serializable]
    public class SchedulerJobServerData : BaseData
    {
        public string job;
        public string startDate;
        public bool repeating;
        public int repeatAfterDays = 1; // only used if repeating == true

        public override void Load(DatabaseObject dbObj)
        {
            job = dbObj.GetString("job", "");
            startDate = dbObj.GetString("startDate", "");
            repeating = dbObj.GetBool("repeating", false);
            // A record without this key loads as 0, not the field's initial value of 1.
            repeatAfterDays = dbObj.GetInt("repeatAfterDays", 0);
        }

        public override void Save(DatabaseObject dbObj)
        {
            if (job != null)
            {
                dbObj.Set("job", job);
            }

            if (startDate != null)
            {
                dbObj.Set("startDate", startDate);
            }

            dbObj.Set("repeating", repeating);
            dbObj.Set("repeatAfterDays", repeatAfterDays);
        }

        /// <summary>
        /// Binary layout: a presence bool and string for job, then for startDate, then the
        /// repeating bool and the Int32 day count; ReadFromBytes reads in that same order.
        /// </summary>
        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(job != null);
            if (job != null) { bw.Write(job); }

            bw.Write(startDate != null);
            if (startDate != null) { bw.Write(startDate); }

            bw.Write(repeating);

            bw.Write(repeatAfterDays);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            if (br.ReadBoolean()) { job = br.ReadString(); }
            else { job = null; }

            if (br.ReadBoolean()) { startDate = br.ReadString(); }
            else { startDate = null; }

            repeating = br.ReadBoolean();

            repeatAfterDays = br.ReadInt32();
        }
    }

    /// <summary>
    /// Holds the daily leaderboard swap time and the bracket count, and works out which leaderboard
    /// day a given moment belongs to.
    /// </summary>
    [System.Serializable]
    public class GameSettingsServerData : BaseData
    {
        // server UTC time in 24 hour format, for example: "16:00:00" = UTC 4pm
        public string leaderboardSwapUTCTimeOfDay = defaultTime;

        // Number of different brackets to organize players into
        public int percentileBracketsCount = 10;

        /// <summary>
        /// Used both as the initial value of the swap time and as the fallback when the configured
        /// time is null, empty or unparsable.
        /// </summary>
        const string defaultTime = "16:00:00";

        /// <summary>
        /// A DateTime with Kind Unspecified is treated as local time by ToUniversalTime and
        /// shifted. With the swap at 16:00:00, 10:00 UTC returns the previous day's date and 17:00
        /// UTC returns the current one. Exactly 16:00:00 is not earlier than the swap time, so it
        /// already counts as the new day.
        /// </summary>
        public DateTime Today(DateTime now)
        {
            // Convert now to UTC in case we weren't already using it
            now = now.ToUniversalTime();

            // For a brief period each day, we may still be in "yesterday"
            // Instead of using DateTime.Now.Date, we need to offset this amount depending
            // what the league time is set to.

            // Calculate "today" here in UTC
            DateTime todayUTC = now.Date;

            // UTC time will always change at 12am
            string todayUTCString = now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            // Convert the times of day to DateTimes
            string timeOfDayString = string.IsNullOrEmpty(leaderboardSwapUTCTimeOfDay) ? defaultTime : leaderboardSwapUTCTimeOfDay;
            // This becomes the swap moment on the same UTC calendar day as now, for example
            // today's date at 16:00:00.
            DateTime timeOfDay;

            // AdjustToUniversal yields a Utc-kind result. This matters because DateTime comparison
            // ignores Kind, so both sides must already be UTC for now < timeOfDay to mean what it
            // says. A value like "25:00" fails to parse and falls back to 16:00:00.
            if (!DateTime.TryParse(todayUTCString + " " + timeOfDayString + "Z", 
                System.Globalization.CultureInfo.InvariantCulture, 
                System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, 
                out timeOfDay))
            {
                // Fallback on the default
                DateTime.TryParse(todayUTCString + " " + defaultTime + "Z", 
                    System.Globalization.CultureInfo.InvariantCulture, 
                    System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, 
                    out timeOfDay);
            }

            // if the current time of day is before the leaderboard swap time, subtract a day
            // from "today" to compensate this
            if (now < timeOfDay)
            {
                // Date keeps the Utc kind, so the result is midnight UTC of the previous calendar
                // day.
                todayUTC = now.AddDays(-1).Date;
            }

            return todayUTC; 
        }

        /// <summary>
        /// Missing keys give a null swap time and 0 brackets, not the initializers "16:00:00" and
        /// 10; Today still works with the null time because it falls back to defaultTime.
        /// </summary>
        public override void Load(DatabaseObject dbObj)
        {
            leaderboardSwapUTCTimeOfDay = dbObj.GetString("leaderboardSwapUTCTimeOfDay", null);
            percentileBracketsCount = dbObj.GetInt("percentileBracketsCount", 0);
        }

        /// <summary>
        /// A null swap time is left out, so after a reload it is null again.
        /// </summary>
        public override void Save(DatabaseObject dbObj)
        {
            if (leaderboardSwapUTCTimeOfDay != null)
            {
                dbObj.Set("leaderboardSwapUTCTimeOfDay", leaderboardSwapUTCTimeOfDay);
            }
            dbObj.Set("percentileBracketsCount", percentileBracketsCount);
        }

        /// <summary>
        /// Binary layout: a presence bool, the swap time string when present, then the Int32
        /// bracket count.
        /// </summary>
        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(leaderboardSwapUTCTimeOfDay != null);
            if (leaderboardSwapUTCTimeOfDay != null) { bw.Write(leaderboardSwapUTCTimeOfDay); }
            bw.Write(percentileBracketsCount);
        }
        
        protected override void ReadFromBytes(BinaryReader br)
        {
            if (br.ReadBoolean()) { leaderboardSwapUTCTimeOfDay = br.ReadString(); }
            else { leaderboardSwapUTCTimeOfDay = null; }
            percentileBracketsCount = br.ReadInt32();
        }
    }

    /// <summary>
    /// Links a player id to a Facebook id and name; the record's key is the Facebook id unchanged.
    /// </summary>
    public class FacebookProfile : BaseData
    {
        public string playerId = "";
        public string facebookId = "";
        public string realName = "";

        public FacebookProfile()
        {
        }

        public FacebookProfile(string playerId, string facebookId, string realName)
        {
            this.playerId = playerId;
            this.facebookId = facebookId;
            this.realName = realName;
        }

        public string Key
        {
            get { return GetKey(facebookId); }
        }

        public static string GetKey(string facebookId)
        {
            return facebookId;
        }

        /// <summary>
        /// Copies all three string references from profile; a null profile throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(FacebookProfile profile)
        {
            this.playerId = profile.playerId;
            this.facebookId = profile.facebookId;
            this.realName = profile.realName;
        }

        /// <summary>
        /// Only keys that are present overwrite the fields; others keep their current values.
        /// </summary>
        public override void Load(DatabaseObject dbObj)
        {
            if (dbObj.Contains("playerId")) { playerId = dbObj.GetString("playerId"); }
            if (dbObj.Contains("facebookId")) { facebookId = dbObj.GetString("facebookId"); }
            if (dbObj.Contains("realName")) { realName = dbObj.GetString("realName"); }
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("playerId", playerId);
            dbObj.Set("facebookId", facebookId);
            dbObj.Set("realName", realName);
        }
    }

    /// <summary>
    /// Account details for a player, keyed directly by playerId; Save writes all five fields
    /// unconditionally.
    /// </summary>
    public class PrivateData : BaseData
    {
        public string playerId = "";
        public string username = "";
        public string password = "";
        public bool banned = false;
        public string banReason = "";

        public string Key
        {
            get { return GetKey(playerId); }
        }

        public static string GetKey(string playerId)
        {
            return playerId;
        }

        public override void Load(DatabaseObject dbObj)
        {
            if (dbObj.Contains("playerId")) { playerId = dbObj.GetString("playerId"); }
            if (dbObj.Contains("username")) { username = dbObj.GetString("username"); }
            if (dbObj.Contains("password")) { password = dbObj.GetString("password"); }
            if (dbObj.Contains("banned")) { banned = dbObj.GetBool("banned"); }
            if (dbObj.Contains("banReason")) { banReason = dbObj.GetString("banReason"); }
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("playerId", playerId);
            dbObj.Set("username", username);
            dbObj.Set("password", password);
            dbObj.Set("banned", banned);
            dbObj.Set("banReason", banReason);
        }
    }

    /// <summary>
    /// Maps a share code to the player who owns it, with a timestamp; the key is the code itself.
    /// </summary>
    public class ShareCode : BaseData
    {
        public DateTime timestamp = DateTime.MinValue;
        public string shareCode = "";
        public string playerId = "";

        public string Key
        {
            get { return GetKey(shareCode); }
        }

        public static string GetKey(string shareCode)
        {
            return shareCode;
        }

        public override void Load(DatabaseObject dbObj)
        {
            if (dbObj.Contains("timestamp")) { timestamp = dbObj.GetDateTime("timestamp"); }
            if (dbObj.Contains("shareCode")) { shareCode = dbObj.GetString("shareCode"); }
            if (dbObj.Contains("playerId")) { playerId = dbObj.GetString("playerId"); }
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("timestamp", timestamp);
            dbObj.Set("shareCode", shareCode);
            dbObj.Set("playerId", playerId);
        }
    }

    public enum BuildType
    {
        Male,
        Female,
        Either,
    }

    /// <summary>
    /// Values are implicit and positional, starting at 0. NumCountries therefore equals the count
    /// of the 88 entries before it, and inserting an entry anywhere but just before it changes the
    /// numeric value of every entry that follows.
    /// </summary>
    public enum Country
    {
        Albania,
        Algeria,
        Andorra,
        Argentina,
        Armenia,
        Australia,
        Austria,
        Azerbaijan,
        Belarus,
        Belgium,
        Bermuda,
        BosniaAndHerzegovina,
        Brazil,
        BritishVirginIslands,
        Bulgaria,
        Canada,
        CaymanIslands,
        Chile,
        China,
        Croatia,
        Cyprus,
        CzechRepublic,
        Denmark,
        Estonia,
        Finland,
        France,
        Georgia,
        Germany,
        GreatBritain,
        Greece,
        HongKong,
        Hungary,
        Iceland,
        India,
        Iran,
        Ireland,
        Israel,
        Italy,
        Jamaica,
        Japan,
        Kazakhstan,
        Kyrgyzstan,
        SouthKorea,
        Latvia,
        Lebanon,
        Liechtenstein,
        Lithuania,
        Luxembourg,
        Macedonia,
        Malta,
        Mexico,
        Moldova,
        Monaco,
        Mongolia,
        Montenegro,
        Morocco,
        Nepal,
        Netherlands,
        NewZealand,
        Norway,
        Pakistan,
        Paraguay,
        Peru,
        Philippines,
        Poland,
        Portugal,
        PuertoRico,
        Romania,
        Russia,
        SanMarino,
        Serbia,
        Slovakia,
        Slovenia,
        Spain,
        Sweden,
        Switzerland,
        ChineseTaipei,
        Tajikistan,
        Thailand,
        TimorLeste,
        Togo,
        Tonga,
        Turkey,
        Ukraine,
        UnitedStates,
        Uzbekistan,
        VirginIslands,
        Zimbabwe,
        NumCountries,
    }

    public enum EquipType
    {
        None,   // Not an equappable item.
        Skin,   // Cosmetic items.
        Powerup // Items with gameplay effects.
    }

    /// <summary>
    /// Implicit values 0 to 3, so NumStates is 4, the number of real states.
    /// </summary>
    public enum ItemState
    {
        BoughtNotEquipped,
        Equipped,
        Locked,
        Unbought,

        NumStates,
    }

    /// <summary>
    /// Explicit numbers group rooms by hundreds, so adding an entry doesn't renumber the existing
    /// ones.
    /// </summary>
    public enum RoomType
    {
        // Tournaments
        SingleEliminationTournament = 0,
        MergingBracketsTournament = 1,

        // Special
        Admin = 100,
        Initialization = 101,
        MatchMaking = 102,
        PrivateChat = 103,
        Scheduler = 104,
        Inventory = 105,

        // User-facing
        Lobby = 200,
        Registration = 201,
    }

    /// <summary>
    /// None is 0 and the rest count up from Face as 1 to Tickets as 17, so NumSlots is 18, which
    /// equals the number of entries before it, None included.
    /// </summary>
    public enum SkinSlot
    {
        None = 0,

        // Riders
        Face,
        HatHair,
        Goggles,
        Torso,
        Legs,

        // Board/Ski profile
        BoardBoots,
        SkiBoots,
        Hands,
        Poles,
        Bindings,
        Board, // also snowboard model
        Skis,

        // Tricks profile
        TricksBoards,
        TricksSkis,

        // Additional currencies and powerups
        Coins,
        Buffs,
        Tickets,

        NumSlots,
    }
}
