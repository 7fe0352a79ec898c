/*
 * Runs a timed offer where the player can pay to revive the current fighters or pay for a relay to
 * squad selection, and loses the level by backing out or letting the timer run out. Show works out
 * both prices through Revive and Relay, fills the UI and plays the intro animation. ScreenUpdate,
 * called each frame by the base class, counts the timer down. Hide plays the animation in reverse
 * and sets hide, and ScreenUpdate calls Disable once it stops. The lost flag decides whether
 * Disable reports a loss and opens the summary screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIRelayProfile: GUIScreenBase
{
	public static GUIRelayProfile instance
	{
		get
		{
			return Singleton<GUIRelayProfile>.instance;
		}
	}
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef	relayFirstTimeItemID = 110739743;
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef	relayAdditionalItemID = 467864043;
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef	reviveItemID = 36528805;
	public float			countdownTimeLimit = 12.5f;
	/// <summary>
	/// Growth factor for repeat purchases: relay prices scale by its power of relayCount, revive
	/// prices by its product with reviveCount.
	/// </summary>
	public float priceMultiplier = 2;
	
	internal float				timer;
	internal bool					timerPaused;
	
	/// <summary>
	/// hide is set when Hide starts closing; from then on clicks are ignored and ScreenUpdate calls
	/// Disable. lost marks that closing counts as a loss.
	/// </summary>
	bool	hide;
	bool	lost;
	
	PurchasableCountEntry relayFirstTime;
	PurchasableCountEntry relayAdditional;
	PurchasableCountEntry revive;
	
	public Animation		animation;
	
	int		reviveBaseCost, revivePremiumCost, relayBaseCost, relayPremiumCost;
	
	/// <summary>
	/// These counters are only ever incremented, so prices keep rising on later offers for as long
	/// as this object lives.
	/// </summary>
	int		relayCount;
	int		reviveCount;
	
	
	public void	Awake()
	{
		relayFirstTime = JsonManager.GetItem<PurchasableCountEntry>(relayFirstTimeItemID);
		relayAdditional = JsonManager.GetItem<PurchasableCountEntry>(relayAdditionalItemID);
		revive = JsonManager.GetItem<PurchasableCountEntry>(reviveItemID);
	}
	
	void	Disable()
	{
		gameObject.SetActive(false);
		
		// Closing after a purchase leaves lost false, so only the back button or a timeout ends
		// the level here.
		if(lost)
		{
			GunThrower.instance.spawner.Lose();
			GUISummaryScreen.instance.Show(new GUISummaryScreen.Replace(GunThrower.instance.spawner.ResultsReplace));
		}
	}
	
	public	override	void	OnScreenEnabled(bool on)
	{
		if(on)
		{
			timer = countdownTimeLimit;
			timerPaused = false;	
		}
	}
	
	public	void	Show()
	{
		// Ignored while already open or while any permanent screen is active.
		if(gameObject.activeSelf)
			return;
		
		foreach(Transform tt in GUIManager.instance.loadedPermanentScreens)
		{
			if(tt != null && tt.gameObject.activeSelf)
				return;	
		}
		
		foreach(GunEnemy ge in GunThrower.instance.spawner.allPlayers)
		{
			AnalyticsManager.LevelAndSessionCounter("Damage.Dealt." + ge.name, (int)ge.totalDamageDealt);
			AnalyticsManager.LevelAndSessionCounter("Points.Gained." + ge.name, (int)ge.totalScore);
		}
		
		timer = countdownTimeLimit;
		timerPaused = false;
		
		// Prices are worked out before the offer appears because the click handlers charge these
		// cost fields, not the catalogue values.
		Revive();
		Relay();
		
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
		
		replacements["countdown"] = Mathf.FloorToInt(timer);
		
		replacements["box_toggle"] = !Level.current.endless && GunThrower.instance.itemsToLose.Count > 0;
		
		replacements["no_box_toggle"] = Level.current.endless || GunThrower.instance.itemsToLose.Count == 0;
		
		replacements["back_button"] = new MUIButton.ButtonReplacementData(BackButtonClicked);
		
		Util.DoReplacements(transform, replacements);
		Refresh();
		
		hide = false;
		lost = false;
		
		gameObject.SetActive(true);
		
		if(animation != null)
		{
			foreach(AnimationState state in animation)
			{
                if(state.speed < 0)
                    state.speed *= -1;
			}

			animation.Stop();
			animation.Play();
		}
	}
	
	void	Relay()
	{
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
		
		// After the first relay, the additional entry's costs are multiplied by priceMultiplier to
		// the power relayCount, rounded: with 2 and a relayCount of 3 that is 8 times. The first
		// relay uses the first-time entry unscaled.
		if(relayCount > 0)
		{
			int		buff = Mathf.RoundToInt(Mathf.Pow(priceMultiplier, relayCount));
			
			relayPremiumCost = relayAdditional.premiumCost * buff;
			relayBaseCost = relayAdditional.baseCost * buff;
				
			replacements["relay_button"] = new MUIButton.ButtonReplacementData(RelayButtonClicked, relayAdditional);
		}
		else
		{
			relayPremiumCost = relayFirstTime.premiumCost;
			relayBaseCost = relayFirstTime.baseCost;
			
			replacements["relay_button"] = new MUIButton.ButtonReplacementData(RelayButtonClicked, relayFirstTime);
		}
		
		// The label shows the base cost if positive, else the premium cost. Each icon toggles on
		// its own cost, so both show when both are positive.
		if(relayBaseCost > 0)
		{
			replacements["relay_cost"] = relayBaseCost;
		}
		else
		{
			replacements["relay_cost"] = relayPremiumCost;
		}
		
		replacements["relay_coin_icon_toggle"] = (relayBaseCost > 0);
		replacements["relay_premium_icon_toggle"] = (relayPremiumCost > 0);
		
		bool	di = GUISquadSelectScreen.AllDead();
		
		replacements["relay_button_set_disabled"] = di;
		
		replacements["relay_yes_toggle"] = !di;
		replacements["relay_no_toggle"] = di;
		
		Util.DoReplacements(transform, replacements);
	}
	
	void Revive()
	{
		// Revives scale linearly by reviveCount times priceMultiplier, truncated: with 2, one
		// earlier revive doubles the cost and two quadruple it.
		if(reviveCount > 0)
		{
			revivePremiumCost = revive.premiumCost * (int)((float)reviveCount * priceMultiplier);
			reviveBaseCost = revive.baseCost * (int)((float)reviveCount * priceMultiplier);
		}
		else
		{
			revivePremiumCost = revive.premiumCost;
			reviveBaseCost = revive.baseCost;
		}
		
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
		
		if(reviveBaseCost > 0)
		{
			replacements["revive_cost"] = reviveBaseCost;
		}
		else
		{
			replacements["revive_cost"] = revivePremiumCost;
		}
		
		replacements["revive_coin_icon_toggle"] = (reviveBaseCost > 0);
		replacements["revive_premium_icon_toggle"] = (revivePremiumCost > 0);
		
		replacements["revive_button_set_disabled"] = false;
		
		replacements["revive_button"] = new MUIButton.ButtonReplacementData(ReviveButtonClicked, revive);
		
		Util.DoReplacements(transform, replacements);
	}
	
	void	BackButtonClicked(MUIElement element)
	{
		lost = true;
		Hide();
	}
	
	void	Refresh()
	{
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
		
		replacements["countdown"] = Mathf.FloorToInt(timer);
		
		Util.DoReplacements(transform, replacements);
		
		replacements = new Dictionary<string, object>();
		
		replacements["failure_toggle"] = false;

		Util.DoReplacements(GunfightHud.instance.transform, replacements);
	}
	
	public	override	void	CallOnceInUpdate()
	{
		Analytics.Screen("Relay.Revive");
		GUIBackground.instance.gameObject.SetActive(false);
		
		GUILoadingScreen.instance.Hide();
	}
	
	public	override void ScreenUpdate()
	{
		if(animation != null)
		{
			// The countdown starts only after the animation finishes, so intro time isn't taken
			// off the timer.
			if(!animation.isPlaying)
			{
				if(hide)
				{
					Disable();
				}
				else if(!GunfighterDialog.instance.YesNoDialogPrefabInstance.gameObject.activeSelf)
				{
					// The timer holds while the yes/no dialog is open. Refresh runs only when the
					// whole second changes, e.g. 3.02 to 2.99 turns 3 into 2.
					int oldTime = Mathf.FloorToInt(timer);
				
					timer -= Time.deltaTime;
				
					if(Mathf.FloorToInt(timer) != oldTime)
					{
						Refresh();
					}
					
					// The offer is lost once the timer drops below 1, so the last number shown is
					// 1.
					if(Mathf.FloorToInt(timer) <= 0)
					{
						lost = true;
						Hide();
					}
				}
			}
			else
			{
				// When paused, clips are stepped by real elapsed time divided by clip length. A
				// negative speed steps them backward for the closing.
				if(GameData.instance.paused)
				{
					foreach(AnimationState state in animation)
					{
		                state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
					}
				}
			}
		}
		else
		{
			if(hide)
			{
				Disable();
			}
			else if(!GunfighterDialog.instance.YesNoDialogPrefabInstance.gameObject.activeSelf)
			{
				int oldTime = Mathf.FloorToInt(timer);
			
				timer -= Time.deltaTime;
			
				if(Mathf.FloorToInt(timer) != oldTime)
				{
					Refresh();
				}
				
				if(Mathf.FloorToInt(timer) <= 0)
				{
					lost = true;
					Hide();
				}
			}
		}
	}
	
	public	void	Hide()
	{
		// Each clip is reversed and started from its end so the intro plays backward. Skipped
		// while already hiding so a running close isn't restarted.
		if(animation != null && !hide)
		{
			foreach(AnimationState state in animation)
			{
                if(state.speed > 0)
                    state.speed *= -1;
                
                state.normalizedTime = 1;
			}
				
			animation.Play();
		}
		
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
		
		replacements["relay_button_set_disabled"] = true;
		replacements["revive_button_set_disabled"] = true;
			
		Util.DoReplacements(transform, replacements);	
		
		hide = true;
	}
	
	void	RelayButtonClicked(MUIElement element)
	{
		if(lost || hide)
			return;
		
		PurchasableCountEntry	pce = (PurchasableCountEntry)element.customData;
		
		timerPaused = true;

		if (InventoryManager.instance.AttemptPurchase(relayBaseCost, relayPremiumCost, pce.item.id))
		{
			pce.PurchaseSuccess();
			Refresh();
			
			// The loading screen then calls LoadSquadSelect. Hide leaves lost false, so no loss is
			// reported.
			GUILoadingScreen.instance.Show(LoadSquadSelect);
			
			Hide();
			
			++relayCount;
			
			ChallengeManager.instance.SetCategoryScore(ChallengeCategory.RelaysUsed, ++GameData.instance.relaysUsed);
		}
		else
		{
			pce.PurchaseFailure();
		}
	}
	
	void	ReviveButtonClicked(MUIElement element)
	{
		if(lost || hide)
			return;
		
		
		PurchasableCountEntry	pce = (PurchasableCountEntry)element.customData;
		
		timerPaused = true;

		if (InventoryManager.instance.AttemptPurchase(reviveBaseCost, revivePremiumCost, pce.item.id))
		{
			pce.PurchaseSuccess();
			Refresh();
			
			GunThrower.instance.spawner.gameOver = false;
			
			foreach(GunEnemy ge in GunThrower.instance.spawner.currentPlayers)
			{
				ge.gunFighter.dead = false;
				ge.ApplyGunFighterData(ge.gunFighter);
			}
			
			GunThrower.instance.spawner.SwapPlayers(true);
			
			Hide();
			
			++reviveCount;
		}
		else
		{
			pce.PurchaseFailure();
		}
	}
	
	void	LoadSquadSelect()
	{
		// The spawner camera's culling mask is saved in savedCameraMask and then set to 0, so that
		// camera draws no layers.
		instance.gameObject.SetActive(false);
		
		GUISquadSelectScreen.instance.gameObject.SetActive(true);
		
		GunThrower.instance.savedCameraMask = GunThrower.instance.spawner.camera.cullingMask;
		GunThrower.instance.spawner.camera.cullingMask = 0;
	}
}
