/*
 * Runtime state of one gun fighter, kept apart from the loaded data and found by id. A fighter
 * starts locked, newly unlocked and due for refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticGunFighterData : NonStaticData
{
	/// <summary>
	/// Static, so one list of player ids is shared by every fighter.
	/// </summary>
	internal static List<int> deadPlayers = new List<int>();
	/// <summary>
	/// Static, so a single flag applies to every fighter, alongside the per-fighter refresh below.
	/// </summary>
	internal static bool refreshAll = true;
	internal bool refresh = true;
	internal bool locked = true;
	internal bool newlyUnlocked = true;
	internal bool animationPlayed;
	internal bool onSale;
	internal bool endlessDead;
	internal DateTime cooldownEnds = DateTime.MinValue;	
	internal LootTable lootTable;
	internal LootTable hitLootTable;
	internal LootTable stealLootTable;
	internal GunEntry gun;
	internal Squad squad;
	internal Tier tier;
	internal int inShellSquadIndex = -1;
	internal int statHealth;
	internal int statAmmo;
	internal int statDamage;
	internal int statReload;
	internal int statSpecial;
}
