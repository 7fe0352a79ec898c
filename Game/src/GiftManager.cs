/*
 * Collects gifts stored in the PlayerIO BigDB gift table under two keys, the player's id and the
 * device id. LoadSuccess totals the stars and parses the item strings of every loaded object,
 * blanks those fields and saves the changed objects. Only when that save succeeds does SaveSuccess
 * move the pending stars and items into the received totals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayerIOClient;

/// Implements PlayerIO big db based gifts system.
public static class GiftManager
{
	public static int receivedGiftAmount = 0;
	public static List<KeyValuePair<int, int>> receivedGiftItems = new List<KeyValuePair<int, int>>();
	
	internal static int pendingGiftTally = 0;
	internal static List<KeyValuePair<int, int>> pendingGiftItems = new List<KeyValuePair<int, int>>();
	
	public static void GetGifts()
	{
		if(EVTALIALogin.MyClient == null)
		{
			Debug.LogError("Need client to check for gifts!");
			return;
		}
		
		List<string> keys = new List<string>();
		// Drops as many leading characters as "simple" has from the user id, without checking what
		// they are, to build the gift key.
		keys.Add(EVTALIALogin.MyUserId.Substring("simple".Length));
		keys.Add(DeviceInfo.GetDeviceUDID());
		Debug.Log("checking gift for: " + keys[0] + " / " + keys[1]);
		EVTALIALogin.MyClient.BigDB.LoadKeys(EVTALIALogin.GIFT_TABLE_NAME, keys.ToArray(), LoadSuccess, LoadFailure);
	}
	static void LoadFailure(PlayerIOError value)
	{
		Debug.Log("gift load error: " + value);
	}
	/// <summary>
	/// Null entries, meaning keys with no stored object, are skipped.
	/// </summary>
	static void LoadSuccess(DatabaseObject[] data)
	{
		int runningStarTally = 0;
		pendingGiftItems.Clear();
		List<DatabaseObject> itemsToSave = new List<DatabaseObject>();
		for(int i = 0; i < data.Length; ++i)
		{
			bool objectUpdated = false;
			if(data[i] == null)
			{
				continue;
			}
			
			if(data[i].Contains("stars"))
			{
				runningStarTally += data[i].GetInt("stars");
				// Zeroing the stars and blanking the items before saving means the same gift is
				// not counted again by a later load.
				data[i].Set("stars", 0);
				objectUpdated = true;
			}
			
			if(data[i].Contains("items"))
			{
				ParseItemsToList(data[i].GetString("items"), pendingGiftItems);
				data[i].Set("items", string.Empty);
				objectUpdated = true;
			}
			if(objectUpdated)
			{
				itemsToSave.Add(data[i]);
			}
		}
		
		// The star tally is overwritten, and the pending list holds only the items parsed by this load.
		pendingGiftTally = runningStarTally;
		
		// With nothing changed no save runs, so SaveSuccess is not called and the received totals
		// stay as they were.
		if(itemsToSave.Count > 0)
		{
			EVTALIALogin.MyClient.BigDB.SaveChanges(true, false, itemsToSave.ToArray(), SaveSuccess);
		}
		
	}
	
	/// <summary>
	/// Parses space-separated entries, each either "type" or "countxtype": "2x5 7" becomes "2 x 5
	/// 7", giving (count 2, type 5) and then (count 1, type 7).
	/// </summary>
	static void ParseItemsToList(string items, List<KeyValuePair<int, int>> list)
	{
		if(items == string.Empty)
		{
			return;
		}
		items = items.Replace("x", " x ");
		string[] parts = items.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < parts.Length; ++i)
		{
			int count = 0;
			int type = 0;
			// A count must be followed by "x" and a type; "3x" at the end has no type, so it is
			// logged and skipped.
			if((i + 1 < parts.Length) && parts[i + 1] == "x")
			{
				if(i + 2 < parts.Length)
				{
					string numberPart = parts[i];
					string typePart = parts[i + 2];
					if(int.TryParse(numberPart, out count) && int.TryParse(typePart, out type))
					{
						//good to go
						list.Add(new KeyValuePair<int, int>(count, type));
					}else{
						Debug.LogError("item parse error!");
					}
					// Skips past the "x" and the type; the loop increment then moves to the next
					// entry.
					i += 2;
				}else{
					Debug.LogError("no item for count");
					i += 1;
				}
			}else{
				if(int.TryParse(parts[i], out type))
				{
					//simple count of one item
					count = 1;
					list.Add(new KeyValuePair<int, int>(count, type));
				}else{
					Debug.LogError("item parse error!");
				}
				
			}
		}
	}
	
	/// <summary>
	/// Adds the pending stars and items to the running received totals and then empties the pending
	/// values.
	/// </summary>
	static void SaveSuccess()
	{
		receivedGiftAmount += pendingGiftTally;
		receivedGiftItems.AddRange(pendingGiftItems);
		pendingGiftItems.Clear();
		pendingGiftTally = 0;
	}
}
