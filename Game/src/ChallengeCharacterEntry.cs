/*
 * A challenge whose scoring counts only while a chosen gun fighter is played. A requiredCharacter
 * id of zero accepts any fighter.
 */
using System;

[Serializable]
public class ChallengeCharacterEntry : ChallengeEntry
{
	[RequireType(typeof(GunFighter))]
	public ManagedEntryRef requiredCharacter;
	
	public override bool CheckScoring(EnemySpawner activeSpawner)
	{
		if (requiredCharacter.id == 0)
		{
			return true;
		}
		
		if ((ManagedEntryRef)activeSpawner.player.gunFighter.id != requiredCharacter)
		{
			return false;
		}
		
		return true;
	}
}
