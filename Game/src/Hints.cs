/*
 * A serializable bag of Transform slots with no behaviour of its own. Because of
 * System.Serializable, any Unity component holding a Hints field shows every slot in the inspector
 * so each can be assigned there. Nothing in this class reads, shows, hides or orders them;
 * whatever uses a slot does so through these public fields, and an unassigned slot stays null.
 */
using UnityEngine;

[System.Serializable]
public class Hints
{
	public Transform powerActive;
	public Transform swap;
	public Transform shotgun;
	public Transform machinegun;
	public Transform dodge;
	public Transform enemyBullet;
	public Transform pistol;
	public Transform fiveOfSix;
	public Transform noGunfighterSelected;
	
	public Transform pistolProfile;
	public Transform shotgunProfile;
	public Transform machinegunProfile;
	public Transform canAffordShotgun;
	public Transform canAffordMachinegun;
	public Transform levelSelect;
	public Transform squadSelect;
		
	public Transform allDead;
	public Transform warning;
	public Transform dead;
	public Transform powerInfo;
	public Transform characterUnlocked;
	public Transform powerUnlocked;
	public Transform buyUpgrades;
	public Transform reward;
	public Transform rewardFromAchievement;
	public Transform shield;
	public Transform infiniteAmmo;
	public Transform dice;
	public Transform boxOpened;
	public Transform boxDropped;
	public Transform upgradeRewarded;
	public Transform tournamentUnlocked;
	public Transform facebook;
}
