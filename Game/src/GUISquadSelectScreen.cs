/*
 * Runs the squad selection screen. ScreenStart collects the gunfighters named in the first
 * announcement as on sale, wires the revive and play buttons and counts the visit.
 * CallOnceInUpdate clears squad slots holding dead or unowned gunfighters and sets up the
 * background bar. Refresh fills portraits, ability slots, revive controls and hints, using the
 * shared visit counter and the upgrade price found in Awake. ScreenUpdate prunes the static
 * dead-player list every frame and shows the nearest revive cooldown. Play goes through the
 * loading screen, then either respawns the squad into the existing gunfight or unloads to another
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISquadSelectScreen : GUIScreenBase 
{
	internal MUIList					list;
	internal bool						hintCalled;
	private bool						warningCalled;

	#region Inspector
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef	reviveID = 2048362540;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	consoleTextID = 517071720;

	public Animation		boxDropAnimation;
	public MUIButton		playButton;
	#endregion

	public int							buyUpgradeHintRepeatRate = 5; // once every X visits to the screen

	internal List<GunFighter>			onSale = new List<GunFighter>();

	private PurchasableCountEntry		revive;

	#region Cached components
	private Animation					playButtonAnimation;
	private ParticleSystem				playButtonParticles;
	#endregion

	internal static GunFighter			selected;

	private Price						upgradePrice = new Price();
	/// <summary>
	/// Starts at -1 so the first ScreenStart makes it 0. After the upgrade hint resets it to -1,
	/// six more ScreenStart calls bring it to 5, the first value that passes the check in Refresh
	/// at the default repeat rate of 5.
	/// </summary>
	internal static int					visitCount = -1;

    public static GUISquadSelectScreen instance { get { return Singleton<GUISquadSelectScreen>.instance; } }

    public void Awake()
    {
		list = transform.GetComponentInChildren<MUIList>();
		revive = JsonManager.GetItem<PurchasableCountEntry>(reviveID);
		playButtonAnimation = playButton.transform.GetComponentInChildren<Animation>();
		playButtonParticles = playButton.transform.GetComponentInChildren<ParticleSystem>();
		foreach(Squad squad in GameData.instance.squadData.entries)
		{
			foreach(ManagedEntryRef gunFighterID in squad.ids)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(gunFighterID);
				// The upgrade price is taken from the first owned gunfighter, in squad order, that
				// still has a higher health tier. The return keeps later fighters from overwriting
				// it. If none qualifies, the price keeps its default values.
				if(gf.owned && gf.healthBoost + 1 < gf.tierEntry.priceHealth.Length)
				{
					upgradePrice.baseCurrency = gf.tierEntry.priceHealth[gf.healthBoost + 1].baseCurrency;
					upgradePrice.premiumCurrency = gf.tierEntry.priceHealth[gf.healthBoost + 1].premiumCurrency;
					return;
				}
			}
		}
    }

	public override void ScreenStart()
	{
		onSale.Clear();
		// Only the first announcement entry is read. A null result from the no-warning lookup
		// leaves onSale empty, and ids that are not gunfighters are skipped.
		MultipleItems mi = JsonManager.GetItemNoWarn<MultipleItems>(GameData.instance.announcementData.entries[0].items);
		if(mi != null)
		{
			foreach(MultipleItemsEntry mie in mi.items)
			{
				GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(mie.item);
				if(gf != null)
				{
					onSale.Add(gf);
				}
			}
		}
		Dictionary<string,object> d = new Dictionary<string, object> {
			{"revive_button", new MUIButton.ButtonReplacementData(Revive,null)},
			{"play_button", new MUIButton.ButtonReplacementData(PlayButtonClicked,null)},
			{"revive_all_price", revive.premiumCost}
		};

		Util.DoReplacements(boxDropAnimation.transform, d);
		visitCount++;
	}

	public override void OnScreenEnabled(bool on)
	{
		if(on) // turned on
		{
			// Both flags are reset each time the screen is shown, so the play-button warning can
			// appear again once per showing.
			hintCalled = false;
			warningCalled = false;
			// Subscribing here and unsubscribing when turned off keeps repeated enabling from
			// adding a second handler.
			list.MUIListPageChanged += CurrentSquadCallback;
		}
		else // turned off
		{
			list.MUIListPageChanged -= CurrentSquadCallback;
			Util.DoReplacements(GUIBackground.instance.transform, "back_set_disabled", false);
		}
	}

	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Squad.Select");
		HidePreviousScreens();
		for(int i = 0; i < Squad.current.Length; i++)
		{
			// Zero marks an empty slot. Dead or no-longer-owned fighters are dropped before
			// RefreshAll so they never reach the squad display.
			if(Squad.current[i] != 0)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(Squad.current[i]);
				if(gf.dead || !gf.owned)
				{
					Squad.current[i] = 0;
				}
			}
		}
		Squad.RefreshAll();
		bool allDead = AllDead();
		// The all-dead hint is held back while the profile screen is open.
		if(allDead && !GUIProfile.instance.gameObject.activeSelf)
		{
			GUIHintManager.instance.Show(Prefabs.instance.hints.allDead);
		}
		// The box drop stays hidden until CallOnceAfterLoadingScreen activates it again, so it
		// only appears once loading has finished.
		boxDropAnimation.Stop();
		boxDropAnimation.gameObject.SetActive(false);
		GUIBackground.instance.gameObject.SetActive(true);
		Dictionary<string,object> rep = new Dictionary<string, object> {
			{"text", Util.GetLocalizedString(consoleTextID)},
			{"back", new MUIButton.ButtonReplacementData(BackButtonClicked,null)},
			{"back_set_disabled", GunfightHud.instance != null}
		};
		Util.DoReplacements(GUIBackground.instance.transform, rep);
		GUIBackground.instance.Refresh();
		GUILoadingScreen.instance.Hide();
	}

	public override void CallOnceAfterLoadingScreen()
	{
		if(!boxDropAnimation.gameObject.activeSelf)
		{
			boxDropAnimation.gameObject.SetActive(true);
		}
	}

	public override void ScreenUpdate()
	{
		// Revive timers are not tracked on endless levels.
		if(Level.current != null && Level.current.endless)
		{
			return;
		}
		bool refreshed = false;
		GunFighter gf = null;
		// Entries whose fighter is alive again, or died in game, are removed; the index steps back
		// so the following entry is not skipped. Among the remaining entries gf ends up as the one
		// whose cooldown ends first. For example, with cooldowns of 30, 10 and 20 seconds, gf is
		// the 10-second fighter.
		for(int i = 0; i < GunFighter.deadPlayers.Count; i++)
		{
			GunFighter gf1 = JsonManager.GetItem<GunFighter>(GunFighter.deadPlayers[i]);
			if(!gf1.dead || gf1.deadInGame)
			{
				GunFighter.deadPlayers.RemoveAt(i);
				--i;
				refreshed = true;
				gf1.refresh = true;
			}
			else if(GunFighter.deadPlayers.Count > 0)
			{
				// A result of zero or below means the current pick ends no later, so it is kept
				// and ties stay with the earlier entry.
				if(gf != null && gf.cooldownEnds.CompareTo(gf1.cooldownEnds) <= 0)
				{
					continue;
				}
				gf = gf1;
			}
		}
		if(gf != null)
		{
			Util.DoReplacements(transform, "revive_time", gf.timeLeft);
		}
		// The squad is only refreshed when an entry was actually removed.
		if(refreshed)
		{
			Squad.Refresh();
		}
	}

	internal void Refresh()
	{
		// The premium icon shows only when someone is dead and no revive items are held, so the
		// revive would have to be bought.
		Dictionary<string,object> rep = new Dictionary<string, object> {
			{"revive_button_set_disabled", GunFighter.deadPlayers.Count <= 0 || (Level.current != null && Level.current.endless)},
			{"revive_time_toggle", GunFighter.deadPlayers.Count > 0 && (Level.current == null || !Level.current.endless)},
			{"Premium_Icon_toggle", GunFighter.deadPlayers.Count > 0 && (InventoryManager.instance.GetItemCount(revive.item.id) == 0)},
			{"revive_count", InventoryManager.instance.GetItemCount(revive.item.id)},
			{"revive_count_toggle", InventoryManager.instance.GetItemCount(revive.item.id) > 0}
		};
		Util.DoReplacements(transform, rep);
		rep.Clear();
		// For each slot i this fills the keys squad_portrait{i} and squad_button{i}. An empty slot
		// gets the none-selected handler and its portrait is hidden through the toggle.
		for(int i = 0; i < Squad.current.Length; i++)
		{
			string portrait = "squad_portrait" + i;
			string button = "squad_button" + i;
			if(Squad.current[i] != 0)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(Squad.current[i]);
				rep[portrait] = gf.portrait;
				rep[button] = new MUIButton.ButtonReplacementData(gf.InSquadClicked,null);
			}
			else
			{
				rep[button] = new MUIButton.ButtonReplacementData(GunFighter.NoneInSquadClicked,null);
			}
			rep[portrait + "_toggle"] = !(Squad.current[i] == 0);
		}
		for(int i = 0; i < Powers.current.Length; i++)
		{
			string portrait = "ability_portrait" + i;
			string button = "ability_button" + i;
			string slot = "ability" + i + "_locked";
			// An ability slot whose unlock item is not held is emptied, shown as locked and has
			// its button disabled.
			if(InventoryManager.instance.GetItemCount(Powers.abilitySlotIDs[i]) == 0)
			{
				Powers.current[i] = 0;
			}
			if(Powers.current[i] != 0)
			{
				SquadPower sp = JsonManager.GetItem<SquadPower>(Powers.current[i]);
				rep[portrait] = sp.icon;
				rep[button] = new MUIButton.ButtonReplacementData(sp.SelectedClicked,null);
			}
			else
			{
				rep[button] = new MUIButton.ButtonReplacementData(SquadPower.NoneSelectedClicked,null);
			}
			rep[slot + "_toggle"] = (InventoryManager.instance.GetItemCount(Powers.abilitySlotIDs[i]) == 0);
			rep[button + "_set_disabled"] = (InventoryManager.instance.GetItemCount(Powers.abilitySlotIDs[i]) == 0);
			rep[portrait + "_toggle"] = !(Powers.current[i] == 0);
		}

		// This second batch goes to the box-drop subtree and, unlike the first, ignores endless
		// levels and the inventory count.
		rep["revive_button_set_disabled"] = GunFighter.deadPlayers.Count <= 0;
		rep["Premium_Icon_toggle"] = GunFighter.deadPlayers.Count > 0;
		Util.DoReplacements(transform, "revive_time_toggle", GunFighter.deadPlayers.Count > 0 && (Level.current == null || !Level.current.endless));
		rep["play_button_glow_toggle"] = PlayButtonGlow();
		// Stopping before playing restarts the animation from its start, and Clear removes live
		// particles so the burst begins fresh.
		playButtonAnimation.Stop();
		playButtonAnimation.Play();
		playButtonParticles.Stop();
		playButtonParticles.Clear();
		playButtonParticles.Play();
		Util.DoReplacements(boxDropAnimation.transform,rep);
		GUIBackground.instance.Refresh();
		Util.DoReplacements(GUIBackground.instance.transform, "back_set_disabled", GunfightHud.instance != null);
		GUIHintManager.instance.Show(Prefabs.instance.hints.squadSelect);
		if(Level.current != null && Level.current.hintTiming == HintTiming.afterSelection)
		{
			GUIHintManager.instance.Show(AssetManager.GetAsset<Transform>(Level.current.hint));
		}
		if(visitCount >= buyUpgradeHintRepeatRate)
		{
			// The hint shows with either enough base currency or strictly more premium currency
			// than the price. For example, with a price of 100 and 5, holding 80 and 6 shows it.
			if(GameData.instance.baseCurrency >= upgradePrice.baseCurrency ||
			   GameData.instance.premiumCurrency > upgradePrice.premiumCurrency)
			{
				GUIHintManager.instance.Show(Prefabs.instance.hints.buyUpgrades,BuyUpgradeReplace);
				visitCount = -1;
			}
		}
		ChallengeManager.instance.SetCategoryScore(ChallengeCategory.GunFightersOwned, GunFighter.count, null);
		ChallengeManager.instance.SetCategoryScore(ChallengeCategory.SquadsCompleted, Squad.countOfFullSquads, null);
		foreach(Squad squad in GameData.instance.squadData.entries)
		{
			// A squad holding exactly five fighters gets the five-of-six hint, whose action opens
			// that squad.
			if(squad.count == 5)
			{
				GUIHintManager.instance.Show(Prefabs.instance.hints.fiveOfSix,squad.GoToSquad);
			}
		}
	}

	private void BuyUpgradeReplace()
	{
		// Jumps the list to the first squad page.
		Squad.index = 0;
		instance.list.SetPage(Squad.index,true);
	}

	private bool FullSquad()
	{
		for(int i = 0; i < Squad.current.Length; i++)
		{
			if(Squad.current[i] == 0)
			{
				return(false);
			}
		}
		return(true);
	}

	public static bool AllDead()
	{
		foreach(Squad squad in GameData.instance.squadData.entries)
		{
			foreach(int id in squad.ids)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(id);
				if(gf.owned && !gf.dead)
				{
					return(false);
				}
			}
		}
		return(true);
	}

	/// <summary>
	/// Returns false as soon as any owned, living fighter is not selected. Otherwise it is true
	/// only when the squad has at least one member, meaning every playable fighter is already in
	/// it.
	/// </summary>
	private bool PlayableNotInSquad()
	{
		foreach(Squad squad in GameData.instance.squadData.entries)
		{
			foreach(int id in squad.ids)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(id);
				if(gf.owned && !gf.selected && !gf.dead)
				{
					return(false);
				}
			}
		}
		return(!SquadEmpty());
	}

	private bool SquadEmpty()
	{
		for(int i = 0; i < Squad.current.Length; i++)
		{
			if(Squad.current[i] != 0)
			{
				return(false);
			}
		}
		return(true);
	}

	private bool PlayButtonGlow()
	{
		return(FullSquad() || PlayableNotInSquad());
	}

	private void Revive(MUIElement element)
	{
		// A held revive item is used first. Because of short-circuit evaluation, a purchase is
		// only attempted when none is held.
		if(InventoryManager.instance.GetItemCount(revive.item.id) > 0 || 
		InventoryManager.instance.AttemptPurchase(revive.baseCost,revive.premiumCost,revive.item.id))
		{
			revive.PurchaseSuccess();
			Revive();
		}
		else
		{
			revive.PurchaseFailure();
		}
	}
	
	private void Revive()
	{
		foreach(int n in GunFighter.deadPlayers)
		{
			GunFighter gf = JsonManager.GetItem<GunFighter>(n);
			gf.dead = false;
			gf.refresh = true;
		}
		// The list is cleared after the loop because a foreach cannot remove entries while it is
		// enumerating them.
		GunFighter.deadPlayers.Clear();
		// Subtracts one revive item, and the state is saved before the squad display refreshes.
		InventoryManager.instance.AddItems(revive.item.id,-1);
		SaveDataInterface.Save();
		Squad.Refresh();
	}

	private void CurrentSquadCallback(int i)
	{
		// Negative pages are ignored. An index past the squad entries is still stored but gets no
		// analytics screen.
		if(i >= 0) 
		{
			Squad.index = i;
			if(i < GameData.instance.squadData.entries.Length)
			{
				Analytics.Screen("Squad." + GameData.instance.squadData.entries[Squad.index].nameEntry);
			}
		}
	}

	private void BackButtonClicked(MUIElement element)
	{
		GUILoadingScreen.instance.Show(Back,null);
	}

	public override void Back()
	{
		foreach(Transform screen in GUIManager.instance.screens)
		{
			screen.gameObject.SetActive(false);
		}
		// Level select is shown only for a current non-endless level; otherwise the main screen is
		// shown.
		if(Level.current != null && !Level.current.endless)
		{
			GUILevelSelectScreen.instance.gameObject.SetActive(true);
		}
		else
		{
			GUIMainScreen.instance.gameObject.SetActive(true);
		}
	}

	private bool ShowWarning()
	{
		// The warning fires only when the squad is partly filled while playable fighters remain
		// unused, and only once per showing, so a second press proceeds.
		return(!warningCalled && !PlayButtonGlow() && !SquadEmpty());
	}

	private void PlayButtonClicked(MUIElement element)
	{
		if(ShowWarning())
		{
			GUIHintManager.instance.Show(Prefabs.instance.hints.warning);
			warningCalled = true;
		}
		else
		{
			for(int i = 0; i < Squad.current.Length; i++)
			{
				if(Squad.current[i] != 0)
				{
					GUILoadingScreen.instance.Show(LoadPlay,null);
                    return;
				}
			}
			// Reached only when every slot is empty.
			GUIHintManager.instance.Show(Prefabs.instance.hints.noGunfighterSelected);
		}
	}

	private void SetNewSquad()
	{
		// Existing player objects are returned to the pool before the chosen squad is spawned at
		// the player spawn point.
		foreach(GunEnemy gunfighter in GunThrower.instance.spawner.currentPlayers)
		{
			Pool.Destroy(gunfighter.gameObject);
		}
		GunThrower.instance.spawner.currentPlayers.Clear();
		for(int i = 0; i < Squad.current.Length; i++)
		{
			if(Squad.current[i] != 0)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(Squad.current[i]);
				Transform prefab = AssetManager.GetAsset<Transform>(gf.prefab);
				GunEnemy player = ((Component)Pool.Instantiate(prefab, GunThrower.instance.spawner.playerSpawn.position, GunThrower.instance.spawner.playerSpawn.rotation)).GetComponent<GunEnemy>();
				player.isEnemy = false;
				player.ApplyGunFighterData(gf);
				player.spawner = GunThrower.instance.spawner;
				player.zone = GunThrower.instance.spawner.GetZoneForPoint(GunThrower.instance.spawner.playerSpawn.position);
				GunThrower.instance.spawner.currentPlayers.Add(player);
				// allPlayers keeps each spawned object once.
				if(!GunThrower.instance.spawner.allPlayers.Contains(player))
				{
					GunThrower.instance.spawner.allPlayers.Add(player);
				}
				// Only the first spawned fighter is active, and SwapPlayers then takes over.
				player.gameObject.SetActive(GunThrower.instance.spawner.currentPlayers.Count == 1);
			}
		}
		// This needs at least one spawned fighter, which PlayButtonClicked ensures by only loading
		// when some slot is non-zero.
		GunThrower.instance.spawner.player = GunThrower.instance.spawner.currentPlayers[0];
		GunThrower.instance.spawner.gameOver = false;
		GunThrower.instance.spawner.SwapPlayers(true);
	}

	private void LoadPlay()
	{
		// When a gunfight HUD exists, the running scene is reused and the saved camera mask is
		// restored. Otherwise all pools are destroyed and the level named Unloader is loaded
		// asynchronously.
		if(GunfightHud.instance != null)
		{
			SetNewSquad();
			GunfightHud.instance.gameObject.SetActive(true);
            if (GunThrower.instance != null)
            {
                GunThrower.instance.spawner.camera.cullingMask = GunThrower.instance.savedCameraMask;
            }
        }
		else
		{			
			Pool.DestroyAllPools();
			SimpleBundleManager.instance.LoadLevelAsync("Unloader");
		}
	}
}
