/*
 * Each test starts a GameRun and drives the shell through the game's own code. It presses named
 * buttons, sends simulated keys or runs EngineLoop frames, then checks the screens shown,
 * PlayerPrefs, and the request and event lists that the platform binding classes record. Tests
 * that change the culture restore it in finally. Level tests reuse the helpers of LevelTests and
 * its fixed Step. All tests share static game state, and as members of the Engine collection xUnit
 * runs them one at a time.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shell's side screens (settings...), each from its button through the game's own code,
/// on the player loop of a fresh game run.
/// </summary>
[Collection("Engine")]
public class ScreensTests
{
	/// <summary>The option of the settings list whose button shows this text.</summary>
	static Transform Option(string text)
	{
		// Includes inactive children and matches on the label's text, so one helper serves any
		// language. First throws when no label matches, which is how the French test fails on a
		// missing text.
		return GUISettingsScreen.instance.GetComponentsInChildren<BitmapTextRenderer>(true).First(t => t.name == "button_text" && t.text == text).transform.parent;
	}

	[Fact]
	public void SettingsKeepTheSwitchesAndReachReviewSupportAndMail()
	{
		using (GameRun run = new GameRun())
		{
			// The mail button opens no screen; the recorded request holds the composer call and
			// its body text.
			GameRun.Press(GUIMainScreen.instance, "mailbutton");
			Assert.Contains("showEmailComposer: : Come and play with me!", EtceteraAndroid.requests);

			GameRun.Press(GUIMainScreen.instance, "settingsbutton");
			GameRun.Opens(GUISettingsScreen.instance);
			GUISettingsScreen settings = GUISettingsScreen.instance;
			// DoEvent(Click) drives the switches directly. One click turns each off, as the
			// asserts that follow show.
			settings.music.DoEvent(MUIEvent.Click);
			settings.sound.DoEvent(MUIEvent.Click);
			settings.notifications.DoEvent(MUIEvent.Click);
			// The -1 defaults tell a missing key apart from a stored 0.
			Assert.Equal(0f, PlayerPrefs.GetFloat(MusicManager.MUSIC_VOLUME_KEY, -1f));
			Assert.Equal(0f, PlayerPrefs.GetFloat(SoundManager.SFX_VOLUME_KEY, -1f));
			Assert.Equal(0, PlayerPrefs.GetInt("showNotifications", -1));
			Assert.False(RalratiaBinding.notificationsOn);
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(settings.sound, "off")));   // each switch shows its state at once
			// A second click turns music back on, so the switches end with music on and sound and
			// notifications off, the state the restarted run checks.
			settings.music.DoEvent(MUIEvent.Click);
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(settings.music, "on")));
			Assert.Equal(1f, PlayerPrefs.GetFloat(MusicManager.MUSIC_VOLUME_KEY, -1f));

			GameRun.Press(Option("Rate this game"), "button");
			Assert.Contains("openReviewPageInPlayStore", EtceteraAndroid.requests);
			GameRun.Press(Option("Support"), "button");
			// The support text is built from the device id that UnityToAndroid.getUUID returns.
			Assert.Equal("Write to us with this code: " + UnityToAndroid.getUUID() + " (1.0)", GameRun.Text(settings, "description"));
			Assert.True(GameRun.Shows(GameRun.Node<BitmapTextRenderer>(settings, "description")));

			GameRun.Press(GUIBackground.instance, "back");
			GameRun.Opens(GUIMainScreen.instance);
			Assert.False(GameRun.Shows(settings));
			// Leaving the screen keeps the values the switches set.
			Assert.Equal(0f, SoundManager.GetSFXVolume());
			Assert.False(GameData.showNotifications);

			// The restarted run reads the switches back from the saved PlayerPrefs, not from the
			// first run's memory.
			using (GameRun next = run.Restart())   // the device keeps the switches
			{
				next.ToMainScreen();
				GameRun.Press(GUIMainScreen.instance, "settingsbutton");
				GameRun.Opens(GUISettingsScreen.instance);
				Assert.True(GameRun.Shows(GameRun.Node<Transform>(GUISettingsScreen.instance.sound, "off")));
				Assert.True(GameRun.Shows(GameRun.Node<Transform>(GUISettingsScreen.instance.notifications, "off")));
				Assert.True(GameRun.Shows(GameRun.Node<Transform>(GUISettingsScreen.instance.music, "on")));
			}
		}
	}

	[Fact]
	public void TheMachinesLanguagePicksTheTextsWithEnglishWhereOneLacks()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		// Set before GameRun, so startup picks the language from it; finally restores the
		// machine's culture for the other tests.
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		try
		{
			using (new GameRun())
			{
				Assert.Equal(SystemLanguage.French, MasterObject.GetLanguage());
				GameRun.Press(GUIMainScreen.instance, "settingsbutton");
				GameRun.Opens(GUISettingsScreen.instance);
				Assert.NotNull(Option("Noter ce jeu"));
				// "Support" must also be found in French mode, either through the English fallback
				// named in the test or through a French text spelled the same.
				Assert.NotNull(Option("Support"));
			}
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	[Fact]
	public void ATaiwaneseCulturePicksTraditionalChinese()
	{
		CultureInfo before = CultureInfo.CurrentCulture, beforeUi = CultureInfo.CurrentUICulture;
		// Both cultures are set to zh-TW, and Traditional rather than Simplified Chinese has to
		// come back.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
		try
		{
			// GameRun(false) does not go on to the main screen (the lotto test calls ToMainScreen
			// itself); here only startup's language choice matters.
			using (new GameRun(false))
			{
				Assert.Equal(SystemLanguage.ChineseTraditional, MasterObject.GetLanguage());
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
			CultureInfo.CurrentUICulture = beforeUi;
		}
	}

	[Fact]
	public void AnalyticsReachTheirStandInsAndPauseSchedulesRemindersThatResumeCancels()
	{
		using (new GameRun())
		{
			// Startup has already sent its analytics event.
			Assert.Contains("Application.Start", FlurryAndroid.events);
			GameRun.Press(GUIMainScreen.instance, "settingsbutton");
			GameRun.Opens(GUISettingsScreen.instance);
			Assert.Contains("screen Settings", LocalyticsAndroid.events);

			// The count is lowered before the pause, whose scheduled notifications are checked
			// below.
			TournamentManager.instance.ticketCount--;   // a ticket spent, as the goals screen's OK does (EnemySpawner.cs:1786)
			// The added creator makes one reminder, "Come back" with an hour's delay, whenever the
			// pause runs the creators.
			LocalNotificationManager.NotificationCreators += () => LocalNotificationManager.instance.CreateNotification("Come back", "We miss you", 3600f);
			EngineLoop.Pause(true);
			// The pause event must match in full, device model included.
			Assert.Contains("P(1), IG(0), $(0) {Device=" + SystemInfo.deviceModel + ", Completion=Application Pause}", FlurryAndroid.events);
			Assert.Equal("endSession", LocalyticsAndroid.events.Last());
			// The allowed range, 239 × 60 = 14,340 to 240 × 60 = 14,400 seconds, leaves room for
			// the time already spent in the run.
			Assert.InRange(UnityToAndroid.notifications.Single(n => n.id == 2).secondsFromNow, 239 * 60, 240 * 60);
			Assert.Equal("Come back", EtceteraAndroid.notifications.Single().title);

			EngineLoop.Pause(false);
			// Resuming cancels the reminder the pause scheduled.
			Assert.Empty(EtceteraAndroid.notifications);
			Assert.Contains("Application.Resume", FlurryAndroid.events);

			// With the settings' notification switch off, a pause schedules no reminder.
			UnityToAndroid.notifications.Clear();
			// Set directly to the value the settings switch writes, which the first test saw turn
			// false.
			GameData.showNotifications = false;
			EngineLoop.Pause(true);
			Assert.Empty(UnityToAndroid.notifications);
			Assert.False(RalratiaBinding.notificationsOn);
		}
	}

	/// <summary>Presses the Android back key (Escape) for one frame.</summary>
	static void Escape()
	{
		Input.SimulateKeyDown(KeyCode.Escape);
		// One frame lets the back-button handling see the key down.
		EngineLoop.Frame();
	}

	[Fact]
	public void EscapeGoesToTheFirstEnabledBackButtonOrTheQuitDialog()
	{
		using (new GameRun())
		{
			// With no dialog open, Escape reaches the main screen's quit button, which opens the
			// dialog and pauses the game.
			Escape();   // the main screen's quit button
			Assert.True(AndroidBackButtonManager.dialogActive);
			Transform quit = GameRun.Node<AndroidBackButtonManager>(AndroidBackButtonManager.instance, "AndroidBackButtonManager").transform;
			Assert.Equal("Exit the game?", GameRun.Text(quit, "title"));
			Assert.True(GameData.instance.paused);
			// The second Escape reaches the dialog's cancel, not the quit button again, so the
			// dialog closes and the pause lifts.
			Escape();   // the dialog's cancel button: the dialog covers the screen's buttons
			Assert.False(AndroidBackButtonManager.dialogActive);
			Assert.False(GameData.instance.paused);

			GameRun.Press(GUIMainScreen.instance, "settingsbutton");
			GameRun.Opens(GUISettingsScreen.instance);
			Escape();   // the top bar's back button
			GameRun.Opens(GUIMainScreen.instance);
			Assert.False(GameRun.Shows(GUISettingsScreen.instance));
			Assert.False(AndroidBackButtonManager.dialogActive);

			GameRun.Press(GUIMainScreen.instance, "storebutton");
			GameRun.Opens(GUIStoreCategoryScreen.instance);
			Escape();   // a pop-up's own back button, not the top bar's under it
			GameRun.Opens(GUIMainScreen.instance);
			Assert.False(GameRun.Shows(GUIStoreCategoryScreen.instance));
			GameRun.Press(GUIMainScreen.instance, "collectionbutton");
			GameRun.Opens(GUICollectionScreen.instance);
			// The profile opens above the collection, so the Escape below must close only the
			// profile.
			GameRun.Press(SquadElement("Outlaws"), "info0");
			GameRun.Opens(GUIProfile.instance);
			Escape();
			// The profile hides over a number of frames, hence Wait rather than a single check.
			GameRun.Wait(() => !GameRun.Shows(GUIProfile.instance));
			Assert.True(GameRun.Shows(GUICollectionScreen.instance));
		}
	}

	[Fact]
	public void DialogManagerShowsTheLastDialogFirstAndEachButtonClosesItsDialog()
	{
		using (new GameRun())
		{
			new GameObject("DialogTester").AddComponent<DialogTester>();   // the game's own dialog test
			Transform status = DialogManager.instance.GetPrefabInstance(DialogManager.STATUS_DIALOG);
			GameRun.Wait(() => status.gameObject.activeSelf);
			Assert.Equal("Status test", GameRun.Text(status, "message"));
			GameRun.Wait(() => !status.gameObject.activeSelf);

			// The four dialogs as the test expects them shown, newest first; i % 4 repeats the
			// list, so eight presses cover two rounds.
			string[] expected = { "two:OKK:NOOO", "two:OK:Cancel", "Custom one button:OKAAY", "Solo one button:OK" };
			for (int i = 0; i < 8; i++)
			{
				Transform one = DialogManager.instance.GetPrefabInstance(DialogManager.ONE_BUTTON_DIALOG), two = DialogManager.instance.GetPrefabInstance(DialogManager.TWO_BUTTON_DIALOG);
				// Exactly one of the two prefab instances shows at a time; the manager shows one
				// dialog while the others wait.
				Assert.True(one.gameObject.activeSelf != two.gameObject.activeSelf);
				Transform shown = one.gameObject.activeSelf ? one : two;
				string text = shown == two
					? GameRun.Text(shown, "title") + ":" + GameRun.Text(shown, "ok_button_text") + ":" + GameRun.Text(shown, "cancel_button_text")
					: GameRun.Text(shown, "message") + ":" + GameRun.Text(shown, "ok_button_text");
				Assert.Equal(expected[i % 4], text);
				// The first of each round is closed with cancel and the rest with OK, so both
				// buttons of a two-button dialog have to close it.
				GameRun.Press(shown, i % 4 == 0 ? "cancel_button" : "ok_button");
			}
			// After eight presses no dialog is left.
			Assert.False(DialogManager.instance.IsDialogActive());
		}
	}

	const int Slim = 2100001, Rosa = 2100002;

	/// <summary>The element of the collection's list for the squad of that name.</summary>
	static Transform SquadElement(string name)
	{
		// Searches inactive children too; First throws when no element has that name.
		return GUICollectionScreen.instance.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
	}

	[Fact]
	public void AHintShowsOnceForItsAnimation()
	{
		using (new GameRun())
		{
			// Rosa is unlocked directly, so her profile shows her as a fighter to buy, with its
			// hint.
			JsonManager.GetItem<GunFighter>(Rosa).locked = false;   // unlocked, as finishing her level does (GUISummaryScreen.cs:667)
			GameRun.Press(GUIMainScreen.instance, "collectionbutton");
			GameRun.Opens(GUICollectionScreen.instance);
			GameRun.Press(SquadElement("Outlaws"), "button1_hold");   // a fighter to buy: the hint of her gun
			GameRun.Opens(GUIProfile.instance);
			GameRun.Wait(() => GUIHintManager.instance.hint != null);
			Assert.Equal("shotgunProfile(Clone)", GUIHintManager.instance.hint.name);
			// The hint closes on its own after its animation, and the hint manager's object is
			// then hidden.
			GameRun.Wait(() => GUIHintManager.instance.hint == null);
			Assert.False(GameRun.Shows(GUIHintManager.instance));

			GameRun.Press(GUIProfile.instance, "back_button");
			GameRun.Wait(() => !GameRun.Shows(GUIProfile.instance));
			GameRun.Press(SquadElement("Outlaws"), "button1_hold");
			GameRun.Opens(GUIProfile.instance);
			// RunUntil with a condition that is never met always runs the whole 0.3 s, which gives
			// a second showing of the hint time to appear.
			EngineLoop.RunUntil(() => false, 0.3f);
			Assert.False(GameRun.Shows(GUIHintManager.instance));
		}
	}

	[Fact]
	public void AHintInALevelPausesThePlayUntilItEnds()
	{
		using (new GameRun())
		{
			UnityEngine.Random.seed = 12;
			// LevelTests.ToSquadSelect has just marked every hint as seen.
			LevelTests.StartLevel(1101, Slim, Rosa);
			// Removed after StartLevel, so this is the only hint that can show.
			GUIHintManager.hintsViewed.Remove("shotgun");   // Rosa's gun: its hint shows when she swaps in
			// Waiting for a bullet first gives the pause something moving to be checked against.
			Bullet bullet = LevelTests.BulletInFlight();
			GameRun.Press(GunfightHud.instance, "portrait_1", LevelTests.Step);
			LevelTests.Play(() => GUIHintManager.instance.hint != null);
			Assert.Equal("shotgun(Clone)", GUIHintManager.instance.hint.name);
			Assert.True(GameData.instance.paused);
			float flown = bullet.curTime;
			// Ten frames of Step make a third of a second of game time while paused.
			for (int i = 0; i < 10; i++) EngineLoop.Frame(LevelTests.Step);
			Assert.Equal(flown, bullet.curTime);   // the outlaw's bullet holds still in the air
			Assert.True(bullet.gameObject.activeSelf);
			LevelTests.Play(() => GUIHintManager.instance.hint == null);
			Assert.False(GameData.instance.paused);
			// After the hint the bullet either moves on or has already landed and been
			// deactivated.
			LevelTests.Play(() => bullet.curTime > flown || !bullet.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheCollectionOpensProfilesThatUpgradeAndBuyAFighterShownInHerShowcase()
	{
		using (new GameRun())
		{
			EVTALIALogin.instance.RegisterSimple("Kid");   // else the level select has the player register first (its login screen hides the back button)
			GameRun.Wait(() => !EVTALIALogin.IsAnonymousUser);
			LevelTests.Win(1101);
			LevelTests.Win(1102);   // her level: she is unlocked, and its goal pays 1,000 coins (2,200 in all)
			// That makes 2,200 + 1,500 = 3,700 coins before the purchases below.
			GameData.instance.baseCurrency += 1500;   // coins earned, for Slim's heart
			GunFighter slim = JsonManager.GetItem<GunFighter>(Slim), rosa = JsonManager.GetItem<GunFighter>(Rosa);
			GameRun.Press(GUIMainScreen.instance, "collectionbutton");
			GameRun.Opens(GUICollectionScreen.instance);
			Assert.Equal("Lawmen", GameRun.Text(SquadElement("Lawmen"), "name"));

			GameRun.Press(SquadElement("Outlaws"), "info0");
			GameRun.Opens(GUIProfile.instance);
			Assert.Equal("Slim", GameRun.Text(GUIProfile.instance, "name"));
			Assert.Equal("1,500", GameRun.Text(GUIProfile.instance, "health_price"));
			GameRun.Press(GUIProfile.instance, "button_heart");
			Assert.Equal(1, slim.healthBoost);
			// 3,700 − 1,500 = 2,200 coins left after the heart, shown padded to six digits.
			Assert.Equal("002200", GameRun.Text(GUIProfile.instance, "coin"));
			Assert.Equal("10", GameRun.Text(GUIProfile.instance, "health_price"));   // the next step only
			GameRun.Press(GUIProfile.instance, "back_button");
			GameRun.Wait(() => !GameRun.Shows(GUIProfile.instance));

			GameRun.Press(SquadElement("Outlaws"), "button1_hold");
			GameRun.Opens(GUIProfile.instance);
			// The buy cost shows no thousands separator, unlike the health price.
			Assert.Equal("2000", GameRun.Text(GUIProfile.instance, "cost"));
			// Kept before the purchase, because the showcase turns this camera off and it is
			// checked again afterwards.
			Camera ui = MUISystem.instance.camera;
			GameRun.Press(GUIProfile.instance, "buy_button");
			Assert.True(rosa.owned);
			// 2,200 − 2,000 = 200 coins left after buying Rosa.
			Assert.Equal(200, GameData.instance.baseCurrency);
			Assert.True(GameRun.Shows(GUINewCharacter.instance));
			Assert.Equal("Rosa", GameRun.Text(GUINewCharacter.instance, "name"));
			Assert.Contains(Object.FindObjectsOfType(typeof(GunEnemy)), e => e.name == "Rosa(Clone)");   // her avatar
			Assert.False(ui.gameObject.activeSelf);   // the showcase's own camera instead

			GameRun.Press(GUINewCharacter.instance, "next");
			Assert.True(GameRun.Shows(GUINewCharacterSquad.instance));
			Assert.Equal("Outlaws", GameRun.Text(GUINewCharacterSquad.instance, "name"));
			GameRun.Press(GUINewCharacterSquad.instance, "next");
			Assert.False(GameRun.Shows(GUINewCharacterSquad.instance));
			// The UI camera comes back once the squad screen's next is pressed.
			Assert.True(ui.gameObject.activeSelf);
			Assert.True(GameRun.Shows(GUICollectionScreen.instance));

			// the whole squad counts once squad select shows again; its achievement pays the Outlaws' power
			GameRun.Press(GUIBackground.instance, "back");
			GameRun.Opens(GUIMainScreen.instance);
			LevelTests.ToSquadSelect(1101);
			GameRun.Press(GUIBackground.instance, "achievements_button");
			GameRun.Opens(GUIAchievementsScreen.instance);
			// Collecting the achievement must give ownership of the Outlaws' squad power.
			GameRun.Press(GUIAchievementsScreen.instance.list.GetDynamicElement(1).transform, "collect0");   // "Own a whole squad": dynamite
			Assert.True(JsonManager.GetItem<SquadPower>(2200003).owned);
		}
	}

	[Fact]
	public void TheInfoScreenListsItsEntriesAndEachOpensItsHintEveryTime()
	{
		using (new GameRun())
		{
			GameRun.Press(GUIMainScreen.instance, "infobutton");
			GameRun.Opens(GUIInfoScreen.instance);
			// Includes inactive labels, in their order in the hierarchy.
			BitmapTextRenderer[] titles = GUIInfoScreen.instance.GetComponentsInChildren<BitmapTextRenderer>(true).Where(t => t.name == "title").ToArray();
			Assert.Equal(new[] { "How to shoot", "How to dodge" }, titles.Select(t => t.text));
			for (int i = 0; i < 2; i++)
			{
				// titles[1] is "How to dodge"; pressing it twice shows its hint both times.
				GameRun.Press(titles[1].transform.parent, "button");
				GameRun.Wait(() => GUIHintManager.instance.hint != null);
				Assert.Equal("info_dodge(Clone)", GUIHintManager.instance.hint.name);
				GameRun.Wait(() => GUIHintManager.instance.hint == null);
			}
			// Hints opened from the info screen are not recorded as viewed, which is why they show
			// every time.
			Assert.DoesNotContain("info_dodge", GUIHintManager.hintsViewed);
		}
	}

	/// <summary>From a level's HUD, quit (yes) back to the shell, which opens on the lotto screen.</summary>
	static void QuitToLotto()
	{
		// Waits until the HUD shows and loading has ended, then one more frame before pressing
		// quit.
		GameRun.Wait(() => GameRun.Shows(GunfightHud.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		EngineLoop.Frame();
		GameRun.Press(GunfightHud.instance, "quit_button");
		// The yes/no dialog's OK confirms the quit.
		GameRun.Press(GunfighterDialog.instance.YesNoDialogPrefabInstance, "ok_button");
		GameRun.Wait(() => GameRun.Shows(GUILottoMainScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		EngineLoop.Frame();
	}

	[Fact]
	public void InLottoModeTheShellOpensOnTheLottoScreenWhoseButtonsPlayTheirLevelAndFighterAndAFullRowWins()
	{
		using (GameRun run = new GameRun(false))
		{
			// Switched on before ToMainScreen, which is why the run was started with false.
			new GameObject("DebugSettings").AddComponent<DebugSettings>().lottoMode = true;   // a developer build's switch
			run.ToMainScreen();
			// In lotto mode the play button goes straight into a level, and quitting lands on the
			// lotto screen rather than the main screen.
			GameRun.Press(GUIMainScreen.instance, "playbutton");
			QuitToLotto();
			Assert.False(GameRun.Shows(GUIMainScreen.instance));

			GameRun.Press(GUILottoMainScreen.instance, "free_loot_button");
			GameRun.Opens(GUILottoFreeLootScreen.instance);
			Assert.False(GameRun.Shows(GUILottoMainScreen.instance));
			// The free-loot screen's button leads back to the lotto main screen.
			GameRun.Press(GUILottoFreeLootScreen.instance, "button");
			Assert.True(GameRun.Shows(GUILottoMainScreen.instance));

			// Each numbered button loads its own level, zone scene and one-fighter squad, as the
			// asserts that follow check.
			GameRun.Press(GUILottoMainScreen.instance, "1_button");
			GameRun.Wait(() => GameRun.Shows(GunfightHud.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Assert.Equal("Desert", ((EnemySpawner)Object.FindObjectOfType(typeof(EnemySpawner))).transform.root.name);   // the zone's scene
			Assert.Equal("Saloon", Level.current.displayName);
			Assert.Equal(new[] { Rosa, 0, 0 }, Squad.current);
			QuitToLotto();
			GameRun.Press(GUILottoMainScreen.instance, "2_button");
			GameRun.Wait(() => GameRun.Shows(GunfightHud.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Assert.Equal("Canyon", ((EnemySpawner)Object.FindObjectOfType(typeof(EnemySpawner))).transform.root.name);   // the zone's scene
			Assert.Equal("Bridge", Level.current.displayName);
			Assert.Equal(new[] { 2100003, 0, 0 }, Squad.current);

			// the fight: outlaws shot and their drops picked up, until a row of lotto icons is full
			UnityEngine.Random.seed = 23;
			// The goals popup's OK starts the fight, as in StartLevel; the seed is set just before
			// it so the fight runs the same way each time.
			GameRun.Press(GUISummaryScreen.instance, "ok_button", LevelTests.Step);   // the goals
			LevelTests.Play(() => {
				// Fetched again on every check, since a later wave's spawner takes over.
				EnemySpawner spawner = GunThrower.instance.spawner;
				Pickup drop = spawner.activePickups.FirstOrDefault(p => p.Touchable);
				GunEnemy outlaw = spawner.livingEnemies.FirstOrDefault(e => e.targets != null && e.curHitPoints > 0);
				// A touchable drop is tapped first, and otherwise a living outlaw that has
				// targets.
				if (drop != null || outlaw != null) LevelTests.Tap(drop != null ? drop.transform.position : outlaw.Target.transform.position);
				return spawner.gameOver;
			});
			// All three star icons of the row have to show.
			Assert.Equal(3, GunfightHud.instance.lottoIconsStar.Count(t => GameRun.Shows(t)));   // a full row of stars
			Assert.True(GameRun.Shows(GameRun.Node<Transform>(GunfightHud.instance, "victory_toggle")));
		}
	}
}
