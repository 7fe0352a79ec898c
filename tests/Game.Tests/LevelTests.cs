using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Playing a level: from level select through squad select into the host's level scene,
/// played by scripted taps and drags on the player loop with a fixed game-time step, to the
/// summary; the HUD's consumables; and the rules the level rests on.
/// </summary>
[Collection("Engine")]
public class LevelTests
{
	const int Slim = 2100001, Rosa = 2100002, Dusk = 1101;
	internal const float Step = 1 / 30f;

	/// <summary>Frames of Step game time until done (fails after 20 s of real time).</summary>
	internal static void Play(Func<bool> done)
	{
		Assert.True(EngineLoop.RunUntil(done, 20, Step));
	}

	/// <summary>A press and release where the world point shows on the screen.</summary>
	internal static void Tap(Vector3 world)
	{
		Drag(Camera.main.WorldToScreenPoint(world));
	}

	/// <summary>
	/// A press at the first screen point, moved through the others a frame each, released, and
	/// the finger kept off the screen for a fifth of a second (a press that follows at once is
	/// lost while the game lets go of the last aim).
	/// </summary>
	static void Drag(params Vector3[] screen)
	{
		foreach (Vector3 point in screen)
		{
			Input.SimulateMouse(point, true);
			EngineLoop.Frame(Step);
		}
		Input.SimulateMouse(screen[screen.Length - 1], false);
		for (int i = 0; i < 7; i++)
		{
			EngineLoop.Frame(Step);
		}
	}

	static Vector3 OnScreen(GunEnemy fighter)
	{
		return Camera.main.WorldToScreenPoint(fighter.Target.transform.position);
	}

	/// <summary>Frames until an outlaw's bullet flies; the bullet.</summary>
	internal static Bullet BulletInFlight()
	{
		Bullet bullet = null;
		Play(() => (bullet = (Bullet)Object.FindObjectOfType(typeof(Bullet))) != null);
		return bullet;
	}

	/// <summary>
	/// From the main screen: level select's button of the level and the pre-level summary's OK, to
	/// squad select. The hints count as seen before.
	/// </summary>
	internal static void ToSquadSelect(int level)
	{
		foreach (FieldInfo f in typeof(Hints).GetFields())
		{
			GUIHintManager.hintsViewed.Add(f.Name);
		}
		GameData.instance.firstTimePlayed = false;
		GameRun.Press(GUIMainScreen.instance, "playbutton", Step);
		Play(() => GameRun.Shows(GUILevelSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		GameRun.Press(GUILevelSelectScreen.instance.screens[0].guiLevels.First(l => l.level.id == level), "levelbutton", Step);
		GameRun.Press(GUISummaryScreen.instance, "ok_button", Step);
		Play(() => GameRun.Shows(GUISquadSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
	}

	/// <summary>
	/// To squad select (ToSquadSelect), the squad put together and squad select's Play, the
	/// level's intro, and its goals popup closed.
	/// </summary>
	internal static EnemySpawner StartLevel(int level, params int[] squad)
	{
		ToSquadSelect(level);
		foreach (int fighter in squad)
		{
			InventoryManager.instance.SetItemCount(JsonManager.GetItem<GunFighter>(fighter).item.id, 1);
		}
		Squad.current = new[] { squad[0], squad.Length > 1 ? squad[1] : 0, 0 };
		GameRun.Press(GUISquadSelectScreen.instance, "play_button", Step);
		Play(() => GunThrower.instance != null && GunThrower.instance.spawner != null && GameRun.Shows(GUISummaryScreen.instance));
		Assert.Equal(level, Level.current.id);
		GameRun.Press(GUISummaryScreen.instance, "ok_button", Step);
		EnemySpawner spawner = GunThrower.instance.spawner;
		Play(() => spawner.livingEnemies.Count == 2 && spawner.livingEnemies.All(e => e.targets != null));
		return spawner;
	}

	/// <summary>Slim shoots each outlaw of the spawner's wave.</summary>
	static void ShootWave(EnemySpawner spawner)
	{
		foreach (GunEnemy outlaw in spawner.livingEnemies.ToArray())
		{
			Tap(outlaw.Target.transform.position);
			Play(() => outlaw.curHitPoints <= 0);
		}
	}

	/// <summary>From the main screen, the level played by Slim, who shoots both outlaws, to its summary and back.</summary>
	internal static void Win(int level)
	{
		ShootWave(StartLevel(level, Slim));
		Play(() => GameRun.Shows(GUISummaryScreen.instance));
		GameRun.Press(GUISummaryScreen.instance, "ok_button", Step);
		Play(() => GameRun.Shows(GUILevelSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		GameRun.Press(GUIBackground.instance, "back", Step);
		Play(() => GameRun.Shows(GUIMainScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
	}

	[Fact]
	public void ALevelPlayedByTapsEndsOnTheSummaryWithItsTotalsAdded()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 7;
			const int PowerSlot = 1300051, QuickReload = 2200001;
			InventoryManager.instance.SetItemCount(PowerSlot, 1);
			Powers.current = new[] { QuickReload, 0 };
			int coins = GameData.instance.baseCurrency;
			EnemySpawner first = StartLevel(Dusk, Slim);
			GunEnemy slim = first.player;
			string[] banners = { "2nd_to_final_wave_toggle", "final_wave_toggle", "victory_toggle", "failure_toggle" };
			Assert.DoesNotContain(banners, b => GameRun.Shows(GameRun.Node<Transform>(GunfightHud.instance, b)));   // not before a wave switch or the end
			EnemySpawner second = first;
			ShootWave(first);
			// a squad power: the quick reload refills the clip that the shots emptied, then cools down
			Assert.True(slim.ammo < slim.ammoPickupSize);
			GameRun.Press(GunfightHud.instance, "power_0", Step);
			Assert.Equal(slim.ammoPickupSize, slim.ammo);
			Assert.True(GunThrower.instance.squadPowers[0].cooldownTimer > 0f);
			// the second spawner takes over with its wave
			Play(() => (second = GunThrower.instance.spawner) != first && second.livingEnemies.Count == 2 && second.livingEnemies.All(e => e.targets != null));
			ShootWave(second);
			// the coins they dropped, picked up by tapping them
			Play(() => {
				Pickup coin = first.activePickups.Concat(second.activePickups).FirstOrDefault(p => p.Touchable);
				if (coin != null) Tap(coin.transform.position);
				return second.gameOver;
			});
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(GunfightHud.instance, "victory_toggle")));
			Assert.Equal(4, second.GetTotalKills());
			Play(() => GameRun.Shows(GUISummaryScreen.instance));
			Play(() => GameData.instance.totalScore > 0);
			int score = second.GetTotalScore(), money = second.GetTotalMoney();
			Assert.True(score > 0 && money > 0);
			Assert.Equal(score, GameData.instance.totalScore);
			Assert.Equal(money, GameData.instance.totalMoney);
			Assert.Equal(coins + money, GameData.instance.baseCurrency);
			Assert.True(Level.current.completed);   // its score goal reached: a win
			Level next = JsonManager.GetItem<Level>(1102);   // the win unlocks it; its hint is for the unlock
			next.hintTiming = HintTiming.afterUnlock;
			next.hint = "info_dodge";
			GameRun.Press(GUISummaryScreen.instance, "ok_button", Step);
			Play(() => GameRun.Shows(GUILevelSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Play(() => GUIHintManager.instance.hint != null);
			Assert.Equal("info_dodge(Clone)", GUIHintManager.instance.hint.name);
		}
	}

	[Fact]
	public void TheHudsConsumableSquadPowerAndPortraitsActInTheLevel()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 8;
			const int Shield = 1300022, PowerSlot = 1300051, PowerSlot2 = 1300052, Bandage = 2200002, Dynamite = 2200003;
			InventoryManager.instance.SetItemCount(Shield, 2);
			InventoryManager.instance.SetItemCount(PowerSlot, 1);
			InventoryManager.instance.SetItemCount(PowerSlot2, 1);
			Powers.current = new[] { Bandage, Dynamite };
			EnemySpawner spawner = StartLevel(Dusk, Slim, Rosa);
			GunEnemy slim = spawner.player, rosa = spawner.currentPlayers[1], later = spawner.livingEnemies[1];
			Assert.Single(GunfightHud.instance.GetComponentsInChildren<MUIButton>(), b => b.name == "power_0");
			Tap(later.Target.transform.position);
			Play(() => later.curHitPoints <= 0);

			// the other outlaw's shot takes a heart; the portrait swaps in the second fighter
			Play(() => slim.curHitPoints < slim.MaxHitPoints);
			GameRun.Press(GunfightHud.instance, "portrait_1", Step);
			Assert.Same(rosa, spawner.player);
			float benched = Time.time;

			// a squad power: the bandage speeds up the bench's healing, then cools down
			GameRun.Press(GunfightHud.instance, "power_0", Step);
			Assert.True(GunThrower.instance.squadPowers[0].cooldownTimer > 0f);

			// a consumable: one shield used up, and the next shot takes nothing
			GameRun.Press(GunfightHud.instance, "consumable_1", Step);
			Assert.Equal(1, InventoryManager.instance.GetItemCount(Shield));
			Assert.True(GunThrower.instance.powerups.EffectActive(PowerupEffect.Invincible));
			Bullet bullet = BulletInFlight();
			Play(() => !bullet.gameObject.activeSelf);
			Assert.Equal(rosa.MaxHitPoints, rosa.curHitPoints);
			Play(() => GameRun.Text(GunfightHud.instance, "consumable_1_count") == "1");

			// the benched fighter heals in under half the 10 s that the bench alone takes for a heart
			Play(() => slim.curHitPoints == slim.MaxHitPoints);
			Assert.True(Time.time - benched < 5f, "healed after " + (Time.time - benched) + " s");

			// the dynamite blasts the outlaw left
			GunEnemy last = spawner.livingEnemies.Single();
			GameRun.Press(GunfightHud.instance, "power_1", Step);
			Play(() => last.curHitPoints <= 0);
		}
	}

	[Fact]
	public void SquadSelectShowsTheSquadAndItsPowerInTheirSlotsAndASlotTakesItsPowerOut()
	{
		using (new GameRun())
		{
			const int PowerSlot = 1300051, QuickReload = 2200001;
			InventoryManager.instance.SetItemCount(PowerSlot, 1);
			Squad.current = new[] { Slim, 0, 0 };
			Powers.current = new[] { QuickReload, 0 };
			ToSquadSelect(Dusk);
			GUISquadSelectScreen select = GUISquadSelectScreen.instance;
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(select, "squad_portrait0_toggle")));   // Slim
			Assert.False(GameRun.Shows(GameRun.Node<Transform>(select, "squad_portrait1_toggle")));
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(select, "ability_portrait0_toggle")));
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(select, "ability1_locked_toggle")));   // the second slot not bought
			GameRun.Press(select, "ability_button0", Step);
			Assert.Equal(new[] { 0, 0 }, Powers.current);
			Assert.False(GameRun.Shows(GameRun.Node<Transform>(select, "ability_portrait0_toggle")));
		}
	}

	[Fact]
	public void ADragAcrossBothOutlawsSettlesTheirKillsAsOneCombo()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 9;
			EnemySpawner spawner = StartLevel(Dusk, Slim);
			Vector3 a = OnScreen(spawner.livingEnemies[0]), b = OnScreen(spawner.livingEnemies[1]);
			Drag(a, Vector3.Lerp(a, b, 0.33f), Vector3.Lerp(a, b, 0.67f), b);
			Play(() => spawner.GetTotalKills() == 2);
			Assert.Equal(1, spawner.GetTotalCombos(2));
			Assert.Equal(100 + 2 * 100, spawner.GetTotalScore());
		}
	}

	[Fact]
	public void ASwipeAcrossTheFighterDodgesAnOutlawsBullet()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 10;
			EnemySpawner spawner = StartLevel(Dusk, Slim);
			GunEnemy slim = spawner.player;
			Bullet bullet = BulletInFlight();
			Play(() => bullet.curTime >= bullet.dodgeTime - 0.8f);   // 0.6 s before it would hit
			Vector3 at = OnScreen(slim);
			Drag(at - new Vector3(40f, 0f, 0f), at + new Vector3(40f, 0f, 0f));
			Play(() => !bullet.gameObject.activeSelf);
			Assert.Equal(slim.MaxHitPoints, slim.curHitPoints);
			Assert.Equal(1, spawner.GetTotalBulletsDodged());
			Assert.Equal(bullet.pointsForDodge, spawner.GetTotalScore());
		}
	}

	[Fact]
	public void TheSquadsDeathEndsTheLevelOnTheRelayScreenWhereARevivePlaysOn()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 11;
			EnemySpawner spawner = StartLevel(Dusk, Slim);
			GunEnemy slim = spawner.player;
			Play(() => spawner.gameOver);
			Assert.True(slim.gunFighter.dead);
			Assert.Equal(0, spawner.GetTotalKills());   // the fighter's death is scored as a death, not a kill
			Assert.Equal(1, spawner.GetTotalDeaths());
			Assert.Equal(0, spawner.GetTotalScore());
			Play(() => GameRun.Shows(GUIRelayProfile.instance));
			Assert.False(GameRun.Shows(GUISummaryScreen.instance));
			Assert.DoesNotContain(GunfightHud.instance.GetComponentsInChildren<MUIButton>(), b => b.name.StartsWith("consumable_"));   // the HUD under it hides

			int stars = GameData.instance.premiumCurrency;
			GameRun.Press(GUIRelayProfile.instance, "revive_button", Step);
			Assert.Equal(stars - 2, GameData.instance.premiumCurrency);
			Assert.False(spawner.gameOver);
			Assert.False(slim.gunFighter.dead);
			Assert.Equal(slim.MaxHitPoints, slim.curHitPoints);
		}
	}

	[Fact]
	public void ARelayBoughtInTheCountdownsLastSecondGoesToSquadSelectWithoutADefeat()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 11;
			StartLevel(Dusk, Slim);
			InventoryManager.instance.SetItemCount(JsonManager.GetItem<GunFighter>(Rosa).item.id, 1);   // someone left to relay to
			Play(() => GameRun.Shows(GUIRelayProfile.instance) && GUIRelayProfile.instance.timer < 1.2f);
			int stars = GameData.instance.premiumCurrency;
			GameRun.Press(GUIRelayProfile.instance, "relay_button", Step);
			Assert.Equal(stars - 1, GameData.instance.premiumCurrency);
			bool defeat = false;
			Play(() => {
				defeat |= GameRun.Shows(GUISummaryScreen.instance);
				return GameRun.Shows(GUISquadSelectScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance);
			});
			Assert.False(defeat);   // the countdown, run out after the purchase, does not end the level as lost
			Assert.False(GameRun.Shows(GUIRelayProfile.instance));
		}
	}
}
