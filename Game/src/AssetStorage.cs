/*
 * Serializable wrappers that each hold one array of storage entries, one per entry type.
 */
using UnityEngine;

[System.Serializable]
public class AssetStorageData 
{
	public AssetStorageEntry[] entries;
}

[System.Serializable]
public class AssetStorageDataUnlinked 
{
	public AssetStorageEntryUnlinked[] entries;
}
