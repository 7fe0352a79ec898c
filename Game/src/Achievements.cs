/*
 * Fills an achievements panel with one numbered block per challenge and pays out a completed
 * challenge's reward. Refresh builds a dictionary of keyed values for each slot i and passes it to
 * Util.DoReplacements on the panel. Each slot's collect button carries its ChallengeEntry back to
 * CollectButtonClicked. That handler marks the challenge rewarded and due for refresh, saves, and
 * refreshes the achievements screen. The slot count is kept in NonStaticAchievementsData.length,
 * so every list shares it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Achievements : ListEntryData
{
	[RequireType(typeof(ChallengeEntry))]
	public ManagedEntryRef[] ids;
	
	/// <summary>
	/// Static, so all Achievements lists share one slot count. -1 means unset, and the first
	/// Refresh fills it from its own ids.
	/// </summary>
	static int length {
		set { NonStaticAchievementsData.length = value; }
		get { return NonStaticAchievementsData.length; }
	}
	protected override Transform CreateIfValid()
	{
		return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("Achievements"));
	}
	
	public override void Refresh(Transform t)
	{
		if (t == null)
		{
			return;
		}
		
		// Whichever list refreshes first fixes the slot count. For example, if length is 4 and
		// ids.Length is 2, slots 2 and 3 get a null challenge and their toggle is set false.
		if (length == -1) {
			length = ids.Length;
		}
		
		for (int i = 0; i < length; ++i)
		{
			ChallengeEntry challenge = null;
			if (i < ids.Length)
			{
				challenge = JsonManager.GetItem<ChallengeEntry>((int)ids[i]);
			}

			Dictionary<string, object> replacements = new Dictionary<string, object>();
			replacements["achievement" + i + "_toggle"] = (challenge != null);
			// Text is rewritten only for challenges flagged for refresh, and the flag is cleared
			// here. While NonStaticChallengeData.refreshAll is true, the refresh getter still
			// reads true.
			if (challenge != null && challenge.refresh)
			{
				challenge.refresh = false;
				bool complete = ChallengeManager.instance.ChallengeIsComplete(challenge.id);
				replacements["goalTitle_" + i] = Util.GetLocalizedString(challenge.nameEntry,
					challenge.requiredScore.ToString("N0", GameData.instance.nfi));
				string[] parameters = new string[2];
				// A completed challenge shows the required score in both places, so the status
				// never shows a score above the target.
				if (!complete)
				{
					parameters[0] = challenge.score.ToString("N0", GameData.instance.nfi);
				}
				else
				{
					parameters[0] = challenge.requiredScore.ToString("N0", GameData.instance.nfi);
				}
				parameters[1] = challenge.requiredScore.ToString("N0", GameData.instance.nfi);
				replacements["GoalStatus_" + i] = Util.GetLocalizedString(ChallengeEntry.slashEntry, parameters);
				replacements["GoalIcon_" + i] = challenge.icon;					
				replacements["PrizeDescription_" + i] = challenge.reward.name;
				replacements["PrizeIcon_" + i] = challenge.rewardIcon;
				
				// The collect button is visible and enabled only when the challenge is complete
				// and not yet rewarded. The check appears once it has been rewarded.
				replacements["collect" + i + "_toggle"] = (complete && !challenge.rewarded);
				replacements["collect" + i + "_set_disabled"] = (!complete || challenge.rewarded);
				replacements["collect" + i] = new MUIButton.ButtonReplacementData(CollectButtonClicked, challenge);
				replacements["check" + i + "_toggle"] = challenge.rewarded;
				
				if (complete)
				{
					replacements["GoalDescription_" + i] = Util.GetLocalizedString(challenge.descriptionCompleteEntry,
					challenge.requiredScore.ToString("N0", GameData.instance.nfi));
				}
				else
				{
					replacements["GoalDescription_" + i] = Util.GetLocalizedString(challenge.descriptionIncompleteEntry,
					challenge.requiredScore.ToString("N0", GameData.instance.nfi));
				}
			}
			Util.DoReplacements(t, replacements);
		}
	}
	
	void CollectButtonClicked(MUIElement element)
	{
		ChallengeEntry complete = (ChallengeEntry)element.customData;
		// The guard stops a second reward if the button is clicked again before the panel
		// refreshes.
		if (!complete.rewarded)
		{
			complete.rewarded = true;
			complete.refresh = true;
			GUIRewardsManager.GiveReward(complete.reward.item, complete.reward.amount, Prefabs.instance.hints.reward, complete.reward.RewardReplace);
			SaveDataInterface.Save();
		}
		GUIAchievementsScreen.instance.Refresh();
	}
}
