/*
 * Holds the array of Achievements lists deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementsData
{
	public Achievements[] entries;
}
