using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's coins (base currency), stars (premium currency) and item counts. Saved with the
/// other Saveables under InventoryManager_baseCurrency, InventoryManager_premiumCurrency and
/// InventoryManager_items, the last as "id:count" pairs joined by ';'. Starting values come from
/// InventoryData.
/// </summary>
public class InventoryManager : Saveable
{
	public static InventoryManager instance
	{
		get
		{
			return Singleton<InventoryManager>.instance;
		}
	}

	public int baseCurrency { get; set; }

	public int premiumCurrency { get; set; }

	/// <summary>
	/// Counts by item id; an id missing here has a count of 0.
	/// </summary>
	private Dictionary<int, int> itemCounts = new Dictionary<int, int>();

	/// <summary>
	/// Refuses, changing nothing, when either price is more than the player holds; otherwise pays
	/// both prices and grants one of the item.
	/// </summary>
	public bool AttemptPurchase(int baseCost, int premiumCost, int itemId)
	{
		if (!Pay(baseCost, premiumCost))
		{
			return false;
		}
		AddItems(itemId, 1);
		return true;
	}

	/// <summary>
	/// As above, granting every listing with its count.
	/// </summary>
	public bool AttemptPurchase(int baseCost, int premiumCost, ItemListing[] items)
	{
		if (!Pay(baseCost, premiumCost))
		{
			return false;
		}
		foreach (ItemListing listing in items)
		{
			AddItems(listing.id.id, listing.numberOfItems);
		}
		return true;
	}

	bool Pay(int baseCost, int premiumCost)
	{
		if (baseCurrency < baseCost || premiumCurrency < premiumCost)
		{
			return false;
		}
		baseCurrency -= baseCost;
		premiumCurrency -= premiumCost;
		return true;
	}

	public int GetItemCount(int itemId)
	{
		int count;
		itemCounts.TryGetValue(itemId, out count);
		return count;
	}

	public void SetItemCount(int itemId, int count)
	{
		itemCounts[itemId] = count;
	}

	/// <summary>
	/// A negative count takes items away.
	/// </summary>
	public void AddItems(int itemId, int count)
	{
		SetItemCount(itemId, GetItemCount(itemId) + count);
	}

	/// <summary>
	/// Back to the starting coins, stars and items of InventoryData.
	/// </summary>
	void Reset()
	{
		itemCounts.Clear();
		baseCurrency = 0;
		premiumCurrency = 0;
		InventoryData data = (InventoryData)JsonManager.GetJsonData(typeof(InventoryData));
		if (data == null)
		{
			return;
		}
		baseCurrency = data.defaultBaseCurrency;
		premiumCurrency = data.defaultPremiumCurrency;
		if (data.defaultItems != null)
		{
			foreach (ItemListing listing in data.defaultItems)
			{
				AddItems(listing.id.id, listing.numberOfItems);
			}
		}
	}

	public override void AddDefaults()
	{
		Reset();
		AddDictionaryValue("baseCurrency", baseCurrency);
		AddDictionaryValue("premiumCurrency", premiumCurrency);
		AddDictionaryValue("items", ItemsToString());
	}

	public override void Save()
	{
		SetDictionaryValue("baseCurrency", baseCurrency);
		SetDictionaryValue("premiumCurrency", premiumCurrency);
		SetDictionaryValue("items", ItemsToString());
	}

	public override void Load()
	{
		baseCurrency = (int)GetDictionaryValue("baseCurrency");
		premiumCurrency = (int)GetDictionaryValue("premiumCurrency");
		StringToItems((string)GetDictionaryValue("items"));
	}

	/// <summary>
	/// Zero counts are left out, so {5: 2, 9: 0, 12: 1} gives "5:2;12:1".
	/// </summary>
	string ItemsToString()
	{
		List<int> ids = new List<int>(itemCounts.Keys);
		ids.Sort();
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		foreach (int id in ids)
		{
			if (itemCounts[id] != 0)
			{
				if (s.Length > 0)
				{
					s.Append(';');
				}
				s.Append(id).Append(':').Append(itemCounts[id]);
			}
		}
		return s.ToString();
	}

	/// <summary>
	/// Replaces every count with those in s; a malformed pair is logged and skipped.
	/// </summary>
	void StringToItems(string s)
	{
		itemCounts.Clear();
		foreach (string pair in s.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = pair.Split(':');
			int id, count;
			if (parts.Length == 2 && int.TryParse(parts[0], out id) && int.TryParse(parts[1], out count))
			{
				itemCounts[id] = count;
			}
			else
			{
				Debug.LogError("Bad inventory entry " + pair);
			}
		}
	}
}
