/*
 * Grants a catalogue entry as a reward, applying it to inventory, currency or fighter data and
 * optionally showing a popup at a transform. The overloads fill in amount 1, no transform and no
 * replacement. The main GiveReward tries the entry as each reward type in turn and passes it to
 * that type's Reward method. The MultipleItems type is handled by recursing into GiveReward for
 * each of its entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIRewardsManager:MonoBehaviour
{
	public static void	GiveReward(ManagedEntryRef mer)
	{
		GiveReward(mer, 1, null, null);
	}
	
	public static void	GiveReward(ManagedEntryRef mer, int i)
	{
		GiveReward(mer, i, null, null);
	}
	
	public static void	GiveReward(ManagedEntryRef mer, Transform t)
	{ 
		GiveReward(mer, 1, t, null);
	}
	
	public static void	GiveReward(ManagedEntryRef mer, Transform t, GUIHintManager.Replace r)
	{ 
		GiveReward(mer, 1, t, r);
	}
	
	public static void	GiveReward(ManagedEntryRef mer, int i, Transform t)
	{
		GiveReward(mer, i, t, null);
	}
		
	public static void	GiveReward(ManagedEntryRef mer, int i, Transform t, GUIHintManager.Replace r)
	{
		// The type is chosen by the first successful lookup, in the order real-currency, count,
		// fighter, multiple items. An id that matches none of them grants nothing.
		if(DebugSettings.DisableRewards)
			return;
		
		RealCurrencyPurchaseEntry	rcpt = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(mer);
		
		if(rcpt != null)
		{
			RewardRealCurrencyPurchaseEntry(rcpt, i, t, r);
		}
		else
		{
			PurchasableCountEntry	pct = JsonManager.GetItemNoWarn<PurchasableCountEntry>(mer);
			
			if(pct != null)
			{
				RewardPurchasableCountEntry(pct, i, t, r);
			}
			else
			{
				GunFighter	gf = JsonManager.GetItemNoWarn<GunFighter>(mer);
				
				if(gf != null)
				{
					RewardGunFighter(gf, t, r);
				}
				else
				{
					MultipleItems	mi = JsonManager.GetItemNoWarn<MultipleItems>(mer);
					
					if(mi != null)
					{
						// Each entry uses its own amount and replacement. The r passed in is
						// ignored here.
						foreach(MultipleItemsEntry mie in mi.items)
						{
							GiveReward(mie.item.id, mie.amount, t, mie.RewardReplace);
						}
					}
				}
			}
		}
	}
	
	public static void	RewardGunFighter(GunFighter gf, Transform t, GUIHintManager.Replace r)
	{
		Analytics.Event("ItemReward." + gf.displayName);
		EVTALIALogin.LogPurchase(gf.displayName, gf.id, 1, false);
		
		// A new fighter is owned, selected, shown and saved. The amount i does not apply to
		// fighters.
		if(!gf.owned)
		{
			gf.owned = true;
			GUISquadSelectScreen.selected = gf;
			
				if(r == null)
					r = gf.RewardReplace;
				
				if(t != null)
					GUIHintManager.instance.ShowReward(t, r);
			
			SaveDataInterface.Save();
		}
		else
		{
			// A boost is an index into its price array, so Length - 1 is its cap. Capped stats
			// enter the list as int.MaxValue so they never win. Example: boosts 2, 1, capped, 1, 3
			// give [2, 1, Max, 1, 3], and only index 1 or 3 can be picked. If every stat is
			// capped, an owned fighter gets nothing.
			if(gf.healthBoost < gf.tierEntry.priceHealth.Length - 1 ||
				gf.ammoBoost < gf.tierEntry.priceAmmo.Length - 1 ||
				gf.damageBoost < gf.tierEntry.priceDamage.Length - 1 ||
				gf.reloadBoost < gf.tierEntry.priceReloadTime.Length - 1 ||
				gf.specialBoost < gf.tierEntry.priceSpecial.Length - 1)
			{
				List<int> upgradesAbleToGet = new List<int>();
				
				upgradesAbleToGet.Add(gf.healthBoost < gf.tierEntry.priceHealth.Length - 1 ? gf.healthBoost : int.MaxValue);
				upgradesAbleToGet.Add(gf.ammoBoost < gf.tierEntry.priceAmmo.Length - 1 ? gf.ammoBoost : int.MaxValue);
				upgradesAbleToGet.Add(gf.damageBoost < gf.tierEntry.priceDamage.Length - 1 ? gf.damageBoost : int.MaxValue);
				upgradesAbleToGet.Add(gf.reloadBoost < gf.tierEntry.priceReloadTime.Length - 1 ? gf.reloadBoost : int.MaxValue);
				upgradesAbleToGet.Add(gf.specialBoost < gf.tierEntry.priceSpecial.Length - 1 ? gf.specialBoost : int.MaxValue);
				
				// Rerolls until the chosen stat is at the lowest level, so upgrades go to the
				// least upgraded stat below its cap, picked at random among ties.
				int index = Random.Range(0, upgradesAbleToGet.Count);
				
				for(int i = 0; i < upgradesAbleToGet.Count; i++)
				{
					if(upgradesAbleToGet[index] > upgradesAbleToGet[i])
					{
						index = Random.Range(0, upgradesAbleToGet.Count);
						i = -1;
					}
				}
				
				switch(index)
				{
					case 0:
						gf.healthBoost += 1;
						break;
					case 1:
						gf.ammoBoost += 1;
						break;
					case 2:
						gf.damageBoost += 1;
						break;
					case 3:
						gf.reloadBoost += 1;
						break;
					case 4:
						gf.specialBoost += 1;
						break;
				}				
				
				// The upgrade is itself granted as a reward so its popup shows at the same
				// transform.
				GiveReward(GUIMysteryBoxScreen.instance.upgradeID, t);
			}
		}
	}
	
	public static void	RewardPurchasableCountEntry(PurchasableCountEntry pce, int i, Transform t, GUIHintManager.Replace r)
	{
		Analytics.Event("ItemReward." + pce.displayName);
		EVTALIALogin.LogPurchase(pce.displayName, pce.item.id, pce.amount * i, false);
		
		// Adds the entry's amount times i: an amount of 5 with i of 3 adds 15.
		InventoryManager.instance.AddItems(pce.item.id, pce.amount * i);
		SaveDataInterface.Save();
		if(GUISummaryScreen.instance != null && GUISummaryScreen.instance.gameObject.activeSelf)
			GUISummaryScreen.instance.Refresh();
		
		if(r == null)
		{	
			// With no replacement given and i above 1, a temporary MultipleItemsEntry supplies a
			// popup that includes the count.
			if(i > 1)
			{
				MultipleItemsEntry mie = new MultipleItemsEntry();
				
				mie.amount = i;
				
				mie.item = pce.id;
				r = mie.RewardReplace;
			}
			else
			{
				r = pce.RewardReplace;
			}
		}
		
		if(t != null)
			GUIHintManager.instance.ShowReward(t, r);
	}
	
	public static void	RewardRealCurrencyPurchaseEntry(RealCurrencyPurchaseEntry rcpe, int i, Transform t, GUIHintManager.Replace r)
	{
		Analytics.Event("ItemReward." + rcpe.displayName);
		EVTALIALogin.LogPurchase(rcpe.displayName, rcpe.id, i, false);
		
		// Both currencies are credited i times, each by its own amount.
		GameData.instance.baseCurrency += rcpe.baseCurrencyAmount * i;
		GameData.instance.premiumCurrency += rcpe.premiumCurrencyAmount * i;
		SaveDataInterface.Save();
		if(GUISummaryScreen.instance != null && GUISummaryScreen.instance.gameObject.activeSelf)
			GUISummaryScreen.instance.Refresh();
		
		if(r == null)
		{
			if(i > 1)
			{
				MultipleItemsEntry mie = new MultipleItemsEntry();
				
				mie.amount = i;
				
				mie.item = rcpe.id;
				r = mie.RewardReplace;
			}
			else
			{
				r = rcpe.RewardReplace;
			}
		}
		
		if(t != null)
			GUIHintManager.instance.ShowReward(t, r);
	}
}
