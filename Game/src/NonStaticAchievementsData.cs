/*
 * Extends NonStaticData with an internal static length initialised to -1.
 */
using UnityEngine;
using SharedGameData;

public class NonStaticAchievementsData:NonStaticData
{
	static internal int length = -1;
}
