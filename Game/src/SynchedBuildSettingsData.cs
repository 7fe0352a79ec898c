/*
 * Serializable ManagedEntry of link URL strings, stored as an array in SynchedBuildSettingsData.
 */
using UnityEngine;

[System.Serializable]
public class SynchedBuildData : ManagedEntry {
	public string twitterURL;
	public string facebookURL;
	public string appleReviewURL;
	public string moreGamesURL;
	public string giftURL;
	public string socialLinkURL_apple;
	public string socialLinkURL_android;
}

[System.Serializable]
public class SynchedBuildSettingsData
{
	public SynchedBuildData[] entries;
}
