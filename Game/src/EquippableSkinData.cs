/*
 * Serializable holder that stores an array of EquippableSkin records as one object.
 */
using UnityEngine;

[System.Serializable]
public class EquippableSkinData {
	public EquippableSkin[] entries;
}
