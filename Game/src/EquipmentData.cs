/*
 * Serializable holder that stores an array of EquippableSlot records as one object.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentData {
	public EquippableSlot[] entries;
}
