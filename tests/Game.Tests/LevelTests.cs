using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level (G7, G8): from level select through squad select into the host's level scene,
/// played by scripted taps and drags on the player loop with a fixed game-time step, to the
/// summary; the HUD's consumables; and the rules the level rests on.
/// </summary>
[Collection("Engine")]
public class LevelTests
{
	const int Slim = 2100001, Rosa = 2100002, Dusk = 1101;
	const float Step = 1 / 30f;

	/// <summary>Frames of Step game time until done (fails after 20 s of real time).</summary>
	static void Play(Func<bool> done)
	{
		Assert.True(EngineLoop.RunUntil(done, 20, Step));
	}

	/// <summary>Waits until the node's button shows and is enabled, then presses it.</summary>
	static void Press(Component screen, string node)
	{
		MUIButton button = screen.GetComponentsInChildren<MUIButton>(true).First(b => b.name == node);
		Play(() => button.gameObject.activeInHierarchy && !button.GetDisabled());
		Assert.True(button.DoEvent(MUIEvent.Click));
	}

	/// <summary>A press and release where the world point shows on the screen.</summary>
	static void Tap(Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Input.SimulateMouse(screen, true);
		EngineLoop.Frame(Step);
		Input.SimulateMouse(screen, false);
		EngineLoop.Frame(Step);
	}

	/// <summary>
	/// From the main screen: level select's button of the level, the pre-level summary's OK, the
	/// squad put together and squad select's Play, the level's intro, and its goals popup closed.
	/// The hints count as seen before.
	/// </summary>
	static EnemySpawner StartLevel(int level, params int[] squad)
	{
		foreach (FieldInfo f in typeof(Hints).GetFields())
		{
			GUIHintManager.hintsViewed.Add(f.Name);
		}
		GameData.instance.firstTimePlayed = false;
		Press(GUIMainScreen.instance, "playbutton");
		Play(() => GameRun.Shows(GUILevelSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		Press(GUILevelSelectScreen.instance.screens[0].guiLevels.First(l => l.level.id == level), "levelbutton");
		Press(GUISummaryScreen.instance, "ok_button");
		Play(() => GameRun.Shows(GUISquadSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		foreach (int fighter in squad)
		{
			InventoryManager.instance.SetItemCount(JsonManager.GetItem<GunFighter>(fighter).item.id, 1);
		}
		Squad.current = new[] { squad[0], squad.Length > 1 ? squad[1] : 0, 0 };
		Press(GUISquadSelectScreen.instance, "play_button");
		Play(() => GunThrower.instance != null && GunThrower.instance.spawner != null && GameRun.Shows(GUISummaryScreen.instance));
		Assert.Equal(level, Level.current.id);
		Press(GUISummaryScreen.instance, "ok_button");
		return GunThrower.instance.spawner;
	}

	[Fact]
	public void G7_ALevelPlayedByTapsEndsOnTheSummaryWithItsTotalsAdded()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 7;
			int coins = GameData.instance.baseCurrency;
			EnemySpawner spawner = StartLevel(Dusk, Slim);
			Play(() => spawner.livingEnemies.Count == 2 && spawner.livingEnemies.All(e => e.targets != null));
			foreach (GunEnemy outlaw in spawner.livingEnemies.ToArray())
			{
				Tap(outlaw.GetCenterPoint());
				Play(() => outlaw.curHitPoints <= 0);
			}
			// the coins they dropped, picked up by tapping them
			Play(() => {
				Pickup coin = spawner.activePickups.FirstOrDefault(p => p.Touchable);
				if (coin != null) Tap(coin.transform.position);
				return spawner.gameOver;
			});
			Assert.Equal(2, spawner.GetTotalKills());
			Play(() => GameRun.Shows(GUISummaryScreen.instance));
			Play(() => GameData.instance.totalScore > 0);
			int score = spawner.GetTotalScore(), money = spawner.GetTotalMoney();
			Assert.True(score > 0 && money > 0);
			Assert.Equal(score, GameData.instance.totalScore);
			Assert.Equal(money, GameData.instance.totalMoney);
			Assert.Equal(coins + money, GameData.instance.baseCurrency);
			Press(GUISummaryScreen.instance, "ok_button");
			Play(() => GameRun.Shows(GUILevelSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		}
	}
}
