using UnityEngine;

[System.Serializable]
public class AnalyticsSettingsDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	/// <summary>
	/// Each wrapper is a ScriptableObject around one data class, so the editor can hold and save it
	/// as an asset.
	/// </summary>
	public AnalyticsSettingsData data;
}

[System.Serializable]
public class AssetStorageDataUnlinkedWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public AssetStorageDataUnlinked data;
}

[System.Serializable]
public class AssetStorageDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public AssetStorageData data;
}

[System.Serializable]
public class AutobuildDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public AutobuildData data;
}

[System.Serializable]
public class BuildDataSettingsWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public BuildDataSettings data;
}

[System.Serializable]
public class BundleListWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public BundleList data;
}

[System.Serializable]
public class CommonLocalizedStringsWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public CommonLocalizedStrings data;
}

[System.Serializable]
public class EquipmentDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public EquipmentData data;
}

[System.Serializable]
public class EquippableItemDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public EquippableItemData data;
}

[System.Serializable]
public class EquippableSkinDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public EquippableSkinData data;
}

[System.Serializable]
public class GenericItemDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public GenericItemData data;
}

[System.Serializable]
public class InventoryDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public InventoryData data;
}

[System.Serializable]
public class ListDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public ListData data;
}

[System.Serializable]
public class ListHeadingDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public ListHeadingData data;
}

[System.Serializable]
public class LocalizedStringDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public LocalizedStringData data;
}

[System.Serializable]
public class MusicPlaylistDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public MusicPlaylistData data;
}

[System.Serializable]
public class SceneToBuildDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public SceneToBuildData data;
}

[System.Serializable]
public class SynchedBuildSettingsDataWrapper : ScriptableObject {
	
	//note: these variables appear in all wrappers, used for
	//json saving
	[HideInInspector]
	public string path;
	
	public SynchedBuildSettingsData data;
}
