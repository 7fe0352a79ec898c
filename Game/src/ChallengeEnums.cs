using UnityEngine;
# if UNITY_EDITOR
using UnityEditor;
#endif

public enum ChallengeCategory
{
	None,
	SquadSize,

	OwnedPlayers,

	Score,
	CharacterScore,
	TotalScore,
	
	Dollars,
	CharacterDollars,
	TotalDollars,
	
	Kills,
	CharacterKills,
	TotalKills,

	NormalGunKills,
	ShotgunKills,
	MachinegunKills,
	
	TotalNormalGunKills,
	TotalShotgunKills,
	TotalMachinegunKills,

	FlashingHits,
	CharacterFlashingHits,
	TotalFlashingHits,
	
	MaxCombo,
	Combo2Plus,
	TotalCombo2,
	Combo3Plus,
	TotalCombo3,
	Combo4Plus,
	TotalCombo4,
	Combo5Plus,
	TotalCombo5,
	
	CharactersUsed,
	
	UsedRevivePowerup,
	TotalRevivePowerup,
	UsedAmmoPowerup,
	TotalAmmoPowerup,
	UsedInvinciblePowerup,
	TotalInvinciblePowerup,
	
	Deaths,
	TotalDeaths,
	
	HitsTaken,
	
	BulletsShot,
	TotalBulletsShot,
	BulletsDodged,
		
	TotalBulletsDodged,
	
	WavesCompleted,
	
	ComboMaxPlus,
	
	SquadsCompleted,
	
	GunFightersOwned,
	
	StarsEarned,
	
	AbilitiesOwned,
	
	MysteryBoxesOpened,
	
	UpgradeLevel,
	
	CoinsEarned,
	
	AbilitiesUsed,
	
	TournamentsPlayed,
	
	LevelsWon,
	
	FriendsInvited,
	
	RelaysUsed,
	
	FacebookSignedIn,
}

public enum ChallengeType
{
	Challenge,
	Achievement,
	LevelGoal, // in zone level goals
	EndlessMission,
}
