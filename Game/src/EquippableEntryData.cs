/*
 * Holds the array of EquippableEntry items deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class EquippableEntryData
{
	public EquippableEntry[] entries;
}
