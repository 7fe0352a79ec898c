/*
 * Defines what a box can drop and picks one drop by weighted random roll. An entry marked
 * rewardOnce is skipped by all three methods once the inventory holds at least amountRequired of
 * its item. Roll, CountAtRarity and GetNthEntryAtRarity therefore all see the same filtered list.
 */
using UnityEngine;
using System;

[Serializable]
public class BoxEntry
{
	public MultipleItemsEntry item;
	[SerializeField] internal int amountRequired;
	public float weight;
	public Rarity displayRarity;
	[RequireType(typeof(GameObject))]
	public AssetManagerRef popup;
	[SerializeField] internal bool rewardOnce;
}

[Serializable]
public class BoxContents : ManagedEntry
{
	public BoxEntry[] loot;
	[RequireType(typeof(Item))]
	public ManagedEntryRef box;
	
	/// <summary>
	/// Recomputed from scratch on every Roll, because the rewardOnce filter can change between
	/// rolls.
	/// </summary>
	float totalWeight;
	public BoxEntry Roll()
	{	
		totalWeight = 0;
		for (int i = 0; i < loot.Length; ++i)
		{
			if (loot[i].rewardOnce && InventoryManager.instance.GetItemCount(loot[i].item.item.id) >= loot[i].amountRequired)
			{
				continue;
			}
			totalWeight += loot[i].weight;
		}
				
		// Example: with weights 1 and 3 and nothing filtered, the total is 4. A Random.value of
		// 0.5 gives r = 2. Subtracting 1 leaves 1, and subtracting 3 gives -2, so the second entry
		// is returned.
		float r = totalWeight * UnityEngine.Random.value;
		for (int i = 0; i < loot.Length; ++i)
		{
			if (loot[i].rewardOnce && InventoryManager.instance.GetItemCount(loot[i].item.item.id) >= loot[i].amountRequired)
			{
				continue;
			}
			r -= loot[i].weight;
			if (r <= 0)
			{
				return loot[i];
			}
		}
		// Reached when loot is empty or every entry has been filtered out.
		Debug.LogError("no loot found in box!  this is an error!");
		return null;
	}
	
	internal int CountAtRarity(Rarity rarity)
	{
		int count = 0;
		for (int i = 0; i < loot.Length; ++i)
		{
			if (loot[i].rewardOnce && InventoryManager.instance.GetItemCount(loot[i].item.item.id) >= loot[i].amountRequired)
			{
				continue;
			}
			
			if (loot[i].displayRarity == rarity)
			{
				++count;
			}
		}
		return count;
	}
	
	internal BoxEntry GetNthEntryAtRarity(Rarity rarity, int index)
	{
		for (int i = 0; i < loot.Length; ++i)
		{
			if (loot[i].rewardOnce && InventoryManager.instance.GetItemCount(loot[i].item.item.id) >= loot[i].amountRequired)
			{
				continue;
			}
			if (loot[i].displayRarity == rarity)
			{
				// The index is zero-based, so index 0 returns the first entry at that rarity. An
				// index of CountAtRarity or more falls through to the throw.
				--index;
				if (index < 0)
				{
					return loot[i];
				}
			}
		}
		throw new ArgumentOutOfRangeException();
	}
}
