/*
 * Draws one row of the daily-reward calendar and pays out today's reward. The rows in GameData's
 * dailyRewardsData form one continuous sequence of days. Refresh finds this row's starting day by
 * summing the reward counts of the rows before it. It then compares each day number with
 * daysPlayedInARow and the screen's rewarded flag to set the checks and the collect button. The
 * name and icon come from whichever of four entry types the reward's item id resolves to.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DailyRewards : ListEntryData
{
	public MultipleItemsEntry[] rewards;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef dayEntry;
	
	protected override Transform CreateIfValid()
	{
		return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("Rewards"));
	}
	
	public override void Refresh(Transform t)
	{
		if (t == null)
		{
			return;
		}
		
		// Example: with two rows of 7, the second row starts at 7, so its slot 0 is day 8. If this
		// row's id is not found, the sum covers every row.
		int firstDayOfSequence = 0;
		for (int i = 0; i < GameData.instance.dailyRewardsData.entries.Length; ++i)
		{
			if (id == GameData.instance.dailyRewardsData.entries[i].id)
			{
				break;
			}
			firstDayOfSequence += GameData.instance.dailyRewardsData.entries[i].rewards.Length;
		}
		
		for (int i = 0; i < rewards.Length; ++i)
		{
			Dictionary<string, object> replacements = new Dictionary<string, object>();
			
			replacements["number" + i] = Util.GetLocalizedString(dayEntry, (firstDayOfSequence + i + 1).ToString("N0", GameData.instance.nfi));
			// Earlier days are checked. Today is checked only after its reward has been collected.
			replacements["check" + i + "_toggle"] = (firstDayOfSequence + i + 1 < GameData.instance.daysPlayedInARow ||
				(firstDayOfSequence + i + 1 == GameData.instance.daysPlayedInARow && GUIDailyRewards.instance.rewarded));
			// Only the slot for today gets an active collect button, and only until the screen's
			// rewarded flag is set.
			replacements["collect" + i + "_toggle"] = (firstDayOfSequence + i + 1 == GameData.instance.daysPlayedInARow && !GUIDailyRewards.instance.rewarded);
				replacements["collect" + i + "_set_disabled"] = (firstDayOfSequence + i + 1 != GameData.instance.daysPlayedInARow || GUIDailyRewards.instance.rewarded);
			replacements["collect" + i] = new MUIButton.ButtonReplacementData(CollectButtonClicked, rewards[i]);
			Util.DoReplacements(t, replacements);
			// Short-circuiting tries the lookups in order and stops at the first type that
			// resolves the item id. A warning is logged only if none of them do.
			if (!RefreshCurrency(i, t) && !RefreshItem(i, t) && !RefreshGunFighter(i, t) && !RefreshMultipleItems(i, t))
			{
				Debug.LogWarning("item not found: " + rewards[i].item + " in daily reward for " + (firstDayOfSequence + i + 1));
			}
		}
	}
	
	bool RefreshCurrency(int i, Transform t)
	{
		RealCurrencyPurchaseEntry entry = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>((int)rewards[i].item);
		if (entry == null)
		{
			return false;
		}
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["name" + i] = rewards[i].name;
		replacements["icon" + i] = entry.icon;
		Util.DoReplacements(t, replacements);
		
		return true;
	}
	
	bool RefreshItem(int i, Transform t)
	{
		PurchasableCountEntry entry = JsonManager.GetItemNoWarn<PurchasableCountEntry>((int)rewards[i].item);
		if (entry == null)
		{
			return false;
		}
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["name" + i] = rewards[i].name;
		replacements["icon" + i] = entry.icon;
		Util.DoReplacements(t, replacements);
		
		return true;
	}
	
	bool RefreshGunFighter(int i, Transform t)
	{
		GunFighter entry = JsonManager.GetItemNoWarn<GunFighter>((int)rewards[i].item);
		if (entry == null)
		{
			return false;
		}
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["name" + i] = rewards[i].name;
		replacements["icon" + i] = entry.portrait;
		Util.DoReplacements(t, replacements);
		
		return true;
	}
	
	bool RefreshMultipleItems(int i, Transform t)
	{
		MultipleItems entry = JsonManager.GetItemNoWarn<MultipleItems>((int)rewards[i].item);
		if (entry == null)
		{
			return false;
		}
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		// For a bundle, the name comes from the bundle's own header rather than from the reward
		// entry.
		replacements["name" + i] = entry.headerEntry;
		replacements["icon" + i] = entry.icon;
		Util.DoReplacements(t, replacements);
		
		return true;
	}
	
	void CollectButtonClicked(MUIElement element)
	{
		// The flag on GUIDailyRewards covers the whole screen, so only one reward can be collected
		// per display even if buttons are clicked repeatedly.
		if (!GUIDailyRewards.instance.rewarded)
		{
			GUIDailyRewards.instance.rewarded = true;
			MultipleItemsEntry entry = (MultipleItemsEntry)element.customData;
			GUIRewardsManager.GiveReward(entry.item, entry.amount, Prefabs.instance.hints.reward, entry.RewardReplace);
			SaveDataInterface.Save();
		}
		GUIDailyRewards.instance.Refresh();
	}
}
