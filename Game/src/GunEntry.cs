/*
 * Holds one gun's settings from data. Runtime state such as tier lives in a NonStaticGunData,
 * found by this gun's id on first access and cached.
 */
using UnityEngine;
using System;

[Serializable]
public class GunEntry : ManagedEntry
{
	[NonSerialized]
	NonStaticGunData _nonStaticData;
	internal NonStaticGunData nonStaticData {
		get { 
			if (_nonStaticData == null)
			{
				_nonStaticData = NonStaticData.FindById<NonStaticGunData>(id);
			}
			return _nonStaticData;
		}
	}
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef nameEntry;
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef image;
	public int clipSize = 1;
	public float aimTime;
	/// <summary>
	/// Readonly and fixed at 1, unlike the public settings around it.
	/// </summary>
	internal readonly float enemyDamage = 1;
	public float refireTime = 0.1f;
	public bool armorPiercing;
	public int ammoWarning;
	public FireType fireType;
	public GunCategory gunCategory;
	public bool trickShot;
	public float aimTimeScale = 1;
	public float shootTimeScale = 0.1f;
	public bool allowMidairShoot = true;
}
