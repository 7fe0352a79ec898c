/*
 * Unity ScriptableObject wrappers, each holding one serializable data container for a JSON data
 * type, so that each data set can exist as a Unity asset. Every wrapper has the same two fields: a
 * path string, which is serialized but hidden from the inspector, and a data field holding the
 * container object. GeneratedJsonTypes gathers the wrapper types into a single list, which lets
 * other code handle all of them by type instead of naming each one. When a data type is added, it
 * needs both a wrapper class and a matching entry in that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Serializable marks the class for serialization. Deriving from ScriptableObject makes it storable
/// as an asset.
/// </summary>
[System.Serializable]
public class AchievementsDataWrapper : ScriptableObject
{
	/// <summary>
	/// HideInInspector only hides the field from the inspector. Being public, it is still
	/// serialized with the asset.
	/// </summary>
	[HideInInspector]
	public string path;
	/// <summary>
	/// The payload. Editing it changes what the wrapper carries into the game.
	/// </summary>
	public AchievementsData data;
}

[System.Serializable]
public class AnnouncementDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public AnnouncementData data;
}

[System.Serializable]
public class BoxContentsDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public BoxContentsData data;
}

[System.Serializable]
public class ChallengeCharacterDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public ChallengeCharacterData data;
}

/// <summary>
/// Holds the challenge data container. Its entries would correspond to the ChallengeEntry objects
/// that ChallengeManager reads by type.
/// </summary>
[System.Serializable]
public class ChallengeDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public ChallengeData data;
}

[System.Serializable]
public class ChallengesListDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public ChallengesListData data;
}

[System.Serializable]
public class CurrencyExchangeDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public CurrencyExchangeData data;
}

[System.Serializable]
public class DailyRewardsDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public DailyRewardsData data;
}

[System.Serializable]
public class EquippableEntryDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public EquippableEntryData data;
}

[System.Serializable]
public class GunDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public GunData data;
}

[System.Serializable]
public class GunFighterDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public GunFighterData data;
}

[System.Serializable]
public class GunFighterListDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public GunFighterListData data;
}

[System.Serializable]
public class InfoDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public InfoData data;
}

[System.Serializable]
public class ItemsDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public ItemsData data;
}

[System.Serializable]
public class LevelDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public LevelData data;
}

[System.Serializable]
public class LoadingScreenDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public LoadingScreenData data;
}

[System.Serializable]
public class LootTableDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public LootTableData data;
}

[System.Serializable]
public class MultipleItemsDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public MultipleItemsData data;
}

[System.Serializable]
public class PlayerIODBTableDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public PlayerIODBTableData data;
}

[System.Serializable]
public class PowersDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public PowersData data;
}

[System.Serializable]
public class PurchasableCountEntryDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public PurchasableCountEntryData data;
}

[System.Serializable]
public class RealCurrencyPurchaseDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public RealCurrencyPurchaseData data;
}

[System.Serializable]
public class SquadDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public SquadData data;
}

[System.Serializable]
public class SquadPowerDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public SquadPowerData data;
}

[System.Serializable]
public class StoreEntryDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public StoreEntryData data;
}

[System.Serializable]
public class TierDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public TierData data;
}

/// <summary>
/// TournamentData holds a TournamentEntry array under entries.
/// </summary>
[System.Serializable]
public class TournamentDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public TournamentData data;
}

/// <summary>
/// UpgradableItemEntryData holds an UpgradableItemEntry array under entries.
/// </summary>
[System.Serializable]
public class UpgradableItemEntryDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public UpgradableItemEntryData data;
}

/// <summary>
/// ZoneData holds a ZoneLevel array under entries.
/// </summary>
[System.Serializable]
public class ZoneDataWrapper : ScriptableObject
{
	[HideInInspector]
	public string path;
	public ZoneData data;
}

/// <summary>
/// A single registry of wrapper types, read through its static list.
/// </summary>
public class GeneratedJsonTypes
{
	/// <summary>
	/// The list is sorted by type name. It includes more wrapper types than are declared in this
	/// file.
	/// </summary>
	public static List<Type> types = new List<Type> {
			typeof(AchievementsDataWrapper),
			typeof(AnalyticsSettingsDataWrapper),
			typeof(AnnouncementDataWrapper),
			typeof(AssetStorageDataUnlinkedWrapper),
			typeof(AssetStorageDataWrapper),
			typeof(AutobuildDataWrapper),
			typeof(BoxContentsDataWrapper),
			typeof(BuildDataSettingsWrapper),
			typeof(BundleListWrapper),
			typeof(ChallengeCharacterDataWrapper),
			typeof(ChallengeDataWrapper),
			typeof(ChallengesListDataWrapper),
			typeof(CommonLocalizedStringsWrapper),
			typeof(CurrencyExchangeDataWrapper),
			typeof(DailyRewardsDataWrapper),
			typeof(EquipmentDataWrapper),
			typeof(EquippableEntryDataWrapper),
			typeof(EquippableItemDataWrapper),
			typeof(EquippableSkinDataWrapper),
			typeof(GenericItemDataWrapper),
			typeof(GunDataWrapper),
			typeof(GunFighterDataWrapper),
			typeof(GunFighterListDataWrapper),
			typeof(InfoDataWrapper),
			typeof(InventoryDataWrapper),
			typeof(ItemsDataWrapper),
			typeof(LevelDataWrapper),
			typeof(ListDataWrapper),
			typeof(ListHeadingDataWrapper),
			typeof(LoadingScreenDataWrapper),
			typeof(LocalizedStringDataWrapper),
			typeof(LootTableDataWrapper),
			typeof(MultipleItemsDataWrapper),
			typeof(MusicPlaylistDataWrapper),
			typeof(PlayerIODBTableDataWrapper),
			typeof(PowersDataWrapper),
			typeof(PurchasableCountEntryDataWrapper),
			typeof(RealCurrencyPurchaseDataWrapper),
			typeof(SceneToBuildDataWrapper),
			typeof(SquadDataWrapper),
			typeof(SquadPowerDataWrapper),
			typeof(StoreEntryDataWrapper),
			typeof(SynchedBuildSettingsDataWrapper),
			typeof(TierDataWrapper),
			typeof(TournamentDataWrapper),
			typeof(UpgradableItemEntryDataWrapper),
			typeof(ZoneDataWrapper),
		};
}
