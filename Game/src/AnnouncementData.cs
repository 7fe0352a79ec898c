/*
 * Holds the array of Announcement entries deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class AnnouncementData
{
	public Announcement[] entries;
}
