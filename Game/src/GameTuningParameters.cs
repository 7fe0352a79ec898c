/*
 * Holds designer-tuned values for survival, lobby, input, stats, combo, boss, pickup and
 * invulnerability behaviour on one scene component, reached through the Singleton instance. Most
 * members are plain public fields. The computed _maxCombo cap and the static GetStatMultiplier
 * helper add the logic that other gameplay code, such as Gun, reads.
 */
using UnityEngine;

public class GameTuningParameters : MonoBehaviour
{
	public static GameTuningParameters instance
	{
		get
		{
			return Singleton<GameTuningParameters>.instance;
		}
	}
	
	/// <summary>
	/// Effective combo cap. When the GunThrower spawner's player holds a Ballistic gun, the
	/// gunFighter special value is truncated to int and subtracted, so maxCombo 7 with special 2.6
	/// gives 5. Otherwise it is maxCombo. Each link up to player is null-checked, but gun and
	/// gunFighter are not.
	/// </summary>
	internal int _maxCombo
	{
		get
		{
			if (GunThrower.instance != null && GunThrower.instance.spawner != null && GunThrower.instance.spawner.player != null && GunThrower.instance.spawner.player.gun.gunCategory == GunCategory.Ballistic)
			{
				return maxCombo - (int)GunThrower.instance.spawner.player.gunFighter.special;
			}
			else
			{
				return maxCombo;
			}
		}
	}
	
	//SURVIVAL 
    public bool doubleJumpEnabled = false;
    public bool sharePowerCooldowns = false;

    //lobby
    public float timeToWaitForCoinsAtEndOfWave = 2.0f;
	public float postHintInvulnerabilityTime = 3.0f;
	
	//players
	public float shootAlertTime = 0.65f;
	public float shootComboTime = 0.5f;
	public float enemyTouchScaleAmount = 0.25f;
	public float enemyTouchScaleTime = 0.4f;
	public float playerHitRadius = 0.6f;
	public bool scaleBulletSpeedByFov = true;
	
	//mobile input params
	public bool movePlayerOnlyOnTouch = true;
	public bool moveInSwipeDirection = true;
	public float moveDirectionSlop = 0.2f;
	public float dodgeUpAngle = 55.0f;
	public bool moveWhileReloading = true;
	public float dodgeSwipeMinDistance = 10.0f;
	public float dodgeFudgeDistance = 0.5f;
	
	//stats
	public float luckStatVariance = 2.0f;
	public float reloadStatVariance = 1.5f;
	public float healStatVariance = 2.0f;
	public float radiusStatVariance = 2.0f;
	public float healSpeedMultiplier = 1.0f;
	public float reloadSpeedMultiplier = 1.0f;
	
	//combo
	public float coinDropDelay = 0.4f;
	public int maxCombo = 7;
	public int maxDropBonusCombo = 5;
	
	//boss
	public float bossBreakHitsRequired = 5.0f;
	public float bossBreakMachinegunHitsWeak = 4.0f;
	public float bossBreakMachinegunHitsStrong = 9.0f;
    public float bossBreakResetTime = 1.0f;
    public float bossBreakInvulnTime = 3.0f;
    public bool inPlaceSwap = true;
    public bool randomRelay = true;
    public float endlessLoopSpeedup = 1.1f;
    public float endlessLoopMaxSpeedup = 2.0f;
    
	//pickup
	public float delayedCoinPickupTime = 0.6f;
	
	//invuln
	public Color invulnFlashColor = new Color(0.5f,0.5f,1.0f,1.0f);
	public float invulnBlinkRate = 0.2f;

	/// <summary>
	/// Maps a stat on a 1 to 10 scale to a multiplier centred on 5.5, where p runs from -1 to 1.
	/// Above the centre it lerps from 1 toward statVariance; below it, it returns the reciprocal.
	/// With variance 2, stat 10 gives 2, 7.75 gives 1.5, 5.5 gives 1 and 3.25 gives about 0.67.
	/// Mathf.Lerp clamps p, so stats outside 1 to 10 act like the ends.
	/// </summary>
	public static float GetStatMultiplier(float stat, float statVariance)
	{
		float p = (stat - 5.5f) / 4.5f;
		if (p > 0)
		{
			return Mathf.Lerp(1,statVariance,p);
		}
		else
		{
			p = -p;
			return 1/Mathf.Lerp(1,statVariance,p);
		}
	}
}
