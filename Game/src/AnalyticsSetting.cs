/*
 * Serializable containers that group named integer bucket arrays into one array.
 */
using UnityEngine;

[System.Serializable]
public class BucketData 
{
	[DefaultNameField]
	public string Name;
	public int[] buckets;
}

[System.Serializable]
public class AnalyticsSettingsData 
{
	public BucketData[] buckets;
}
