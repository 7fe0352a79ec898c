/*
 * Level is a data entry for one playable level. Its runtime state (played, best score, cached
 * index) lives in a NonStaticLevelData record that is looked up by id on first use and then
 * reused. Unlock and completion are worked out on each read from three things: the level's
 * position in its zone, whether its goal challenges are complete, and a star total summed over
 * every level of every zone. A click sets this level and its zone as current and opens the summary
 * screen. That screen's OK button goes through the loading screen, hides the summary and shows
 * squad select.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level : ManagedEntry
{
	/// <summary>
	/// Runtime state is kept out of serialization and is fetched through nonStaticData.
	/// </summary>
	[NonSerialized]
	NonStaticLevelData _nonStaticData;
	
	[RequireType(typeof(GunFighter))]
	public ManagedEntryRef unlocks;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef nameEntry;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionEntry;
	public int difficulty = 0;

	[RequireType(typeof(ChallengeEntry))]
	public ManagedEntryRef[] goals; 

	[RequireType(typeof(Material))]
	public AssetManagerRef material;

	[RequireType(typeof(GameObject))]
	public AssetManagerRef hint;

	[RequireType(typeof(ZoneLevel))]
	public ManagedEntryRef zone;

	public bool endless;

	public string gameCenterLeaderboardId;
	public string playerIOLeaderBoardId;

	public bool askForReviewAfter = false;

	public int starsRequired = 0; // amount of stars you need to have collected overall to be able to play this level

	public HintTiming hintTiming = HintTiming.none;

	/// <summary>
	/// Enemy substitutions for this level; the spawner takes it when the level starts.
	/// </summary>
	public LevelFlow flow = new LevelFlow();

	/// <summary>
	/// The lookup by id runs only while the cache is null, so later reads reuse the same record.
	/// </summary>
	NonStaticLevelData nonStaticData
	{
		get
		{
			if (_nonStaticData == null)
			{
				_nonStaticData = NonStaticData.FindById<NonStaticLevelData>(id);
			}
			return _nonStaticData;
		}
	}
	
	//Cache Variables & Accessors
	internal static Level current
	{
		// Stored statically on NonStaticLevelData, so every Level instance reads and writes the
		// same current level.
		get { return NonStaticLevelData.current; }
		set { NonStaticLevelData.current = value; }
	}
	internal bool played
	{
		// UnlockAllLevels forces true on read only; the setter still writes the real flag.
		get { return nonStaticData.played || DebugSettings.UnlockAllLevels; }
		set { nonStaticData.played = value; }
	}
	
	//Caches if the explosion was played on the player's honor
	internal bool explosionPlayed
	{
		get { return nonStaticData.explosionPlayed || DebugSettings.UnlockAllLevels; }
		set { nonStaticData.explosionPlayed = value; }
	}
	
	//Caches the player's best score for this level for speed and ease of access
	internal int bestScore
	{
		get { return nonStaticData.bestScore; }
		set { nonStaticData.bestScore = value; }
	}
	
	
	//Counts the number of non-endless levels that have been won
	internal static int levelsWon 
	{
		// Walks every level of every zone and skips endless ones. Returns 0 while
		// GameData.instance is null. Each completed check queries ChallengeManager once per goal.
		get
		{
			int result = 0;
			if(GameData.instance != null)
			{
				foreach(ZoneLevel zl in GameData.instance.zoneData.entries)
				{		
					foreach(ManagedEntryRef item in zl.levels)
					{
						Level level = JsonManager.GetItem<Level>(item);
						if(!level.endless && level.completed)
						{
							result++;
						}
					}
				}
			}
			return result;
		}
	}
	
	//Cache calculated values
	internal int index 
	{ 
		get 
		{
			// -1 means not yet found. The position of this id in its zone's levels array is stored
			// once. If the id is missing the value stays -1, and the search runs again on the next
			// read.
			if(nonStaticData.index == -1)
			{
				ZoneLevel zoneLevel = JsonManager.GetItem<ZoneLevel>(zone);
				for(int i = 0; i < zoneLevel.levels.Length; ++i)
				{
					if(zoneLevel.levels[i].id == id)
					{
						nonStaticData.index = i;
						break;
					}
				}
			}
			return nonStaticData.index;
		}
	}
	
	//Calculated Properties
	internal bool unlocked 
	{ 
		get 
		{ 
			// Index 0 takes the zone's own unlock state.
			ZoneLevel zoneLevel = JsonManager.GetItem<ZoneLevel>(zone);

			//The first one is always unlocked
			if(index == 0)
				return zoneLevel.unlocked;
				
			//Otherwise, the previous one has to be completed
			Level prevLevel = JsonManager.GetItem<Level>(zoneLevel.levels[index - 1]);
			// An endless level unlocks as soon as its zone is completed. Any other level needs the
			// previous level unlocked and completed, plus the star requirement. prevLevel.unlocked
			// recurses back to index 0, so a level at index 2 checks 1, which checks 0, which
			// returns the zone flag.
			return (zoneLevel.completed && endless) || (prevLevel.unlocked && prevLevel.completed && hasRequiredStars); 
		} 
	}

	private bool hasRequiredStars
	{
		get
		{
			// A requirement of zero means there is no star gate.
			if(starsRequired == 0 || DebugSettings.UnlockAllLevels)
			{
				return true;
			}

			return totalStars >= starsRequired;
		}
	}

	internal static int totalStars
	{
		// Sums the completed goals of every level. For example, two levels with 3 goals each, with
		// 2 and 1 complete, give 3.
		get 
		{ 
			int result = 0;
			if(GameData.instance != null)
			{
				foreach(ZoneLevel zl in GameData.instance.zoneData.entries)
				{		
					foreach(ManagedEntryRef item in zl.levels)
					{
						Level level = JsonManager.GetItem<Level>(item);
						result += level.stars;
					}
				}
			}
			return result;			
		}
	}
		
	internal bool completed 
	{ 
		get 
		{ 
			// One completed goal is enough. With no goals, or none complete, the result is the
			// debug override.
			foreach(ManagedEntryRef id in goals)
			{
				if(ChallengeManager.instance.ChallengeIsComplete(id.id))
				{
					return true;
				}
			}
			return DebugSettings.UnlockAllLevels;
		} 
	}
	
	internal int stars
	{
		get
		{
			int result = 0;
			foreach(ManagedEntryRef id in goals)
			{
				if(ChallengeManager.instance.ChallengeIsComplete(id.id))
				{
					result++;
				}
			}
			return result;
		}
	}
		
	internal GUILevel Create()
	{
		Transform t = null;
		// Callers must handle a null result for endless levels.
		if(endless)
		{
			//endless levels will roll into mission select instead of this   
			return null; 
		}
		else
		{
			// Instantiates the shared "Level" prefab and binds this entry to its GUILevel
			// component.
			t = (Transform)GameObject.Instantiate(AssetManager.GetAsset<Transform>("Level"));
		}
		GUILevel l = t.GetComponent<GUILevel>();
		l.level = this;
		
		return l;
	}
	
	private void CancelPopUp(MUIElement element)
	{
		GUISummaryScreen.instance.Hide();
	}
	
	//Handles when a level is clicked
	internal void ClickCallback(MUIElement element)
	{
		
		// Current is set before the summary screen is shown; LoadLevelReplace then rebinds that
		// screen's buttons.
		SetCurrent();
		GUISummaryScreen.instance.Show(LoadLevelReplace);
	}
	
	internal void SetCurrent()
	{
		ZoneLevel.current = JsonManager.GetItem<ZoneLevel>(zone);
		current = this;
	}
	
	private void LoadLevelReplace()
	{
		Dictionary<string, object> replacementData = new Dictionary<string, object>();
		// Buttons are matched by name inside the summary screen's hierarchy.
		replacementData["cancel_button"] = new MUIButton.ButtonReplacementData(CancelPopUp);
		replacementData["ok_button"] = new MUIButton.ButtonReplacementData(LoadLevelCallback);
		Util.DoReplacements(GUISummaryScreen.instance.transform, replacementData);	
	}
	
	private void LoadLevelCallback(MUIElement element)
	{
		GUILoadingScreen.instance.Show(Load, null);
	}
	
	private void Load()
	{
		// Repeats SetCurrent's assignments so this level and its zone are current when squad
		// select opens.
		ZoneLevel.current = JsonManager.GetItem<ZoneLevel>(zone);
		current = this;
		GUISummaryScreen.instance.transform.gameObject.SetActive(false);
		GUISquadSelectScreen.instance.gameObject.SetActive(true);	
	}
	
	/// <summary>
	/// Acts on Level.current's goals, not necessarily this instance's. It walks them in order and
	/// counts incomplete goals, stopping after numberToActivate. Inactive goals are activated;
	/// active ones are re-initialized only when forceActive is set. Completed goals met before the
	/// stop are deactivated, and later goals are untouched. Example: [done, open, open, open] with
	/// 2 deactivates goal 0, activates goals 1 and 2, then breaks.
	/// </summary>
	internal void ActivateChallenges(int numberToActivate, bool forceActive)
	{
		int activeFound = 0;
		for(int i = 0; i < current.goals.Length; ++i)
		{
			ChallengeEntry ce = JsonManager.GetItem<ChallengeEntry>(current.goals[i]);
			if(!ChallengeManager.instance.ChallengeIsComplete(current.goals[i]))
			{
				activeFound++;
				if(!ce.active || forceActive)
				{
					ce.active = true;
					if(ce.type != ChallengeType.EndlessMission)
					{
						// The error is logged, but the goal stays activated.
						Debug.LogError("goal " + ce.displayName + " in level " + current.displayName + " is not an endless mission!");
					}
					
					if(ce.cumulative)
					{
						// Cumulative goals restart from ChallengeManager's stored score and
						// snapshot it as the old score.
						ce.score = ChallengeManager.instance.GetScore(ce.id);
						ce.oldCumulativeScore = ce.score;
					}
				}
				if(activeFound >= numberToActivate)
				{
					break;
				}
			}
			else
			{
				if(ce.active)
				{
					ce.active = false;
				}
			}
		}
	}
	
}

/// <summary>
/// Container for the deserialized array of levels.
/// </summary>
[Serializable]
public class LevelData
{
	public Level[] entries;
}
