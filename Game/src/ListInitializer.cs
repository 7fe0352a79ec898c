/*
 * Fills a MUIList from JSON list data once the master object has finished initializing. The data
 * at listDataPath is read by reflection from its entries array. Each entry is looked up as a
 * ListEntryData and built, and only entries that produce an element are added to the list. Those
 * entries are stored as the list's custom data, so its order matches the elements.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class ListInitializer : MonoBehaviour 
{
	private MUIList list;
	
	[RequireType(typeof(ListDataWrapper))]
	public RemoteSyncFolderRef listDataPath;
	
	
	private bool needToLateUpdate = false;
	
	void Start()
	{	
		StartCoroutine(InitList());
	}

	protected virtual IEnumerator InitList()
	{
		while(!MasterObject.initialized){
			yield return 0;
		}

		// The data type must have a public field named "entries" holding ManagedEntryRef values.
		// If it does not, field is null and the next call throws.
		object data = JsonManager.JsonData[(string)listDataPath];
		System.Type type = data.GetType();
		FieldInfo field = type.GetField("entries");
		ManagedEntryRef[] entries = (ManagedEntryRef[]) field.GetValue(data);
		
		list = (MUIList) GetComponent(typeof(MUIList));	
		if(list == null)
			GeneratedPlugin.DebugLogError("unable to find list?");
		
		List<ManagedEntryRef> usedEntries = new List<ManagedEntryRef>();
		foreach(ManagedEntryRef entry in entries){		
			ListEntryData d = (ListEntryData) JsonManager.ManagedEntriesDictionary[typeof(ManagedEntry)][entry.id];	
			Transform element = d.Setup();
			if(element != null)
			{
				list.AddListElement(element.gameObject);
				usedEntries.Add(entry);
			}
		}
		// Entries whose Setup returned null are left out, so index i of the custom data is the
		// entry for list element i.
		list.SetCustomData(usedEntries.ToArray());
	}
	
	public void OnEnable()
	{
		// Stays false until InitList has found the list, so an enable that happens before then
		// does not trigger a refresh.
		if(list != null)
			needToLateUpdate = true;
	}
	
	//this needs to be a lateupdate because enlarging happens in a lateupdate and it needs to get the right height or else it winds up overlapping
	public void LateUpdate()
	{
		if(needToLateUpdate)
		{
			ListEntryData.RefreshEntries(list);
			needToLateUpdate = false;
		}
	}
}
