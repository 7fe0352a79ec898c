/*
 * Serializable holder that stores an array of EquippableItem records as one object.
 */
using UnityEngine;

[System.Serializable]
public class EquippableItemData {
	public EquippableItem[] entries;
}
