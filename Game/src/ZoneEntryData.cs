using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Runtime-only zone state, found by id and kept apart from the serialized ZoneLevel.
/// </summary>
public class NonStaticZoneLevelData : NonStaticData
{
	//to remember which Zone we were last on
	internal static int index;
	internal bool shown = false;
	/// <summary>
	/// -1 means the position in zone data hasn't been found yet; ZoneLevel fills it in on first
	/// use.
	/// </summary>
	internal int indexInZoneData = -1;
	internal static ZoneLevel current = null;
}


/// ------------------------------------------------------------------------
[System.Serializable]
public class ZoneLevel : ListEntryData
{
	[System.NonSerialized]
	NonStaticZoneLevelData _nonStaticData;
	/// <summary>
	/// Looked up by id once, then cached for later calls.
	/// </summary>
	NonStaticZoneLevelData nonStaticData
	{
		get 
		{
			if (_nonStaticData == null) 
				_nonStaticData = NonStaticData.FindById<NonStaticZoneLevelData> (id);
			return _nonStaticData;
		}
	}

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef nameEntry;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef dateEntry;
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef[] boxes; // currency and keys, etc.
	[RequireType(typeof(Level))]
	public ManagedEntryRef[] levels;
	[RequireType(typeof(MusicPlaylistEntry))]
	public ManagedEntryRef music;
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef background; 
	public float timeFatigueMultiplier = 1.0f;

	internal static int index
	{
		get {return NonStaticZoneLevelData.index;} 
		set { NonStaticZoneLevelData.index = value;}
	}

	internal bool shown
	{
		get{ return nonStaticData.shown;} 
		set {nonStaticData.shown = value;}
	}

	/// <summary>
	/// A zone is completed when its last non-endless level is completed; endless levels are
	/// skipped. A zone with no levels, or only endless ones, is never completed.
	/// </summary>
	internal bool completed
	{
		get
		{
			for (int i = levels.Length-1; i>=0 ; i--)
			{
				//make sure not endless
				Level level = JsonManager.GetItem<Level>((int)levels[i]);
				if (level.endless == true)
					continue;
				return level.completed;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Zones unlock in zone data order. The first is always unlocked, and each later zone needs the
	/// previous zone completed.
	/// </summary>
	internal bool unlocked
	{
		get
		{
			//if first zone
			if(indexInZoneData == 0)
			{
				return true;
			}
			else
			{
				//return the completion state of the previous zone
				var prevZone = JsonManager.GetItem<ZoneLevel>(GameData.instance.zoneData.entries[(indexInZoneData - 1)].id);
				return prevZone.completed;
			}
		}
	}

	/// <summary>
	/// Searches zone data once and caches the result. If the id isn't found, the value stays -1 and
	/// the search runs again on every access.
	/// </summary>
	private int indexInZoneData
	{
		get
		{
			//if we don't have it, search for it
			if (nonStaticData.indexInZoneData == -1)
			{
				for (int i = 0; i < GameData.instance.zoneData.entries.Length; ++i)
				{
					if (GameData.instance.zoneData.entries[i].id == id)
					{
						nonStaticData.indexInZoneData = i;
						break;
					}
				}
			}
			return nonStaticData.indexInZoneData;
		}
	}
	
	internal static ZoneLevel current
	{
		get { return NonStaticZoneLevelData.current; }
		set { NonStaticZoneLevelData.current = value;}
	}

	protected override Transform CreateIfValid()
	{
		Transform t = (Transform)GameObject.Instantiate(AssetManager.GetAsset<Transform>("Zone"));
		return t;
	}

	/// <summary>
	/// Order matters: reinitialize the screen, refresh every zone row, then return to the stored
	/// page so the list doesn't stay on another zone.
	/// </summary>
	internal static void Refresh()
	{
		//set actual zone to be the given one
		if (GUILevelSelectScreen.instance != null &&
			GUILevelSelectScreen.instance.gameObject.activeSelf)
		{
			//1.refresh actual zone, reinitialize
			GUILevelSelectScreen.instance.Refresh(true);
			//2.refresh all zones
			ListEntryData.RefreshEntries(GUILevelSelectScreen.instance.list);
			//3. go back to this zone, in case it is N. 1, so it doesn't stay in 2nd zone
			GUILevelSelectScreen.instance.list.SetPage(index);
		}
	}

	/// <summary>
	/// A null transform is ignored.
	/// </summary>
	public override void Refresh(Transform t)
	{
		if (t == null)
			return;

		t.name = displayName;
		
		//attach actual zone to parent transform
		if (indexInZoneData >= 0 &&
			indexInZoneData < GUILevelSelectScreen.instance.screens.Count)
		{
			GUILevelSelectScreen.instance.screens[indexInZoneData].transform.parent = t;
			GUILevelSelectScreen.instance.screens[indexInZoneData].transform.localPosition = Vector3.zero;
			
			//refresh download Screen if it does exist
			if (GUILevelSelectScreen.instance.downloadScreens[indexInZoneData] != null)
				GUILevelSelectScreen.instance.downloadScreens[indexInZoneData].parent = t;
		}
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["background"] = background;
		replacements["image"] = "mui_hide";
		// The first zone refreshed becomes current when none is set.
		if (current == null) current = this;

		Util.DoReplacements(t, replacements);
	}
}
