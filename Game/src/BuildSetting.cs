/*
 * Serializable per-platform build configuration: identifiers, keys, icon textures and flags for
 * one build target, plus two getters that choose between release and debug IDs. The getters read
 * the global GeneratedBuildData mode, so their result changes with the current build type rather
 * than with anything stored here.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BuildSetting : ManagedEntry
{
	public BuildPlatform platform;
	public string executableName;
	public string buildName;
	public string steamId;
	public string apsalarKey;
	public string apsalarSecret;
	public string applifierId;
	public string bundleIdentifier;
	public string bundleVersion;
	public string chartboostAppID;
	public string chartboostSignature;
	public int AndroidBundleVersionCode;
	public string AndroidPublicKey;
	public bool AndroidSplitAPK;
	public string remoteSyncURL;
	public string remoteBundleURL;
	public bool buildRemoteSyncOnly;
	public string DisplayAppName;
	/// <summary>
	/// Each icon slot is limited to a Texture2D asset by RequireType; the number in the field name
	/// is its size.
	/// </summary>
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath144;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath114;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath96;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath72;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath57;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath48;
	[RequireType(typeof(Texture2D))]
	public AssetStorageEntryUnlinked TexturePath36;
	public string FacebookAppID;
	public string FacebookPageID;
	public string tapJoyAppID;
	public string tapJoyAppSecretKey;
	public bool tapjoyUseVideoAds;
	public string twitterConsumerKey;
	public string twitterConsumerSecret;
	public string urbanAirShipAppKey;
	public string urbanAirShipAppSecret;
	public string googleCloudMessengingId;
	public string AdXClientId;
	public string AppleItunesId;
	public bool gyroscopeRequired;
	public bool frontFacingCameraRequired;
	public bool locationServicesRequired;
	public string debugLocalyticsID;
	public string localyticsID;
	public string debugFlurryID;
	public string flurryID;
	public string sponsorPayID;
	public string hasOffersAdvertiserID;
	public string hasOffersAppID;
	public string hasOffersConversionKey;
	public string googleID;
	public string googleDomainName;
	public string receiptVerifierDev;
	public string receiptVerifierProd;
	public bool amazonIAP;
	public string playerIOGameID;
	
	/// <summary>
	/// Both references default to entry id 0, and RequireType restricts them to SynchedBuildData
	/// and LocalizedStringEntry entries respectively.
	/// </summary>
	[RequireType(typeof(SynchedBuildData))]
	public ManagedEntryRef synchedBuild = new ManagedEntryRef(0);
	/// <summary>
	/// New settings produce an archive unless this is cleared.
	/// </summary>
	public bool createArchive = true;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef localizedAppName= new ManagedEntryRef(0);
	
	/// <summary>
	/// Logs an error for each ID that is empty, whatever the mode, then returns localyticsID only
	/// when the build type is BuildMode.final and debugLocalyticsID otherwise; an empty value is
	/// still returned after logging.
	/// </summary>
	internal string localytics
	{
		get 
		{
			if(string.IsNullOrEmpty(localyticsID))
			{
				GeneratedPlugin.DebugLogError("localyticsID is not set");
			}

			if(string.IsNullOrEmpty(debugLocalyticsID))
			{
				GeneratedPlugin.DebugLogError("debugLocalyticsID is not set");
			}

			if(GeneratedBuildData.instance.type == BuildMode.final) 
			{
				return localyticsID;
			}
			
			return debugLocalyticsID;
		}
	}
	
	/// <summary>
	/// Same pattern: both IDs are checked and logged when empty, then flurryID is returned for
	/// BuildMode.final and debugFlurryID for every other mode.
	/// </summary>
	internal string flurry
	{
		get 
		{
			if(string.IsNullOrEmpty(flurryID))
			{
				GeneratedPlugin.DebugLogError("localyticsID is not set");
			}
			
			if(string.IsNullOrEmpty(debugFlurryID))
			{
				GeneratedPlugin.DebugLogError("debugLocalyticsID is not set");
			}

			if(GeneratedBuildData.instance.type == BuildMode.final) 
			{
				return flurryID;
			}
			
			return debugFlurryID;
		}
	}
}

/// <summary>
/// Serializable list holding one BuildSetting per configured build.
/// </summary>
[System.Serializable]
public class BuildDataSettings
{
	public BuildSetting[] entries;
}
