/*
 * Defines a purchasable gun fighter. It holds serialized tuning fields and entry references. Its
 * runtime state (lock, sale, death cooldown, upgrade levels, cached lookups) lives in a
 * NonStaticGunFighterData found by id and cached on first use. Derived stats combine the fighter's
 * Tier entry with its upgrade levels. Refresh and RefreshCollection build replacement dictionaries
 * whose keys end in the fighter's slot within its squad, then pass them to Util.DoReplacements.
 * Click handlers edit the Squad.current slot array, set refresh and call Squad.Refresh, while
 * Refresh clears refresh at its end so a fighter redraws only when flagged again.
 */
using UnityEngine; 
using System.Collections.Generic;

[System.Serializable]
public class GunFighter : SimplePurchasableData
{
	/// <summary>
	/// Serialized stat values; the upgrade levels used by the derived stats below are read from
	/// nonStaticData instead.
	/// </summary>
	public int statHealth;
	public int statAmmo;
	public int statDamage;
	public int statReload;
	public int statSpecial;

	[RequireType(typeof(Item))]
	public ManagedEntryRef unlockCollectItem;
	
	[RequireType(typeof(Tier))]
	public ManagedEntryRef tier = (ManagedEntryRef)404050424;		// Rank
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef nameEntry;				// Name
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionEntry;			// Description

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	unlockInfoEntry;

	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef portrait;

	public int soundChance = 100;
    
	[RequireType(typeof(GunEntry))]
	public ManagedEntryRef gun;
	
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;

	[RequireType(typeof(AudioClip))]
	public AssetManagerRef buySound;

	[RequireType(typeof(LootTable))]
	public ManagedEntryRef lootTable;
		
	[RequireType(typeof(LootTable))]
	public ManagedEntryRef hitLootTable;
	
	[RequireType(typeof(LootTable))]
	public ManagedEntryRef stealLootTable;
	
	[RequireType(typeof(Squad))]
	public ManagedEntryRef squad;

	[RequireType(typeof(Material))]
	public AssetManagerRef mysteryBoxIconMaterial;
	
	public int hitpoints = 0;					// how many hits to kill this gunfighter
	
	public int pointvalue = 0;					// how many points this guy gives when killed by a player
	
	public float hitHorizontalKnock = 0f;		// how much speed is added on a hit in the direction of the bullet
	public float hitIncreaseSpeed = 0f;			// how much speed is added on a hit on top of the current
	
	public float cooldownInMinutes = 10.0f;		// the number of minutes that this guy is "dead" for
	public bool canShoot = true;				// whether or not this guy shoots his gun
	
	public float speedMultiplier = 1.0f;		// a speed multiplier that is applied at the start ( fresh spawn / cooldown )
	public float hitInvulnerability = 0.5f;		// time in seconds that this gunfighter becomes uncollidable after being hit
	public float hitVerticalKnock = 0.25f;		// how much speed is added on a hit in the direction of up
	public float hitSpeedCap = 5f;				// the maximum speed that this guy can accelerate to due to hits
	public float radius = 1f;					// the radius of this gunfighters sphere collider ( not DEVELOPMENT TIME multiplied )

	public Rarity	rarity = Rarity.Common;
	
	/// <summary>
	/// Locked only while the runtime flag is set, the fighter is not owned and not on sale, and
	/// DebugSettings.UnlockAll is off. The setter writes just the runtime flag, so ownership or a
	/// sale can still hide it.
	/// </summary>
	internal bool locked
	{
		get { return nonStaticData.locked && !owned && !onSale && !DebugSettings.UnlockAll; }
		set { nonStaticData.locked = value; }
	}

	/// <summary>
	/// On sale when the runtime flag is set or NetSaleData reports a sale price for this id; the
	/// prices it returns are ignored here. The setter only changes the runtime flag.
	/// </summary>
	internal bool onSale 
	{
		get 
		{
			int baseCost;
			int premiumCost;

			return nonStaticData.onSale || NetSaleData.CheckForSalePrice( id, out baseCost, out premiumCost );
		}

		set { nonStaticData.onSale = value; } 
	}

	/// <summary>
	/// Built on the slot search in indexInSquad, so it is true exactly when some Squad.current slot
	/// holds this fighter's id.
	/// </summary>
	internal bool selected 		{ get { return indexInSquad != -1; } }
	
	internal bool newlyUnlocked
	{
		get { return nonStaticData.newlyUnlocked; }
		set { nonStaticData.newlyUnlocked = value; }
	}

	internal bool animationPlayed
	{
		get { return nonStaticData.animationPlayed; }
		set { nonStaticData.animationPlayed = value; }
	}
	
	/// <summary>
	/// Reads true while either this fighter's flag or the shared refreshAll flag is set; the setter
	/// touches only this fighter's flag, so clearing it leaves refreshAll in force.
	/// </summary>
	internal bool refresh
	{
		get { return nonStaticData.refresh || NonStaticGunFighterData.refreshAll; }
		set { nonStaticData.refresh = value; }
	}

	internal static bool refreshAll
	{
		get { return NonStaticGunFighterData.refreshAll; }
		set { NonStaticGunFighterData.refreshAll = value; }
	}

	internal static List<int> deadPlayers
	{
		get { return NonStaticGunFighterData.deadPlayers; }
		set { NonStaticGunFighterData.deadPlayers = value; }
	}
	
	internal System.DateTime cooldownEnds
	{
		get { return nonStaticData.cooldownEnds; }
		set { nonStaticData.cooldownEnds = value; }
	}

    internal int healthBoost
    {
		get { return nonStaticData.statHealth; }
        set { nonStaticData.statHealth = value; }
    }
    
    internal int ammoBoost
    {
		get { return nonStaticData.statAmmo; }
        set { nonStaticData.statAmmo = value; }
    }
    
    internal int damageBoost
    {
		get { return nonStaticData.statDamage; }
        set { nonStaticData.statDamage = value; }
    }
    
    internal int reloadBoost
    {
		get { return nonStaticData.statReload; }
        set { nonStaticData.statReload = value; }
    }
    
    internal int specialBoost
    {
		get { return nonStaticData.statSpecial; }
        set { nonStaticData.statSpecial = value; }
    }

	/// <summary>
	/// Each stat is the tier's starting value plus an upgrade table entry picked by the boost
	/// level, except health, which adds the boost directly, and reload time, which subtracts. With
	/// ammoBoost 2, ammoPickupSize is startingAmmo + upgradeAmmo[2]; each boost must stay inside
	/// its table's length.
	/// </summary>
	internal int health						{ get { return tierEntry.startingHealth + healthBoost; } }
	internal int ammoPickupSize				{ get { return tierEntry.startingAmmo + tierEntry.upgradeAmmo[ammoBoost]; } }
	internal float reloadTime				{ get { return tierEntry.startingReloadTime - tierEntry.upgradeReloadTime[reloadBoost]; } }
	internal float damage					{ get { return tierEntry.startingDamage + tierEntry.upgradeDamage[damageBoost]; } }
	internal float special					{ get { return tierEntry.startingSpecial + tierEntry.upgradeSpecial[specialBoost]; } }

    /// <summary>
    /// No transform is instantiated for a gun fighter, unlike Info and Items, which clone a prefab
    /// here.
    /// </summary>
    protected override Transform CreateIfValid()
    {
        return null;
    }
	
	/// <summary>
	/// Records the purchase with the analytics counters and the login purchase log, then plays the
	/// store's purchase success sound.
	/// </summary>
	public override void PurchaseSuccess()
	{
		AnalyticsManager.SessionCounter( "ItemPurchase.Character: " + nameEntry ); 
		Analytics.Event( "ItemPurchase.Character: " + nameEntry );
		EVTALIALogin.LogPurchase( displayName, id, 1, true);

        // use the base level sounds cause this could be the first upgrade
        MUISounds.instance.PlayUISound( GUIStoreScreen.instance.purchaseSuccess );
	}

	/// <summary>
	/// Scans Squad.current in order, skipping 0 as an empty slot, and returns the first slot whose
	/// fighter has this id, or -1 when none does; each filled slot costs a JsonManager lookup.
	/// </summary>
	internal int indexInSquad
	{
		get
		{
			for ( int i = 0; i < Squad.current.Length; ++i )
			{
				if (Squad.current[i] != 0)
				{
					GunFighter gframe = JsonManager.GetItem<GunFighter>(Squad.current[i]);
					if ( gframe.id == id )
						return i;
				}
			}
			return -1;	
		}
	}
	
	/// <summary>
	/// Position of this fighter in the spawner's currentPlayers list, or -1 when there is no
	/// GunThrower, no spawner or no match.
	/// </summary>
	internal int indexInCurrentPlayers
	{
		get
		{
			if ( GunThrower.instance != null && GunThrower.instance.spawner != null )
			{
				for ( int i = 0; i < GunThrower.instance.spawner.currentPlayers.Count; ++i )
				{
					if ( GunThrower.instance.spawner.currentPlayers[i].gunFighter.id == id )
						return i;
				}
			}
			return -1;	
		}
	}

	
	/// <summary>
	/// Index of this fighter within its own squad's ids, computed once and stored in nonStaticData,
	/// with -1 meaning not yet found. If the id is missing from the squad it stays -1 and the
	/// search repeats on every read. Refresh uses it as a suffix on element names.
	/// </summary>
	internal int inShellSquadIndex
	{
		get
		{
			if (nonStaticData.inShellSquadIndex == -1)
			{
				for ( int i = 0; i < squadEntry.ids.Length; ++i )
				{
					if ( squadEntry.ids[i].id == id )
					{
						nonStaticData.inShellSquadIndex = i;	
						break;
					}
				}
			}
			
			return nonStaticData.inShellSquadIndex;
		}
	}
	
	/// <summary>
	/// Longest remaining cooldown, in seconds, over every dead fighter in every squad; 0 when none
	/// is dead or GameData is not loaded.
	/// </summary>
	internal static float lastRevivesInSeconds
	{
		get
		{
			if ( GameData.instance != null )
			{
				float timeLeft = 0f;

				foreach ( Squad squad in GameData.instance.squadData.entries )
				{
					foreach ( int id in squad.ids )
					{
						GunFighter mem = JsonManager.GetItem<GunFighter>(id);
						if ( mem.dead )
						{
							// A fighter dead only through deadInGame may have a cooldown end in
							// the past, giving a negative difference that never beats the starting
							// 0.
							if ( (float)mem.cooldownEnds.Subtract(SyncTime.UtcNow).TotalSeconds > timeLeft )
								timeLeft = (float)mem.cooldownEnds.Subtract(SyncTime.UtcNow).TotalSeconds;
						}
					}
				}

				return timeLeft;
			}

			return 0f;
		}
	}
	
	/// <summary>
	/// Death is ignored entirely when DebugSettings.DisableDeath is on. In endless levels it is a
	/// plain stored flag; elsewhere it comes from the cooldown end time combined with the in-memory
	/// deadInGame flag.
	/// </summary>
	internal bool dead
	{
		get
		{
			if ( !DebugSettings.DisableDeath )
			{
				if ( Level.current != null && Level.current.endless )
					return nonStaticData.endlessDead;

				// Dead while the synced clock is earlier than cooldownEnds, or while deadInGame is
				// set.
				return SyncTime.UtcNow.CompareTo( cooldownEnds ) < 0 || deadInGame;
			}

			return false;
		}
		
		set
		{
			if ( Level.current != null && Level.current.endless )
			{
				nonStaticData.endlessDead = value;
				return;
			}
			// The cooldown is changed only when the requested state differs from what the clock
			// says. Marking an already cooling fighter dead again does not extend its timer, and
			// reviving one whose cooldown has passed leaves cooldownEnds alone.
			if ( value != SyncTime.UtcNow.CompareTo( cooldownEnds ) < 0 )
			{
				if ( value )
				{
					// With cooldownInMinutes 10 and a timeFatigueMultiplier of 1.5 the fighter
					// stays dead for 15 minutes; outside a zone level the plain 10 minutes is
					// used.
					if ( ZoneLevel.current != null )
						cooldownEnds = SyncTime.UtcNow.AddMinutes( cooldownInMinutes * ZoneLevel.current.timeFatigueMultiplier );
					else
						cooldownEnds = SyncTime.UtcNow.AddMinutes( cooldownInMinutes );
				}
				else
					cooldownEnds = SyncTime.UtcNow;
			}

			// Outside endless levels, deadInGame takes the requested value even when the cooldown
			// was left unchanged.
			deadInGame = value;
		}
	}

    // Straight up in memory cache.   If GunfightHud is gone, we are for sure back
    // in the shell screen, so everything is getting cleared.  Otherwise keep it "in memory".
	private bool _deadInGame = false;
	internal bool deadInGame
	{
		get
		{
			if ( GunfightHud.instance == null )
				_deadInGame = false;
				
			return _deadInGame;
		}

		set
		{
			_deadInGame = value;
		}
	}

	/// <summary>
	/// Countdown text for the revive label. While deadInGame is set the cooldown has not been
	/// stamped yet, so the full duration from now is shown instead of the real remaining time.
	/// </summary>
	internal string timeLeft
	{
		get
		{
			System.DateTime endTime;
			if ( !deadInGame )
				endTime = cooldownEnds;
			else if ( ZoneLevel.current != null )
				endTime = SyncTime.UtcNow.AddMinutes( cooldownInMinutes * ZoneLevel.current.timeFatigueMultiplier );
			else
				endTime = SyncTime.UtcNow.AddMinutes( cooldownInMinutes );
				
            System.TimeSpan span = endTime.Subtract(SyncTime.UtcNow);
            // Only the minutes and seconds components are shown, each padded to two digits: 12
            // minutes 7 seconds gives "12:07", and whole hours are not included.
            string time = span.Minutes.ToString("D2") + ":";
            time += span.Seconds.ToString("D2");
            return time;
		}
	}
	
	/// <summary>
	/// Resolves the loot table reference through JsonManager on first read and keeps the result in
	/// nonStaticData; the other entry getters below follow the same lazy pattern.
	/// </summary>
	internal LootTable lootTableEntry
	{
		get
		{
			if (nonStaticData.lootTable == null)
            	nonStaticData.lootTable = JsonManager.GetItem<LootTable>((int)lootTable);
            return nonStaticData.lootTable;
		}
	}
		
	internal LootTable hitLootTableEntry
	{
		get
		{
            if (nonStaticData.hitLootTable == null)
            	nonStaticData.hitLootTable = JsonManager.GetItem<LootTable>((int)hitLootTable);
            return nonStaticData.hitLootTable;
		}
	}
	
	internal LootTable stealLootTableEntry
	{
		get
		{
			if (nonStaticData.stealLootTable == null)
            	nonStaticData.stealLootTable = JsonManager.GetItem<LootTable>((int)stealLootTable);
            return nonStaticData.stealLootTable;
		}
	}
	
	internal GunEntry gunEntry
	{
		get
		{
			if (nonStaticData.gun == null)
            	nonStaticData.gun = JsonManager.GetItem<GunEntry>((int)gun);
            return nonStaticData.gun;
		}
	}
	
	internal Squad squadEntry
	{
		get
		{
			if(nonStaticData.squad == null)
				nonStaticData.squad = JsonManager.GetItem<Squad>((int)squad);
			return nonStaticData.squad;
		}
	}
	
	internal Tier tierEntry
	{
		get
		{
			if (nonStaticData.tier == null)
            	nonStaticData.tier = JsonManager.GetItem<Tier>((int)tier);
            return nonStaticData.tier;
		}
	}
	
    /// <summary>
    /// Runtime state is looked up by this fighter's id on first access and then reused by every
    /// property that reads or writes it.
    /// </summary>
    internal NonStaticGunFighterData nonStaticData
    {
        get
        {
            if (_nonStaticData == null)
            {
                _nonStaticData = NonStaticGunFighterData.FindById<NonStaticGunFighterData>(id);
            }

            return _nonStaticData;
        }
    }

    /// <summary>
    /// Not serialized, so a freshly deserialized fighter starts without the cached runtime object
    /// and performs the lookup again.
    /// </summary>
    [System.NonSerialized]
    private NonStaticGunFighterData _nonStaticData = null;
    
	/// <summary>
	/// Owned when the inventory holds at least one of the fighter's item, or when
	/// DebugSettings.OwnAll is on; the setter stores a count of exactly 1 or 0 rather than adding
	/// or removing.
	/// </summary>
	internal bool owned
	{
		get
		{
			return InventoryManager.instance.GetItemCount(item.id) > 0 || DebugSettings.OwnAll;
		}
		
		set
		{
			if (value)
				InventoryManager.instance.SetItemCount(item.id, 1);
			else
				InventoryManager.instance.SetItemCount(item.id, 0);
				
			// The squad count values are set to -1 after the inventory change and before count and
			// Squad.countOfFullSquads are read for the challenge scores below, so this order must
			// be kept.
			squadEntry.count = -1;
			Squad.countOfFullSquads = -1;
			ChallengeManager.instance.SetCategoryScore(ChallengeCategory.GunFightersOwned, count);
			ChallengeManager.instance.SetCategoryScore(ChallengeCategory.SquadsCompleted, Squad.countOfFullSquads);
		}
	}

	/// <summary>
	/// Total owned count, summed over each squad's count field; GameData.instance must be set
	/// before this is read.
	/// </summary>
	internal static int count
	{
		get
		{
			int returnCount = 0;
			foreach (Squad squad in GameData.instance.squadData.entries)
				returnCount += squad.count;

			return returnCount;
		}
	}
	
    /// <summary>
    /// Fills the hint manager's transform with this fighter's name, portrait and description under
    /// the name, icon and text keys; UnlockedReplace fills the same values under different keys.
    /// </summary>
    public void RewardReplace()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["name"] = nameEntry;
        replacements["icon"] = portrait;
        replacements["text"] = descriptionEntry;
        Util.DoReplacements(GUIHintManager.instance.transform, replacements);
    }
    
    /// <summary>
    /// Marks this fighter as the one shown by the profile screen, logs the screen as squad name
    /// then fighter name, and opens GUIProfile.
    /// </summary>
    public void ProfileButtonClicked(MUIElement element)
    {
    	GUISquadSelectScreen.selected = this;
    	Analytics.Screen("Profile." + squadEntry.nameEntry + "." + nameEntry);
		GUIProfile.instance.gameObject.SetActive(true);
		
		// Opening the profile of an unlocked, newly unlocked fighter clears that mark and flags
		// the fighter so its next Refresh redraws it.
		if (!locked && newlyUnlocked)
		{
			newlyUnlocked = false;
			refresh = true;
		}
    }
    
	/// <summary>
	/// Poses a display avatar: turns it around, switches off its GunEnemy component, places it at
	/// offset, optionally plays the purchase jump, then queues an idle animation matching the gun
	/// category before wiring the gun props.
	/// </summary>
	internal void AnimateAvatar(Transform avatar, Vector3 offset, bool jump)
	{
		// The quaternion (0, 1, 0, 0) is a 180 degree turn about the Y axis.
		avatar.rotation = new Quaternion(0f, 1f, 0f, 0f);
		
		// Setup animations
		Animation anim = avatar.GetComponentInChildren<Animation>();

		GunEnemy guyGun = avatar.GetComponent<GunEnemy>();
		guyGun.enabled = false;

		// Move to appropriate place
		avatar.transform.localPosition = offset;

		if (jump)
			anim.CrossFade("character_purchase_01");

		// CrossFadeQueued starts the idle after the current animation, so with jump the purchase
		// animation finishes first; each idle fades in over 0.4 seconds.
		switch(this.gunEntry.gunCategory)
		{
		case GunCategory.Machinegun:
			anim.CrossFadeQueued("bonusCharacter_assaultrifle", 0.4f);
			break;
		case GunCategory.Normal:
			anim.CrossFadeQueued("bonusCharacter_singlepistol", 0.4f);
			break;
		case GunCategory.Shotgun:
			anim.CrossFadeQueued("bonusCharacter_shotgun2", 0.4f);
			break;
		default:
			Debug.LogWarning("No Gun Category found for " + this.displayName);
			break;
		}

		guyGun.gunFighter = this;
		
		guyGun.SetPropBones();
		guyGun.SetMuzzlePoints();
		
		Squad.ChangeLayer(avatar, 9);
	}

	/// <summary>
	/// Draws one rarity from Random.value: below 0.6 is Common (60%), up to 0.875 Uncommon (27.5%),
	/// up to 0.97 Rare (9.5%), and the remaining 3% SuperRare. A roll of 0.9 gives Rare.
	/// </summary>
	public static Rarity GetRandomRarity()
	{
		float rarityValue = Random.value;
		if (rarityValue < 0.6f)
			return Rarity.Common;
        else if (rarityValue < 0.875f)
			return Rarity.Uncommon;
        else if (rarityValue < 0.97f)
			return Rarity.Rare;
		else
			return Rarity.SuperRare;
	}

    /// <summary>
    /// Turn-in value rises with rarity; any rarity not listed falls back to the Common value of
    /// 150.
    /// </summary>
    public static int TurninValueForRarity(Rarity r)
    {
        switch (r)
        {
            case Rarity.Common:
                return 150;
            case Rarity.Uncommon:
                return 300;
            case Rarity.Rare:
                return 750;
            case Rarity.SuperRare:
                return 1500;
        }
        return 150;
    }
		
	/// <summary>
	/// Collection view counterpart of Refresh with the same portrait, button, tier, lock and price
	/// toggles. It has no death, selection or button-state handling, and it runs regardless of the
	/// refresh flag.
	/// </summary>
	public void RefreshCollection(Transform t)
	{
        // Element names carry the squad slot as a suffix, so slot 2 targets elements such as
        // "portrait2" and "price2".
        string portraitString = "portrait" + inShellSquadIndex;
		string buttonString = "button" + inShellSquadIndex;
		string lockedString = "locked" + inShellSquadIndex;
		string newString = "newlyUnlocked" + inShellSquadIndex;
		string coinString = "Coin_Icon" + inShellSquadIndex;
		string premiumString = "Premium_Icon" + inShellSquadIndex;
		string priceString = "price" + inShellSquadIndex;
		string affordString = "affordable" + inShellSquadIndex;
		string infoString = "info" + inShellSquadIndex;
		string tierString = "tier_" + inShellSquadIndex;

        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements[portraitString] = portrait;
        replacements[buttonString + "_hold"] = new MUIButton.ButtonReplacementData(new MUICallback(ProfileButtonClicked));
        replacements[infoString] = new MUIButton.ButtonReplacementData(new MUICallback(ProfileButtonClicked));
		
		// Turns on only the tier marker, numbered 1 to 3, that equals the tier's rank, and only
		// for an owned fighter; a rank outside 1 to 3 lights none.
		for (int i = 1; i < 4; ++i)
	        replacements[tierString+i+"_toggle"] = ( i == tierEntry.rank && owned );

        replacements[dead + "_toggle"] = owned;
        replacements[portraitString + "_gray"] = !owned;

        replacements[coinString + "_toggle"] = !owned && !locked;
        replacements[premiumString + "_toggle"] = !owned && !locked;
        replacements[priceString + "_toggle"] = !owned && !locked;
        replacements[affordString + "_toggle"] = !owned && !locked;
        replacements[infoString + "_toggle"] = owned;
        replacements[lockedString + "_toggle"] = !owned && locked;
        replacements[newString + "_toggle"] = !locked && !animationPlayed;

        // These reassign the coin, premium and affordable keys set above, so the cost-aware values
        // are what DoReplacements receives.
        replacements[coinString + "_toggle"] = !owned && !locked && baseCost > 0;
        replacements[premiumString + "_toggle"] = !owned && !locked && premiumCost > 0;
        // Affordable when either price is set and covered by the matching currency: base cost 500
        // with 600 base currency qualifies even if the premium price is out of reach.
        replacements[affordString + "_toggle"] = !owned && !locked && (baseCost > 0 && GameData.instance.baseCurrency >= baseCost || premiumCost > 0 && GameData.instance.premiumCurrency >= premiumCost);

        Util.DoReplacements(t, replacements);
	}
	
	/// <summary>
	/// Redraws one fighter's squad-screen slot only when refresh is set, then clears that flag.
	/// Owned fighters get a button by state (dead, in the squad, or free to add). Locked ones open
	/// the profile and may switch to on sale, and purchasable ones show a price and possibly an
	/// afford hint.
	/// </summary>
	public override void Refresh(Transform t)
	{
		if (t == null || !refresh)
			return;
			
		// death state is stored in nonStaticData and if the game is restarted, there is nothing living
		// needs to able to purchase gunfightes when all are dead
		// needs to force this reset to dead back to players
		if ( Level.current != null && Level.current.endless && GunThrower.instance == null )
			dead = false;
			
		string portraitString = "portrait" + inShellSquadIndex;
		string buttonString = "button" + inShellSquadIndex;
		string deadString = "dead" + inShellSquadIndex;
		string lockedString = "locked" + inShellSquadIndex;
		string newString = "newlyUnlocked" + inShellSquadIndex;
		string selectedString = "selected" + inShellSquadIndex;
		string coinString = "Coin_Icon" + inShellSquadIndex;
		string premiumString = "Premium_Icon" + inShellSquadIndex;
		string priceString = "price" + inShellSquadIndex;
		string reviveString = "revive_text" + inShellSquadIndex;
		string affordString = "affordable" + inShellSquadIndex;
		string infoString = "info" + inShellSquadIndex;
		string tierString = "tier_" + inShellSquadIndex;

        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements[portraitString] = portrait;
        replacements[buttonString + "_hold"] = new MUIButton.ButtonReplacementData(new MUICallback(ProfileButtonClicked));
        replacements[infoString] = new MUIButton.ButtonReplacementData(new MUICallback(ProfileButtonClicked));
        
		// As in RefreshCollection, but a dead fighter shows no tier marker.
		for (int i = 1; i < 4; ++i)
	        replacements[tierString+i+"_toggle"] = ( i == tierEntry.rank && owned && !dead );
        
        replacements[deadString + "_toggle"] = owned && dead;
        replacements[selectedString + "_toggle"] = owned && !dead && selected;
        replacements[portraitString + "_toggle"] = !dead;
        replacements[portraitString + "_gray"] = !owned;

        replacements[coinString + "_toggle"] = !owned && !locked;
        replacements[premiumString + "_toggle"] = !owned && !locked;
        replacements[priceString + "_toggle"] = !owned && !locked;
        replacements[affordString + "_toggle"] = !owned && !locked;
        replacements[infoString + "_toggle"] = owned;
        replacements[lockedString + "_toggle"] = !owned && locked;
        replacements[newString + "_toggle"] = !locked && !animationPlayed;

        replacements[coinString + "_toggle"] = !owned && !locked && baseCost > 0;
        replacements[premiumString + "_toggle"] = !owned && !locked && premiumCost > 0;
        replacements[affordString + "_toggle"] = !owned && !locked && (baseCost > 0 && GameData.instance.baseCurrency >= baseCost || premiumCost > 0 && GameData.instance.premiumCurrency >= premiumCost);

        if (owned)
        {
        	// Outside gameplay, with no GunThrower, the endless death flag is cleared before dead
        	// is read below.
        	if ( GunThrower.instance == null )
        		nonStaticData.endlessDead = false;
        		
            if (dead)
            {
                replacements[reviveString] = timeLeft;
                replacements[buttonString] = new MUIButton.ButtonReplacementData(new MUICallback(DeadClicked));
				// A fighter dead from a stamped cooldown, not only in memory, is recorded once in
				// the shared deadPlayers list.
				if ( !deadInGame && !deadPlayers.Contains( id ) )
					deadPlayers.Add( id );
            }
            else if (selected)
            {
                replacements[buttonString] = new MUIButton.ButtonReplacementData(new MUICallback(InSquadClicked));
            }
            else
            {
                replacements[buttonString] = new MUIButton.ButtonReplacementData(new MUICallback(OwnedClicked));
            }

            // easier place to do this cause then I don't have to expose a private variable for all upgrades
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UpgradeLevel, ammoBoost);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UpgradeLevel, damageBoost);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UpgradeLevel, healthBoost);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UpgradeLevel, reloadBoost);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.UpgradeLevel, specialBoost);
        }
        else if (locked)
        {
            replacements[buttonString] = new MUIButton.ButtonReplacementData(new MUICallback(NotOwnedClicked));
            
        	// If the sale screen lists this fighter, it is marked on sale and redrawn. onSale now
        	// makes locked false and refresh is still set, so the nested call takes the
        	// purchasable branch, applies its own replacements and clears the flags. This call
        	// then returns without applying its own dictionary.
        	foreach ( GunFighter gunFighter in GUISquadSelectScreen.instance.onSale )
            {
                if ( id == gunFighter.id )
                {
                    onSale = true;
                    Refresh( t );
                    return;
                }
            }
        }
        else
        {
			// A newly unlocked fighter moves the squad screen to its squad's index.
			if (!locked && newlyUnlocked)
				Squad.index = squadEntry.indexInSquadData;
			
			// The base price is shown when set; the premium price only when there is no base
			// price.
			if ( baseCost > 0 )
			{
            	replacements[priceString] = baseCost;
            	if ( GameData.instance.baseCurrency >= baseCost)
				{
					// Afford hints appear only while the profile screen is closed, for a shotgun
					// fighter in squad slot 1 or an automatic one in slot 2, with CanAfford as the
					// hint's callback.
					if ( !GUIProfile.instance.gameObject.activeSelf && gunEntry.fireType == FireType.Shotgun && this.inShellSquadIndex == 1 )
                		GUIHintManager.instance.Show( Prefabs.instance.hints.canAffordShotgun, CanAfford );
					else if ( !GUIProfile.instance.gameObject.activeSelf && gunEntry.fireType == FireType.Automatic && this.inShellSquadIndex == 2 )
                		GUIHintManager.instance.Show( Prefabs.instance.hints.canAffordMachinegun, CanAfford );
                }
			}
			else if ( premiumCost > 0 )
			{
            	replacements[priceString] = premiumCost;
            	if ( GameData.instance.premiumCurrency >= premiumCost )
				{
					if ( !GUIProfile.instance.gameObject.activeSelf && gunEntry.fireType == FireType.Shotgun && this.inShellSquadIndex == 1 )
                		GUIHintManager.instance.Show( Prefabs.instance.hints.canAffordShotgun, CanAfford );
					else if ( !GUIProfile.instance.gameObject.activeSelf && gunEntry.fireType == FireType.Automatic && this.inShellSquadIndex == 2 )
                		GUIHintManager.instance.Show( Prefabs.instance.hints.canAffordMachinegun, CanAfford );
                }
			}

        	replacements[buttonString] = new MUIButton.ButtonReplacementData(new MUICallback(NotOwnedClicked));
        }
		
        Util.DoReplacements(t, replacements);
        
        // Cleared last, so a newly unlocked mark lasts only until the first completed redraw, and
        // the fighter is skipped until something sets refresh again.
        newlyUnlocked = false;
		refresh = false;
	}

	/// <summary>
	/// Hint callback that navigates to this fighter's squad.
	/// </summary>
	void CanAfford()
	{
		squadEntry.GoToSquad();
	}

    public void UnlockedReplace()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["name"] = nameEntry;
        replacements["portrait"] = portrait;
        replacements["description"] = descriptionEntry;
        Util.DoReplacements(GUIHintManager.instance.transform, replacements);
    }
    
	/// <summary>
	/// Not-owned and dead slots both just open the profile.
	/// </summary>
	private void NotOwnedClicked(MUIElement element)
	{
		ProfileButtonClicked(element);
	}
	
    /// <summary>
    /// On the shell screen, with no GunThrower, a fighter whose intro animation has not played
    /// first opens the new character screen.
    /// </summary>
    private void OwnedClicked(MUIElement element)
    {
		if ( !animationPlayed && GunThrower.instance == null )
		{
			GUISquadSelectScreen.selected = this;
			GUINewCharacter.instance.gameObject.SetActive(true);
			newlyUnlocked = false;
		}

        // Places the id in the first empty (0) slot; with every slot filled the squad is left
        // unchanged but still redrawn.
        for (int i = 0; i < Squad.current.Length; ++i)
        {
            if (Squad.current[i] == 0)
            {
                Squad.current[i] = id;
                break;
            }
        }

        refresh = true;
        Squad.Refresh();
    }
    
    /// <summary>
    /// Handler for an empty slot: when Squad.index is past the last squad, the list returns to page
    /// 0.
    /// </summary>
    public static void NoneInSquadClicked(MUIElement element)
    {
		if ( Squad.index >= GameData.instance.squadData.entries.Length )
			GUISquadSelectScreen.instance.list.SetPage(0, true);
    }
    
    /// <summary>
    /// Either opens the pending intro animation screen or removes the fighter from its slot.
    /// indexInSquad is valid here because Refresh binds this handler only to selected fighters.
    /// </summary>
    public void InSquadClicked(MUIElement element)
    {
    	// on the shell screen and not animated yet, so prompt animation
    	if ( !animationPlayed && GunThrower.instance == null )
		{
			GUISquadSelectScreen.selected = this;
			GUINewCharacter.instance.gameObject.SetActive(true);
			newlyUnlocked = false;
		}
		else
		{
			// if we are on the last squad, we need to get back on a squad, otherwise
			// the animations inside Squad.Refresh will crash
			if ( Squad.index >= GameData.instance.squadData.entries.Length )
				GUISquadSelectScreen.instance.list.SetPage(0, true);

			Squad.current[indexInSquad] = 0;
		}

        refresh = true;
        Squad.Refresh();
    }

    private void DeadClicked(MUIElement element)
    {
		ProfileButtonClicked( element );
    }
    
    /// <summary>
    /// Swaps control to this fighter during gameplay; indexInCurrentPlayers is -1 when it is not
    /// among the spawner's current players.
    /// </summary>
    public void InGameClicked(MUIElement element)
    {
		GunThrower.instance.spawner.SwapTo( indexInCurrentPlayers, false );
		AnalyticsManager.LevelAndSessionCounter( "Manual.Swap" );
    }
    
	/// <summary>
	/// Finds the first fighter, across all squads in order, whose unlock collect item has the given
	/// id, or null when none does.
	/// </summary>
	internal static GunFighter GetUnlockedBy(int id)
	{
		foreach ( Squad squad in GameData.instance.squadData.entries )
		{
			foreach ( int carID in squad.ids )
			{ 
				GunFighter gf = JsonManager.GetItem<GunFighter>( carID );
				if ( gf.unlockCollectItem.id == id )
					return gf;
			}
		}

		return null;
	}
}
