/*
 * A serializable container holding the array of upgradable item entries.
 */
using System;
using UnityEngine;

// ------------------------------------------------------------------------
[System.Serializable]
public class UpgradableItemEntryData
{
	public UpgradableItemEntry[] entries;
}
