/*
 * Serializable container for the array of info entries.
 */
using UnityEngine;

[System.Serializable]
public class InfoData
{
	public Info[] entries;
}
