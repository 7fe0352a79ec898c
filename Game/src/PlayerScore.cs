/*
 * Per-player tallies of hits, kills, damage, combos, boxes, dodges and shots, plus score and
 * money. Both setters flag GunfightHud to refresh, and score increases also add to the spawner
 * player's totalScore. Scoring methods multiply points by the combo bonus and by any active power
 * multiplier, then truncate to int. Update must run each frame to let the combo time out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScore
{
	public int killCount;
	public int misses;
	public int hits;
	public int overkillHits;
	public int flashingHits;
	public float damageDone;
	public int hitsTaken;
	public float damageTaken;
	public float comboTimer;
	public float comboValue;
	public List<int> combos;
	public List<int> boxes;
	public bool used;
	public int deaths;
	public int bulletsDodged;
	public int bulletsShot;


	// Score and money setters update the GunfightHud automatically,
	// so we don't have to find all of the places we might change them.
	private int _score;
	public int score
	{
		get { return _score; }
		// Only increases feed totalScore. Going from 100 to 150 adds 50, and lowering the score
		// adds nothing.
		set
		{
			if (GunThrower.instance != null && GunThrower.instance.spawner != null && GunThrower.instance.spawner.player != null)
			{
				if (value > _score)
				{
					GunThrower.instance.spawner.player.totalScore += value - _score;
				}
			}
			_score = value;

			if (GunfightHud.instance != null) GunfightHud.instance.updateCoinsAndPoints = true;
		}
	}


	private int _money;
	public int money
	{
		get	{ return _money; }
		set
		{
			_money = value;

			if (GunfightHud.instance != null) GunfightHud.instance.updateCoinsAndPoints = true;
		}
	}


	public PlayerScore ()
	{
		killCount = 0;
		misses = 0;
		hits = 0;
		overkillHits = 0;
		flashingHits = 0;
		damageDone = 0.0f;
		hitsTaken = 0;
		damageTaken = 0.0f;
		// Going through the setters raises the HUD refresh flag, and ClearCombo starts the combo
		// at 1.
		score = 0;
		money = 0;
		ClearCombo();
		boxes = new List<int>();
		combos = new List<int>();
		used = false;
		deaths = 0;
		bulletsDodged = 0;
		bulletsShot = 0;
	}


	public void Update (bool enemyIsBallistic)
	{
		comboTimer -= Time.deltaTime;
		if (comboTimer < 0.0f)
		{
			// Against a ballistic enemy the combo is held by re-arming the timer at 0.01 instead
			// of being cleared.
			if (enemyIsBallistic)
			{
				comboTimer = 0.01f;
			}
			else
			{
				ClearCombo();
			}
		}
	}


	public void ScoreHit (GunEnemy target, float damage, bool overkill)
	{
		if (overkill)
		{
			overkillHits++;
		}
		else
		{
			hits++;
		}
		damageDone += damage;

		// Only targets with a bonus of exactly 1.0 add a full combo step; any other value adds
		// 0.001.
		if (target.comboScoreBonus == 1.0f)
		{
			comboValue += 1.0f;
		}
		else
		{
			comboValue += 0.001f;
		}

		if (comboValue >= GameTuningParameters.instance._maxCombo)
		{
			comboValue = GameTuningParameters.instance.maxCombo;
		}

		comboTimer = GameTuningParameters.instance.shootComboTime;
	}


	public void SetComboForLockons (float value)
	{
		comboValue = value;
		comboTimer = 0.01f;	// just don't let it expire right here
	}
	
	
	public void ScoreKill (GunEnemy target)
	{
		killCount++;

		// An effectiveness of 0 means no active power has this effect, so the multiplier falls
		// back to 1.
		float bonusMult = target.spawner.player.ActivePowerEffectiveness(SquadPowerEffect.ScoreMultiplier);
		if (bonusMult == 0)	// If none of the active powers have this powereffect...
		{
			bonusMult = 1.0f;
		}
		// For example, pointvalue 100, combo bonus 2.5 and multiplier 1 add 250.
		score += (int)(target.gunFighter.pointvalue * PlayerScore.GetScoreBonus(target.comboScoreBonus) * bonusMult);
	}
	
	
	public void ScoreMiss ()
	{
		misses++;
	}


	/// <summary>
	/// combos[k] counts combos of size k+1. The list is padded with zeros on demand, so combo 3 on
	/// an empty list adds three zeros and then increments index 2.
	/// </summary>
	public void ScoreCombo (int combo)
	{
		int comboLevel = combo-1;

		if (comboLevel >= GameTuningParameters.instance._maxCombo-1)
		{
			comboLevel = GameTuningParameters.instance.maxCombo-1;
		}

		while (comboLevel >= combos.Count)
		{
			combos.Add (0);
		}

		combos[comboLevel]++;
	}


	public int GetTotalCombos (int combo)
	{
		int n = 0;
		// Sums the counts for every combo size at or above combo. With combos [4,2,1] and combo 2,
		// the result is 3.
		for (int i=combo-1; i<combos.Count; ++i)
		{
			n += combos[i];
		}
		return n;
	}


	public void ScoreBox (int quantity)
	{
		boxes.Add (quantity);
	}


	public void ScoreMoney (int quantity)
	{
		float bonusMult = GunThrower.instance.spawner.player.ActivePowerEffectiveness(SquadPowerEffect.CoinsMultiplier);
		if (bonusMult == 0)	// If none of the active powers have this powereffect...
		{
			bonusMult = 1.0f;
		}
		// For example, a quantity of 10 with a multiplier of 1.5 adds 15 money.
		money += (int)(quantity * bonusMult);
	}


  	public void ScoreHitTaken (GunEnemy enemy, float damage)
	{
		hitsTaken++;
		damageTaken += damage;
	}
	
	
	public void ScoreBulletShot (Bullet bullet)
	{
		float bonusMult = GunThrower.instance.spawner.player.ActivePowerEffectiveness(SquadPowerEffect.ScoreMultiplier);
		if (bonusMult == 0)	// If none of the active powers have this powereffect...
		{
			bonusMult = 1.0f;
		}
		score += (int)(bullet.pointsForShoot * PlayerScore.GetScoreBonus(bullet.comboScoreBonus) * bonusMult);
		bulletsShot++;
	}
	
	
	public void ScoreBulletDodged (Bullet bullet)
	{
		float bonusMult = GunThrower.instance.spawner.player.ActivePowerEffectiveness(SquadPowerEffect.ScoreMultiplier);
		if (bonusMult == 0)	// If none of the active powers have this powereffect...
		{
			bonusMult = 1.0f;
		}
		// Dodge points use the power multiplier but not the combo bonus.
		score += (int)(bullet.pointsForDodge *bonusMult);
		bulletsDodged++;

		AnalyticsManager.LevelAndSessionCounter("Dodge");

	}
	
	
	public static float GetScoreBonus (float comboValue)
	{
		// Combo values below 1 never reduce points.
		if (comboValue < 1.0f) return (1.0f);

		return (comboValue);
	}


	public static float GetDropBonus (float comboValue)
	{
		if (comboValue > GameTuningParameters.instance.maxDropBonusCombo)
		{
			comboValue = GameTuningParameters.instance.maxDropBonusCombo;
		}
		return (comboValue);
	}
	
	
	public void ClearCombo ()
	{
		comboTimer = 0.0f;
		comboValue = 1.0f;
	}
}
