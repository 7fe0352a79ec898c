/*
 * Tracks progress for challenges, achievements, level goals and endless missions, keyed by integer
 * id in static tables shared by every instance. Init builds the challenge table from the
 * JSON-loaded ChallengeEntry objects, and AddDefaults then creates one saved score per id, so both
 * must run before GetScore or SetScore touch an id. Every score change ends in SetScore, which
 * clamps the value, drops anything that isn't an increase, saves it, and then fires events or
 * queues a pop-up. Update shows the queued pop-ups one after another. Level goals are only written
 * to save data by SaveCompletedLevelGoals.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChallengeManager : Saveable
{
	private const string SAVE_DATA_KEY = "ChallengeData";

	/// <summary>
	/// One saved score per challenge id, keyed by the id as a string and filled by AddDefaults; an
	/// id with no entry here throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, SaveDataInterface.DataEntry> challengeSaveData = new Dictionary<string, SaveDataInterface.DataEntry>();
	/// <summary>
	/// Set by Init. Until then every score setter returns without effect.
	/// </summary>
	private static bool isInitialized = false;
	
	/// <summary>
	/// Keyed by ChallengeEntry.id. A duplicate id in the loaded data makes Dictionary.Add throw
	/// inside Init.
	/// </summary>
	private static Dictionary<int, ChallengeEntry> challenges = new Dictionary<int, ChallengeEntry>();
	public static ChallengeManager instance { get { return Singleton<ChallengeManager>.instance; } }

	public delegate void ChallengeCompleted(ChallengeEntry entry);
	public delegate void ChallengeUpdated(ChallengeEntry entry, int score);
	/// <summary>
	/// Fires when a score rises but is still below requiredScore. It doesn't fire for level goals,
	/// which return earlier in SetScore.
	/// </summary>
	public static event ChallengeUpdated challengeUpdated;
	/// <summary>
	/// Fires when a non-level-goal challenge reaches requiredScore.
	/// </summary>
	public static event ChallengeCompleted challengeCompleted;

	public Transform popUp;
	public float duration = 2.0f;
	/// <summary>
	/// -1 means a pop-up has just been shown and Update should start its timer; any other value is
	/// a deadline in Time.time seconds.
	/// </summary>
	private float time = -1.0f;

	// achievement queue for displaying them one after another
	private List<ChallengeEntry> queue = new List<ChallengeEntry>();

	public override void Init()
	{
		if (isInitialized) return;
		isInitialized = true;

		//create table consisting of challenges, conditions for each one
		foreach (KeyValuePair<int, ManagedEntry> kvp in JsonManager.ManagedEntriesDictionary[typeof(ChallengeEntry)])
		{
			ChallengeEntry c = (ChallengeEntry)kvp.Value;
			// Level goals and endless missions start inactive, so SetScore ignores them until
			// something such as SetAllLevelGoals sets active.
			if (c.type == ChallengeType.LevelGoal || c.type == ChallengeType.EndlessMission)
				c.active = false;
			else
				c.active = true;	// at the start all these are active, some might change their
			// state later
			challenges.Add(c.id, c);
		}
	}


	/// <summary>
	/// Example with duration 2: a pop-up shown at t=10 gets deadline 12, is hidden at 12 with a new
	/// deadline of 14, and the next queued entry appears at 14 or later.
	/// </summary>
	public void Update()
	{
		if (popUp.gameObject.activeSelf)
		{
			if (time < 0.0f)
			{
				time = Time.time + duration;
			}
			if (Time.time >= time)
			{
				time = Time.time + duration;
				popUp.gameObject.SetActive(false);
			}
		}
		//we are showing a popup, and there is more stuff on the queue?
		else if(queue.Count > 0 && Time.time >= time)
		{
			ShowAchievement(queue[0]);
		}
	}
	
	//add to score
	public void AddScore(string displayName, int deltaScore)
	{
		if (!isInitialized) return;
		
		// An unknown name maps to -1, and the lookup of that id then throws KeyNotFoundException.
		AddScore(GetIdFromDisplayName(displayName), deltaScore);
	}
	public void AddScore(int id, int deltaScore)
	{
		if (!isInitialized) return;
		
		// Example: a saved 5 with a delta of 3 calls SetScore(id, 8). For cumulative challenges,
		// oldCumulativeScore is added on top of that.
		SetScore(id, GetScore(id) + deltaScore);
	}
	
	public void SetScore(string displayName, int newScore)
	{
		if (!isInitialized) return;
		
		SetScore(GetIdFromDisplayName(displayName), newScore);
	}
	
	/// <summary>
	/// With a spawner given, only the challenges whose CheckScoring accepts it are set.
	/// </summary>
	public void SetCategoryScore(ChallengeCategory category, int newScore, EnemySpawner spawner = null)
	{
		if (!isInitialized) return;
		
		foreach (KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			ChallengeEntry c = kvp.Value;
			if (!c.active)
			{continue;}
			if (spawner != null && !c.CheckScoring(spawner))
			{continue;}
			if (kvp.Value.category == category)
				SetScore(kvp.Key, newScore);
		}
	}

	/// <summary>
	/// Only level goals pay premium currency. SetScore returns before this call for level goals, so
	/// they are paid through SaveCompletedLevelGoals.
	/// </summary>
	public void GiveChallengeReward(ChallengeEntry challenge)
	{
		if (challenge.type == ChallengeType.LevelGoal)
			GameData.instance.premiumCurrency += challenge.premiumCurrencyReward;
	}
	public void SetScore(int id, int newScore)
	{
		if (!isInitialized) return;
		
		ChallengeEntry challenge = challenges[id];

		//resetting achievements
		if (!challenge.active)
			return;
		
		// handle cumulative challenges
		if (challenge.cumulative) 
		{
			// Cumulative challenges add a stored base before clamping.
			newScore += challenge.oldCumulativeScore;
		}
		
		// Example with requiredScore 10: 14 becomes 10, and -3 becomes 0.
		int clampedNewScore = Mathf.Clamp(newScore, 0, challenge.requiredScore);
		
		// Scores only ever rise against the saved value, so equal or lower values are ignored.
		if (clampedNewScore <= GetScore(id))
			return;

		challenge.refresh = true;
		
		//to be used by GUI
		if (challenge.type == ChallengeType.LevelGoal || 
		    challenge.type == ChallengeType.EndlessMission ||
		    challenge.type == ChallengeType.Achievement)
		{
			challenge.score = clampedNewScore;
			// Once a goal is newly completed, further increases don't raise the update flag.
			if (!challenge.newlyCompleted) 
				challenge.update = true;
		}
		//***CHALLENGES***
		if (challenge.type == ChallengeType.LevelGoal)
		{
			if (clampedNewScore == challenge.requiredScore)
			{
				challenge.newlyCompleted = true;
				// The objective number is index+1, so index 0 is reported as "Objective.1".
				AnalyticsManager.LevelAndSessionEvent ("Objective." + (challenge.index + 1), "Complete");
			}
			else
				AnalyticsManager.LevelAndSessionEvent ("Objective." + (challenge.index + 1), "Incomplete");
			// Level goals stop here and are not saved. Their completion lives in newlyCompleted
			// until SaveCompletedLevelGoals runs.
			return;
		}

		//mission for endless mode
		if(challenge.type == ChallengeType.EndlessMission &&
		   clampedNewScore == challenge.requiredScore)
		{
			// Endless missions also flag completion, then continue below so their score is saved
			// right away.
			challenge.newlyCompleted = true;
		}

		//***ACHIEVEMENTS***
		
		string key = id.ToString();
		// Stores the clamped value, which is at most requiredScore.
		challengeSaveData[key].Set(clampedNewScore);
		// mark achievement as completed
		if (clampedNewScore == challenge.requiredScore) 
		{		
			// fire event
			if (challengeCompleted != null)
				challengeCompleted(challenge);

			// tell player yay
			if (challenge.type == ChallengeType.Achievement &&
				!challenge.rewarded) 
			{
				// Only achievements that haven't been rewarded get a log line, analytics and a
				// pop-up.
				Debug.Log("achievement complete! " + challenge.displayName);
				AnalyticsManager.LevelAndSessionCounter("Achievement." + challenge.displayName);
				Analytics.Event("Achievement." + challenge.displayName);
				ShowAchievement(challenge);
			}

			challenges[id].newlyCompleted = true;
			GiveChallengeReward(challenges[id]);
			// Saves straight away on completion. Progress below requiredScore is set in memory and
			// written by a later save.
			SaveDataInterface.Save();
		} 
		else
		{			
			if (challengeUpdated != null)
				challengeUpdated(challenge, clampedNewScore);
		}
	}

	/// <summary>
	/// Queues completed, unrewarded goals. While the pop-up is hidden, the goal is displayed and
	/// removed from the queue.
	/// </summary>
	private void ShowAchievement(ChallengeEntry goal)
	{
		//don't show achievements for incomplete missions, for rewarded missions/achievements
		if (!ChallengeIsComplete(goal.id) || goal.rewarded)
			return;
		//add achievement to queue
		if (!queue.Contains(goal))
			queue.Add(goal);
		//show only if popup is not visible
		if (!popUp.gameObject.activeSelf)
		{
			Dictionary<string, object> r = new Dictionary<string, object>();
			// requiredScore is formatted with "N0" and GameData.instance.nfi, giving whole numbers
			// with group separators, and is then passed into the localized title.
			r["title"] = Util.GetLocalizedString(goal.nameEntry, goal.requiredScore.ToString("N0", GameData.instance.nfi));
			r["description"] = Util.GetLocalizedString(goal.descriptionIncompleteEntry, goal.requiredScore.ToString("N0", GameData.instance.nfi));
			r["icon"]  = goal.icon;
			Util.DoReplacements(this.transform, r);
			// Resets the timer so that Update starts counting duration from the next frame.
			time = -1.0f;
			popUp.gameObject.SetActive (true);
			//don't show it again
			queue.Remove(goal);
		}
	}
	
	/// <summary>
	/// Marks an endless mission as done and saves it at once. newlyCompleted is cleared, so
	/// SaveCompletedLevelGoals won't reward it, and analytics uses the raw id rather than index+1.
	/// </summary>
	public void SkipChallenge(int id)
	{
		if (!isInitialized) return;
		
		ChallengeEntry challenge = challenges[id];
		if (challenge.type != ChallengeType.EndlessMission)
		{
			Debug.LogError("trying to skip a challenge that isn't an endless mission!");
			return;
		}
		challenge.score = challenge.requiredScore;
		challenge.newlyCompleted = false;

		AnalyticsManager.LevelAndSessionEvent ("Objective." + challenge.id, "Skipped");

		string key = id.ToString();
		challengeSaveData[key].Set(challenge.requiredScore);
		SaveDataInterface.Save();
	}
	
	/// <summary>
	/// Writes requiredScore for each newly completed level goal or endless mission, pays the
	/// reward, and sets animateStar. It saves once at the end, and only if something changed.
	/// </summary>
	public void SaveCompletedLevelGoals()
	{
		bool saveData = false;
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			ChallengeEntry challenge = kvp.Value;
			if (challenge.newlyCompleted)
			{
				if (challenge.type == ChallengeType.LevelGoal ||
				    challenge.type == ChallengeType.EndlessMission)
				{
					string key = challenge.id.ToString();
					challengeSaveData[key].Set(challenge.requiredScore);
					saveData = true;
					GiveChallengeReward(challenge);
					challenge.newlyCompleted = false;
					challenge.animateStar = true;
				}
			}
		}
		if (saveData)
		{
			SaveDataInterface.Save();
		}
	}
	
	public int GetScore(int id)
	{
		string key = id.ToString();
		// The stored object is converted with Convert.ToInt32, so any numeric type that was saved
		// reads back as an int.
		int score = System.Convert.ToInt32(challengeSaveData[key].Get());
		return score;
	}
	
	/// <summary>
	/// Uses a case-insensitive match in the current culture and returns the first match in
	/// dictionary order, or -1 when nothing matches.
	/// </summary>
	private int GetIdFromDisplayName(string displayName)
	{
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			if (kvp.Value != null && displayName.Equals(kvp.Value.displayName, System.StringComparison.CurrentCultureIgnoreCase))
				return kvp.Value.id;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Returns the first flagged entry in dictionary order, or null.
	/// </summary>
	public ChallengeEntry GetNewlyCompletedChallenge()
	{
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			if (kvp.Value.newlyCompleted == true)
			{
				return kvp.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Checks saved scores only, so inactive challenges can be returned too.
	/// </summary>
	public ChallengeEntry GetNextUnfinishedChallenge()
	{
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			ChallengeEntry challenge = kvp.Value;
			if (GetScore(challenge.id) != challenge.requiredScore)
			{
				return challenge;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns false for an unknown id instead of throwing.
	/// </summary>
	public bool ChallengeIsComplete(int id)
	{
		if (!challenges.ContainsKey(id))
			return false;
		
		if (GetScore(id) == challenges[id].requiredScore)
			return true;
		
		return false;		
	}
		
	/// <summary>
	/// Every id starts at 0. Because challengeSaveData is static, a second call on the same ids
	/// would throw in Dictionary.Add.
	/// </summary>
	public override void AddDefaults()
	{
		//defaults for every challenge
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			challengeSaveData.Add(kvp.Key.ToString(), AddDictionaryValue(kvp.Key.ToString(), 0));
		}
	}

	/// <summary>
	/// Resets the level goals.
	/// </summary>
	internal void SetAllLevelGoals()
	{
		// Enables only the level goals listed in Level.current.goals. Every other level goal is
		// disabled and has newlyCompleted cleared, so it can't be saved as complete. Level.current
		// must be set before this runs.
		foreach(KeyValuePair<int, ChallengeEntry> kvp in challenges)
		{
			if (kvp.Value.type == ChallengeType.LevelGoal)
			{
				bool intersect = false;
				for (int i=0; i < Level.current.goals.Length; ++i)
				{
					if (kvp.Key == Level.current.goals[i].id)
					{
						intersect = true;
					}
				}
				if (!intersect)
				{
					// don't allow completion of this goal
					challenges[kvp.Key].active = false;
					challenges[kvp.Key].newlyCompleted = false;
				}
				else
				{
					// goal is eligible
					challenges[kvp.Key].active = true;
				}
			}
		}
	}
}
