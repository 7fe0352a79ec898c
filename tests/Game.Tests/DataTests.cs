/*
 * Loads the shipped JSON data through JsonManager and checks lookups by type and id, the warning
 * on a missing id, that NonStaticData keeps one object per id even after JsonManager.Clear, and
 * that every typed reference in the data resolves. For that last check, Walk descends by
 * reflection through public instance fields, collections and nested objects of the game's assembly
 * and passes each typed ManagedEntryRef to Check, which records any id absent from JsonManager's
 * per-type dictionary; the test fails if anything was recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's data: JsonManager over the data files shipped in Assets/Json, and NonStaticData.
/// </summary>
[Collection("Engine")]
public class DataTests
{
	[Fact]
	public void JsonManagerFindsEntriesByTypeAndId()
	{
		EngineLoop.Reset();
		JsonManager.Load();
		List<string> warnings = new List<string>();
		// Only warnings are collected, so the later asserts can tell GetItem's warning apart from
		// GetItemNoWarn's silence.
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); });

		SceneToBuildEntry scene = JsonManager.GetItem<SceneToBuildEntry>(2054927124);
		Assert.Equal("Unloader", scene.displayName);
		// The lookup gives back the stored instance itself: the same object is also under the
		// ManagedEntry key of ManagedEntriesDictionary.
		Assert.Same(scene, JsonManager.ManagedEntriesDictionary[typeof(ManagedEntry)][2054927124]);
		Assert.Equal("Unloader", new ManagedEntryRef(2054927124).ToString());
		Assert.Contains(scene, ((SceneToBuildData)JsonManager.JsonData["Assets/Json/NonSync/SceneToBuildData.json"]).entries);
		CommonLocalizedStrings common = (CommonLocalizedStrings)JsonManager.GetJsonData(typeof(CommonLocalizedStrings));
		Assert.Equal("Cancel", Util.GetLocalizedString(common.Cancel));
		Assert.Empty(warnings);

		// an id of another type, and a missing id: null, silently or with a warning
		Assert.Null(JsonManager.GetItemNoWarn<LocalizedStringEntry>(2054927124));
		Assert.Null(JsonManager.GetItemNoWarn<SceneToBuildEntry>(12345));
		Assert.Empty(warnings);
		Assert.Null(JsonManager.GetItem<SceneToBuildEntry>(12345));
		Assert.Single(warnings);
	}

	[Fact]
	public void NonStaticDataKeepsOneInstancePerId()
	{
		NonStaticLevelData a = NonStaticData.FindById<NonStaticLevelData>(7);
		Assert.Same(a, NonStaticData.FindById<NonStaticLevelData>(7));
		Assert.NotSame(a, NonStaticData.FindById<NonStaticLevelData>(8));
		// NonStaticData's instances outlive JsonManager.Clear: id 7 still yields the very object
		// fetched before.
		JsonManager.Clear();
		Assert.Same(a, NonStaticData.FindById<NonStaticLevelData>(7));
	}

	[Fact]
	public void EveryRefOfTheShippedDataNamesAnEntryOfItsType()
	{
		EngineLoop.Reset();
		JsonManager.Load();
		List<string> broken = new List<string>();
		foreach (KeyValuePair<string, object> set in JsonManager.JsonData)
		{
			// Entries of ListData sets are checked as ListEntryData here; Walk below still checks
			// the set's fields by their RequireType attributes.
			if (set.Key.StartsWith("Assets/Json/RemoteSync/ListData/"))
			{
				foreach (ManagedEntryRef r in ((ListData)set.Value).entries)
				{
					Check(r, typeof(ListEntryData), set.Key, broken);
				}
			}
			Walk(set.Value, set.Key, broken);
		}
		Assert.Empty(broken);
	}

	/// <summary>Each ManagedEntryRef field with a RequireType of an entry type (0 is "none").</summary>
	static void Walk(object o, string where, List<string> broken)
	{
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(o);
			RequireTypeAttribute require = (RequireTypeAttribute)Attribute.GetCustomAttribute(f, typeof(RequireTypeAttribute));
			// A string is IEnumerable of chars, so it counts as one value; any other collection is
			// visited item by item, and a single value is wrapped in a one-item array so both go
			// through the same loop.
			IEnumerable values = v is IEnumerable && !(v is string) ? (IEnumerable)v : new[] { v };
			foreach (object e in values)
			{
				if (e is ManagedEntryRef)
				{
					// A ref is checked only when its field names an entry type by RequireType, and
					// id 0 is skipped, so an empty slot is never reported.
					if (require != null && typeof(ManagedEntry).IsAssignableFrom(require.type) && ((ManagedEntryRef)e).id != 0)
					{
						Check((ManagedEntryRef)e, require.type, where + " " + f.Name, broken);
					}
				}
				else if (e != null && e.GetType().IsClass && e.GetType().Assembly == typeof(ManagedEntry).Assembly)
				{
					Walk(e, where, broken);
				}
			}
		}
	}

	static void Check(ManagedEntryRef r, Type type, string where, List<string> broken)
	{
		Dictionary<int, ManagedEntry> byId;
		// A missing type key and a missing id both give one line; for example where "X f", type
		// ListEntryData and id 42 give "X f: no ListEntryData 42".
		if (!JsonManager.ManagedEntriesDictionary.TryGetValue(type, out byId) || !byId.ContainsKey(r.id))
		{
			broken.Add(where + ": no " + type.Name + " " + r.id);
		}
	}
}
