/*
 * Serializable container for the array of item list entries.
 */
using UnityEngine;

[System.Serializable]
public class ItemsData
{
	public Items[] entries;
}
