using UnityEngine;

/// <summary>
/// What a scene preseeds: how many instances of each prefab the pool should hold before play
/// starts (prefabs[i] is made counts[i] times).
/// </summary>
[System.Serializable]
public class PreseedSnapshot
{
	public Transform[] prefabs = new Transform[0];
	public int[] counts = new int[0];
}
