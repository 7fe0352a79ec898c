using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A level's enemy substitutions, read by EnemySpawner.SpawnSetup: a random swap of ordinary
/// enemies, and for each endless loop one step along the replace-from/replace-with chain. The
/// defaults replace nothing.
/// </summary>
[System.Serializable]
public class LevelFlow
{
	/// <summary>
	/// Chance from 0 to 1 that an ordinary enemy is swapped for randomReplaceEnemy.
	/// </summary>
	public float randomReplaceChance = 0f;

	/// <summary>
	/// An empty name turns the random swap off.
	/// </summary>
	[RequireType(typeof(GameObject))]
	public AssetManagerRef randomReplaceEnemy = new AssetManagerRef();

	/// <summary>
	/// Index-aligned with loopReplaceEnemyWith: entry i becomes entry i once per loop.
	/// </summary>
	[RequireType(typeof(GameObject))]
	public List<AssetManagerRef> loopEnemyToReplace = new List<AssetManagerRef>();

	[RequireType(typeof(GameObject))]
	public List<AssetManagerRef> loopReplaceEnemyWith = new List<AssetManagerRef>();
}
