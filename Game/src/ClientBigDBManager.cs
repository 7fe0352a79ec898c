using PlayerIOClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardScore
{
    public LeaderboardScore(string name, string id, long score, string currentPlayerId)
    {
        this.name = name;
        this.id = id;
        this.score = score;
        ranking = 1;
        isCurrentPlayer = (id == currentPlayerId);
    }

    public LeaderboardScore(SharedGameData.LeaderboardEntry percentileEntry, string currentPlayerId)
        : this(percentileEntry.playerName, percentileEntry.playerId, percentileEntry.score, currentPlayerId)
    {
    }

    public string name
    {
        get;
        set;
    }

    public string id
    {
        get;
        private set;
    }

    public bool isCurrentPlayer
    {
        get;
        private set;
    }

    public long score
    {
        get;
        private set;
    }
    
    public int ranking
    {
        get;
        private set;
    }

    public static void SortTopScores(List<LeaderboardScore> scores)
    {
        scores.Sort((LeaderboardScore x, LeaderboardScore y) => { return -x.score.CompareTo(y.score); });

        long compareScore = int.MinValue;
        int ranking = 1;

        for (int i = 0; i < scores.Count; ++i)
        {
            if (scores[i].score != compareScore)
            {
                ranking = i + 1;
                compareScore = scores[i].score;
            }

            scores[i].ranking = ranking;
        }
    }
}

public class LeaderboardResult
{
    public DateTime date;
    public TournamentEntry tournament;
    public string level;
    public List<LeaderboardScore> scores;
    public int playerRanking;
    public int playerPercentile;
    public int playerScore;
}

public class ClientBigDBManager : MonoBehaviour
{
    private static readonly List<int> hardcodedDefaultBrackets = new List<int>() { 100000, 10000, 1000, 1 };
    
    [RequireType(typeof(Texture2D))]
    public AssetManagerRef facebookEmptyPic;
    public int debugDateOffset;

    public static ClientBigDBManager instance
    {
        get { return Singleton<ClientBigDBManager>.instance; }
    }

    public SharedGameData.GameSettingsServerData GameSettings
    {
        get { return EVTALIALogin.MyGameSettings; }
    }

    public string GetPlayerName(string defaultName = null)
    {
        string name = null;
        
        if (_playerDB != null)
        {
            name = _playerDB.GetString("displayName", null);
        }
        
        if (string.IsNullOrEmpty(name))
        {
            name = defaultName;
            
            if (string.IsNullOrEmpty(name))
            {
                name = "Anonymous";
            }
        }
        
        return name;
    }

    public static DateTime UtcNow
    {
        get { return instance != null ? DateTime.UtcNow.AddDays(instance.debugDateOffset) : DateTime.UtcNow; }
    }
    
    public static DateTime Today
    {
        get { return GetBiasedDate(UtcNow); }
    }

    public static DateTime GetBiasedDate(DateTime dateTime)
    {
        if (instance != null && instance.GameSettings != null)
        {
            return instance.GameSettings.Today(dateTime);
        }
        
        return DateTime.UtcNow;
    }

    private Client _client
    {
        get { return EVTALIALogin.MyClient; }
    }

    private DatabaseObject _playerDB
    {
        get { return EVTALIALogin.MyPlayerObject; }
    }

	void Start()
	{
    }
	
	public Client GetClient()
    {
		return EVTALIALogin.MyClient;
	}

	public bool isClientConnected()
    {
		return EVTALIALogin.loggedIn;
    }

    public DatabaseObject GetPlayerDBObject()
    {
        return EVTALIALogin.MyPlayerObject;
    }
    
    #region Leaderboard Handling
    public void UpdateAllTimeLeaderboard(List<string> friendIds, List<string> friendNames, DateTime date, string level, int score, bool postScore,
        Action<LeaderboardResult> successCallback, Action failureCallback)
    {
        postScore &= score >= 0;

        if (_client == null)
        {
            GeneratedPlugin.DebugLogError("Trying to get all time leaderboard when not connected.");

            if (failureCallback != null)
            {
                failureCallback();
            }

            return;
        }
        
        bool isError = false;

        bool doneFriends = false;

        bool doneReport = false;

        List<LeaderboardScore> friendScores = null;
        
        if (friendIds == null)
        {
            doneFriends = true;
            friendIds = new List<string> { _client.ConnectUserId };
            friendNames = new List<string> { GetPlayerName() };
        }
        else
        {
            //query the entries for all our friends, then sort out the empty ones. 
            int count = Mathf.Min(friendIds.Count, 1000);
            string[] keys = new string[count];

            for (int i = 0; i < count; ++i)
            {
                keys[i] = SharedGameData.LeaderboardEntry.GetKey(level, friendIds[i]);
            }

            _client.BigDB.LoadKeys("AllTimeLeaderboard", keys,
                (DatabaseObject[] friendObjects) =>
            {
                friendScores = new List<LeaderboardScore>();

                for (int i = 0; i < friendObjects.Length; ++i)
                {
                    var scoreObject = friendObjects[i];

                    if (scoreObject == null)
                    {
                        continue;
                    }

                    var leaderboardEntry = new SharedGameData.LeaderboardEntry();
                    leaderboardEntry.LoadFromDatabaseObject(scoreObject);

                    if (string.IsNullOrEmpty(leaderboardEntry.playerName) || leaderboardEntry.score < 0)
                    {
                        continue;
                    }

                    var leaderboardScore = new LeaderboardScore(leaderboardEntry, friendIds[0]);
                    leaderboardScore.name = friendNames[i];

                    friendScores.Add(leaderboardScore);
                }

                doneFriends = true;
                
                if (doneFriends && doneReport)
                {
                    FinishAllTimeLeaderboard(date, level, score, friendNames[0], friendIds[0], friendScores, successCallback);
                }
            }, 
                (PlayerIOError error) =>
            {
                GeneratedPlugin.DebugLogError("Failed to load all time friends' scores: " + error);

                if (!isError)
                {
                    isError = true;

                    if (failureCallback != null)
                    {
                        failureCallback();
                    }
                }
            });
        }
        
        //check the previous value and then save new one
        //save new score, but only if it's in the future.
        _client.BigDB.Load("AllTimeLeaderboard", SharedGameData.LeaderboardEntry.GetKey(level, friendIds[0]),
            (DatabaseObject lastScoreObject) =>
            {
                int previousScore = -1;
                var personalEntry = new SharedGameData.LeaderboardEntry();
                if (lastScoreObject != null)
                {
                    personalEntry.LoadFromDatabaseObject(lastScoreObject);
                    previousScore = personalEntry.score;
                }

                //add score
                personalEntry.date = date;
                personalEntry.level = level;
                personalEntry.playerId = friendIds[0];
                personalEntry.playerName = friendNames[0];

                personalEntry.score = score;

                if (postScore)
                {
                    if (lastScoreObject != null)
                    {
                        if (score >= 0 && score > previousScore)
                        {
                            personalEntry.SaveToDatabaseObject(lastScoreObject);
                            lastScoreObject.Save(false, false, () =>
                            {
                                GeneratedPlugin.DebugLog("Updated all time score.");
                            },
                            (PlayerIOError error) =>
                            {
                                GeneratedPlugin.DebugLogWarning("Failed to update all time score: " + error);
                            });
                        }
                    }
                    else
                    {
                        DatabaseObject newObject = new DatabaseObject();
                        personalEntry.SaveToDatabaseObject(newObject);
                        _client.BigDB.CreateObject("AllTimeLeaderboard", SharedGameData.LeaderboardEntry.GetKey(level, friendIds[0]), newObject,
                            (DatabaseObject unused) =>
                            {
                                GeneratedPlugin.DebugLog("Saved new all time score.");
                            },
                            (PlayerIOError error) =>
                            {
                                GeneratedPlugin.DebugLogWarning("Failed to create new all time score: " + error);
                            });
                    }
                }

                if (score < 0)
                {
                    score = previousScore;
                }

                doneReport = true;
                
                if (doneFriends && doneReport)
                {
                    FinishAllTimeLeaderboard(date, level, score, friendNames[0], friendIds[0], friendScores, successCallback);
                }
            }, 
            (PlayerIOError error) =>
            {
                GeneratedPlugin.DebugLogWarning("Failed to load player's previous score: " + error);

                if (!isError)
                {
                    isError = true;

                    if (failureCallback != null)
                    {
                        failureCallback();
                    }
                }
            });
    }

    private void FinishAllTimeLeaderboard(DateTime date, string level, int score, string name, string id, List<LeaderboardScore> friendScores, Action<LeaderboardResult> successCallback)
    {
        int ranking = -1;

        if (friendScores != null)
        {
            LeaderboardScore.SortTopScores(friendScores);
            FilterLeaderboard(friendScores);
            AddToLeaderboard(score, friendScores, false, name, id, out ranking);
        }
        
        if (successCallback != null)
        {
            var result = new LeaderboardResult();
            result.date = date;
            result.tournament = null;
            result.level = level;
            result.scores = friendScores;
            result.playerRanking = ranking;
            result.playerPercentile = -1;
            result.playerScore = score;

            successCallback(result);
        }
    }
    
    public void UpdatePercentileLeaderboard(DateTime date, TournamentEntry tournament, int score, bool postScore,
        Action<LeaderboardResult> successCallback, Action failureCallback)
    {
        postScore &= score >= 0;

        if (_client == null)
        {
            GeneratedPlugin.DebugLogError("Trying to get percentile leaderboard when not connected.");

            if (failureCallback != null)
            {
                failureCallback();
            }

            return;
        }
        
        var level = JsonManager.GetItem<Level>(tournament.level);

        if (level == null)
        {
            GeneratedPlugin.DebugLogError("Trying to get percentile leaderboard with no level specified.");

            if (failureCallback != null)
            {
                failureCallback();
            }

            return;
        }

        bool isError = false;

        bool doneTop = false;

        bool doneRanges = false;

        List<LeaderboardScore> topScores = null;

        List<int> percentileBrackets = null;

        _client.BigDB.LoadRange("PercentileLeaderboard", "ByLevelByDateByScore",
            new object[] { level.playerIOLeaderBoardId, date }, null, null, 100,
            (DatabaseObject[] topScoreObjects) =>
            {
                topScores = new List<LeaderboardScore>();

                for (int i = 0; i < topScoreObjects.Length; ++i)
                {
                    var topScoreEntry = new SharedGameData.LeaderboardEntry();
                    topScoreEntry.LoadFromDatabaseObject(topScoreObjects[i]);
                    topScores.Add(new LeaderboardScore(topScoreEntry, _client.ConnectUserId));
                }

                doneTop = true;

                if (doneTop && doneRanges)
                {
                    FinishPercentileLeaderboardLoad(date, tournament, score, topScores, percentileBrackets, successCallback);
                }
            },
            (PlayerIOError error) =>
            {
                GeneratedPlugin.DebugLogError("Failed to load top percentile scores: " + error);

                if (!isError)
                {
                    isError = true;

                    if (failureCallback != null)
                    {
                        failureCallback();
                    }
                }
            });

        _client.BigDB.LoadRange("PercentileRanges", "ByLevelByDate", new object[] { level.playerIOLeaderBoardId }, null, null, 1,
            (DatabaseObject[] percentileRanges) =>
            {
                if (percentileRanges.Length > 0)
                {
                    var rangeData = new SharedGameData.PercentileRange();
                    rangeData.LoadFromDatabaseObject(percentileRanges[0]);

                    if (rangeData.ranges != null)
                    {
                        //copy the ranges rather than retaining the reference.
                        percentileBrackets = new List<int>(rangeData.ranges);
                    }
                }

                doneRanges = true;

                if (doneTop && doneRanges)
                {
                    FinishPercentileLeaderboardLoad(date, tournament, score, topScores, percentileBrackets, successCallback);
                }
            },
            (PlayerIOError error) =>
            {
                GeneratedPlugin.DebugLogWarning("Failed to load percentile brackets: " + error);

                if (!isError)
                {
                    isError = true;

                    if (failureCallback != null)
                    {
                        failureCallback();
                    }
                }
            });

        if (postScore)
        {
            RegistrationManager.Send(EVTALIALogin.MyClient, "SetPercentileScore", level.playerIOLeaderBoardId, score);
        }
    }

    private void FinishPercentileLeaderboardLoad(DateTime date, TournamentEntry tournament, int score, List<LeaderboardScore> topScores,
        List<int> percentileBrackets, Action<LeaderboardResult> successCallback)
    {
        if (topScores == null)
        {
            topScores = new List<LeaderboardScore>();
        }

        LeaderboardScore.SortTopScores(topScores);

        if (percentileBrackets == null || percentileBrackets.Count < 2)
        {
            if (tournament.percentileEntries != null)
            {
                percentileBrackets = new List<int>(tournament.defaultScoreBrackets);
            }
        }

        if (percentileBrackets == null || percentileBrackets.Count < 2)
        {
            percentileBrackets = hardcodedDefaultBrackets;
        }

        percentileBrackets.Sort();

        bool leaderboardFull = (topScores.Count == 100);
        string playerName = GetPlayerName();

        FilterLeaderboard(topScores);
        int ranking;
        AddToLeaderboard(score, topScores, leaderboardFull, playerName, _client.ConnectUserId, out ranking);

        float rankedPercentile = 100;

        if (ranking >= 0)
        {
            //rankedPercentile = 0 is best
            rankedPercentile = 100f * ((float)(ranking - 1) / (topScores.Count - 1));
        }

        float bracketedPercentile = 100;

        for (int i = percentileBrackets.Count - 1; i >= 0; --i)
        {
            if (score >= percentileBrackets[i])
            {
                if (i >= percentileBrackets.Count - 1)
                {
                    bracketedPercentile = 1;
                }
                else
                {
                    //given bracket index i, bracketlist[i] through bracketlist[i+1], our score is somewhere in that range.
                    bracketedPercentile = (float)(score - percentileBrackets[i]) / (percentileBrackets[i+1] - percentileBrackets[i]);
                    bracketedPercentile *= 100f / (percentileBrackets.Count - 1);
                    bracketedPercentile = 100f * (1 - ((float)i / (percentileBrackets.Count - 1))) - bracketedPercentile;
                }

                break;
            }
        }

        int percentile = (int)(leaderboardFull ? bracketedPercentile : rankedPercentile);
        //clamp to valid percentile range (1 - 100), 0 can be confused for null, so just send 1
        percentile = Mathf.Clamp(percentile, 1, 100);

        if (successCallback != null)
        {
            var result = new LeaderboardResult();
            result.date = date;
            result.tournament = tournament;
            result.level = JsonManager.GetItem<Level>(tournament.level).playerIOLeaderBoardId;
            result.scores = topScores;
            result.playerRanking = ranking;
            result.playerPercentile = percentile;
            result.playerScore = score;

            successCallback(result);
        }
    }

    private void FilterLeaderboard(List<LeaderboardScore> scores)
    {
        HashSet<string> ids = new HashSet<string>();

        for (int i = 0; i < scores.Count; ++i)
        {
            if (ids.Contains(scores[i].id))
            {
                scores.RemoveAt(i);
                --i;
            }
            else
            {
                ids.Add(scores[i].id);
            }
        }
    }

    private void AddToLeaderboard(int score, List<LeaderboardScore> topScores, bool leaderboardFull, string playerName, string playerId, out int ranking)
    {
        bool alreadyOnLeaderboard = false;
        bool added = false;

        for (int i = 0; i < topScores.Count; ++i)
        {
            if (topScores[i].isCurrentPlayer)
            {
                if (topScores[i].score >= score && !added)
                {
                    topScores[i] = new LeaderboardScore(playerName, playerId, topScores[i].score, playerId);
                    added = true;
                    alreadyOnLeaderboard = true;
                }
                else
                {
                    //remove duplicate
                    topScores.RemoveAt(i);
                    --i;
                    alreadyOnLeaderboard = true;
                }
            }
        }

        ranking = -1;
        if (score >= 0)
        {
            for (int i = 0; i < topScores.Count; ++i)
            {
                if (topScores[i].score <= score)
                {
                    //add score to leaderboard to right.
                    if (!added)
                    {
                        topScores.Insert(i, new LeaderboardScore(playerName, playerId, score, playerId));
                        added = true;

                        //pop off back score if leaderboard needs to stay at capacity.
                        if (leaderboardFull && !alreadyOnLeaderboard)
                        {
                            topScores.RemoveAt(topScores.Count - 1);
                        }
                    }

                    ranking = i + 1;
                    break;
                }
            }

            //add at bottom of leaderboard if less than 100
            if (!added && !leaderboardFull)
            {
                ranking = topScores.Count + 1;
                topScores.Add(new LeaderboardScore(playerName, playerId, score, playerId));
                added = true;
            }
        }
        
        LeaderboardScore.SortTopScores(topScores);
    }
    
    #endregion
}
