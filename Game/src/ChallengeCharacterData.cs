/*
 * Holds the array of ChallengeCharacterEntry items deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class ChallengeCharacterData
{
	public ChallengeCharacterEntry[] entries;
}
