/*
 * Powers lists SquadPower ids and draws them into the "Powers" prefab. All its state is static on
 * NonStaticPowersData and shared by every instance: the index, the two current power ids, a cached
 * slot count and the two ability slot ids. Refresh builds replacements for each slot but rewrites
 * only powers flagged for refresh, then clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticPowersData : NonStaticData
{
	internal static int index = 0;
	internal static int length = -1; // caching to prevent looking this value up every frame
	internal static int[] current = new int[2]; // contains the IDs of the active SquadPowers
	/// <summary>
	/// Filled on first read by abilitySlotIDs.
	/// </summary>
	internal static int[] abilitySlotIDs = null;
}

[Serializable]
public class Powers : ListEntryData
{
	[RequireType(typeof(SquadPower))]
	public ManagedEntryRef[] ids;
	
	//Cache Variables & Accessors
	internal static int index
	{
		get { return NonStaticPowersData.index; }
		set { NonStaticPowersData.index = value; }
	}
	
	internal static int[] current
	{
		get { return NonStaticPowersData.current; }
		set { NonStaticPowersData.current = value; }
	}
	
	private static int length
	{
		get { return NonStaticPowersData.length; }
		set { NonStaticPowersData.length = value; }
	}
	
	internal static int[] abilitySlotIDs
	{
		get
		{
			// Built once from the two power-slot entries in GameData; it stays null until
			// GameData.instance exists.
			if(NonStaticPowersData.abilitySlotIDs == null && GameData.instance != null)
			{
				NonStaticPowersData.abilitySlotIDs = new int[2]; // this will not change
				NonStaticPowersData.abilitySlotIDs[0] = JsonManager.GetItem<PurchasableCountEntry>(GameData.instance.firstPowerSlotID).item.id;
				NonStaticPowersData.abilitySlotIDs[1] = JsonManager.GetItem<PurchasableCountEntry>(GameData.instance.secondPowerSlotID).item.id;
			}
			return NonStaticPowersData.abilitySlotIDs;
		}
	}
	
	//Functions
	protected override Transform CreateIfValid()
	{
		return (Transform)GameObject.Instantiate(AssetManager.GetAsset<Transform>("Powers"));
	}

	public override void Refresh(Transform t)
	{
		if(t == null)
		{
			return;
		}
		// Static, so the first Refresh fixes the slot count for every Powers instance. Extra slots
		// beyond ids are toggled off by the bounds check.
		if(length == -1) // caching length for faster and more garbage-friendly lookups
		{
			length = ids.Length;
		}
		for(int i = 0; i < length; i++)
		{
			SquadPower ss = null;
			if(i < ids.Length)
			{
				ss = JsonManager.GetItem<SquadPower>(ids[i]);
			}
			
			Dictionary<string,object> replacementData = new Dictionary<string,object>();
			replacementData["power" + i + "_toggle"] = !(ss == null);
			// Only powers marked for refresh are rewritten; clearing the flag makes later Refresh
			// calls skip them until it is set again.
			if(ss != null && ss.refresh)
			{
				replacementData["icon" + i] = ss.icon;
				replacementData["icon" + i + "_gray"] = !ss.owned;
				replacementData["background" + i + "_gray"] = !ss.owned;
                replacementData["info" + i] = new MUIButton.ButtonReplacementData(ss.InfoClicked);
                replacementData["power" + i + "_hold"] = new MUIButton.ButtonReplacementData(ss.InfoClicked);
				// The main button's callback follows state: selected first, then owned, then not
				// owned.
				if(ss.selected)
				{

                    replacementData["power" + i] = new MUIButton.ButtonReplacementData(ss.SelectedClicked);
				}
				else if(ss.owned)
				{

                    replacementData["power" + i] = new MUIButton.ButtonReplacementData(ss.OwnedClicked);
				}
				else
				{

                    replacementData["power" + i] = new MUIButton.ButtonReplacementData(ss.NotOwnedClicked);
				}
				ss.refresh = false;
			}
			Util.DoReplacements(t, replacementData);
		}
	}
}

[Serializable]
public class PowersData
{
	public Powers[] entries;
}
