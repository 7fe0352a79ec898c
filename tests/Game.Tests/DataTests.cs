using System.Collections.Generic;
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
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); });

		SceneToBuildEntry scene = JsonManager.GetItem<SceneToBuildEntry>(2054927124);
		Assert.Equal("Unloader", scene.displayName);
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
		JsonManager.Clear();
		Assert.Same(a, NonStaticData.FindById<NonStaticLevelData>(7));
	}
}
