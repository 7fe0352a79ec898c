/*
 * A store entry for a multi-step upgrade in which each step is an Item. The current level is the
 * index of the first step whose item count in the inventory is zero; for example, if steps 0 and 2
 * are owned out of three, the level is 1. Refresh fills the UI from that step,
 * PurchaseClickCallback buys it and then refreshes the list entries, and GetNextUpgradeCost
 * reports its price.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// ------------------------------------------------------------------------
[System.Serializable]
public class UpgradableItemPartialEntry
{
	[RequireType (typeof(Item))]
	[DefaultNameField]
	public ManagedEntryRef item;
	public string description;
	public int baseCurrencyCost;
}

// ------------------------------------------------------------------------
[System.Serializable]
public class UpgradableItemEntry : InGamePurchasableData
{
	[DefaultNameField]
	public string header;
	[RequireType (typeof(Texture2D))]
	public AssetManagerRef icon;
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;

	/// <summary>
	/// Upgrade steps in purchase order. When empty, the level is 0 and the item shows as fully
	/// upgraded.
	/// </summary>
	public UpgradableItemPartialEntry[] individualItems = new UpgradableItemPartialEntry[0];

	public string fullyUpgradedDescription = "This item is fully upgraded.";

	// ------------------------------------------------------------------------
	public static event Action UpgradableItemPurchased;

	protected override Transform CreateIfValid ()
	{
		// Uses the prefab set on this entry, otherwise the default "UpgradableItemEntry" asset.
		if (prefab != null && prefab != String.Empty) 
			return (Transform)GameObject.Instantiate (AssetManager.GetAsset<Transform> (prefab));
		else
			return (Transform)GameObject.Instantiate (AssetManager.GetAsset<Transform> ("UpgradableItemEntry"));
	}

	public override void Refresh (Transform t)
	{
		int it = GetLevelIndex ();

		string description = String.Empty;
		string cost = String.Empty;
		string textureSheetName = String.Empty;

		// A level equal to the step count means every step is owned, so the price is cleared and
		// the money icon is hidden.
		if (it == individualItems.Length) 
		{
			cost = String.Empty;
			textureSheetName = "mui_hide";
			description = fullyUpgradedDescription;
		} else 
		{
			description = individualItems [it].description;
			cost = individualItems[it].baseCurrencyCost.ToString("N0", GameData.instance.nfi);
			textureSheetName = "mui_show";
		}

		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["icon"] = icon.name;
		replacements["header"] = header;
		replacements["description"] = description;
		replacements["price"] = cost;
		replacements["button"] = new MUIButton.ButtonReplacementData (PurchaseClickCallback, this);
		replacements["money_icon"] = textureSheetName;

		// update upgrade indicators
		for (int i = 0; i < individualItems.Length; ++i) 
		{
			// Example with three steps at level 2: upgrade0 and upgrade1 show, and upgrade2 is
			// hidden.
			if (it > i)
				replacements["upgrade" + i] = "mui_show";
			else
				replacements["upgrade" + i] = "mui_hide";
		}

		Util.DoReplacements(t, replacements);
	}

	// ------------------------------------------------------------------------
	public void PurchaseClickCallback(MUIElement element)
	{
		int it = GetLevelIndex ();
		if (it < individualItems.Length) 
		{
			// Buys with the step's base cost as the first price argument and 0 as the second, for
			// the step's item id.
			if (InventoryManager.instance.AttemptPurchase (individualItems[it].baseCurrencyCost, 0, individualItems[it].item.id))
			{
				if (UpgradableItemPurchased != null) 
					UpgradableItemPurchased();

				string itemCost = individualItems[it].baseCurrencyCost.ToString("N0", GameData.instance.nfi);

				// The level index is read again here, after the purchase attempt.
				string place = header + " " + GetLevelIndex () + " ($" + itemCost + ")";

				AnalyticsManager.SessionStart ();
				AnalyticsManager.GlobalEvent ("ItemPurchase.Upgrade", place);
				AnalyticsManager.SessionEvent ("ItemPurchase.Upgrade", place);
				AnalyticsManager.ReportSession ();
			}

			// Refreshes the list even when the purchase fails.
			ListEntryData.RefreshEntries (element);
		}
	}

	// ------------------------------------------------------------------------
	public int GetLevelIndex()
	{
		// Declared outside the loop so that, when every step is owned, the loop ends with i equal
		// to the step count.
		int i = 0; // don't want to have an extra variable to keep outside of loop
		for (i = 0; i  < individualItems.Length; ++i)
		{
			UpgradableItemPartialEntry entry = individualItems[i];
			if (InventoryManager.instance.GetItemCount ( (int) entry.item ) == 0) 
			{
				return i;
			}
		}
		return i;
	}

	// ------------------------------------------------------------------------
	public int GetNextUpgradeCost()
	{
		// Reads the step at the level index; returns 0 when that step doesn't exist, which
		// is the fully upgraded case.
		int it = GetLevelIndex ();
		if (it < individualItems.Length)
			return individualItems [it].baseCurrencyCost;
		else
			return 0;
	}
}
