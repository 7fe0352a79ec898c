/*
 * Holds the array of BoxContents entries deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class BoxContentsData
{
	public BoxContents[] entries;
}
