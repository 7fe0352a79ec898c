/*
 * A MultipleItems bundle is a store purchase made of currency packs, count items, fighters or
 * nested bundles. MultipleItemsEntry probes its reference as each type in a fixed order and uses
 * the first that resolves. MultipleItems caches derived lists and totals in a
 * NonStaticMultipleItemsData found by id, where null or -1 means not computed. descriptionEntry
 * joins coin, star, count-item and fighter fragments, each ending with the localized separator,
 * then trims the last separator. Refresh fills a store slot through name-keyed replacements, and
 * PurchaseSuccess records and grants the bundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticMultipleItemsData : NonStaticData
{
	/// <summary>
	/// Lazily built caches; null or -1 marks a value not yet computed.
	/// </summary>
	internal List<PurchasableCountEntry> pces;
	internal List<GunFighter> gfs;
	internal Dictionary<int, int> pceCount;
	internal int stars = -1;
	internal int coins = -1;
}

[Serializable]
public class MultipleItemsEntry
{
	[RequireType(typeof(ManagedEntry))]
	public ManagedEntryRef item;
	public int amount = 1;
	
	/// <summary>
	/// Scales amounts by this entry's count. For currency the base amount wins when its total is
	/// over 1, then premium; otherwise the singular heading is used with the premium total. Base
	/// 500 times 2 gives the plural heading with 1000 formatted as N0. Empty when GameData.instance
	/// is null.
	/// </summary>
	public string name
	{
		get
		{
			string result = string.Empty;
			// Probe order matters: an id is read as currency, then count item, then fighter, then
			// bundle.
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(item);
			if(rcpe != null && GameData.instance != null)
			{	
				if(rcpe.baseCurrencyAmount * amount > 1)
				{
					result = Util.GetLocalizedString(rcpe.pluralHeadingEntry, (rcpe.baseCurrencyAmount * amount).ToString("N0", GameData.instance.nfi));
				}
				else if(rcpe.premiumCurrencyAmount * amount > 1)
				{
					result = Util.GetLocalizedString(rcpe.pluralHeadingEntry, (rcpe.premiumCurrencyAmount * amount).ToString("N0", GameData.instance.nfi));
				}
				else
				{
					result = Util.GetLocalizedString(rcpe.headingEntry, (rcpe.premiumCurrencyAmount * amount).ToString("N0", GameData.instance.nfi));
				}
				return result;
			}
			PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(item);
			if(pce != null && GameData.instance != null)
			{
				if(pce.amount * amount > 1)
				{
					result = Util.GetLocalizedString(pce.pluralHeaderEntry, (pce.amount * amount).ToString("N0", GameData.instance.nfi));
				}
				else
				{
					result = Util.GetLocalizedString(pce.headerEntry, (pce.amount * amount).ToString("N0", GameData.instance.nfi));	
				}
				return result;
			}
			GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(item);
			if(gf != null && GameData.instance != null)
			{
				result = Util.GetLocalizedString(gf.nameEntry);
				return result;
			}
			MultipleItems mi = JsonManager.GetItemNoWarn<MultipleItems>(item);
			if(mi != null && GameData.instance != null)
			{
				result = Util.GetLocalizedString(mi.headerEntry);
				return result;
			}
			return result;
		}
	}
	
	/// <summary>
	/// Returns an empty reference when no probe resolves.
	/// </summary>
	public AssetManagerRef mysteryBoxIconMaterial
	{
		get
		{
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(item);
			if(rcpe != null)
			{
				return rcpe.mysteryBoxIconMaterial;
			}
			PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(item);
			if(pce != null)
			{
				return pce.mysteryBoxIconMaterial;
			}
			GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(item);
			if(gf != null)
			{
				return gf.mysteryBoxIconMaterial;
			}
			MultipleItems mi = JsonManager.GetItemNoWarn<MultipleItems>(item);
			if(mi != null)
			{
				return mi.mysteryBoxIconMaterial;
			}
			return string.Empty;
		}
	}
	
	/// <summary>
	/// A fighter supplies its portrait as the icon.
	/// </summary>
	public AssetManagerRef icon
	{
		get
		{
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(item);
			if(rcpe != null)
			{
				return rcpe.icon;
			}
			PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(item);
			if(pce != null)
			{
				return pce.icon;
			}
			GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(item);
			if(gf != null)
			{
				return gf.portrait;
			}
			MultipleItems mi = JsonManager.GetItemNoWarn<MultipleItems>(item);
			if(mi != null)
			{
				return mi.icon;
			}
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Currency uses the base total when positive, else the premium total. A nested bundle returns
	/// its composed text directly.
	/// </summary>
	public string description
	{
		get
		{
			string result = string.Empty;
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(item);
			if(rcpe != null && GameData.instance != null)
			{	
				if(rcpe.baseCurrencyAmount * amount > 0)
				{
					result = Util.GetLocalizedString(rcpe.descriptionEntry, (rcpe.baseCurrencyAmount * amount).ToString("N0", GameData.instance.nfi));
				}
				else
				{
					result = Util.GetLocalizedString(rcpe.descriptionEntry, (rcpe.premiumCurrencyAmount * amount).ToString("N0", GameData.instance.nfi));
				}
				return result;
			}
			PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(item);
			if(pce != null && GameData.instance != null)
			{
				result = Util.GetLocalizedString(pce.descriptionEntry, (pce.amount * amount).ToString("N0", GameData.instance.nfi));
				return result;
			}
			GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(item);
			if(gf != null && GameData.instance != null)
			{
				result = Util.GetLocalizedString(gf.descriptionEntry);
				return result;
			}
			MultipleItems mi = JsonManager.GetItemNoWarn<MultipleItems>(item);
			if(mi != null && GameData.instance != null)
			{
				result = mi.descriptionEntry;
				return result;
			}
			return result;
		}
	}
	
	/// <summary>
	/// Fills GUIHintManager's name, icon and text slots. A nested bundle matches no branch, so
	/// nothing is replaced.
	/// </summary>
	public void RewardReplace()
	{
		RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(item);
		if(rcpe != null)
		{
			Dictionary<string, object> replacementData = new Dictionary<string, object>();
			replacementData["name"] = name;
			replacementData["icon"] = rcpe.icon;
			replacementData["text"] = description;
			Util.DoReplacements(GUIHintManager.instance.transform, replacementData);
			return;
		}
		PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(item);
		if(pce != null)
		{
			Dictionary<string, object> replacementData = new Dictionary<string, object>();
			replacementData["name"] = name;
			replacementData["icon"] = pce.icon;
			replacementData["text"] = description;
			Util.DoReplacements(GUIHintManager.instance.transform, replacementData);
			return;
		}
		GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(item);
		if(gf != null)
		{
			Dictionary<string, object> replacementData = new Dictionary<string, object>();
			replacementData["name"] = name;
			replacementData["icon"] = gf.portrait;
			replacementData["text"] = description;
			Util.DoReplacements(GUIHintManager.instance.transform, replacementData);
			return;
		}
	}
}

[Serializable]
public class MultipleItems : SimplePurchasableData
{
	[NonSerialized]
	NonStaticMultipleItemsData _nonStaticData;
	
	public MultipleItemsEntry[] items;

	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef icon;
	[RequireType(typeof(Material))]
	public AssetManagerRef mysteryBoxIconMaterial;
	/// <summary>
	/// Static references shared by every bundle, used by coinsEntry, starsEntry and the separator
	/// lookups.
	/// </summary>
	[RequireType(typeof(RealCurrencyPurchaseEntry))]
	public static ManagedEntryRef coin = 1783370577;
	[RequireType(typeof(RealCurrencyPurchaseEntry))]
	public static ManagedEntryRef star = 1866420459;
	[RequireType(typeof(LocalizedStringEntry))]
	public static ManagedEntryRef nextEntry = 1010502025;
	
	internal NonStaticMultipleItemsData nonStaticData
	{
		get
		{
			if (_nonStaticData == null)
			{
				_nonStaticData = NonStaticData.FindById<NonStaticMultipleItemsData>(id);
			}
			return _nonStaticData;
		}
	}
	
	/// <summary>
	/// Each count item is added once per unit of its entry's amount, so an entry with amount 3 adds
	/// it three times.
	/// </summary>
	private List<PurchasableCountEntry> pces
	{
		get
		{
			if(nonStaticData.pces == null)
			{
				nonStaticData.pces = new List<PurchasableCountEntry>();
				foreach(MultipleItemsEntry e in items)
				{
					PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(e.item);
					if(pce != null)
					{
						for(int i = 0; i < e.amount; ++i)
						{
							nonStaticData.pces.Add(pce);
						}
					}
				}
			}
			return nonStaticData.pces;
		}
	}

	private List<GunFighter> gfs
	{
		get
		{
			if(nonStaticData.gfs == null)
			{
				nonStaticData.gfs = new List<GunFighter>();
				foreach(MultipleItemsEntry e in items)
				{
					GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(e.item);
					if(gf != null)
					{
						nonStaticData.gfs.Add(gf);
					}
				}
			}
			return nonStaticData.gfs;
		}
	}
	
	/// <summary>
	/// Total base currency over all currency entries; 100×2 plus 50×1 gives 250. It is cached after
	/// the first read.
	/// </summary>
	private int coins
	{
		get
		{
			if(nonStaticData.coins == -1)
			{
				nonStaticData.coins = 0;
				foreach(MultipleItemsEntry e in items)
				{
					RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(e.item);
					if(rcpe != null)
					{
						nonStaticData.coins += rcpe.baseCurrencyAmount * e.amount;
					}
				}
			}
			return nonStaticData.coins;
		}
	}
	
	/// <summary>
	/// The same as coins, but summing premium currency amounts.
	/// </summary>
	private int stars
	{
		get
		{
			if(nonStaticData.stars == -1)
			{
				nonStaticData.stars = 0;
				foreach(MultipleItemsEntry e in items)
				{
					RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(e.item);
					if(rcpe != null)
					{
						nonStaticData.stars += rcpe.premiumCurrencyAmount * e.amount;
					}
				}
			}
			return nonStaticData.stars;
		}
	}
	
	/// <summary>
	/// Each kind adds at most one fragment, because each fragment already aggregates every entry of
	/// that kind. Once both currency flags are set, currency probes are skipped and entries fall
	/// through to the count-item and fighter checks.
	/// </summary>
	internal string descriptionEntry
	{
		get
		{
			string result = string.Empty;
			string next = Util.GetLocalizedString(nextEntry);
			bool hasCoin = false;
			bool hasStar = false;
			bool hasPCE = false;
			bool hasGF = false;
			foreach(MultipleItemsEntry e in items)
			{
				if(!hasCoin || !hasStar)
				{
					RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(e.item);
					if(rcpe != null)
					{
						if(rcpe.baseCurrencyAmount > 0 && !hasCoin)
						{
							result += coinsEntry;
							hasCoin = true;
						}
						else if(!hasStar)
						{
							result += starsEntry;
							hasStar = true;
						}
						continue;
					}
				}
				if(!hasPCE)
				{
					PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(e.item);
					if(pce != null)
					{
						result += pcesEntry;
						hasPCE = true;
						continue;
					}
				}
				if(!hasGF)
				{
					GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(e.item);
					if(gf != null)
					{
						result += gfsEntry;
						hasGF = true;
						continue;
					}
				}
			}
			// Every fragment ends with the separator, so its length is cut from the end. Text no
			// longer than the separator is returned unchanged.
			if(result.Length > next.Length)
			{
				return result.Remove(result.Length - next.Length); //remove next string
			}
			return result;
		}
	}
	
	/// <summary>
	/// Groups by id and sums amount per occurrence. Because pces repeats entries, a count item of 5
	/// in an entry of 2 totals 10.
	/// </summary>
	private Dictionary<int, int> pceCount
	{
		get
		{
			if(nonStaticData.pceCount == null)
			{
				nonStaticData.pceCount = new Dictionary<int, int>();
				foreach(PurchasableCountEntry x in pces)
				{
					if(nonStaticData.pceCount.ContainsKey(x.id))
					{
						nonStaticData.pceCount[x.id] += x.amount;
					}
					else
					{
						nonStaticData.pceCount.Add(x.id, x.amount);
					}
				}			
			}
			return nonStaticData.pceCount;
		}
	}
	
	private string pcesEntry
	{
		get
		{
			string result = string.Empty;
			foreach(KeyValuePair<int, int> keyValue in pceCount)
			{
				PurchasableCountEntry pce = JsonManager.GetItem<PurchasableCountEntry>(keyValue.Key);
				if(pce == null)
				{
					// A missing entry stops the loop, and later fragments are dropped.
					return result;
				}
				if(keyValue.Value > 1)
				{
					result += Util.GetLocalizedString(pce.pluralHeaderEntry, keyValue.Value.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);
				}
				else
				{
					result += Util.GetLocalizedString(pce.headerEntry, keyValue.Value.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);
				}
			}
			return result;
		}
	}
	
	private string coinsEntry
	{
		get
		{
			string result = string.Empty;
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItem<RealCurrencyPurchaseEntry>(coin);
		
			if(rcpe == null || GameData.instance == null)
			{
				return result;
			}
			
			// Above 1 uses the plural heading, exactly 1 the singular one, and 0 leaves the text
			// empty.
			if(coins > 1)
			{
				result = Util.GetLocalizedString(rcpe.pluralHeadingEntry, coins.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);	
			}
			else if(coins > 0)
			{
				result = Util.GetLocalizedString(rcpe.headingEntry, coins.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);	
			}
			return result;
		}
	}
		
	private string starsEntry
	{
		get
		{
			string result = string.Empty;
			RealCurrencyPurchaseEntry rcpe = JsonManager.GetItem<RealCurrencyPurchaseEntry>(star);
		
			if(rcpe == null || GameData.instance == null)
			{
				return result;
			}
			
			if(stars > 1)
			{
				result = Util.GetLocalizedString(rcpe.pluralHeadingEntry, stars.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);	
			}
			else if(stars > 0)
			{
				result = Util.GetLocalizedString(rcpe.headingEntry, stars.ToString("N0", GameData.instance.nfi)) + Util.GetLocalizedString(nextEntry);	
			}
			return result;
		}
	}

	/// <summary>
	/// One name per fighter; duplicate fighters are listed again.
	/// </summary>
	private string gfsEntry
	{
		get
		{
			string result = string.Empty;
			foreach(GunFighter gf in gfs)
			{
				result += Util.GetLocalizedString(gf.nameEntry) + Util.GetLocalizedString(nextEntry);			
			}
			return result;
		}
	}

	protected override Transform CreateIfValid()
	{
		return (Transform)GameObject.Instantiate(AssetManager.GetAsset<Transform>("StoreEntry"));
	}

	/// <summary>
	/// Slot-indexed variant: every key carries i so several bundles can share one transform. Cost
	/// shows the base price when positive, else premium. The slot counts as maxxed when maxCount is
	/// positive and the inventory already holds that many.
	/// </summary>
	public void Refresh(Transform t, int i)
	{
		if(t == null)
		{
			return;
		}
		Dictionary<string, object> replacementData = new Dictionary<string, object>();
		replacementData["mi_" + i + "_toggle"] = true;
		replacementData["icon_" + i] = icon;
		replacementData["header_" + i] = headerEntry;
		replacementData["description_" + i + "_toggle"] = false;
		replacementData["description_long_" + i + "_toggle"] = true;
		replacementData["description_long_" + i] = descriptionEntry;
		replacementData["button_" + i] = new MUIButton.ButtonReplacementData(PurchaseClickCallback);
		if(baseCost > 0)
		{
			replacementData["cost_" + i] = baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacementData["cost_" + i] = premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacementData["base_" + i + "_toggle"] = baseCost > 0;
		replacementData["premium_" + i + "_toggle"] = premiumCost > 0;
		
		bool maxxed = maxCount > 0 && InventoryManager.instance.GetItemCount(item) >= maxCount;
		
		replacementData["deal_" + i + "_toggle"] = discount > 0 && !maxxed;
		replacementData["sold_out" + i + "_toggle"] = maxxed;

		replacementData["button_" + i + "_set_disabled"] = maxCount > 0 && InventoryManager.instance.GetItemCount(item) >= maxCount;
		Util.DoReplacements(t, replacementData);		
	}
	
	/// <summary>
	/// Same replacements as the slot-indexed version, using unsuffixed keys.
	/// </summary>
	public override void Refresh(Transform t)
	{
		if(t == null)
		{
			return;
		}
		Dictionary<string, object> replacementData = new Dictionary<string, object>();
		replacementData["mi_toggle"] = true;
		replacementData["icon"] = icon;
		replacementData["header"] = headerEntry;
		replacementData["description_toggle"] = false;
		replacementData["description_long_toggle"] = true;
		replacementData["description_long"] = descriptionEntry;
		replacementData["button"] = new MUIButton.ButtonReplacementData(PurchaseClickCallback);
		if(baseCost > 0)
		{
			replacementData["cost"] = baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacementData["cost"] = premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacementData["base_toggle"] = baseCost > 0;
		replacementData["premium_toggle"] = premiumCost > 0;
		
		bool maxxed = maxCount > 0 && InventoryManager.instance.GetItemCount(item) >= maxCount;
		
		replacementData["deal_toggle"] = discount > 0 && !maxxed;
		replacementData["sold_out_toggle"] = maxxed;

		replacementData["button_set_disabled"] = maxCount > 0 && InventoryManager.instance.GetItemCount(item) >= maxCount;
		Util.DoReplacements(t, replacementData);		
	}
		
	public override void PurchaseSuccess()
	{
		Analytics.Event("ItemPurchase." + displayName);
		EVTALIALogin.LogPurchase(displayName, id, 1, true);
		// One bundle item is added to the inventory under this id before the reward popup is
		// shown.
		InventoryManager.instance.AddItems(id, 1);
		GUIRewardsManager.GiveReward(id, Prefabs.instance.hints.reward);
		MUISounds.instance.PlayUISound(GUIStoreScreen.instance.purchaseSuccess);
	}
}

[Serializable]
public class MultipleItemsData
{
	public MultipleItems[] entries;
}
