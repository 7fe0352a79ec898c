// The start: what Unity's scenes and prefabs would hold, built as plain objects (art is blank).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// Builds the first scene and answers the scene-load hook (EngineLoop.SceneLoader) with the
	/// objects of the scene loaded: "Unloader", "Shell", "UI_Shell", "UI_InGame", and a level scene
	/// (named after its zone). A screen is its script on a root with named child nodes (see Node):
	/// the ones its replacement keys name, and one for each public object field of the script left
	/// unset (named after the field). Inspector values (ids set in the editor) come from the table
	/// inspector. The assets the game asks AssetManager for by name are the element prefabs below
	/// and, for each asset name the data files hold, a blank asset of the type its field requires.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The permanent screens that pop up over the others, as dialogs do (see PopUp).</summary>
		static readonly Type[] popUps = { typeof(GUIStoreCategoryScreen), typeof(GUIProfile) };

		/// <summary>Screens that GUIManager instantiates at its start (the permanent ones).</summary>
		static readonly Dictionary<Type, string> permanent = new Dictionary<Type, string> {
			{ typeof(GUILoadingScreen), "text_toggle(text)" },
			{ typeof(GUIHintManager), "" },
			{ typeof(GUINewCharacter), "name next* landingPoint() camera()" },
			{ typeof(GUINewCharacterSquad), "name next* landingPoints{4}" },
			{ typeof(GUIBackground), "achievements_button* achievements_marker_toggle coin premium store* mystery_box_button* mystery_box_marker_toggle console_toggle(back* text)" },
			{ typeof(GUIStoreScreen), "list@StoreList" },
			{ typeof(GUIStoreCategoryScreen), "button{4}* back_button*" },
			{ typeof(GUISummaryScreen), "ok_button* cancel_button* goalList@ leaderboardList@ globalLeaderboardEntries{5}(Name Rank Score You_toggle) globalLeaderboardOtherRankings{7}(your_rank You_toggle) star_effects_toggle " + SummaryNodes() },
			{ typeof(GUISquadSelectScreen), "list@SquadList Premium_Icon_toggle revive_time revive_time_toggle boxDropAnimation(play_button*~%(play_button_glow_toggle) revive_button* revive_all_price revive_count_toggle(revive_count)"
				+ " squad_button{3}*(squad_portrait{3}_toggle(squad_portrait{3}#)) ability_button{2}*(ability_portrait{2}_toggle(ability_portrait{2}#)) ability{2}_locked_toggle)" },
			{ typeof(GUIProfile), "Body Coin_Icon_toggle Premium_Icon_toggle back_button* buy_button* buy_toggle coin cost locked_text locked_toggle name portrait# premium relay_button* revive_button* revive_button_toggle revive_price revive_text revive_text_toggle weapon weapon_image# gun_machine_toggle gun_normal_toggle gun_shotgun_toggle"
				+ " button_ammo* ammo_price ammo_price_toggle ammo_coin_toggle ammo_premium_toggle ammo_max_toggle ammo_flash ammodes ammodes_toggle"
				+ " button_damage* damage_price damage_price_toggle damage_coin_toggle damage_premium_toggle damage_max_toggle damage_flash damagedes damagedes_toggle"
				+ " button_gun* gun_price gun_price_toggle gun_coin_toggle gun_premium_toggle gun_max_toggle gun_flash gundes gundes_toggle"
				+ " button_heart* health_price health_price_toggle health_coin_toggle health_premium_toggle health_max_toggle health_flash heartdes heartdes_toggle"
				+ " button_reload* reload_price reload_price_toggle reload_coin_toggle reload_premium_toggle reload_max_toggle reload_flash reloaddes reloaddes_toggle" },
			{ typeof(GUIMysteryBoxScreen), "animatingBox~ back* box_count box_count_toggle camera() item_description mystery_box_button* name no_boxes_toggle open_button* prize_button* text" },
			{ typeof(GUIMysteryContentsScreen), "back_button* commonElements{4}#(name) rareElements{4}#(name) specialElements{4}#(name) superRareElements{4}#(name)" },
			{ typeof(GUITournamentPrizeScreen), "list@" },
			{ typeof(GUILoginScreen), "" },
			{ typeof(GUITransferChoiceScreen), "" },
			{ typeof(GUITransferEntryScreen), "" },
			{ typeof(GUIAchievementsScreen), "list@AchievementsList" },
		};

		/// <summary>The screens of the UI_Shell scene.</summary>
		static readonly Dictionary<Type, string> shell = new Dictionary<Type, string> {
			{ typeof(GUIMainScreen), "quit_button* playbutton* storebutton* settingsbutton* tournamentbutton_toggle(tournamentbutton*) infobutton* collectionbutton* mailbutton* freestarsbutton_toggle(freestarsbutton*) version main_title# login_toggle(username) alert_toggle" },
			{ typeof(GUILevelSelectScreen), "list@ZoneList downloadLockScreenPrefab(DownloadProgress GoButton*)" },
			{ typeof(GUISettingsScreen), "list@ music*^ notifications*^ sound*^" },
			{ typeof(GUITournamentResultsScreen), "back_button* results_text" },
			{ typeof(GUIAnnouncementScreen), "base_toggle button* buy_button* contents_toggle description header icon# item_toggle premium_toggle price" },
			{ typeof(GUIDailyRewards), "list@DailyRewardsList button*" },
			{ typeof(GUIInfoScreen), "list@InfoList" },
			{ typeof(GUICollectionScreen), "list@" },
			{ typeof(GUILottoMainScreen), "1_button* 2_button* console_toggle free_loot_button* ok_button* prizes_button*" },
			{ typeof(GUILottoFreeLootScreen), "button*" },
		};

		/// <summary>The screens of the UI_InGame scene.</summary>
		static readonly Dictionary<Type, string> inGame = new Dictionary<Type, string> {
			{ typeof(GunfightHud), "boxes coins points quit_button* reload_button* wave_toggle(wave) victory_toggle failure_toggle 2nd_to_final_wave_toggle final_wave_toggle healthIcons{4} ammo_clipIcons{4} story(skip* next_toggle(next*) click_anywhere_toggle)"
				+ " lottoIconsStar{3}# lottoIconsTreasure{3}# lottoIconsHat{3}# lottoIconsBullet{3}# lottoIconsMoneyBag{3}# lottoIconsHeart{3}#"
				+ " ingameHud(consumable_{3}*(consumable_{3}_count) power_{2}_toggle(power_{2}*(power_{2}_icon#)) portrait_{3}_toggle(portrait_{3}*(portrait_{3}_icon# portrait_{3}_active_toggle portrait_{3}_dead_toggle portrait_{3}_dice_success_toggle portrait_{3}_dice_failure_toggle portrait_{3}_reload_toggle portrait_{3}_heal_toggle)))" },
			{ typeof(GUIRelayProfile), "back_button* box_toggle countdown failure_toggle no_box_toggle relay_button* relay_coin_icon_toggle relay_cost relay_no_toggle relay_premium_icon_toggle relay_yes_toggle revive_button* revive_coin_icon_toggle revive_cost revive_premium_icon_toggle" },
		};

		/// <summary>The HUD's nodes that start hidden, besides its lotto icons (lottoIcons...).</summary>
		static readonly string[] hiddenAtStart = { "story", "2nd_to_final_wave_toggle", "final_wave_toggle", "victory_toggle", "failure_toggle" };

		/// <summary>The prefabs the game asks AssetManager for by name (list rows and the like).</summary>
		static readonly Dictionary<string, string> elements = new Dictionary<string, string> {
			{ "StoreEntry", "store_{4}_toggle blank_{4}_toggle multiple_{4}_toggle single_{4}_toggle mi_{4}_toggle button_{4}* icon_{4}# header_{4} description_{4} description_{4}_toggle description_long_{4} description_long_{4}_toggle price_{4} cost_{4} premium_{4}_toggle base_{4}_toggle deal_{4}_toggle count_{4} sold_out{4}_toggle prize_button_{4}_toggle(prize_button_{4}*) buy_{4}_toggle buy_{4}" },
			{ "Squad", "name bonusIcon# bonus_button* portrait{4}# portrait{4}_toggle portrait{4}_gray button{4}* button{4}_hold* info{4}_toggle(info{4}*) dead{4}_toggle selected{4}_toggle locked{4}_toggle newlyUnlocked{4}_toggle Coin_Icon{4}_toggle Premium_Icon{4}_toggle price{4} price{4}_toggle affordable{4}_toggle revive_text{4} tier_{4}1_toggle tier_{4}2_toggle tier_{4}3_toggle" },
			{ "Powers", "power{4}_toggle(power{4}* power{4}_hold*) icon{4}# icon{4}_gray background{4}_gray info{4}*" },
			{ "Rewards", "number{3} check{3}_toggle collect{3}_toggle(collect{3}*) name{3} icon{3}#" },
			{ "Achievements", "achievement{3}_toggle goalTitle_{3} GoalStatus_{3} GoalIcon_{3}# PrizeDescription_{3} PrizeIcon_{3}# collect{3}_toggle(collect{3}*) check{3}_toggle" },
			{ "UpgradableItemEntry", "button* description header icon# money_icon# price upgrade{4}" },
			{ "EquippableEntry", "button* description header icon# money_icon# price" },
			{ "PurchasableCountEntry", "base{4}_toggle button{4}* count{4} description{4} header{4} icon{4}# premium{4}_toggle price{4} prize_button{4}_toggle(prize_button{4}*)" },
			{ "HeadingEntry", "heading" },
			{ "Info", "button* icon# title" },
			{ "Zone", "image# background#" },
			{ "ZoneLevels", "levels{4}" },
			{ "Level", "levelbutton* locked* star_count stars{4} icon~" },
		};

		/// <summary>The element prefabs of the Prefabs object, by field.</summary>
		static readonly Dictionary<string, string> prefabElements = new Dictionary<string, string> {
			{ "goal", "goalTitle GoalDescription GoalIcon# GoalStar_toggle~ star_effects_toggle" },
			{ "collectionElement", "name bonusIcon# bonus_button* portrait{4}# portrait{4}_gray button{4}_hold* info{4}_toggle(info{4}*) locked{4}_toggle newlyUnlocked{4}_toggle Coin_Icon{4}_toggle Premium_Icon{4}_toggle price{4} price{4}_toggle affordable{4}_toggle tier_{4}1_toggle tier_{4}2_toggle tier_{4}3_toggle" },
			{ "friendElement", "name rank points_count image# You_toggle facebook_active facebook_active_toggle" },
			{ "tournamentPrizeElement", "rank description collect_toggle(collect*) icon{4}# icon{4}_toggle" },
			{ "optionElement", "button*(button_text)" },
			{ "scrollPage", "back_button* text header description" },
			{ "tournamentResults", "back_button* results_text" },
		};

		/// <summary>Inspector values: per script, "field=value" (ids, as a ManagedEntryRef or an int; "a,b" for a list; or a string).</summary>
		static readonly Dictionary<Type, string> inspector = new Dictionary<Type, string> {
			{ typeof(GameData), "firstPowerSlotID=1500011 secondPowerSlotID=1500012 ticketTitleID=920001 ticketBodyID=920002 senderNameID=920003" },
			{ typeof(NetworkManager), "internetUnreachableMessage=920004 internetUnreachableTitle=920005 internetUnreachableQuery=920006 internetUnreachableWaitMessage=920007" },
			{ typeof(TournamentManager), "tournamentUnavailableMessage=920008 tournamentUnavailableTitle=920009 rewardString=920010 rankResultsString=920011 percentResultsString=920012 didntPlaceString=920013 facebookDialogMessage=920014" },
			{ typeof(SimpleBundleManager), "bundleFailedToDownload=920015" },
			{ typeof(GUIStoreCategoryScreen), "IDs=1800001,1800002,1800003,1800004 boxesID=1800002 coinsID=1800003 starsID=1800004" },
			{ typeof(GUILevel), "lockedHeaderTextID=920016 lockedBodyTextID=920017" },
			{ typeof(GUILevelSelectScreen), "downloadingText=920018" },
			{ typeof(GUIMysteryBoxScreen), "boxIdleAnimation=animatingBox boxOpenAnimation=animatingBox youGotCoinsText=920200 youGotStarsText=920201 youNeedMoreToUnlockText=920202 youHaveAlreadyUnlockedText=920203 youNowHaveItemsText=920204 boxesLeftText=920205" },
			{ typeof(GUIProfile), "healthDescription=920210 ammoDescription=920211 damageDescription=920212 reloadDescription=920213 pistolDescription=920214 machinegunDescription=920215 shotgunDescription=920216 reviveTime=920217" },
			{ typeof(GUISettingsScreen), "customerSupportText=920019 aboutUsText=920024 syncText=920025" },
			{ typeof(GUITournamentResultsScreen), "text=920220" },
			{ typeof(GunfightHud), "quitID=920221" },
			{ typeof(GUILottoMainScreen), "level=1102 levelTwo=1201 gunFighter=2100002 gunFighterTwo=2100003" },
		};

		/// <summary>The level scene's consumable power-ups (PowerupHandler.powerups): item id, effect, seconds.</summary>
		static readonly object[][] powerups = {
			new object[] { 1300021, PowerupEffect.Dice, 0f },
			new object[] { 1300022, PowerupEffect.Invincible, 8f },
			new object[] { 1300023, PowerupEffect.Infinity, 8f },
		};

		/// <summary>The fighters' dodge clips (PlayerAnimList.moveAnims), and the animation events of their clips: clip, time, function.</summary>
		static readonly string[] dodges = { "dodge_left", "dodge_right" };
		static readonly string[] clipEvents = { "shoot1 0.2 ShootGun", "dodge_left 0 StartInvulnerability", "dodge_left 0.9 EndInvulnerability", "dodge_right 0 StartInvulnerability", "dodge_right 0.9 EndInvulnerability" };

		/// <summary>The pickups the loot tables drop: prefab name, type, quantity.</summary>
		static readonly object[][] pickups = {
			new object[] { "CoinPickup", PickupType.Money, 10 },
			new object[] { "HeartPickup", PickupType.Luck, 1 },
			new object[] { "LottoStarPickup", PickupType.LottoStar, 1 },
		};

		/// <summary>The guns that fire bullets (the outlaws'); the others hit at once.</summary>
		static readonly string[] bulletGuns = { "OutlawRevolver" };

		/// <summary>Builds the first scene and sets the scene-load hook.</summary>
		public static void BuildFirstScene()
		{
			EngineLoop.SceneLoader = Load;
			EngineLoop.SceneInBuild = InBuild;
			GeneratedBuildData buildData = ScriptableObject.CreateInstance<GeneratedBuildData>();
			buildData.name = "GeneratedBuildData";
			buildData.build = new ManagedEntryRef(1);
			EngineLoop.RegisterResource("GeneratedBuildData", buildData);

			// The managers: MasterObject with the others below it (SaveDataInterface finds the
			// Saveables among its children).
			GameObject master = Root("MasterObject");
			master.AddComponent<MasterObject>();
			master.AddComponent<AssetManager>().allAssets = Assets();
			Child(master, "PrefabSpawner").AddComponent<PrefabSpawner>().prefabs = new AssetManagerRef[0];
			foreach (Type t in new[] { typeof(EVTALIALogin), typeof(SystemIdentifier), typeof(NetworkManager), typeof(ClientBigDBManager), typeof(GUIRewardsManager) })
			{
				Script(Child(master, t.Name), t, "");
			}
			Script<PurchaseManager>(Child(master, "PurchaseManager"), "");
			Script<AndroidBackButtonManager>(Child(master, "AndroidBackButtonManager"), "").dialog = Dialog("QuitDialog", "message title ok_button* cancel_button*").transform;
			Prefabs prefabs = Script<Prefabs>(Child(master, "Prefabs"), "");
			prefabs.hints = Hints();
			foreach (KeyValuePair<string, string> element in prefabElements)
			{
				typeof(Prefabs).GetField(element.Key).SetValue(prefabs, Prefab(element.Key, null, element.Value).transform);
			}
			GameObject save = Child(master, "SaveData");
			save.AddComponent<SaveDataInterface>();
			foreach (Type t in new[] { typeof(GameData), typeof(AnalyticsManager), typeof(InventoryManager), typeof(EquipmentManager), typeof(TournamentManager), typeof(SimpleBundleManager), typeof(LocalNotificationManager), typeof(ReviewManager) })
			{
				Script(Child(save, t.Name), t, "");
			}
			Script<ChallengeManager>(Child(save, "ChallengeManager"), "popUp(title description icon#)").popUp.gameObject.SetActive(false);
			DialogManager dialogs = Child(master, "DialogManager").AddComponent<DialogManager>();
			dialogs.additionalDialogPrefabs = new[] {
				Dialog(DialogManager.ONE_BUTTON_DIALOG, "message title ok_button* ok_button_text").transform,
				Dialog(DialogManager.TWO_BUTTON_DIALOG, "message title ok_button* ok_button_text cancel_button* cancel_button_text").transform,
				Dialog(DialogManager.STATUS_DIALOG, "message").transform,
			};
			GunfighterDialog gunfighterDialog = Child(master, "GunfighterDialog").AddComponent<GunfighterDialog>();
			gunfighterDialog.YesNoDialogPrefab = Dialog("YesNoDialog", "message ok_button* cancel_button*").transform;
			gunfighterDialog.AskForReviewPrefab = Dialog("AskForReviewDialog", "message ok_button* cancel_button* later_button*").transform;
			master.SetActive(true);

			// The GUI: the UI camera with the UI kit, and the permanent screens (as prefabs).
			GameObject gui = Root("GUIManager");
			GUIManager manager = gui.AddComponent<GUIManager>();
			GameObject uiCamera = Child(gui, "UICamera");
			uiCamera.transform.position = new Vector3(0f, 0f, -10f);   // before the screens, which lie at z 0
			Camera camera = uiCamera.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 5f;
			uiCamera.AddComponent<MUISystem>();
			uiCamera.AddComponent<AudioSource>();
			uiCamera.AddComponent<MUISounds>();
			foreach (KeyValuePair<Type, string> screen in permanent)
			{
				GameObject prefab = Prefab(screen.Key.Name, screen.Key, screen.Value);
				manager.permanentScreens.Add((Array.IndexOf(popUps, screen.Key) >= 0 ? PopUp(prefab) : prefab).transform);
			}
			// The store's pages lie side by side (its categories scroll the list to a page).
			manager.permanentScreens.Find(t => t.name == "GUIStoreScreen").GetComponentInChildren<MUIList>().scrollDirection = MUIListDirection.Horizontal;
			// The mystery box screen shows its box through a camera of its own (GUIMysteryBoxScreen.Awake finds it).
			Find(manager.permanentScreens.Find(t => t.name == "GUIMysteryBoxScreen").gameObject, "camera").gameObject.AddComponent<Camera>();
			gui.SetActive(true);

			// The Preloader: one splash screen, then the "touch the screen" button.
			BitmapFonts fonts = ScriptableObject.CreateInstance<BitmapFonts>();
			BitmapFont font = ScriptableObject.CreateInstance<BitmapFont>();
			font.name = "Font";
			font.lineSpacing = 24;
			font.fontSize = 20f;
			font.maxHeight = 20f;
			fonts.fonts.Add(font);
			GameObject root = Root("Preloader");
			Preloader preloader = Script<Preloader>(root, "splash button*(touchTheScreenText) loading(loadingText)");
			preloader.splashScreens.Add(new SplashScreen { transform = Find(root, "splash"), timer = 1f });
			preloader.bitmapFonts = fonts;
			preloader.bitmapFontRefs.Add(font);
			preloader.localizedloadingText = JsonManager.GetItem<LocalizedStringEntry>(preloader.localizedloadingTextID);
			preloader.localizedTouchTheScreenText = JsonManager.GetItem<LocalizedStringEntry>(preloader.localizedTouchTheScreenTextID);
			root.SetActive(true);
		}

		/// <summary>Touches the screen: presses the Preloader's button if it shows; false if it doesn't.</summary>
		public static bool Touch()
		{
			Preloader preloader = Preloader.instance;
			if (preloader == null || !preloader.button.gameObject.activeInHierarchy || preloader.button.GetDisabled())
			{
				return false;
			}
			return preloader.button.DoEvent(MUIEvent.Click);
		}

		/// <summary>Whether a scene ships in the build: all but those SceneToBuildData marks as bundles (their download brings them).</summary>
		static bool InBuild(string scene)
		{
			foreach (ManagedEntry entry in JsonManager.ManagedEntriesDictionary[typeof(SceneToBuildEntry)].Values)
			{
				if (((SceneToBuildEntry)entry).bundle && System.IO.Path.GetFileNameWithoutExtension(((SceneToBuildEntry)entry).path) == scene)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The scene-load hook: builds the objects of the scene loaded.</summary>
		public static void Load(string scene, bool additive)
		{
			switch (scene)
			{
				case "Unloader":
					Root("Unloader").AddComponent<Unloader>().gameObject.SetActive(true);
					break;
				case "Shell":
					GameObject tuning = Root("Shell");
					Script<GameTuningParameters>(tuning, "");   // the shell's screens read it too (GUIProfile)
					tuning.SetActive(true);
					break;
				case "UI_Shell":
					Screens("UI_Shell", shell);
					break;
				case "UI_InGame":
					// The HUD's story panels, wave and end banners and lotto icons start hidden (the game shows them when due).
					foreach (Transform node in Find(Screens("UI_InGame", inGame), "GunfightHud").GetComponentsInChildren<Transform>(true))
					{
						if (Array.IndexOf(hiddenAtStart, node.name) >= 0 || node.name.StartsWith("lottoIcons"))
						{
							node.gameObject.SetActive(false);
						}
					}
					break;
				default:
					Level(scene);
					break;
			}
		}

		/// <summary>
		/// A level scene (named after its zone): the main camera, the tuning, the GunThrower (holds,
		/// taps, drags) with its PowerupHandler, and two EnemySpawners in a row, each with the
		/// player's spawn points, one zone of play and one wave of two outlaws, who first shoot 4 and
		/// 6 s after they appear; the first shows the level's goals once the intro is over, the
		/// second (off until then) takes over once the first's wave is done, and the level ends
		/// after the second's wave.
		/// </summary>
		static void Level(string scene)
		{
			bool isZone = false;
			foreach (ManagedEntry zone in JsonManager.ManagedEntriesDictionary[typeof(ZoneLevel)].Values)
			{
				isZone |= zone.displayName == scene;
			}
			if (!isZone)
			{
				Debug.LogWarning("Host: no scene named " + scene);
				return;
			}
			GameObject root = Root(scene);
			Camera camera = Child(root, "Main Camera").AddComponent<Camera>();
			camera.gameObject.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 5f, -10f);
			Script<GameTuningParameters>(Child(root, "GameTuningParameters"), "");
			GameObject thrower = Child(root, "GunThrower");
			GunThrower gunThrower = Script<GunThrower>(thrower, "");
			gunThrower.gesturesToCheck = new List<Gesture> { Gesture.Hold, Gesture.Touch, Gesture.Drag };
			gunThrower.powerups = Script<PowerupHandler>(thrower, "");
			gunThrower.powerups.powerups = new List<PowerupStats>();
			foreach (object[] powerup in powerups)
			{
				gunThrower.powerups.powerups.Add(new PowerupStats { inventoryItem = (int)powerup[0], effect = (PowerupEffect)powerup[1], duration = (float)powerup[2] });
			}
			EnemySpawner previous = null;
			for (int n = 0; n < 2; n++)
			{
				EnemySpawner spawner = Script<EnemySpawner>(Child(root, "EnemySpawner" + n), "playerSpawn extraPlayerSpawns{4} swapInLoc");
				spawner.camera = camera;
				spawner.showGoals = n == 0;
				spawner.numberOfWavesToSwitchAfter = 1;
				spawner.zones.Add(new Zone { nearLeft = new Vector2(-10f, 0f), farRight = new Vector2(10f, 20f), fromPlane = spawner.playerSpawn });
				EnemySetup wave = Script<EnemySetup>(Child(spawner.gameObject, "wave"), "");
				spawner.setups.Add(wave);
				wave.enemiesAtOnce = 2;
				for (int i = 0; i < 2; i++)
				{
					Transform spot = Child(spawner.gameObject, "spot" + i).transform;
					spot.position = new Vector3(i == 0 ? -3f : 3f, 0f, 10f);
					wave.spawns.Add(new EnemySpawn { enemyRef = "Outlaw", destination = spot, moveType = EnemyMoveType.Appear, nextAnims = new string[0], exitAnim = "", shootTime = 4f + 2f * i });
				}
				if (previous != null)
				{
					previous.switchToSpawner = spawner;   // it takes over once the previous one's wave is done
					spawner.gameObject.SetActive(false);
				}
				previous = spawner;
			}
			root.SetActive(true);
		}

		/// <summary>
		/// A gunfighter (the squad's fighters and the outlaws): GunEnemy, with its model's Animation
		/// holding a blank clip for each animation its PlayerAnimList names, and the model's bones
		/// GunEnemy looks for (physics roots, prop bones).
		/// </summary>
		static GameObject Fighter(string name)
		{
			GameObject go = EngineLoop.MakePrefab(new GameObject(name));
			GameObject model = Node(go, "model(SD_Root(SD_Pelvis(SD_PropBoneR SD_PropBoneL)))");
			PlayerAnimList anims = model.AddComponent<PlayerAnimList>();
			Animation animation = model.AddComponent<Animation>();
			model.AddComponent<GunAnimEvents>();
			Find(go, "SD_Pelvis").gameObject.AddComponent<Target>();
			foreach (FieldInfo f in typeof(PlayerAnimList).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.FieldType == typeof(string))
				{
					f.SetValue(anims, f.Name.Replace("Anim", ""));
					animation.AddClip(new AnimationClip { name = f.Name.Replace("Anim", ""), length = 1f }, f.Name.Replace("Anim", ""));
				}
				else
				{
					f.SetValue(anims, f.Name == "moveAnims" ? dodges : new string[0]);
				}
			}
			foreach (string clip in new[] { "character_purchase_01", "bonusCharacter_assaultrifle", "bonusCharacter_singlepistol", "bonusCharacter_shotgun2", "shoot", "shoot1", "shoot2", "shoot1_air", "shoot2_air", "shoot1_air_fast", "insta_shoot", "throw", "throw_air", "hit_flipB", "hit_flipF", "hit_react1", "hit_spinL", "hit_spinR" }.Concat(dodges))
			{
				animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
			}
			foreach (string clipEvent in clipEvents)
			{
				string[] e = clipEvent.Split(' ');
				animation[e[0]].clip.AddEvent(new AnimationEvent { functionName = e[2], time = float.Parse(e[1], CultureInfo.InvariantCulture) });
			}
			Script<GunEnemy>(go, "").anims = anims;
			return go;
		}

		/// <summary>A UI scene: a GUIInitializer with the scene's screens below it.</summary>
		static GameObject Screens(string name, Dictionary<Type, string> screens)
		{
			GameObject root = Root(name);
			root.AddComponent<GUIInitializer>();
			foreach (KeyValuePair<Type, string> screen in screens)
			{
				Script(Child(root, screen.Key.Name), screen.Key, screen.Value);
			}
			root.SetActive(true);
			return root;
		}

		/// <summary>The summary screen's nodes: one per Replacements key.</summary>
		static string SummaryNodes()
		{
			string nodes = "";
			foreach (FieldInfo f in typeof(Replacements).GetFields())
			{
				string key = (string)f.GetValue(null);
				nodes += key.EndsWith("_set_disabled") ? "" : key.EndsWith("_button") || key == Replacements.CONNECT_TO_FACEBOOK ? " " + key + "*" : key == Replacements.IMAGE ? " " + key + "#" : " " + key;
			}
			return nodes;
		}

		/// <summary>
		/// The named assets for AssetManager: the element prefabs, then a blank asset for each asset
		/// name in the data (a hint for a field named hint, a MUITextureAsset, Texture2D, Material or
		/// AudioClip, else an empty prefab).
		/// </summary>
		static List<Object> Assets()
		{
			Dictionary<string, Object> assets = new Dictionary<string, Object>();
			foreach (KeyValuePair<string, string> element in elements)
			{
				assets[element.Key.ToLower()] = Prefab(element.Key, element.Key == "ZoneLevels" ? typeof(GUIZoneScreen) : element.Key == "Level" ? typeof(GUILevel) : null, element.Value);
			}
			foreach (ManagedEntry entry in JsonManager.ManagedEntriesDictionary[typeof(GunFighter)].Values)
			{
				assets[((GunFighter)entry).prefab.name.ToLower()] = Fighter(((GunFighter)entry).prefab.name);
			}
			foreach (ManagedEntry entry in JsonManager.ManagedEntriesDictionary[typeof(GunEntry)].Values)
			{
				GameObject gun = Prefab(((GunEntry)entry).prefab.name, typeof(Gun), "model(FX_node) model2(FX_node) trail(trail_renderer)");
				assets[gun.name.ToLower()] = gun;
				Find(gun, "trail_renderer").gameObject.AddComponent<TrailRenderer>();
				if (Array.IndexOf(bulletGuns, gun.name) >= 0)
				{
					GameObject bullet = Child(gun, "bullet");
					bullet.AddComponent<Target>();
					Bullet b = bullet.AddComponent<Bullet>();
					b.speed = 8f;
					b.minTime = 0.5f;
					b.dumbFire = true;
					b.pointsForDodge = 50;
					gun.GetComponent<Gun>().bullet = bullet.transform;
				}
			}
			foreach (object[] pickup in pickups)
			{
				GameObject go = Prefab((string)pickup[0], typeof(Pickup), "");
				go.AddComponent<Target>();
				go.GetComponent<Pickup>().type = (PickupType)pickup[1];
				go.GetComponent<Pickup>().quantity = (int)pickup[2];
				assets[go.name.ToLower()] = go;
			}
			assets["outlaw"] = Fighter("Outlaw");
			foreach (object data in JsonManager.JsonData.Values)
			{
				DataAssets(data, assets);
			}
			return new List<Object>(assets.Values);
		}

		static void DataAssets(object o, Dictionary<string, Object> assets)
		{
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object v = f.GetValue(o);
				RequireTypeAttribute require = (RequireTypeAttribute)Attribute.GetCustomAttribute(f, typeof(RequireTypeAttribute));
				foreach (object e in v is IEnumerable && !(v is string) ? (IEnumerable)v : new[] { v })
				{
					AssetManagerRef asset = e as AssetManagerRef;
					if ((object)asset != null && !string.IsNullOrEmpty(asset.name) && !assets.ContainsKey(asset.name.ToLower()))
					{
						Type type = require != null ? require.type : typeof(GameObject);
						Object blank = f.Name == "hint" ? Hint(asset.name)
							: type == typeof(MUITextureAsset) ? ScriptableObject.CreateInstance<MUITextureAsset>()
							: type == typeof(Texture2D) ? new Texture2D(1, 1)
							: type == typeof(Material) ? new Material((Shader)null)
							: type == typeof(AudioClip) ? new AudioClip { length = 1f }
							: (Object)EngineLoop.MakePrefab(new GameObject());
						blank.name = asset.name;
						assets[asset.name.ToLower()] = blank;
					}
					else if (e != null && !(e is ManagedEntryRef) && e.GetType().IsClass && e.GetType().Assembly == typeof(ManagedEntry).Assembly)
					{
						DataAssets(e, assets);
					}
				}
			}
		}

		/// <summary>
		/// Each hint of Hints: a prefab named after its field, one part with a "button" and the
		/// texts and icon that reward hints fill; the part's animation plays when it shows, and the
		/// hint closes when it ends.
		/// </summary>
		static Hints Hints()
		{
			Hints hints = new Hints();
			foreach (FieldInfo f in typeof(Hints).GetFields())
			{
				f.SetValue(hints, Hint(f.Name).transform);
			}
			return hints;
		}

		/// <summary>A hint prefab: one part with a "button" and the texts and icon that reward hints fill, animated for a second once shown.</summary>
		static GameObject Hint(string name)
		{
			GameObject hint = Prefab(name, null, "part(button* name title text description icon#)");
			hint.AddComponent<GUIHint>().transforms.Add(Find(hint, "part"));
			Animation animation = Find(hint, "part").gameObject.AddComponent<Animation>();   // plays when the part shows
			animation.clip = new AnimationClip { name = name, length = 1f };
			animation.clips.Add(animation.clip);
			return hint;
		}

		/// <summary>A dialog prefab (see PopUp).</summary>
		static GameObject Dialog(string name, string nodes)
		{
			return PopUp(Prefab(name, null, nodes));
		}

		/// <summary>
		/// A pop-up (a dialog, or a screen that pops up over the others): nearer the UI camera than
		/// the screens, its nodes side by side before a collider that covers the screen, so that no
		/// button under it is hit (AndroidBackButton.isEnabled).
		/// </summary>
		static GameObject PopUp(GameObject go)
		{
			int i = 0;
			foreach (Transform node in go.transform)
			{
				node.localPosition = new Vector3(1.5f * i++, 0f, -1f);   // side by side
			}
			Child(go, "cover").AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
			go.transform.position = new Vector3(0f, 0f, -2f);
			return go;
		}

		/// <summary>A new root object, off until its parts are set (as a scene's objects wake only once loaded).</summary>
		static GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>The node of that name anywhere below go, or null.</summary>
		static Transform Find(GameObject go, string name)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				if (t.name == name && t != go.transform)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>A prefab (an asset: Instantiate makes live copies) holding the script (if any) and the nodes.</summary>
		static GameObject Prefab(string name, Type script, string nodes)
		{
			GameObject go = EngineLoop.MakePrefab(new GameObject(name));
			if (script != null)
			{
				Script(go, script, nodes);
			}
			else
			{
				Nodes(go, nodes);
			}
			return go;
		}

		/// <summary>
		/// A script on go with its nodes, as the editor would have set it up: inspector values from
		/// the table; each unset field of a node's type (Transform, UI element, text, Animation,
		/// renderer) the node named after it (camelCase or snake_case; for a screen, made if
		/// missing; a Transform field named ...Prefab whose node the table lists gets that node as a
		/// prefab), a list or array of them the nodes named after it plus a number; an unset
		/// AudioClip a blank one; other arrays and lists empty, and [Serializable] classes a new
		/// instance, rather than null (as Unity's serializer leaves them).
		/// </summary>
		static T Script<T>(GameObject go, string nodes) where T : Component
		{
			return (T)Script(go, typeof(T), nodes);
		}

		static Component Script(GameObject go, Type script, string nodes)
		{
			Nodes(go, nodes);
			bool screen = script.IsSubclassOf(typeof(GUIScreenBase));
			if (screen)
			{
				Animate(go);
			}
			Component c = go.AddComponent(script);
			string values;
			if (inspector.TryGetValue(script, out values))
			{
				foreach (string value in values.Split(' '))
				{
					string[] pair = value.Split('=');
					FieldInfo f = script.GetField(pair[0]);
					if (f.FieldType == typeof(string))
					{
						f.SetValue(c, pair[1]);
						continue;
					}
					List<ManagedEntryRef> ids = new List<ManagedEntryRef>();
					foreach (string id in pair[1].Split(','))
					{
						ids.Add(new ManagedEntryRef(int.Parse(id, CultureInfo.InvariantCulture)));
					}
					f.SetValue(c, f.FieldType == typeof(ManagedEntryRef) ? (object)ids[0] : f.FieldType == typeof(int) ? (object)ids[0].id : ids);
				}
			}
			for (Type t = script; t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType, element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
					object v = f.GetValue(c);
					if (element != null && (v == null || typeof(Component).IsAssignableFrom(element) && ((ICollection)v).Count == 0))
					{
						IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
						for (int i = 0; typeof(Component).IsAssignableFrom(element) && Find(go, f.Name + i) != null; i++)
						{
							list.Add(Part(Find(go, f.Name + i), element));
						}
						if (type.IsArray)
						{
							Array array = Array.CreateInstance(element, list.Count);
							list.CopyTo(array, 0);
							f.SetValue(c, array);
						}
						else
						{
							f.SetValue(c, list);
						}
					}
					else if (v == null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
					{
						f.SetValue(c, Activator.CreateInstance(type));
					}
					else if (v as Object == null && type == typeof(AudioClip))
					{
						f.SetValue(c, new AudioClip { name = f.Name });
					}
					else if (v as Object == null && (type == typeof(Transform) || typeof(MUIElement).IsAssignableFrom(type) || type == typeof(BitmapTextRenderer) || type == typeof(Animation) || typeof(Renderer).IsAssignableFrom(type) || type == typeof(Camera)))
					{
						Transform node = Find(go, f.Name) ?? Find(go, SnakeCase(f.Name));
						if (node != null && type == typeof(Transform) && f.Name.EndsWith("Prefab"))
						{
							EngineLoop.MakePrefab(node.gameObject);   // a prefab field: its node in the table is the prefab
						}
						if (node != null || screen)
						{
							f.SetValue(c, Part(node ?? Node(go, f.Name).transform, type));
						}
					}
				}
			}
			return c;
		}

		/// <summary>An Animation with one blank clip, a quarter second long (a screen's show and hide), played when the code plays it.</summary>
		static void Animate(GameObject go)
		{
			Animation animation = go.AddComponent<Animation>();
			animation.playAutomatically = false;
			animation.clip = new AnimationClip { name = go.name, length = 0.25f };
			animation.clips.Add(animation.clip);
		}

		/// <summary>"playButton" as "play_button".</summary>
		static string SnakeCase(string name)
		{
			string snake = "";
			foreach (char ch in name)
			{
				snake += char.IsUpper(ch) ? "_" + char.ToLower(ch) : ch.ToString();
			}
			return snake;
		}

		/// <summary>The node itself (for a Transform) or its component of the type, added if missing.</summary>
		static Component Part(Transform node, Type type)
		{
			return type == typeof(Transform) ? node : node.GetComponent(type) ?? node.gameObject.AddComponent(type);
		}

		/// <summary>Adds the nodes of a space-separated list (see Node); {4} in a node's name makes four of it, numbered 0 to 3 (the nodes below it too).</summary>
		static void Nodes(GameObject parent, string nodes)
		{
			int depth = 0, start = 0;
			for (int i = 0; i <= nodes.Length; i++)
			{
				char c = i < nodes.Length ? nodes[i] : ' ';
				depth += c == '(' ? 1 : c == ')' ? -1 : 0;
				if (c == ' ' && depth == 0)
				{
					string spec = nodes.Substring(start, i - start);
					int brace = spec.Split('(')[0].IndexOf('{'), count = brace < 0 ? spec.Length > 0 ? 1 : 0 : spec[brace + 1] - '0';
					for (int n = 0; n < count; n++)
					{
						Node(parent, brace < 0 ? spec : spec.Replace(spec.Substring(brace, 3), n.ToString(CultureInfo.InvariantCulture)));
					}
					start = i + 1;
				}
			}
		}

		/// <summary>
		/// A node named after the spec: "name*" a button (MUIButton with a box collider; back, back_button,
		/// quit_button and cancel_button also take the Android back key, AndroidBackButton), "name#"
		/// an image, "name~" an animated node (see Animate), "name%" a particle system, "name*^" a
		/// toggle button that shows its node "on" or "off" as it is switched (the marks
		/// combine: "name*~"), "name@" a list (MUIList; "name@File" fills it from RemoteSync/ListData/File.json),
		/// a name ending in _toggle a plain node, any other a text (BitmapTextRenderer);
		/// "name(a b)" has the nodes a and b below it.
		/// </summary>
		static GameObject Node(GameObject parent, string spec)
		{
			int open = spec.IndexOf('(');
			string name = open < 0 ? spec : spec.Substring(0, open);
			int list = name.IndexOf('@');
			string file = list >= 0 ? name.Substring(list + 1) : "";
			string kinds = list >= 0 ? "@" : name.Substring(name.TrimEnd('*', '#', '~', '%', '^').Length);
			name = list >= 0 ? name.Substring(0, list) : name.TrimEnd('*', '#', '~', '%', '^');
			GameObject go = Child(parent, name);
			if (kinds.Contains('*'))
			{
				go.AddComponent<BoxCollider>();
				go.AddComponent<MUIButton>();
				if (name == "back" || name == "back_button" || name == "quit_button" || name == "cancel_button")
				{
					go.AddComponent<AndroidBackButton>();
					go.transform.localPosition = new Vector3(0f, 0f, -0.25f);   // before the other buttons of its screen
				}
			}
			if (kinds.Contains('^'))
			{
				MUIButton toggle = go.GetComponent<MUIButton>();
				toggle.isToggle = true;
				toggle.onObject = Child(go, "on");
				toggle.offObject = Child(go, "off");
			}
			if (kinds.Contains('#'))
			{
				go.AddComponent<MUIImage>();
			}
			if (kinds.Contains('~'))
			{
				Animate(go);
			}
			if (kinds.Contains('%'))
			{
				go.AddComponent<ParticleSystem>();
			}
			if (kinds == "@")
			{
				go.AddComponent<MUIList>();
				if (file.Length > 0)
				{
					go.AddComponent<ListInitializer>().listDataPath = JsonFolder.JSON_ROOT_FOLDER + "/RemoteSync/ListData/" + file + ".json";
				}
			}
			else if (kinds.Length == 0 && !name.EndsWith("_toggle") && open < 0)
			{
				go.AddComponent<BitmapTextRenderer>();
			}
			if (open >= 0)
			{
				Nodes(go, spec.Substring(open + 1, spec.Length - open - 2));
			}
			return go;
		}
	}
}
