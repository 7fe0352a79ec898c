/*
 * Holds the array of GunEntry items deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class GunData
{
	public GunEntry[] entries;
}
