/*
 * A serializable container holding the array of zone levels.
 */
using UnityEngine;

// ------------------------------------------------------------------------
[System.Serializable]
public class ZoneData
{
	public ZoneLevel[] entries;
}
