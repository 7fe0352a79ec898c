/*
 * Serializable holder that stores an array of Item records as one object.
 */
using UnityEngine;

[System.Serializable]
public class GenericItemData {
	public Item[] entries;
}
