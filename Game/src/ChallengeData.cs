/*
 * Holds the array of ChallengeEntry items deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class ChallengeData
{
	public ChallengeEntry[] entries;
}
