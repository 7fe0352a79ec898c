/*
 * Runs timed powerups. powerups and activePowerups are parallel lists, so index i of one pairs
 * with index i of the other; DoStart builds them, names each power and registers the handler on
 * GunThrower.instance. StartPowerup spends one inventory item, spawns the player and screen
 * effects, arms the timer for timed powers and reports use to analytics and challenges. Update
 * counts the timers down and calls EndPowerup at zero to destroy the effects. EffectActive reports
 * whether a running timed power has a given effect. DoStart runs from Start or from the first
 * Update, whichever comes first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PowerupStats
{
	/// <summary>
	/// Key used both for the Item entries dictionary and for InventoryManager counts.
	/// </summary>
	public int inventoryItem;
	/// <summary>
	/// Zero or less means the power is not timed: its effects spawn, but no timer is armed.
	/// </summary>
	public float duration;
	public PowerupEffect effect;
	public Transform screenEffect;
	public Transform playerEffect;

	internal string name;
	internal int useCount;
}

public class ActivePowerup
{
	public float timeLeft;
	public Transform screenEffect;
	public Transform playerEffect;

	// doesn't clear the 'timeLeft'
	internal void DestroyEffects (PowerupStats powerup)
	{
		if (playerEffect != null)
		{
			Pool.Destroy(playerEffect.gameObject,powerup.playerEffect);
			playerEffect = null;
		}
		if (screenEffect != null)
		{
			Pool.Destroy(screenEffect.gameObject,powerup.screenEffect);
			screenEffect = null;
		}
	}
}

public class PowerupHandler : MonoBehaviour
{
	public List<PowerupStats> powerups;
	public List<ActivePowerup> activePowerups;

	GunThrower thrower;

	/// <summary>
	/// Guards DoStart so it runs only once, whether Update or Start reaches it first.
	/// </summary>
	bool started = false;

	void Start ()
	{
		if (!started) DoStart();
	}


	void DoStart ()
	{
		activePowerups = new List<ActivePowerup>();
		for (int i=0; i<powerups.Count; ++i)
		{
			activePowerups.Add(new ActivePowerup());
			powerups[i].name = JsonManager.ManagedEntriesDictionary[typeof(Item)][powerups[i].inventoryItem].displayName;
			powerups[i].useCount = 0;
		}
		thrower = GunThrower.instance;
		thrower.powerups = this;
		
		started = true;
	}


	void Update ()
	{
		if (!started) DoStart();
		for (int i=0; i<activePowerups.Count; ++i)
		{
			ActivePowerup powerup = activePowerups[i];
			if (powerup.timeLeft > 0.0f)
			{
				powerup.timeLeft -= Time.deltaTime;
				// Clamping to 0 before EndPowerup makes EffectActive report false from this frame
				// on.
				if (powerup.timeLeft <= 0.0f)
				{
					powerup.timeLeft = 0.0f;
					EndPowerup(i);
				}
			}
		}
	}


	public void StartPowerup (int index)
	{
		
		// do nothing if this powerup index is out of range (this happens if we try to activate
		// a nonexistent Power using a hot key)
		if (index >= powerups.Count)
		{
			return;
		}
		
		int item = powerups[index].inventoryItem;
		int count = InventoryManager.instance.GetItemCount(item);
		// With none owned, nothing is spent and nothing is started.
		if (count == 0)
		{
			Debug.Log ("you don't own any "+ powerups[index].name);
			return;
		}
		
		InventoryManager.instance.AddItems(item,-1);
		
		PowerupStats power = powerups[index];
		ActivePowerup active = activePowerups[index];
		// Re-activating a running power first removes the old effects. The timer is overwritten
		// below.
		if (active.timeLeft > 0.0f)
		{
			active.DestroyEffects(power);
		}

		GunEnemy player = thrower.spawner.player;

		Transform playerEffect = null;
		Transform screenEffect = null;
		// Unity's bool conversion treats an unassigned Transform as false.
		if (power.playerEffect)
		{
			playerEffect = Pool.Instantiate(power.playerEffect,player.GetCenterPoint(),player.transform.rotation);
			// Parenting to the player makes the effect follow them.
			playerEffect.parent = player.transform;
		}
		if (power.screenEffect)
		{
			screenEffect = Pool.Instantiate(power.screenEffect,power.screenEffect.position,power.screenEffect.rotation);
		}
		// Only a positive duration arms the timer and records the effect instances for EndPowerup.
		if (power.duration > 0.0f)
		{
			active.timeLeft = power.duration;
			active.playerEffect = playerEffect;
			active.screenEffect = screenEffect;
		}


		if (power.effect == PowerupEffect.Dice)
		{
			thrower.spawner.RandomlyRevive();	// IF THE DICE POWERUP 
		}


		power.useCount++;
		int useCountFull = power.useCount;
		int useCountSession= useCountFull;
		switch (power.effect)
		{
			case PowerupEffect.Dice:
				AnalyticsManager.LevelAndSessionCounter("Used.Dice");
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UsedRevivePowerup,useCountFull,thrower.spawner);
				// Session totals add the stored GameData counter to this level's use count. For
				// example, 2 uses here plus 5 stored report 7.
				useCountSession += GameData.instance.revivePowerupUses;
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalRevivePowerup,useCountSession,thrower.spawner);
				break;
			case PowerupEffect.Invincible:
				AnalyticsManager.LevelAndSessionCounter("Used.Invincibility");
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UsedInvinciblePowerup,useCountFull,thrower.spawner);
				useCountSession += GameData.instance.invinciblePowerupUses;
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalInvinciblePowerup,useCountSession,thrower.spawner);
				break;
			case PowerupEffect.Infinity:
				AnalyticsManager.LevelAndSessionCounter("Used.InfiniteAmmo");
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UsedAmmoPowerup,useCountFull,thrower.spawner);
				useCountSession += GameData.instance.ammoPowerupUses;
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalAmmoPowerup,useCountSession,thrower.spawner);
				// Infinite ammo also sets both of the player's reload timers to 0.1.
				GunThrower.instance.spawner.player.reloadTimer = 0.1f;
				GunThrower.instance.spawner.player.backgroundReloadTimer = 0.1f;
				break;
		}
	}


	public void EndPowerup (int index)
	{
		PowerupStats power = powerups[index];
		// Only timed powers have stored effects to destroy.
		if (power.duration > 0.0f)
		{
			ActivePowerup active = activePowerups[index];
			active.DestroyEffects(power);
		}
	}


	public bool EffectActive (PowerupEffect effect)
	{
		// Any matching entry with time left is enough; several entries may share the same effect.
		for (int i=0; i<activePowerups.Count; ++i)
		{
			PowerupStats power = powerups[i];
			if (power.effect == effect)
			{
				ActivePowerup active = activePowerups[i];
				if (active.timeLeft > 0.0f)
				{
					return (true);
				}
			}
		}
		return (false);
	}
}
