/*
 * Describes one challenge from data and exposes its runtime progress. Static settings are
 * serialized fields. Score, flags and refresh state live in a NonStaticChallengeData, found by
 * this entry's id on first use and cached, and the internal properties read and write that object.
 * RewardReplace writes the reward and challenge text into the hint manager's UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ChallengeEntry : ManagedEntry
{
	[NonSerialized]
	NonStaticChallengeData _nonStaticData;
	/// <summary>
	/// Found by id on the first access and cached in the non-serialized field.
	/// </summary>
	NonStaticChallengeData nonStaticData {
		get {
			if (_nonStaticData == null)
			{
				_nonStaticData = NonStaticData.FindById<NonStaticChallengeData>(id);
			}
			return _nonStaticData;}
	}
	public MultipleItemsEntry reward;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef nameEntry;
	[RequireType(typeof(LocalizedStringEntry))]
	public static ManagedEntryRef slashEntry = (ManagedEntryRef)1730279214;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionIncompleteEntry;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionCompleteEntry;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef icon;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef rewardIcon;
	public int requiredScore = 1;
	public int premiumCurrencyReward = 1;
	public bool mustCompleteGameWithoutDoingThis;
	public bool cumulative;
	public ChallengeType type;
	public ChallengeCategory category;
	public string achievementID_apple;
	public bool achievement;
	internal bool refresh {
		// Reads true while the static refreshAll is true, whatever the per-entry flag. Setting it
		// false clears only the per-entry flag.
		get { return nonStaticData.refresh || NonStaticChallengeData.refreshAll; }
		set { nonStaticData.refresh = value; }
	}
	internal int score {
		get { return nonStaticData.score; }
		set { nonStaticData.score = value; }
	}
	internal int oldCumulativeScore {
		get { return nonStaticData.oldCumulativeScore; }
		set { nonStaticData.oldCumulativeScore = value; }
	}
	internal float time {
		get { return nonStaticData.time; }
		set { nonStaticData.time = value; }
	}
	internal bool newlyCompleted {
		get { return nonStaticData.newlyCompleted; }
		set { nonStaticData.newlyCompleted = value; }
	}
	internal bool animateStar {
		get { return nonStaticData.animateStar; }
		set { nonStaticData.animateStar = value; }
	}
	internal bool active {
		get { return nonStaticData.active; }
		set { nonStaticData.active = value; }
	}
	internal bool rewarded {
		get { return nonStaticData.rewarded; }
		set { nonStaticData.rewarded = value; }
	}
	
	public virtual bool CheckScoring(EnemySpawner activeSpawner)
	{
		return true;
	}
	
	/// <summary>
	/// Reads true for one second after being set true. Example: set at Time.time 5, time becomes 6,
	/// and it reads true until 6. Setting it false stores -1, so it reads false.
	/// </summary>
	internal bool update {
		get { return Time.time < time; }
		set
		{
			if (value)
			{
				time = Time.time + 1f;
			}
			else
			{
				time = -1;
			}
		}
	}
	/// <summary>
	/// The position of this challenge in the current level's goals, searched once and cached. If
	/// the challenge is not found, it stays -1 and the search runs again on every read.
	/// </summary>
	internal int index {
		get {
			if (nonStaticData.index == -1)
			{
				for (int i = 0; i < Level.current.goals.Length; ++i)
				{
					if (Level.current.goals[i].id == id)
					{
						nonStaticData.index = i;
						break;
					}
				}
			}

			return nonStaticData.index;
		}
	}
	
	public void RewardReplace()
	{
		reward.RewardReplace();
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		
		replacements["title"] = Util.GetLocalizedString(nameEntry,
			requiredScore.ToString("N0", GameData.instance.nfi));
		string[] parameters = new string[2];
		// The raw score is used here, whereas Achievements shows the required score once the
		// challenge is complete.
		parameters[0] = score.ToString("N0", GameData.instance.nfi);
		parameters[1] = requiredScore.ToString("N0", GameData.instance.nfi);
		replacements["status"] = Util.GetLocalizedString(ChallengeEntry.slashEntry, parameters);
		replacements["icon"] = icon;					
		replacements["prizeDescription"] = reward.name;
		replacements["prizeIcon"] = rewardIcon;

		// Always uses the completed description, since this fills the reward hint.
		replacements["description"] = Util.GetLocalizedString(descriptionCompleteEntry,
			requiredScore.ToString("N0", GameData.instance.nfi));
		
		Util.DoReplacements(GUIHintManager.instance.transform, replacements);
	}
}
