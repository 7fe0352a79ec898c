using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The BASE to all managed entries. It ensures each entry has an ID (so that it can be referenced) and a name (so it can be displayed)
/// </summary>
[System.Serializable]
public class ManagedEntry {
	
	//the ID or index of the item
	[LockedInEditor]
	public int id;
	
	//a name for the entry for display purposes
	public string displayName = string.Empty;
}

[System.Serializable]
public class ManagedEntryRef {
	[LockedInEditor]
	public int id;
	
	
	public ManagedEntryRef() {
		
	}
	
	public ManagedEntryRef(int idIn) {
		id = idIn;
	}
	
	/// <summary>
	/// A reference to the entry with this id.
	/// </summary>
	public static ManagedEntryRef FromDatabaseID(int idIn) {
		return new ManagedEntryRef(idIn);
	}
	
	/// <summary>
	/// A reference to no entry (id 0); a new object each time, so no caller can change it for the others.
	/// </summary>
	public static ManagedEntryRef NULL {
		get { return new ManagedEntryRef(0); }
	}
	
	//very important - makes using this as a Dictionary key work
	public override bool Equals(object obj) {
		if(obj == null || obj.GetType() != typeof(ManagedEntryRef)) {
			return false;
		}
		ManagedEntryRef other = (ManagedEntryRef)obj;
		
		// This goes to the overloaded == operator, which compares ids, so two refs with the same
		// id are equal.
		return this == other;
	}
	
	public override int GetHashCode() {
		// The hash uses only id, matching Equals, so equal refs land in the same dictionary
		// bucket.
		return id.GetHashCode();
	}
	
	public override string ToString() {
		// This is a linear scan of the ManagedEntry table; it returns an empty string when the
		// dictionary or the id is missing.
		if(JsonManager.ManagedEntriesDictionary != null && JsonManager.ManagedEntriesDictionary.ContainsKey(typeof(ManagedEntry))) {
			foreach(KeyValuePair<int, ManagedEntry> kvp in JsonManager.ManagedEntriesDictionary[typeof(ManagedEntry)]) {
				if(kvp.Key == id) {
					return kvp.Value.displayName;
				}
			}
		}	
		return string.Empty;
	}
		
	//utility
	public static implicit operator int(ManagedEntryRef mer) {
		return mer.id;
	}
	
	public static implicit operator ManagedEntryRef(int i) {
		return new ManagedEntryRef(i);
	}
	
	public static bool operator ==(ManagedEntryRef a, ManagedEntryRef b) {
        // If both are null, or both are same instance, return true.
        if (System.Object.ReferenceEquals(a, b)) {
            return true;
        }

        // If one is null, but not both, return false.
        if (((object)a == null) || ((object)b == null)) {
            return false;
        }

        // Return true if the fields match:
        return a.id == b.id;
    }

    public static bool operator !=(ManagedEntryRef a, ManagedEntryRef b) {
        return !(a == b);
    }
}

/// <summary>
/// The parent class of all data that can be converted into dynamic list entries
/// </summary>
[System.Serializable]
public abstract class ListEntryData : ManagedEntry {
	
	protected abstract Transform CreateIfValid();
	
	public Transform Setup() {
		return Setup(true);
	}
	
	/// <summary>
	/// Refresh runs only when an instance was created and refreshIfValid is true.
	/// </summary>
	public Transform Setup(bool refreshIfValid) {
		Transform tr = CreateIfValid();
		if(tr != null && refreshIfValid) {
			Refresh(tr);
		}
		return tr;
	}
	
	public abstract void Refresh(Transform t);
	
	/// <summary>
	/// This walks up the ancestors starting from the parent, so the element itself is never checked
	/// as a list.
	/// </summary>
	public static void RefreshEntries(MUIElement element) {
		//start at the parent and go up until we find a list
		Transform tr = element.transform.parent;
		MUIList parent = null;
		while(tr != null) {
			parent = tr.GetComponent(typeof(MUIList)) as MUIList;
			if(parent != null) {
				break;
			}
			tr = tr.parent;
		}
		
		if(parent == null) {
			GeneratedPlugin.DebugLogError("didn't find parent");
			return;
		}
		RefreshEntries(parent);
	}
	
	public static void RefreshEntries(MUIList list) {
		// customData must hold a ManagedEntryRef array with one ref per dynamic element, in the
		// same order.
		ManagedEntryRef[] assetArray = (ManagedEntryRef[])list.customData;
		if(assetArray == null) {
			GeneratedPlugin.DebugLogWarning("was expecting customData? - refreshing uninitialized list?");
			return;
		}
		
		// A length mismatch stops the refresh, so entries are never paired with the wrong element.
		if(assetArray.Length != list.GetDynamicLength()) {
			GeneratedPlugin.DebugLogError("mismatch between data entries and list entries " + assetArray.Length + " " + list.GetDynamicLength());
			return;
		}
		
		for(int i = 0; i < list.GetDynamicLength(); ++i) {
			ManagedEntryRef at = assetArray[i];
			// This throws if the id is missing or the entry is not a ListEntryData.
			ListEntryData le = (ListEntryData)JsonManager.ManagedEntriesDictionary[typeof(ManagedEntry)][at.id];
			GameObject ge = list.GetDynamicElement(i);
			le.Refresh(ge.transform);
		}
	}
	
	public static void RefreshEntry(MUIList list, int pageIndex) {
		ManagedEntryRef[] assetArray = (ManagedEntryRef[])list.customData;
		if(assetArray == null) {
			GeneratedPlugin.DebugLogWarning("was expecting customData? - refreshing uninitialized list?");
			return;
		}
		
		if(assetArray.Length != list.GetDynamicLength()) {
			GeneratedPlugin.DebugLogError("mismatch between data entries and list entries " + assetArray.Length + " " + list.GetDynamicLength());
			return;
		}
		
		// A page index outside the range is silently ignored.
		if(pageIndex < 0 || pageIndex >= assetArray.Length) {
			return;
		}
		
		ManagedEntryRef at = assetArray[pageIndex];
		ListEntryData le = (ListEntryData)JsonManager.ManagedEntriesDictionary[typeof(ManagedEntry)][at.id];
		GameObject ge = list.GetDynamicElement(pageIndex);
		le.Refresh(ge.transform);
	}
}

//a bag of managed entry refs
[System.Serializable]
public class ListData {
	
	[RequireType(typeof(ListEntryData))]	
	public ManagedEntryRef[] entries;
}

[System.Serializable]
public class ListHeadingEntry : ListEntryData {
	
	[DefaultNameField, RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef headerEntry;
	
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;
	
	protected override Transform CreateIfValid() {
		// An empty or null prefab falls back to the asset named "HeadingEntry".
		if(prefab != null && prefab != string.Empty) {
			return Pool.Instantiate(AssetManager.GetAsset<Transform>(prefab));
		}
		return Pool.Instantiate(AssetManager.GetAsset<Transform>("HeadingEntry"));
	}
	
	public override void Refresh(Transform t) {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		// The "heading" key is replaced in the instantiated transform with the header ref.
		dict["heading"] = headerEntry;
		Util.DoReplacements(t, dict);
	}
}

[System.Serializable]
public class ListHeadingData {
	public ListHeadingEntry[] entries;
}
