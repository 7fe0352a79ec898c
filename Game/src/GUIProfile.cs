/*
 * Runs the profile screen for the gunfighter chosen on the squad select screen. It fills named UI
 * elements through Util.DoReplacements with the fighter's name, portrait, stat pips, next-upgrade
 * prices and descriptions, and its buy, locked and revive state. It also binds buttons to purchase
 * handlers. OnScreenEnabled copies the selection into gf and calls Refresh, which caches the next
 * boost levels that the Buy handlers use to index price tables. Each purchase goes through
 * InventoryManager.AttemptPurchase. On success it changes the fighter or squad, refreshes and
 * saves; on failure it calls PurchaseFailure. Show and Hide play the screen animation forwards or
 * backwards, and ScreenUpdate deactivates the object once hiding has finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIProfile : GUIScreenBase
{
	/// <summary>
	/// Number of pips drawn per stat row in Refresh, so pips run from index 0 to 4.
	/// </summary>
	private const int maxStat = 5;
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef upgradeID=(ManagedEntryRef)541586346; 
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef reviveID=(ManagedEntryRef)1183982928;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef reviveTextID=(ManagedEntryRef)1428536924; 
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef healthDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef ammoDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef damageDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef reloadDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef pistolDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef machinegunDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef shotgunDescription;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef reviveTime;
	
	/// <summary>
	/// Cleared when the screen is enabled; ScreenUpdate keeps updating the revive countdown until
	/// the fighter is alive, then refreshes once and sets this so the refresh is not repeated every
	/// frame.
	/// </summary>
	private bool deadCalled;
	/// <summary>
	/// Set only in OnScreenEnabled; Refresh and every Buy handler read it, so they rely on the
	/// screen having been enabled with a selection.
	/// </summary>
	private GunFighter gf;
	private PurchasableCountEntry revive;
	private PurchasableCountEntry upgrade; 
	
	/// <summary>
	/// Each is the current boost plus one, recomputed in every Refresh; the Buy handlers index
	/// price tables with these, so a purchase charges the price shown at the last Refresh.
	/// </summary>
	private int nextHealthBoost;
	private int nextAmmoBoost;
	private int nextDamageBoost;
	private int nextReloadBoost;
	private int nextSpecialBoost;
	
	/// <summary>
	/// Set by Hide and cleared on enable; while set, ScreenUpdate deactivates the object as soon as
	/// no animation is playing.
	/// </summary>
	private bool hide;
	
	public static GUIProfile instance
	{
		get{return Singleton<GUIProfile>.instance;}
	}
	
	public void Awake()
	{
		// ScreenStart reads revive.premiumCost and the Buy handlers use both entries, so these
		// must be loaded before either runs.
		revive = JsonManager.GetItem<PurchasableCountEntry>((int)reviveID);
		upgrade = JsonManager.GetItem<PurchasableCountEntry>((int)upgradeID);
	}
	
	public override void ScreenStart()
	{
		var replacements=new Dictionary<string,object>();
		replacements["back_button"] = new MUIButton.ButtonReplacementData(
			BackButtonClicked,
			null
			);	
		replacements["revive_price"] = revive.premiumCost;
		
		replacements["buy_button"] = new MUIButton.ButtonReplacementData(
			BuyGunFighter,
			null);
		
		replacements["revive_button"] = new MUIButton.ButtonReplacementData(
			BuyRevive,
			null);
		replacements["button_heart"] = new MUIButton.ButtonReplacementData(
			BuyHealth,
			null);
		replacements["button_ammo"] = new MUIButton.ButtonReplacementData(
			BuyAmmo,
			null);
		replacements["button_damage"] = new MUIButton.ButtonReplacementData(
			BuyDamage,
			null);
		replacements["button_reload"] = new MUIButton.ButtonReplacementData(
			BuyReload,
			null);
		replacements["button_gun"] = new MUIButton.ButtonReplacementData(
			BuySpecial,
			null);
		
		// Binds the buttons and revive price once; the per-fighter content is filled later in
		// OnScreenEnabled and Refresh.
		Util.DoReplacements(transform, replacements);
	}
	
	public override  void OnScreenEnabled(bool on)
	{
		if(on)
		{
			// With no selection the screen is neither shown nor refreshed, and gf keeps whatever
			// fighter it held before.
			if(GUISquadSelectScreen.selected==null)
				return;
			
			Show();
			
			gf = GUISquadSelectScreen.selected;
			
			var replacements=new Dictionary<string,object>();
			replacements["name"]=gf.nameEntry;
			replacements["portrait"]=gf.portrait;
			replacements["Body"]=gf.descriptionEntry;

			replacements["weapon"]=gf.gunEntry.nameEntry;
			replacements["weapon_image"]=gf.gunEntry.image;
			Util.DoReplacements(transform, replacements);

			// Refresh reads gf, so it must come after the assignment above.
			Refresh();

			// Resetting these lets ScreenUpdate re-check revive state and stops a leftover hide
			// from deactivating the screen.
			deadCalled=false;
			hide=false;
		}
	}
	
	private void Show()
	{
		if(animation!=null)
		{
			foreach(AnimationState state in animation)
			{
				// Hide leaves speeds negative to play in reverse; flipping them back makes Stop
				// and Play run the animation forwards from the start.
				if(state.speed<0)
				{
					state.speed*=-1;
				}
			}
			
			animation.Stop();
			animation.Play();
		}
	}
	
	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Profile");
	}
	
	private void Refresh()
	{
		// Example: healthBoost 2 gives nextHealthBoost 3, so the price shown and charged is
		// priceHealth[3].
		nextHealthBoost = gf.healthBoost+1;
		nextAmmoBoost = gf.ammoBoost+1;
		nextDamageBoost = gf.damageBoost+1;
		nextReloadBoost = gf.reloadBoost+1;
		nextSpecialBoost = gf.specialBoost+1;
		
		var replacements=new Dictionary<string,object>();
		// If you own the character show these
		if(gf.owned)
		{
			// When the fighter is at the last level, the index would be past the array, so no
			// price is set for this stat.
			if(nextHealthBoost<gf.tierEntry.priceHealth.Length)
			{
				if(gf.tierEntry.priceHealth[nextHealthBoost].baseCurrency>0)
				{
					replacements["health_price"]=gf.tierEntry.priceHealth[nextHealthBoost].baseCurrency.ToString("N0",GameData.instance.nfi);
				}
				
				// If both currencies are positive, the premium amount overwrites the base amount
				// in the text while both icon toggles stay on.
				if(gf.tierEntry.priceHealth[nextHealthBoost].premiumCurrency>0)
				{
					replacements["health_price"]=gf.tierEntry.priceHealth[nextHealthBoost].premiumCurrency.ToString("N0",GameData.instance.nfi);
				}
				replacements["health_coin_toggle"]=(gf.tierEntry.priceHealth[nextHealthBoost].baseCurrency>0);
				replacements["health_premium_toggle"]=(gf.tierEntry.priceHealth[nextHealthBoost].premiumCurrency>0);
			}
			if(nextAmmoBoost<gf.tierEntry.priceAmmo.Length)
			{
				if(gf.tierEntry.priceAmmo[nextAmmoBoost].baseCurrency>0)
				{
					replacements["ammo_price"]=gf.tierEntry.priceAmmo[nextAmmoBoost].baseCurrency.ToString("N0",GameData.instance.nfi);
				}
				
				if(gf.tierEntry.priceAmmo[nextAmmoBoost].premiumCurrency>0)
				{
					replacements["ammo_price"]=gf.tierEntry.priceAmmo[nextAmmoBoost].premiumCurrency.ToString("N0",GameData.instance.nfi);
				}
				replacements["ammo_coin_toggle"]=(gf.tierEntry.priceAmmo[nextAmmoBoost].baseCurrency>0);
				replacements["ammo_premium_toggle"]=(gf.tierEntry.priceAmmo[nextAmmoBoost].premiumCurrency>0);
			}
			if(nextDamageBoost<gf.tierEntry.priceDamage.Length)
			{
				if(gf.tierEntry.priceDamage[nextDamageBoost].baseCurrency>0)
				{
					replacements["damage_price"]=gf.tierEntry.priceDamage[nextDamageBoost].baseCurrency.ToString("N0",GameData.instance.nfi);
				}
				
				if(gf.tierEntry.priceDamage[nextDamageBoost].premiumCurrency>0)
				{
					replacements["damage_price"]=gf.tierEntry.priceDamage[nextDamageBoost].premiumCurrency.ToString("N0",GameData.instance.nfi);
				}
				replacements["damage_coin_toggle"]=(gf.tierEntry.priceDamage[nextDamageBoost].baseCurrency>0);
				replacements["damage_premium_toggle"]=(gf.tierEntry.priceDamage[nextDamageBoost].premiumCurrency>0);
			}
			if(nextReloadBoost<gf.tierEntry.priceReloadTime.Length)
			{
				if(gf.tierEntry.priceReloadTime[nextReloadBoost].baseCurrency>0)
				{
					replacements["reload_price"]=gf.tierEntry.priceReloadTime[nextReloadBoost].baseCurrency.ToString("N0",GameData.instance.nfi);
				}
				
				if(gf.tierEntry.priceReloadTime[nextReloadBoost].premiumCurrency>0)
				{
					replacements["reload_price"]=gf.tierEntry.priceReloadTime[nextReloadBoost].premiumCurrency.ToString("N0",GameData.instance.nfi);
				}
				replacements["reload_coin_toggle"]=(gf.tierEntry.priceReloadTime[nextReloadBoost].baseCurrency>0);
				replacements["reload_premium_toggle"]=(gf.tierEntry.priceReloadTime[nextReloadBoost].premiumCurrency>0);
			}
			if(nextSpecialBoost<gf.tierEntry.priceSpecial.Length)
			{
				if(gf.tierEntry.priceSpecial[nextSpecialBoost].baseCurrency>0)
				{
					replacements["gun_price"]=gf.tierEntry.priceSpecial[nextSpecialBoost].baseCurrency.ToString("N0",GameData.instance.nfi);
				}
				
				if(gf.tierEntry.priceSpecial[nextSpecialBoost].premiumCurrency>0)
				{
					replacements["gun_price"]=gf.tierEntry.priceSpecial[nextSpecialBoost].premiumCurrency.ToString("N0",GameData.instance.nfi);
				}
				replacements["gun_coin_toggle"]=(gf.tierEntry.priceSpecial[nextSpecialBoost].baseCurrency>0);
				replacements["gun_premium_toggle"]=(gf.tierEntry.priceSpecial[nextSpecialBoost].premiumCurrency>0);
			}

			// If the character is dead, show the hint.
			if(gf.dead)
			{
				GUIHintManager.instance.Show(Prefabs.instance.hints.dead);
			}

		}
		// Otherwise if it can be bought, show the cost
		else if(!gf.locked)
		{
			if(gf.gunEntry.gunCategory==GunCategory.Normal)
				GUIHintManager.instance.Show(Prefabs.instance.hints.pistolProfile);
			else if(gf.gunEntry.gunCategory==GunCategory.Shotgun)
				GUIHintManager.instance.Show(Prefabs.instance.hints.shotgunProfile);
			else if(gf.gunEntry.gunCategory==GunCategory.Machinegun)
				GUIHintManager.instance.Show(Prefabs.instance.hints.machinegunProfile);

			replacements["Premium_Icon_toggle"]=(gf.premiumCost>0);
			replacements["Coin_Icon_toggle"]=(gf.baseCost>0);
			// Unlike the upgrade prices, base cost wins the text here when both costs are
			// positive.
			if(gf.baseCost>0)
			{
				replacements["cost"]=gf.baseCost;
			}
			else
			{
				replacements["cost"]=gf.premiumCost;
			}
		}
		
		// Pip i is lit when i is below the boost; healthBoost 3 lights pips 0, 1 and 2. Flashes
		// are cleared here, and the success handlers relight one afterwards.
		for(int i=0;i<maxStat;i++)
		{
			replacements["health"+i+"_toggle"]=(i<gf.healthBoost);
			replacements["health_flash"+i+"_toggle"]=false;

			replacements["ammo"+i+"_toggle"]=(i<gf.ammoBoost);
			replacements["ammo_flash"+i+"_toggle"]=false;

			replacements["damage"+i+"_toggle"]=(i<gf.damageBoost);
			replacements["damage_flash"+i+"_toggle"]=false;

			replacements["reload"+i+"_toggle"]=(i<gf.reloadBoost);
			replacements["reload_flash"+i+"_toggle"]=false;

			replacements["gun"+i+"_toggle"]=(i<gf.specialBoost);
			replacements["gun_flash"+i+"_toggle"]=false;
		}
		// When not owned, exactly one of the buy and locked panels shows; the revive button
		// appears only for owned fighters.
		replacements["buy_toggle"]=(!gf.owned && !gf.locked);
		replacements["revive_button_toggle"]=gf.owned;
		replacements["locked_toggle"]=(!gf.owned && gf.locked);
		replacements["locked_text"]=gf.unlockInfoEntry;
		
		// Set buttons disabled if its maxed out
		replacements["button_heart_set_disabled"]=(!gf.owned || gf.healthBoost>gf.tierEntry.priceHealth.Length-2);
		replacements["button_ammo_set_disabled"]=(!gf.owned || gf.ammoBoost>gf.tierEntry.priceAmmo.Length-2);
		replacements["button_damage_set_disabled"]=(!gf.owned || gf.damageBoost>gf.tierEntry.priceDamage.Length-2);
		replacements["button_reload_set_disabled"]=(!gf.owned || gf.reloadBoost>gf.tierEntry.priceReloadTime.Length-2);
		replacements["button_gun_set_disabled"]=(!gf.owned || gf.specialBoost>gf.tierEntry.priceSpecial.Length-2);
		
		//  Set price text toggles
		replacements["health_price_toggle"]=(gf.owned && gf.healthBoost<gf.tierEntry.priceHealth.Length-1);
		replacements["ammo_price_toggle"]=(gf.owned && gf.ammoBoost<gf.tierEntry.priceAmmo.Length-1);
		replacements["damage_price_toggle"]=(gf.owned && gf.damageBoost<gf.tierEntry.priceDamage.Length-1);
		replacements["reload_price_toggle"]=(gf.owned && gf.reloadBoost<gf.tierEntry.priceReloadTime.Length-1);
		replacements["gun_price_toggle"]=(gf.owned && gf.specialBoost<gf.tierEntry.priceSpecial.Length-1);
		
		// Revive can be pressed only when the fighter is dead and the current level, if any, is
		// not endless.
		replacements["revive_button_set_disabled"]=(!gf.dead || (Level.current!=null && Level.current.endless));
		
		// Toggle the gun type
		replacements["gun_machine_toggle"]= (gf.gunEntry.gunCategory==GunCategory.Machinegun);
		replacements["gun_normal_toggle"]= (gf.gunEntry.gunCategory==GunCategory.Normal);
		replacements["gun_shotgun_toggle"]= (gf.gunEntry.gunCategory==GunCategory.Shotgun);
		
		// Health adds the next level directly to the starting value, while the other stats add an
		// entry from their upgrade tables, and health checks its bound against the price table.
		if(nextHealthBoost<gf.tierEntry.priceHealth.Length)
		{
			replacements["heartdes"]=Util.GetLocalizedString(healthDescription,
				(gf.tierEntry.startingHealth+nextHealthBoost).ToString(GameData.instance.nfi));
		}
		if(nextAmmoBoost<gf.tierEntry.upgradeAmmo.Length)
		{
			replacements["ammodes"]=Util.GetLocalizedString(ammoDescription,
				(gf.tierEntry.startingAmmo+gf.tierEntry.upgradeAmmo[nextAmmoBoost]).ToString(GameData.instance.nfi));
		}
		if(nextDamageBoost<gf.tierEntry.upgradeDamage.Length)
		{
			replacements["damagedes"]=Util.GetLocalizedString(damageDescription,
				(gf.tierEntry.startingDamage+gf.tierEntry.upgradeDamage[nextDamageBoost]).ToString(GameData.instance.nfi));
		}
		if(nextReloadBoost<gf.tierEntry.upgradeReloadTime.Length)
		{
			// Reload time is shown as the starting time minus the upgrade amount, so upgrades
			// lower the number.
			replacements["reloaddes"]=Util.GetLocalizedString(reloadDescription,
				(gf.tierEntry.startingReloadTime-gf.tierEntry.upgradeReloadTime[nextReloadBoost]).ToString(GameData.instance.nfi));

		}
		if(nextSpecialBoost<gf.tierEntry.upgradeSpecial.Length)
		{
			if(gf.gunEntry.gunCategory==GunCategory.Normal)
			{
				// Pistol text shows maxCombo minus the starting and upgrade values; with maxCombo
				// 10, startingSpecial 2 and upgrade 3 it shows 5.
				replacements["gundes"]=Util.GetLocalizedString(pistolDescription,
					(GameTuningParameters.instance.maxCombo-gf.tierEntry.startingSpecial-gf.tierEntry.upgradeSpecial[nextSpecialBoost]).ToString(GameData.instance.nfi));
				}
			else if(gf.gunEntry.gunCategory==GunCategory.Machinegun)
			{
				replacements["gundes"]=Util.GetLocalizedString(machinegunDescription,
					(gf.tierEntry.startingSpecial+gf.tierEntry.upgradeSpecial[nextSpecialBoost]).ToString(GameData.instance.nfi));
			}
			else
			{
				replacements["gundes"]=Util.GetLocalizedString(shotgunDescription,
					(gf.tierEntry.startingSpecial+gf.tierEntry.upgradeSpecial[nextSpecialBoost]).ToString(GameData.instance.nfi));
			}	
		}
		
		//If maxed out show that and not the next stat up descriptions.
		replacements["heartdes_toggle"]=(nextHealthBoost<gf.tierEntry.priceHealth.Length);
		replacements["health_max_toggle"]=(nextHealthBoost==gf.tierEntry.priceHealth.Length);
		replacements["ammodes_toggle"]=(nextAmmoBoost<gf.tierEntry.priceAmmo.Length);
		replacements["ammo_max_toggle"]=(nextAmmoBoost==gf.tierEntry.priceAmmo.Length);
		replacements["damagedes_toggle"]=(nextDamageBoost<gf.tierEntry.priceDamage.Length);
		replacements["damage_max_toggle"]=(nextDamageBoost==gf.tierEntry.priceDamage.Length);
		replacements["reloaddes_toggle"]=(nextReloadBoost<gf.tierEntry.priceReloadTime.Length);
		replacements["reload_max_toggle"]=(nextReloadBoost==gf.tierEntry.priceReloadTime.Length);
		replacements["gundes_toggle"]=(nextSpecialBoost<gf.tierEntry.priceSpecial.Length);
		replacements["gun_max_toggle"]=(nextSpecialBoost==gf.tierEntry.priceSpecial.Length);
		replacements["revive_text_toggle"]=(gf.dead && !gf.deadInGame);

		// D6 zero-pads to six digits, so 1234 shows as 001234.
		replacements["coin"]=GameData.instance.baseCurrency.ToString("D6");
		replacements["premium"]=GameData.instance.premiumCurrency.ToString("D6");
		
		// Only tiers 1 to 3 have an indicator; a rank outside that range lights none.
		for(int i=1;i<4;i++)
			replacements["tier_"+i+"_toggle"]=(i==gf.tierEntry.rank);
		
		Util.DoReplacements(transform,replacements);
	}
	
	public override void ScreenUpdate()
	{
		// Once the animation stops and Hide has run, the object is deactivated; without an
		// animation that happens on the next update after Hide.
		if(animation!=null)
		{
			if(!animation.isPlaying)
			{
				if(hide)
				{
					gameObject.SetActive(false);
				}
			}	
			else if(GameData.instance.paused)
			{
				// While the game is paused, each state is advanced by real elapsed time as a
				// fraction of clip length; multiplying by speed makes a reversed hide move
				// backwards.
				foreach(AnimationState state in animation)
				{
					state.normalizedTime+=RealTimeManager.Instance.realDeltaTime*state.speed/state.length;
				}
			}
		}
		else
		{
			if(hide)
			{
				gameObject.SetActive(false);
			}
		}
		
		// Reads the squad screen's current selection, while the countdown text uses gf, which was
		// copied from it on enable.
		if(GUISquadSelectScreen.selected==null)
			return;
		
		if(!deadCalled)
		{
			// Rewrites the countdown every frame while dead; once the fighter is alive again, a
			// single Refresh updates the whole screen.
			if(GUISquadSelectScreen.selected.dead)
				Util.DoReplacements(transform, "revive_text", Util.GetLocalizedString(reviveTime,gf.timeLeft));
			else
			{
				Refresh();
				deadCalled=true;
			}
		}
	}
	
	#region Purchasable Methods
	/***************************************
	 * 
	 *  Purchasable methods (Player purchases an upgrade or a character)
	 * 
	 * ************************************/
	
	private void Failure(int baseCurrency, int premiumCurrency)
	{
		// Copies the attempted price onto the shared upgrade entry so its failure handling reports
		// the amount that was tried.
		upgrade.baseCurrencyCost = baseCurrency;
		upgrade.premiumCurrencyCost = premiumCurrency;
		upgrade.PurchaseFailure();
	}
	// Buy Stat buttons
	private void BuyHealth(MUIElement element)
	{
		// Indexes with the cached nextHealthBoost; the button is disabled at max level, which
		// keeps this index inside the array.
		if(InventoryManager.instance.AttemptPurchase(gf.tierEntry.priceHealth[nextHealthBoost].baseCurrency,gf.tierEntry.priceHealth[nextHealthBoost].premiumCurrency,upgrade.item.id))
		{
			BuyHealthSuccess();
		}
		else
		{
			Failure(gf.tierEntry.priceHealth[nextHealthBoost].baseCurrency,gf.tierEntry.priceHealth[nextHealthBoost].premiumCurrency);
		}
	}
	private void BuyAmmo(MUIElement element)
	{
		if(InventoryManager.instance.AttemptPurchase(gf.tierEntry.priceAmmo[nextAmmoBoost].baseCurrency,gf.tierEntry.priceAmmo[nextAmmoBoost].premiumCurrency,upgrade.item.id))
		{
			BuyAmmoSuccess();
		}
		else
		{
			Failure(gf.tierEntry.priceAmmo[nextAmmoBoost].baseCurrency,gf.tierEntry.priceAmmo[nextAmmoBoost].premiumCurrency);
		}
	}
	private void BuyDamage(MUIElement element)
	{
		if(InventoryManager.instance.AttemptPurchase(gf.tierEntry.priceDamage[nextDamageBoost].baseCurrency,gf.tierEntry.priceDamage[nextDamageBoost].premiumCurrency,upgrade.item.id))
		{
			BuyDamageSuccess();
		}
		else
		{
			Failure(gf.tierEntry.priceDamage[nextDamageBoost].baseCurrency,gf.tierEntry.priceDamage[nextDamageBoost].premiumCurrency);
		}
	}
	private void BuyReload(MUIElement element)
	{
		if(InventoryManager.instance.AttemptPurchase(gf.tierEntry.priceReloadTime[nextReloadBoost].baseCurrency,gf.tierEntry.priceReloadTime[nextReloadBoost].premiumCurrency,upgrade.item.id))
		{
			BuyReloadSuccess();
		}
		else
		{
			Failure(gf.tierEntry.priceReloadTime[nextReloadBoost].baseCurrency,gf.tierEntry.priceReloadTime[nextReloadBoost].premiumCurrency);
		}
	}
	private void BuySpecial(MUIElement element)
	{
		if(InventoryManager.instance.AttemptPurchase(gf.tierEntry.priceSpecial[nextSpecialBoost].baseCurrency,gf.tierEntry.priceSpecial[nextSpecialBoost].premiumCurrency,upgrade.item.id))
		{
			BuySpecialSuccess();
		}
		else
		{
			Failure(gf.tierEntry.priceSpecial[nextSpecialBoost].baseCurrency,gf.tierEntry.priceSpecial[nextSpecialBoost].premiumCurrency);
		}
	}
	
	// Buy GunFighter Button
	private void BuyGunFighter(MUIElement element)
	{	
		// The same base and premium costs that Refresh displayed are charged against the fighter's
		// own item id.
		if(InventoryManager.instance.AttemptPurchase(gf.baseCost,gf.premiumCost,gf.item.id))
		{
			BuyGunFighterSuccess();
		}
		else
		{
			gf.PurchaseFailure();
		}
	}
	
	// Buy revive button
	private void BuyRevive(MUIElement element)
	{
		//purchase revive from store
		if(InventoryManager.instance.AttemptPurchase(revive.baseCost,revive.premiumCost,revive.item.id))
		{
			BuyReviveSuccess();
		}
		else
		{
			revive.PurchaseFailure();
		}
	}
	#endregion
	#region Purchasable Callbacks
	
	private void BuyReviveSuccess()
	{
		gf.dead=false;
		// Puts the revived fighter into the first empty squad slot, marked by id 0; if no slot is
		// empty it stays out of the squad.
		for(int i=0;i<Squad.current.Length;i++)
		{
			if(Squad.current[i]==0)
			{
				Squad.current[i]=gf.id;
				break;
			}
		}
		revive.PurchaseSuccess();
		// Squad views are refreshed and the game saved only after the squad slot is filled, so
		// both see the new member.
		Squad.RefreshAll();
		SaveDataInterface.Save();
	}
	
	private void BuyGunFighterSuccess()
	{
		gf.PurchaseSuccess();
		// The new-character screen is activated before this screen hides itself below.
		GUINewCharacter.instance.gameObject.SetActive(true);

		// Like a revive, a bought fighter fills the first slot whose id is 0, if one exists.
		for(int i=0;i<Squad.current.Length;i++)
		{
			if(Squad.current[i]==0)
			{
				Squad.current[i]=gf.id;
				break;
			}
		}
		Squad.RefreshAll();
		SaveDataInterface.Save();
		
		// Squad Bonus
		if(gf.squadEntry.count==5)
		{//show hint about squad bonus
			GUIHintManager.instance.Show(Prefabs.instance.hints.fiveOfSix, new GUIHintManager.Replace(gf.squadEntry.GoToSquad));
		}
		// Refresh turns the buy panel into owned controls before the screen animates out.
		Refresh();
		instance.Hide();
	}
	
	// Upgrades

	private void BuyHealthSuccess()
	{
		// Marks the buy-upgrades hint as seen once any stat upgrade is bought.
		GUIHintManager.hintsViewed.Add(Prefabs.instance.hints.buyUpgrades.name);
		gf.healthBoost++;

		upgrade.PurchaseSuccess();
		Refresh();
		// Refresh cleared all flashes, so only the pip just gained flashes; a new healthBoost of 3
		// flashes pip 2.
		Util.DoReplacements(transform,"health_flash"+(gf.healthBoost-1)+"_toggle",true);

		// Saving comes after the increment so the new boost level is stored.
		SaveDataInterface.Save();
	}
	private void BuyAmmoSuccess()
	{
		GUIHintManager.hintsViewed.Add(Prefabs.instance.hints.buyUpgrades.name);	
		// Incrementing before Refresh makes the cached next level, price and description move on
		// by one.
		gf.ammoBoost++;

		upgrade.PurchaseSuccess();
		Refresh();
		Util.DoReplacements(transform,"ammo_flash"+(gf.ammoBoost-1)+"_toggle",true);

		SaveDataInterface.Save();
	}
	private void BuyDamageSuccess()
	{
		GUIHintManager.hintsViewed.Add(Prefabs.instance.hints.buyUpgrades.name);	
		// Same order as the other upgrades: increment, record success, refresh, flash the new pip,
		// then save.
		gf.damageBoost++;

		upgrade.PurchaseSuccess();
		Refresh();
		Util.DoReplacements(transform,"damage_flash"+(gf.damageBoost-1)+"_toggle",true);

		SaveDataInterface.Save();
	}
	private void BuyReloadSuccess()
	{
		GUIHintManager.hintsViewed.Add(Prefabs.instance.hints.buyUpgrades.name);
		// Incrementing before Refresh makes the cached next level, price and description move on
		// by one.
		gf.reloadBoost++;	

		upgrade.PurchaseSuccess();
		Refresh();
		Util.DoReplacements(transform,"reload_flash"+(gf.reloadBoost-1)+"_toggle",true);

		SaveDataInterface.Save();
	}
	private void BuySpecialSuccess()
	{
		GUIHintManager.hintsViewed.Add(Prefabs.instance.hints.buyUpgrades.name);
		// Incrementing before Refresh makes the cached next level, price and description move on
		// by one.
		gf.specialBoost++;	

		upgrade.PurchaseSuccess();
		Refresh();
		Util.DoReplacements(transform,"gun_flash"+(gf.specialBoost-1)+"_toggle",true);

		SaveDataInterface.Save();
	}
	#endregion
	#region Screen Methods
	/***************************************
	 * 
	 *  Screen methods (buttons, hide/show)
	 * 
	 * ************************************/
	private void BackButtonClicked(MUIElement element)
	{
		// Refreshes the squad views before the profile animates away.
		Squad.Refresh();
		Hide();
	}
	
	private void Hide()
	{
		// The hide check stops a second call from restarting the reverse animation midway.
		if(animation!=null && !hide)
		{
			foreach(AnimationState state in animation)
			{
				if(state.speed>0)
				{
					// Making every speed negative and starting at normalized time 1 plays the show
					// animation backwards to its start.
					state.speed*=-1;
				}
				//Play it from the end
				state.normalizedTime=1f;
			}
			animation.Play();
		}
		
		var replacements=new Dictionary<string,object>();
		// The buttons are disabled while the screen animates out, so they can't be pressed again
		// before it deactivates.
		replacements["relay_button_set_disabled"]=true;
		replacements["revive_button_set_disabled"]=true;
		Util.DoReplacements(transform,replacements);
		
		// ScreenUpdate reads this flag and deactivates the object once playback ends.
		hide=true;
	}
	#endregion
}
