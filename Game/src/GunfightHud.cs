using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The in-level HUD of the UI_InGame scene: hearts and ammo of the fighter in play, squad
/// portraits (a click swaps that fighter in), squad powers, consumable power-ups, reload, quit,
/// coins, points and wave. Game code raises the update flags and the next ScreenUpdate redraws
/// what they name. Buttons and texts are nodes bound by name through Util.DoReplacements;
/// per-slot nodes carry the slot index, e.g. portrait_0, power_1_set_disabled, consumable_2_count.
/// </summary>
public class GunfightHud : GUIScreenBase
{
	public static GunfightHud instance
	{
		get
		{
			return Singleton<GunfightHud>.instance;
		}
	}

	/// <summary>
	/// Story panels; EnemySpawner shows it and parents the panels under it.
	/// </summary>
	public Transform story;

	/// <summary>
	/// Victory and failure panel; EnemySpawner shows it at game over.
	/// </summary>
	public Transform results;

	/// <summary>
	/// Playing panel, shown while the game is not over; fighters act only while it is on.
	/// </summary>
	public Transform inGame;

	/// <summary>
	/// The controls, shown once the goals are dismissed and while no story, summary or game over
	/// covers the level.
	/// </summary>
	public Transform ingameHud;

	// Where collected pickups fly to.
	public Transform moneyIcon;
	public Transform diceIcon;
	public Transform infiniteAmmoIcon;
	public Transform invincibilityIcon;
	public Transform mysteryBoxIcon;

	/// <summary>
	/// One per heart of the fighter in play; the first curHitPoints are shown.
	/// </summary>
	public List<Transform> healthIcons = new List<Transform>();

	/// <summary>
	/// One per round; the first ammo_clips are shown.
	/// </summary>
	public List<Transform> ammo_clipIcons = new List<Transform>();

	internal int ammo_clips;

	// Lotto mode: one icon per collectible, the first count of each shown; a full row wins.
	public List<Transform> lottoIconsStar = new List<Transform>();
	public List<Transform> lottoIconsTreasure = new List<Transform>();
	public List<Transform> lottoIconsHat = new List<Transform>();
	public List<Transform> lottoIconsBullet = new List<Transform>();
	public List<Transform> lottoIconsMoneyBag = new List<Transform>();
	public List<Transform> lottoIconsHeart = new List<Transform>();

	internal int lottoStars;
	internal int lottoTreasures;
	internal int lottoHats;
	internal int lottoBullets;
	internal int lottoMoneyBags;
	internal int lottoHearts;

	/// <summary>
	/// Camera offset from the fighter at game over, in the fighter's frame (he faces the camera).
	/// </summary>
	public Vector3 gameOverZoomPosition = new Vector3(0f, 0.5f, 3f);

	/// <summary>
	/// Question of the quit dialog.
	/// </summary>
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef quitID;

	public float shakeTime = 0.3f;
	public float shakeAmount = 0.1f;

	/// <summary>
	/// How long a portrait effect (dice, reload, heal) stays on.
	/// </summary>
	public float effectTime = 1f;

	internal bool updateHealth;
	internal bool updateAmmo;
	internal bool updateReloadButton;
	internal bool updateWave;
	internal bool updateCoinsAndPoints;
	internal bool updateConsumables;
	internal bool playerChanged;
	internal bool shakeCamera;

	/// <summary>
	/// Set once the level's goals have been shown; play input waits for it.
	/// </summary>
	internal bool goalsShown;

	internal bool skipStory;

	bool bound;
	bool loadingHidden;
	float shakeTimer;

	/// <summary>
	/// Last drawn state of each squad power: -1 none, 0 cooling down, 1 ready.
	/// </summary>
	int[] powerStates = new int[0];

	/// <summary>
	/// The results and quit buttons' loading-screen callback.
	/// </summary>
	public static void LoadLevelSelect()
	{
		GUIManager.instance.SetScreen(GUIScreen.LevelSelect);
	}

	public override void OnScreenEnabled(bool on)
	{
		if (on)
		{
			bound = false;
			loadingHidden = false;
		}
	}

	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Gunfight");
		HidePreviousScreens();
		if (GUIBackground.instance != null)
		{
			GUIBackground.instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Waits for the level's spawner, then binds the buttons, hides the loading screen and redraws
	/// what the flags ask for.
	/// </summary>
	public override void ScreenUpdate()
	{
		if (GunThrower.instance == null || GunThrower.instance.spawner == null || GunThrower.instance.spawner.player == null)
		{
			return;
		}
		EnemySpawner spawner = GunThrower.instance.spawner;
		if (!loadingHidden)
		{
			GUILoadingScreen.instance.Hide();
			loadingHidden = true;
		}
		if (!bound)
		{
			Bind();
		}

		bool playing = !spawner.gameOver;
		SetActive(inGame, playing);
		bool covered = story.gameObject.activeSelf || (GUISummaryScreen.instance != null && GUISummaryScreen.instance.gameObject.activeSelf);
		SetActive(ingameHud, playing && goalsShown && !covered);

		if (playerChanged)
		{
			playerChanged = false;
			updateHealth = true;
			updateAmmo = true;
			updateReloadButton = true;
		}
		if (updateHealth)
		{
			updateHealth = false;
			ShowCount(healthIcons, (int)spawner.player.curHitPoints);
			RefreshPortraits(spawner);
		}
		if (updateAmmo)
		{
			updateAmmo = false;
			ammo_clips = spawner.player.ammo;
			ShowCount(ammo_clipIcons, ammo_clips);
		}
		if (updateReloadButton)
		{
			updateReloadButton = false;
			GunEnemy player = spawner.player;
			bool reloading = player.reloadTimer > 0f || player.backgroundReloadTimer > 0f;
			Util.DoReplacements(transform, "reload_button_set_disabled", reloading || player.ammo >= player.ammoPickupSize);
		}
		if (updateWave)
		{
			updateWave = false;
			Dictionary<string, object> replacements = new Dictionary<string, object>();
			replacements["wave_toggle"] = spawner.endlessMode;
			replacements["wave"] = GunThrower.instance.waveCount.ToString("N0", GameData.instance.nfi);
			Util.DoReplacements(transform, replacements);
		}
		if (updateCoinsAndPoints)
		{
			updateCoinsAndPoints = false;
			Dictionary<string, object> replacements = new Dictionary<string, object>();
			replacements["coins"] = spawner.GetTotalMoney().ToString("N0", GameData.instance.nfi);
			replacements["points"] = spawner.GetTotalScore().ToString("N0", GameData.instance.nfi);
			Util.DoReplacements(transform, replacements);
		}
		if (updateConsumables)
		{
			updateConsumables = false;
			RefreshConsumables();
		}
		RefreshPowers();
		if (DebugSettings.LottoMode)
		{
			ShowCount(lottoIconsStar, lottoStars);
			ShowCount(lottoIconsTreasure, lottoTreasures);
			ShowCount(lottoIconsHat, lottoHats);
			ShowCount(lottoIconsBullet, lottoBullets);
			ShowCount(lottoIconsMoneyBag, lottoMoneyBags);
			ShowCount(lottoIconsHeart, lottoHearts);
		}
	}

	/// <summary>
	/// A hit shakes the camera for shakeTime, fading out. The spawner puts the camera back in
	/// place every frame, so each offset lasts one frame.
	/// </summary>
	public override void ScreenLateUpdate()
	{
		if (shakeCamera)
		{
			shakeCamera = false;
			shakeTimer = shakeTime;
		}
		if (shakeTimer > 0f && Time.deltaTime > 0f && Camera.main != null)
		{
			shakeTimer -= Time.deltaTime;
			float amount = shakeAmount * Mathf.Max(shakeTimer, 0f) / shakeTime;
			Camera.main.transform.position += new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
		}
	}

	/// <summary>
	/// Binds the fixed buttons and asks for a full redraw.
	/// </summary>
	void Bind()
	{
		bound = true;
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["reload_button"] = new MUIButton.ButtonReplacementData(ReloadButtonClicked);
		replacements["quit_button"] = new MUIButton.ButtonReplacementData(QuitButtonClicked);
		Util.DoReplacements(transform, replacements);
		powerStates = new int[0];
		playerChanged = true;
		updateWave = true;
		updateCoinsAndPoints = true;
		updateConsumables = true;
	}

	/// <summary>
	/// One portrait per squad slot; the fighter in play and dead fighters can't be clicked.
	/// </summary>
	void RefreshPortraits(EnemySpawner spawner)
	{
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		for (int i = 0; i < Squad.current.Length; i++)
		{
			string key = "portrait_" + i;
			replacements[key + "_toggle"] = Squad.current[i] != 0;
			if (Squad.current[i] == 0)
			{
				continue;
			}
			GunFighter gf = JsonManager.GetItem<GunFighter>(Squad.current[i]);
			int index = gf.indexInCurrentPlayers;
			bool active = index >= 0 && spawner.currentPlayers[index] == spawner.player;
			replacements[key] = new MUIButton.ButtonReplacementData(gf.InGameClicked, gf);
			if ((object)gf.portrait != null)
			{
				replacements[key + "_icon"] = gf.portrait;
			}
			replacements[key + "_active_toggle"] = active;
			replacements[key + "_dead_toggle"] = gf.dead;
			replacements[key + "_set_disabled"] = index < 0 || active || gf.dead;
		}
		Util.DoReplacements(transform, replacements);
	}

	/// <summary>
	/// One button per power-up of the PowerupHandler, with the count held; mystery boxes found in
	/// the level show in boxes.
	/// </summary>
	void RefreshConsumables()
	{
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		PowerupHandler handler = GunThrower.instance.powerups;
		if (handler != null)
		{
			for (int i = 0; i < handler.powerups.Count; i++)
			{
				int count = InventoryManager.instance.GetItemCount(handler.powerups[i].inventoryItem);
				string key = "consumable_" + i;
				replacements[key] = new MUIButton.ButtonReplacementData(ConsumableButtonClicked, i);
				replacements[key + "_count"] = count;
				replacements[key + "_set_disabled"] = count <= 0;
			}
		}
		replacements["boxes"] = GunThrower.instance.itemsToLose.Count;
		Util.DoReplacements(transform, replacements);
	}

	/// <summary>
	/// Redraws a power's button only when it changes between missing, cooling down and ready.
	/// </summary>
	void RefreshPowers()
	{
		SquadPower[] powers = GunThrower.instance.squadPowers;
		if (powerStates.Length != powers.Length)
		{
			powerStates = new int[powers.Length];
			for (int i = 0; i < powerStates.Length; i++)
			{
				powerStates[i] = -2;
			}
		}
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		for (int i = 0; i < powers.Length; i++)
		{
			int state = powers[i] == null ? -1 : (powers[i].cooldownTimer > 0f ? 0 : 1);
			if (state == powerStates[i])
			{
				continue;
			}
			string key = "power_" + i;
			if (powerStates[i] == -2)
			{
				replacements[key] = new MUIButton.ButtonReplacementData(PowerButtonClicked, i);
				if (powers[i] != null && (object)powers[i].icon != null)
				{
					replacements[key + "_icon"] = powers[i].icon;
				}
			}
			powerStates[i] = state;
			replacements[key + "_toggle"] = state != -1;
			replacements[key + "_set_disabled"] = state != 1;
		}
		if (replacements.Count > 0)
		{
			Util.DoReplacements(transform, replacements);
		}
	}

	void ConsumableButtonClicked(MUIElement element)
	{
		GunThrower.instance.powerups.StartPowerup((int)element.customData);
		updateConsumables = true;
	}

	void PowerButtonClicked(MUIElement element)
	{
		GunThrower.instance.spawner.player.AttemptToUsePower(element);
	}

	/// <summary>
	/// Throws away the rounds left and reloads.
	/// </summary>
	void ReloadButtonClicked(MUIElement element)
	{
		GunThrower.instance.spawner.player.Reload(true);
		updateReloadButton = true;
	}

	/// <summary>
	/// The game holds still while the player is asked.
	/// </summary>
	void QuitButtonClicked(MUIElement element)
	{
		GameData.instance.paused = true;
		GunfighterDialog.instance.DoYesNoDialog(Util.GetLocalizedString(quitID), QuitLevel, ResumeLevel);
	}

	void ResumeLevel(MUIElement element)
	{
		GameData.instance.paused = false;
	}

	/// <summary>
	/// The level counts as lost, as when quitting from the goals screen, and play returns to level
	/// select.
	/// </summary>
	void QuitLevel(MUIElement element)
	{
		GameData.instance.paused = false;
		GunThrower.instance.spawner.Lose();
		AnalyticsManager.LevelAndSessionEvent("Completion", "Quit");
		GUILoadingScreen.instance.Show(LoadLevelSelect, null);
	}

	public IEnumerator PlaySuccessDiceEffect(int slot)
	{
		return PlayEffect("portrait_" + slot + "_dice_success_toggle");
	}

	public IEnumerator PlayFailureDiceEffect(int slot)
	{
		return PlayEffect("portrait_" + slot + "_dice_failure_toggle");
	}

	public void PlayReloadEffect(int slot)
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(PlayEffect("portrait_" + slot + "_reload_toggle"));
		}
	}

	public void PlayHealEffect(int slot)
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(PlayEffect("portrait_" + slot + "_heal_toggle"));
		}
	}

	/// <summary>
	/// Shows a portrait's effect node for effectTime.
	/// </summary>
	IEnumerator PlayEffect(string key)
	{
		Util.DoReplacements(transform, key, true);
		yield return new WaitForSeconds(effectTime);
		if (this != null)
		{
			Util.DoReplacements(transform, key, false);
		}
	}

	static void ShowCount(List<Transform> icons, int count)
	{
		for (int i = 0; i < icons.Count; i++)
		{
			SetActive(icons[i], i < count);
		}
	}

	static void SetActive(Transform t, bool on)
	{
		if (t != null && t.gameObject.activeSelf != on)
		{
			t.gameObject.SetActive(on);
		}
	}
}
