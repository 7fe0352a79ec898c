/*
 * LootTable performs drop rolls. Each roll passes a dropChance test and then picks one loot entry
 * by weight. The number of rolls is numberOfRolls scaled by a bonus multiplier, unless
 * ignoreComboBonus pins the multiplier to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LootEntry
{
	[RequireType(typeof(GameObject))]
	public AssetManagerRef drop;
	public float weight;
}

[Serializable]
public class LootTable : ManagedEntry
{
	public bool ignoreComboBonus = false;
	public float dropChance;
	public LootEntry[] loot;
	/// <summary>
	/// Summed once on the first successful roll and kept; later weight edits are not picked up.
	/// </summary>
	private float totalWeight = 0;
	public int numberOfRolls = 1;
	
	public List<Transform> Roll(float bonusMultiplier)
	{
		List<Transform> result = new List<Transform>();
		if(ignoreComboBonus)
		{
			bonusMultiplier = 1;
		}
		// The comparison uses floats. numberOfRolls 1 with bonus 1.5 gives j = 0 and 1, so 2
		// rolls.
		for(int j = 0; j < numberOfRolls * bonusMultiplier; j++)
		{
			float groupWinner = UnityEngine.Random.value;
			if(groupWinner < dropChance)
			{
				if(totalWeight == 0f)
				{
					for(int i = 0; i < loot.Length; ++i)
					{
						totalWeight += loot[i].weight;
					}
				}
				// Subtracts weights until the remainder goes negative. With weights [1, 3], total
				// 4 and a random 0.5, drop is 2; 2 minus 1 is 1, and 1 minus 3 is -2, which picks
				// entry 1.
				float drop = totalWeight * UnityEngine.Random.value;
				for(int i = 0; i < loot.Length; ++i)
				{
					drop -= loot[i].weight;
					if(drop < 0)
					{
						result.Add(AssetManager.GetAsset<Transform>(loot[i].drop.name));
						break;
					}
				}
			}
		}
		return result;
	}
}

[Serializable]
public class LootTableData
{
	public LootTable[] entries;
}
