/*
 * Describes one weapon prefab: its models, effect transforms and sounds, plus a table mapping
 * shoot animation names to directions. Numeric stats such as clip size and damage come from a
 * GunEntry found lazily in GameData. Combo-aware getters pick effects and damage by scanning
 * comboEffects after capping the combo against GameTuningParameters. Awake sorts the animation
 * table by name, and GetAnimDirection's binary search relies on that order; GetAnim scans the
 * table instead.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the animation table: the clip name plus the shot direction, facing and hand it
/// implies.
/// </summary>
[System.Serializable]
public class ShootAnimTableEntry
{
	public ShootDirection nextShot;
	public bool turnedAround;
	public bool offHand;
	public string animation = string.Empty;
}

/// <summary>
/// Effects and damage multiplier that apply once the combo reaches comboValue.
/// </summary>
[System.Serializable]
public class GunComboEffect
{
	public int comboValue;
	public Transform muzzleFlare;
	public Transform hitEffect;
	public Transform lockEffect;
	public float damageMultiplier = 1;
}

[Serializable]
public class Gun : MonoBehaviour
{
	/// <summary>
	/// Orders entries by animation name with string.CompareTo. Awake's Sort and GetAnimDirection's
	/// BinarySearch share this ordering, so lookups match the sorted layout.
	/// </summary>
	private class ShootCompare : IComparer<ShootAnimTableEntry>
	{
		public int Compare(ShootAnimTableEntry x, ShootAnimTableEntry y)
		{
			return x.animation.CompareTo(y.animation);
		}
	}
	
	public Transform model;
	public Transform model2;
	public Transform muzzleFlare;
	public List<Transform> missEffect = new List<Transform>();
	public Transform hitEffect;
	public Transform lockEffect;
	public Transform outOfAmmoEffect;
	public Transform hitPlayerLuckEffect;
	public Transform blockEffect;
	public Transform swipeEffect;
	public Transform bullet;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef bullet_icon = "Bullet_A";
	public int bulletSpacing = 32;
	[HideInInspector]
	[SerializeField]
	public List<string> animOverrideKeys = new List<string>();
	[SerializeField]
	[HideInInspector]
	public List<string> animOverrideValues = new List<string>();
	
	[SerializeField]
	[HideInInspector]
	public List<ShootAnimTableEntry> directionalShotAnims = new List<ShootAnimTableEntry>();
	
	private GunEntry _gunEntry;
	
	/// <summary>
	/// Reused as the key for every GetAnimDirection lookup; only its animation field is set.
	/// </summary>
	private ShootAnimTableEntry searchHelper = new ShootAnimTableEntry();
	
	private ShootCompare theCompare = new ShootCompare();
	
	public List<GunComboEffect> comboEffects;
	
	public AudioClip outOfAmmoSound;
	public AudioClip reloadSound;
	public AudioClip fireSound;
	public Transform trail;
	
	public int clipSize
	{
		get
		{
			return gunEntry.clipSize;
		}
	}
	
	public int ammoWarning
	{
		get
		{
			return gunEntry.ammoWarning;
		}
	}
	
	public float refireTime
	{
		get
		{
			return gunEntry.refireTime;
		}
	}
	
	public FireType fireType
	{
		get
		{
			return gunEntry.fireType;
		}
	}
	
	public GunCategory gunCategory
	{
		get
		{
			return gunEntry.gunCategory;
		}
	}
	
	public bool armorPiercing
	{
		get
		{
			return gunEntry.armorPiercing;
		}
	}
	
	public bool trickShot
	{
		get
		{
			return gunEntry.trickShot;
		}
	}
	
	public float enemyDamage
	{
		get
		{
			return gunEntry.enemyDamage;
		}
	}
	
	public float aimTime
	{
		get
		{
			return gunEntry.aimTime;
		}
	}
	
	public float aimTimeScale
	{
		get
		{
			return gunEntry.aimTimeScale;
		}
	}
	
	public float shootTimeScale
	{
		get
		{
			return gunEntry.shootTimeScale;
		}
	}
	
	public bool allowMidairShoot
	{
		get
		{
			return gunEntry.allowMidairShoot;
		}
	}

	/// <summary>
	/// Lazily binds the first GameData gun entry whose prefab name is contained in this object's
	/// name. If GameData is not available it returns null without logging. If no entry matches, it
	/// logs an error, returns null and repeats the search on every later access. The forwarding
	/// properties above dereference this result, so they throw when it is null.
	/// </summary>
	public GunEntry gunEntry
	{
		get
		{
			if (_gunEntry == null && GameData.instance != null)
			{
				Debug.Log(transform.name + " is searching for it's Gun data.");
				for (int i = 0; i < GameData.instance.gunData.entries.Length; ++i)
				{
					if (this.name.Contains(GameData.instance.gunData.entries[i].prefab.name ))
					{
						_gunEntry = GameData.instance.gunData.entries[i];
						break;
					}
				}
				
				if (_gunEntry == null)
				{
					Debug.LogError(transform.name + " was not found in gun.json.");
				}
			}
			return _gunEntry;
		}
		set
		{
			_gunEntry = value;
		}
	}
	
	public bool IsDual
	{
		get
		{
			return model2 != null;
		}
	}

	public void Awake()
	{
		directionalShotAnims.Sort(theCompare.Compare);
	}
	
	/// <summary>
	/// The combo is compared with the possibly reduced _maxCombo but clamped to the full maxCombo.
	/// With maxCombo 7 and _maxCombo 5, combo 5 is treated as 7. The loop keeps the last matching
	/// entry in list order, so comboEffects needs ascending comboValue for the highest reached tier
	/// to win. With no match, the base muzzleFlare is returned.
	/// </summary>
	public Transform GetMuzzleFlare(float combo)
	{
		if(combo >= GameTuningParameters.instance._maxCombo)
		{
			combo = GameTuningParameters.instance.maxCombo;
		}

		Transform rval = muzzleFlare;
		for (int i = 0; i < comboEffects.Count; ++i)
		{
			GunComboEffect comboEffect = comboEffects[i];
			if (combo >= comboEffect.comboValue)
			{
				rval = comboEffect.muzzleFlare;
			}
		}
		return rval;
	}
	
	/// <summary>
	/// Same capping and last-match selection as GetMuzzleFlare, falling back to hitEffect.
	/// </summary>
	public Transform GetHitEffect(float combo)
	{
		if(combo >= GameTuningParameters.instance._maxCombo)
		{
			combo = GameTuningParameters.instance.maxCombo;
		}
		Transform rval = hitEffect;
		for (int i = 0; i < comboEffects.Count; ++i)
		{
			GunComboEffect comboEffect = comboEffects[i];
			if (combo >= comboEffect.comboValue)
			{
				rval = comboEffect.hitEffect;
			}
		}
		return rval;
	}
	
	public Transform GetLockEffect(float combo)
	{
		if(combo >= GameTuningParameters.instance._maxCombo)
		{
			combo = GameTuningParameters.instance.maxCombo;
		}
		Transform rval = lockEffect;
		// A combo of -1 marks an out-of-ammo lock and skips the combo table.
		if (combo == -1)
		{
			rval = outOfAmmoEffect;
			return rval;
		}
		else
		{
			for (int i = 0; i < comboEffects.Count; ++i)
			{
				GunComboEffect comboEffect = comboEffects[i];
				if (combo >= comboEffect.comboValue)
				{
					rval = comboEffect.lockEffect;
				}
			}
		}
		return rval;
	}
	
	/// <summary>
	/// Returns d scaled by the multiplier of the last matching entry, not compounded. With entries
	/// at 3 (x1.5) and 6 (x2), combo 6 gives 2d and combo 2 gives d.
	/// </summary>
	public float GetDamage(float combo, float d)
	{
		if(combo >= GameTuningParameters.instance._maxCombo)
		{
			combo = GameTuningParameters.instance.maxCombo;
		}
		float rval = d;
		for (int i = 0; i < comboEffects.Count; ++i)
		{
			GunComboEffect comboEffect = comboEffects[i];
			if (combo >= comboEffect.comboValue)
			{
				rval = d * comboEffect.damageMultiplier;
			}
		}
		return rval;
	}
	
	public void GetAnimDirection(string animname, out ShootDirection dir, out bool facing, out bool offhand)
	{
		searchHelper.animation = animname;
		// Needs directionalShotAnims sorted by name, which Awake does. An unknown name yields
		// Default, not turned around and main hand.
		int i = directionalShotAnims.BinarySearch(searchHelper, theCompare);
		if (i < 0)
		{
			dir = ShootDirection.Default;
			facing = false;
			offhand = false;
			return;
		}
		ShootAnimTableEntry e = directionalShotAnims[i];
		dir = e.nextShot;
		offhand = e.offHand;
		facing = e.turnedAround;
	}
	
	/// <summary>
	/// Returns at once the entry with the same hand and facing whose nextShot equals direction
	/// exactly. Entries that match only in the bits of mask 240 are remembered as a fallback, and
	/// the last one seen before any exact match wins. With neither, it returns shoot2 for the off
	/// hand and shoot1 otherwise.
	/// </summary>
	public string GetAnim(ShootDirection direction, bool offhand, bool facing)
	{
		string closest = string.Empty;
		for (int i = 0; i < directionalShotAnims.Count; ++i)
		{
			if (directionalShotAnims[i].offHand != offhand)
			{
				continue;
			}
			if (directionalShotAnims[i].turnedAround != facing)
			{
				continue;
			}
			if ((directionalShotAnims[i].nextShot & (ShootDirection)240) == (direction & (ShootDirection)240))
			{
				closest = directionalShotAnims[i].animation;
			}
			if (directionalShotAnims[i].nextShot != direction)
			{
				continue;
			}
			return directionalShotAnims[i].animation;
		}
		if (closest != string.Empty)
		{
			return closest;
		}
		
		if (offhand)
		{
			return "shoot2";
		}
		else
		{
			return "shoot1";
		}
	}
}
