/*
 * Holds the player's persistent progress and session state as a singleton Saveable: lifetime
 * counters, currency totals, the daily streak, pause state and lazily loaded JSON game data.
 * AddDefaults, Save and Load move the same set of keys between the dictionary and fields, static
 * UI flags, squad and power slots, challenges, gunfighters and levels. Awake hooks notification
 * scheduling. Start waits for initialization and login before flagging the daily rewards and
 * announcement screens, then subscribes to remote sync, which clears every cached data object so
 * each property reloads on its next read. Currency setters forward to the inventory while tracking
 * amounts earned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

public class GameData : Saveable
{
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef ticketTitleID;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef ticketBodyID;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef allAliveTitleID = 1418040589;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef allAliveBodyID = 1418040589;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef senderNameID;
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef firstPowerSlotID;
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef secondPowerSlotID;
	
	internal ManagedEntryRef curLevelDataRef; //The current level.
	internal int totalScore = 0;
	internal int totalMoney = 0;
	internal int totalKills = 0;
	internal int totalDeaths = 0;
	internal int totalBulletsShot = 0;
	internal int totalBulletsDodged = 0;
	internal int totalBoxesOpened = 0;
	internal int flashingHits = 0;
	internal int normalKills = 0;
	internal int shotgunKills = 0;
	internal int machinegunKills = 0;
	internal int revivePowerupUses = 0;
	internal int invinciblePowerupUses = 0;
	internal int ammoPowerupUses = 0;
	internal int abilityUses = 0;
	internal int tournamentsPlayed = 0;
	internal int relaysUsed = 0;
	
	private int totalPremiumCurrency = 0;
	private int totalBaseCurrency = 0;
	
	internal int activeMission = -1;
	/// <summary>
	/// Starts with the current culture's number format; Awake replaces it with the format of the
	/// LocaleManager culture.
	/// </summary>
	internal NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
	
	/// <summary>
	/// MinValue means never played: the first daysPlayedInARow read sees a gap of more than one day
	/// and resets the streak to 0.
	/// </summary>
	private DateTime lastPlayed = DateTime.MinValue;
	private int _daysPlayedInARow = 0;
	
	private bool _firstTimePlayed = true;
	/// <summary>
	/// Time.timeScale saved when pausing, so unpausing restores a slowed or sped-up scale rather
	/// than 1.
	/// </summary>
	private float timeScale = 1;
	
	private bool setDebugSquad = false;

	private DailyRewardsData _dailyRewardsData;
	private TournamentData _tournamentData;
	private ZoneData _zoneData;
	private ChallengeData _challengeData;
	private SquadData _squadData;
	private SquadPowerData _squadPowerData;
	private PowersData _powersData;
	private GunFighterData _gunFighterData;
	private GunData _gunData;
	private AnnouncementData _announcementData;
	private GunFighterList _debugSquad;
	private LoadingScreenData _loadingScreenData;

	public HealthMeter bossMeter;

	public Transform swapEffect;

	/// <summary>
	/// Resolved through Singleton&lt;GameData&gt; on every access.
	/// </summary>
	internal static GameData instance
    {
        get
        {
            return Singleton<GameData>.instance;
        }
    }

	/// <summary>
	/// Stored in PlayerPrefs as an int; a missing key is written as 1, so notifications default to
	/// on, and any positive value reads as true.
	/// </summary>
	internal static bool showNotifications {
		get {
			if(!PlayerPrefs.HasKey("showNotifications")) {
				PlayerPrefs.SetInt("showNotifications", 1);
			}
			
			return PlayerPrefs.GetInt("showNotifications") > 0;
        }
		set {
			if(value) {
				PlayerPrefs.SetInt("showNotifications", 1);
			}
			else {
				PlayerPrefs.SetInt("showNotifications", 0);
			}
        }
	}
	
	/// <summary>
	/// Registered in Awake as a notification creator. Schedules notification 1 for revives and 2
	/// for the next tournament ticket only when the delay truncated to whole seconds is positive,
	/// so 0.8 seconds schedules nothing; the setting is passed to RalratiaBinding.setNotification
	/// either way.
	/// </summary>
	private void SetupNotifications() {
		if(showNotifications) {
			if((int)GunFighter.lastRevivesInSeconds > 0)
				UnityToAndroid.setLocalPushNotification(1, Util.GetLocalizedString(allAliveTitleID), Util.GetLocalizedString(senderNameID), Util.GetLocalizedString(allAliveBodyID), string.Empty, (int)GunFighter.lastRevivesInSeconds);
			
			if((int)TournamentManager.instance.nextTicketInSeconds > 0)
				UnityToAndroid.setLocalPushNotification(2, Util.GetLocalizedString(ticketTitleID), Util.GetLocalizedString(senderNameID), Util.GetLocalizedString(ticketBodyID), string.Empty, (int)TournamentManager.instance.nextTicketInSeconds);
		}
		
		RalratiaBinding.setNotification(showNotifications);
	}

 	/// <summary>
 	/// Runs before Start, so SetupNotifications is subscribed even while Start is still waiting on
 	/// initialization.
 	/// </summary>
 	public void Awake()
	{
		nfi = LocaleManager.CurrentCulture.NumberFormat;
		LocalNotificationManager.NotificationCreators += SetupNotifications;
	}

	/// <summary>
	/// Coroutine yielding one frame at a time: first until MasterObject.initialized, then it starts
	/// the analytics session and waits until login. Only after login are the rewards and
	/// announcement screens flagged and remote sync subscribed.
	/// </summary>
	public IEnumerator Start()
	{
		while(!MasterObject.initialized)
		{
			yield return 0;
		}
		
		AnalyticsManager.SessionStart();
		
		while(!EVTALIALogin.loggedIn)
		{
			yield return 0;
		}
		
		if(!hideDailyRewards)
		{
			GUIMainScreen.showRewards = true;
		}
		
		if(!hideAnnouncement)
		{
			GUIMainScreen.showAnnouncement = true;
		}
		
		RemoteSyncManager.RemoteSyncCallback += RefreshRemoteSyncData;
	}

	/// <summary>
	/// Drops every cached data object so the next property read reloads it through JsonManager; the
	/// saved progress fields are left alone.
	/// </summary>
	private void RefreshRemoteSyncData()
	{
		_dailyRewardsData = null;
		_tournamentData = null;
		_announcementData = null;
		_zoneData = null;
		_challengeData = null;
		_squadData = null;
		_squadPowerData = null;
		_powersData = null;
		_gunFighterData = null;
		_gunData = null;
		_debugSquad = null;
		_loadingScreenData = null;
	}

	/// <summary>
	/// The debug override wins, then the current level's difficulty, and 0 when no level is active.
	/// </summary>
	public int difficulty
	{
		get
		{
			if(DebugSettings.UseDebugDifficulty)
			{
				return DebugSettings.DebugDifficulty;
			}
			
			if(Level.current != null)
			{
				return Level.current.difficulty; //So that Perception's (and others) billboarding guys still work.
			}
			
			return 0;
		}
	}

	/// <summary>
	/// Only increases count toward the lifetime total, which is pushed to the StarsEarned
	/// challenge. Example: holding 50 and setting 80 adds 30 to totalPremiumCurrency; later setting
	/// 60 adds nothing. The inventory keeps the actual balance.
	/// </summary>
	internal int premiumCurrency
	{
		set
		{
			if(value > InventoryManager.instance.premiumCurrency)
			{
				totalPremiumCurrency += value - InventoryManager.instance.premiumCurrency;
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.StarsEarned, totalPremiumCurrency);
			}
			
			InventoryManager.instance.premiumCurrency = value;
		}
		get
		{
			return InventoryManager.instance.premiumCurrency;
		}
	}

	/// <summary>
	/// Same earned-only tracking as premiumCurrency, feeding totalBaseCurrency and the CoinsEarned
	/// challenge.
	/// </summary>
	internal int baseCurrency
	{
		set
		{
			if(value > InventoryManager.instance.baseCurrency)
			{
				totalBaseCurrency += value - InventoryManager.instance.baseCurrency;
				ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CoinsEarned, totalBaseCurrency);
			}
			
			InventoryManager.instance.baseCurrency = value;
		}
		get
		{
			return InventoryManager.instance.baseCurrency;
		}
	}

	/// <summary>
	/// Hidden when there are no announcements or on the first play, which the SkipFirstTime debug
	/// setting can mask.
	/// </summary>
	internal bool hideAnnouncement
	{
		get
		{
			return NetEvents.AnnouncementCount() <= 0 || firstTimePlayed;
		}
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||: hidden when (last played today and already shown) or on
	/// first play, unless the debug setting forces the screen every time.
	/// </summary>
	internal bool hideDailyRewards
	{
		get
		{
			return (SyncTime.UtcNow.Date.CompareTo(lastPlayed.Date) == 0 && GUIDailyRewards.shown || firstTimePlayed) && !DebugSettings.ShowDailyRewardEverytime;
		}
	}

	/// <summary>
	/// Reading this updates state. A stored streak above dailyRewardsData.total restarts at 0
	/// (total 7, streak 8 gives 0). If today's UTC date is exactly the day after lastPlayed's date,
	/// the streak grows and lastPlayed moves to now, so a second read the same day doesn't add
	/// again; a longer gap resets to 0. The same day or an earlier date leaves both unchanged.
	/// </summary>
	internal int daysPlayedInARow
	{
		get
		{
			if(_daysPlayedInARow > dailyRewardsData.total)
			{
				_daysPlayedInARow = 0;
			}
			
			//This doesn't care about time of day. Ex: if you open it Monday at 2pm EST, and again Tuesday at 7pm EST, that's two days played in a row.
			//This is in no way authoritative, so even if the player changes their device time or date, we should just make sure we don't crash.
			if(SyncTime.UtcNow.Date.CompareTo(lastPlayed.Date.AddDays(1)) == 0)
			{
				lastPlayed = SyncTime.UtcNow;
				_daysPlayedInARow++;
			}
			else if(SyncTime.UtcNow.Date.CompareTo(lastPlayed.Date.AddDays(1)) > 0) //player didn't login consecutive days.
			{
				lastPlayed = SyncTime.UtcNow;
				_daysPlayedInARow = 0;
			}
			
			return _daysPlayedInARow;
		}
	}

	/// <summary>
	/// The getter masks the stored flag when SkipFirstTime is set, while the setter writes the raw
	/// flag; Save stores the getter's value.
	/// </summary>
	internal bool firstTimePlayed
	{
		get
		{
			return _firstTimePlayed && !DebugSettings.SkipFirstTime;
		}
		set
		{
			_firstTimePlayed = value;
		}
	}

	/// <summary>
	/// Paused means Time.timeScale is exactly 0. The setter acts only on a real state change:
	/// pausing at 0.5 stores 0.5 and sets 0, and unpausing puts 0.5 back; setting the current state
	/// again does nothing, so the stored scale isn't overwritten with 0.
	/// </summary>
	internal bool paused
	{
		get
		{
			return Time.timeScale == 0;
		}
		set
		{
			if(value != (Time.timeScale == 0))
			{
				if(value)
				{
					timeScale = Time.timeScale;
					Time.timeScale = 0;
				}
				else
				{
					Time.timeScale = timeScale;	
				}
			}
		}
	}
	
	/// <summary>
	/// Lazily loaded from JsonManager on first read and cached until RefreshRemoteSyncData clears
	/// it; the other data properties below follow the same pattern.
	/// </summary>
	internal DailyRewardsData dailyRewardsData
	{
		get
		{
			if(_dailyRewardsData == null)
			{
				_dailyRewardsData = (DailyRewardsData)JsonManager.GetJsonData(typeof(DailyRewardsData));
			}
			
			return _dailyRewardsData;
		}
	}
	
	internal TournamentData tournamentData
	{
		get
		{
			if(_tournamentData == null)
			{
				_tournamentData = (TournamentData)JsonManager.GetJsonData(typeof(TournamentData));
			}
			
			return _tournamentData;
		}
	}

	internal ZoneData zoneData
	{
		get
		{
			if(_zoneData == null)
			{
				_zoneData = (ZoneData)JsonManager.GetJsonData(typeof(ZoneData));
			}
			
			return _zoneData;
		}
	}
	
	internal ChallengeData challengeData
	{
		get
		{
			if(_challengeData == null)
			{
				_challengeData = (ChallengeData)JsonManager.GetJsonData(typeof(ChallengeData));
			}
			
			return _challengeData;
		}
	}
	
	internal SquadData squadData
	{
		get
		{
			if(_squadData == null)
			{
				_squadData = (SquadData)JsonManager.GetJsonData(typeof(SquadData));
			}
			
			return _squadData;
		}
	}
	
	internal SquadPowerData squadPowerData
	{
		get
		{
			if(_squadPowerData == null)
			{
				_squadPowerData = (SquadPowerData)JsonManager.GetJsonData(typeof(SquadPowerData));
			}
			
			return _squadPowerData;
		}
	}
	
	internal PowersData powersData
	{
		get
		{
			if(_powersData == null)
			{
				_powersData = (PowersData)JsonManager.GetJsonData(typeof(PowersData));
			}
			
			return _powersData;
		}
	}
	
	internal GunFighterData gunFighterData
	{
		get
		{
			if(_gunFighterData == null)
			{
				_gunFighterData = (GunFighterData)JsonManager.GetJsonData(typeof(GunFighterData));
			}
			
			return _gunFighterData;
		}
	}
	
	internal GunData gunData
	{
		get
		{
			if(_gunData == null)
			{
				_gunData = (GunData)JsonManager.GetJsonData(typeof(GunData));
			}
			
			return _gunData;
		}
	}
	
	internal AnnouncementData announcementData
	{
		get
		{
			if(_announcementData == null)
			{
				_announcementData = (AnnouncementData)JsonManager.GetJsonData(typeof(AnnouncementData));
			}
			
			return _announcementData;
		}
	}
	
	/// <summary>
	/// Uses the first entry of the loaded GunFighterListData as the debug squad, cached like the
	/// other data.
	/// </summary>
	internal GunFighterList debugSquad
	{
		get
		{
			if(_debugSquad == null)
			{
				GunFighterListData d = (GunFighterListData)JsonManager.GetJsonData(typeof(GunFighterListData));
				_debugSquad = d.entries[0];
			}
			
			return _debugSquad;
		}
	}
	
	internal LoadingScreenData loadingScreenData
	{
		get
		{
			if(_loadingScreenData == null)
			{
				_loadingScreenData = (LoadingScreenData)JsonManager.GetJsonData(typeof(LoadingScreenData));
			}
			
			return _loadingScreenData;
		}
	}
	
	/// <summary>
	/// Copies debug ids into the current squad slots, up to the shorter of the two arrays, and
	/// marks each of those gunfighters owned.
	/// </summary>
	private void DebugSquad()
	{
		if(DebugSettings.UseDebugSquad && !setDebugSquad && debugSquad != null)
		{
            Debug.LogWarning("Using Debug Squad.");
			for(int i = 0; i < debugSquad.ids.Length && i < Squad.current.Length; i++)
			{
				Squad.current[i] = debugSquad.ids[i].id; 
				GunFighter gf = JsonManager.GetItem<GunFighter>((int)debugSquad.ids[i]);
				gf.owned = true;
			}
		}
	}

	/// <summary>
	/// Builds the fielded gunfighters in slot order; empty slots are skipped, so the list can be
	/// shorter than Squad.current.
	/// </summary>
	public List<GunFighter> GetSquadGunfighters()
	{
		if(DebugSettings.UseDebugSquad)
		{
			DebugSquad();
		}

		List<GunFighter> gfs = new List<GunFighter>();
		
		for(int i = 0; i < Squad.current.Length; i++)
		{
			if(Squad.current[i] != 0) //For blank (i.e. people that don't want to field all three guys, or purchased less)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>(Squad.current[i]);
				gfs.Add(gf);
			}
		}
		
		return gfs;
	}

	public static void AskForReview()
	{
		EtceteraAndroid.openReviewPageInPlayStore(MasterObject.build.amazonIAP);
	}

	/// <summary>
	/// Clears only the first-time flag, score, kills, money, deaths and the active mission; other
	/// counters keep their values.
	/// </summary>
	public void Reset()
	{
		firstTimePlayed = true;
		totalScore = 0;
		totalKills = 0;
		totalMoney = 0;
		totalDeaths = 0;
		activeMission = -1;
	}
	
	/// <summary>
	/// Splits on ':' and keeps only pieces that parse as ints, so the trailing colon ListToString
	/// writes yields no entry: "3:7:" becomes [3, 7].
	/// </summary>
	private List<int> StringToList(string s)
	{
		List<int> l = new List<int>();
		string[] ss = s.Split(':');
		foreach(string sss in ss)
		{
			int j;
			if(int.TryParse(sss, out j))
			{
				l.Add(j);
			}
		}
		return l;
	}
	
	/// <summary>
	/// Keeps every piece, empty ones included: "a:b:" becomes ["a", "b", ""].
	/// </summary>
	private List<string> StringToStringList(string s)
	{
		List<string> l = new List<string>();
		string[] ss = s.Split(':');
		foreach(string sss in ss)
		{
			l.Add(sss);
		}
		return l;
	}

	/// <summary>
	/// Writes each entry followed by ':', so ["a", "b"] becomes "a:b:" and an empty list gives an
	/// empty string.
	/// </summary>
	private string StringListToString(List<string> l)
	{
		string s = string.Empty;
		for(int i = 0; i < l.Count; i++)
		{
			s = s + l[i] + ":";
		}
		
		return s;
	}
	
	/// <summary>
	/// Same format for ints: [3, 7] becomes "3:7:".
	/// </summary>
	private string ListToString(List<int> l)
	{
		string s = string.Empty;
		for(int i = 0; i < l.Count; i++)
		{
			s = s + l[i].ToString() + ":";
		}
		return s;
	}

	/// <summary>
	/// Resets the core counters, then registers every save key with its current value. The key
	/// names and value types must match Save and Load, which cast each value straight back;
	/// per-item keys are the item's id plus a suffix such as " score" or " played".
	/// </summary>
	public override void AddDefaults()
    {
		Reset();
		AddDictionaryValue("firstTimePlayed", firstTimePlayed);
		AddDictionaryValue("hintsShown", StringListToString(GUIHintManager.hintsViewed));
		AddDictionaryValue("totalScore", totalScore);
		AddDictionaryValue("totalMoney", totalMoney);
		AddDictionaryValue("totalKills", totalKills);
		AddDictionaryValue("totalDeaths", totalDeaths);
		AddDictionaryValue("totalBulletsDodged", totalBulletsDodged);
		AddDictionaryValue("totalBulletsShot", totalBulletsShot);
		AddDictionaryValue("flashingHits", flashingHits);
		AddDictionaryValue("normalKills", normalKills);
		AddDictionaryValue("shotgunKills", shotgunKills);
		AddDictionaryValue("machinegunKills", machinegunKills);
		AddDictionaryValue("revivePowerupUses", revivePowerupUses);
		AddDictionaryValue("invinciblePowerupUses", invinciblePowerupUses);
		AddDictionaryValue("ammoPowerupUses", ammoPowerupUses);
		AddDictionaryValue("abilityUses", abilityUses);
		AddDictionaryValue("activeMission", activeMission);
		AddDictionaryValue("zoneIndex", ZoneLevel.index);
		AddDictionaryValue("squadIndex", Squad.index);
		AddDictionaryValue("daysPlayedInARow", _daysPlayedInARow);
		// Stored as an OLE Automation date formatted with the invariant culture, so the decimal
		// point is '.' in every locale; Load parses it with the same culture.
		AddDictionaryValue("lastPlayed", lastPlayed.ToOADate().ToString(CultureInfo.InvariantCulture));
		AddDictionaryValue("dailyRewardsShown", GUIDailyRewards.shown);
		AddDictionaryValue("announcementShown", GUIAnnouncementScreen.shown);
		AddDictionaryValue("squadSelectScreenVisitCount", GUISquadSelectScreen.visitCount);
		AddDictionaryValue("totalBoxesOpened", totalBoxesOpened);
		AddDictionaryValue("oldSound", GUISettingsScreen.oldSound);
		AddDictionaryValue("oldMusic", GUISettingsScreen.oldMusic);
		AddDictionaryValue("totalPremiumCurrency", totalPremiumCurrency);
		AddDictionaryValue("totalBaseCurrency", totalBaseCurrency);
		AddDictionaryValue("tournamentsPlayed", tournamentsPlayed);
		AddDictionaryValue("relaysUsed", relaysUsed);
		
		// One key per slot, "currentSquad0" upward, so the count follows the array length.
		for(int i = 0; i < Squad.current.Length; i++)
		{
			AddDictionaryValue("currentSquad" + i, Squad.current[i]);
		}
		
		for(int i = 0; i < Powers.current.Length; i++)
		{
			AddDictionaryValue("currentPowers" + i, Powers.current[i]);
		}
		
		foreach(ChallengeEntry c in challengeData.entries)
		{
			AddDictionaryValue(c.id + " score", c.score);
			AddDictionaryValue(c.id + " rewarded", c.rewarded);
		}
		
		// Walks every gunfighter listed in every squad entry, loading each one through
		// JsonManager.
		foreach(Squad s in squadData.entries)
		{
			foreach(int i in s.ids)
			{
				GunFighter g = JsonManager.GetItem<GunFighter>(i);
				AddDictionaryValue(g.id + " cooldownEnds", g.cooldownEnds.ToOADate().ToString(CultureInfo.InvariantCulture));
				AddDictionaryValue(g.id + " health", g.statHealth);
				AddDictionaryValue(g.id + " ammo", g.statAmmo);
				AddDictionaryValue(g.id + " damage", g.statDamage);
				AddDictionaryValue(g.id + " reload", g.statReload);
				AddDictionaryValue(g.id + " special", g.statSpecial);
				AddDictionaryValue(g.id + " locked", g.nonStaticData.locked);
				AddDictionaryValue(g.id + " newlyUnlocked", g.newlyUnlocked);
				AddDictionaryValue(g.id + " animationPlayed", g.animationPlayed);
			}
		}
		
		// Each zone key holds its shown flag; each listed level gets played, explosionPlayed and
		// bestScore keys.
		foreach(ZoneLevel z in zoneData.entries)
		{
			AddDictionaryValue(z.id + " shown", z.shown);
			foreach(int i in z.levels)
			{
				Level l = JsonManager.GetItem<Level>(i);
				AddDictionaryValue(l.id + " played", l.played);
				AddDictionaryValue(l.id + " explosionPlayed", l.explosionPlayed);
				AddDictionaryValue(l.id + " bestScore", l.bestScore);
			}
		}
	}

	/// <summary>
	/// Overwrites the values registered in AddDefaults; the gunfighter stat keys here take the
	/// boost fields, which Load reads back into the same fields.
	/// </summary>
	public override void Save()
	{
		SetDictionaryValue("firstTimePlayed", firstTimePlayed);
		SetDictionaryValue("hintsShown", StringListToString(GUIHintManager.hintsViewed));
		SetDictionaryValue("totalScore", totalScore);
		SetDictionaryValue("totalMoney", totalMoney);
		SetDictionaryValue("totalKills", totalKills);
		SetDictionaryValue("totalDeaths", totalDeaths);
		SetDictionaryValue("totalBulletsDodged", totalBulletsDodged);
		SetDictionaryValue("totalBulletsShot", totalBulletsShot);
		SetDictionaryValue("flashingHits", flashingHits);
		SetDictionaryValue("normalKills", normalKills);
		SetDictionaryValue("shotgunKills", shotgunKills);
		SetDictionaryValue("machinegunKills", machinegunKills);
		SetDictionaryValue("revivePowerupUses", revivePowerupUses);
		SetDictionaryValue("invinciblePowerupUses", invinciblePowerupUses);
		SetDictionaryValue("ammoPowerupUses", ammoPowerupUses);
		SetDictionaryValue("abilityUses", abilityUses);
		SetDictionaryValue("activeMission", activeMission);
		SetDictionaryValue("zoneIndex", ZoneLevel.index);
		SetDictionaryValue("squadIndex", Squad.index);
		SetDictionaryValue("daysPlayedInARow", _daysPlayedInARow);
		SetDictionaryValue("lastPlayed", lastPlayed.ToOADate().ToString(CultureInfo.InvariantCulture));
		SetDictionaryValue("dailyRewardsShown", GUIDailyRewards.shown);
		SetDictionaryValue("announcementShown", GUIAnnouncementScreen.shown);
		SetDictionaryValue("squadSelectScreenVisitCount", GUISquadSelectScreen.visitCount);
		SetDictionaryValue("totalBoxesOpened", totalBoxesOpened);
		SetDictionaryValue("oldSound", GUISettingsScreen.oldSound);
		SetDictionaryValue("oldMusic", GUISettingsScreen.oldMusic);
		SetDictionaryValue("totalPremiumCurrency", totalPremiumCurrency);
		SetDictionaryValue("totalBaseCurrency", totalBaseCurrency);
		SetDictionaryValue("tournamentsPlayed", tournamentsPlayed);
		SetDictionaryValue("relaysUsed", relaysUsed);
		
		for(int i = 0; i < Squad.current.Length; i++)
		{
			SetDictionaryValue("currentSquad" + i, Squad.current[i]);
		}
		
		for(int i = 0; i < Powers.current.Length; i++)
		{
			SetDictionaryValue("currentPowers" + i, Powers.current[i]);
		}
		
		foreach(ChallengeEntry c in challengeData.entries)
		{
			SetDictionaryValue(c.id + " score", c.score);
			SetDictionaryValue(c.id + " rewarded", c.rewarded);
		}
		
		foreach(Squad s in squadData.entries)
		{
			foreach(int i in s.ids)
			{
				GunFighter g = JsonManager.GetItem<GunFighter>(i);
				SetDictionaryValue(g.id + " cooldownEnds", g.cooldownEnds.ToOADate().ToString(CultureInfo.InvariantCulture));
				SetDictionaryValue(g.id + " health", g.healthBoost);
				SetDictionaryValue(g.id + " ammo", g.ammoBoost);
				SetDictionaryValue(g.id + " damage", g.damageBoost);
				SetDictionaryValue(g.id + " reload", g.reloadBoost);
				SetDictionaryValue(g.id + " special", g.specialBoost);
				SetDictionaryValue(g.id + " locked", g.nonStaticData.locked);
				SetDictionaryValue(g.id + " newlyUnlocked", g.newlyUnlocked);
				SetDictionaryValue(g.id + " animationPlayed", g.animationPlayed);
			}
		}
		
		foreach(ZoneLevel z in zoneData.entries)
		{
			SetDictionaryValue(z.id + " shown", z.shown);
			foreach(int i in z.levels)
			{
				Level l = JsonManager.GetItem<Level>(i);
				SetDictionaryValue(l.id + " played", l.played);
				SetDictionaryValue(l.id + " explosionPlayed", l.explosionPlayed);
				SetDictionaryValue(l.id + " bestScore", l.bestScore);
			}
		}
	}

	/// <summary>
	/// Restores fields and static UI state from the dictionary. The casts require each stored value
	/// to have exactly the type AddDefaults and Save wrote. The challenge, squad and zone loops
	/// read the lazy data properties, so that JSON is loaded first if it isn't cached.
	/// </summary>
	public override void Load()
	{
		firstTimePlayed = (bool)GetDictionaryValue("firstTimePlayed");
		GUIHintManager.hintsViewed = StringToStringList((string)GetDictionaryValue("hintsShown"));
		totalScore = (int)GetDictionaryValue("totalScore");
		totalMoney = (int)GetDictionaryValue("totalMoney");
		totalKills = (int)GetDictionaryValue("totalKills");
		totalDeaths = (int)GetDictionaryValue("totalDeaths");
		totalBulletsDodged = (int)GetDictionaryValue("totalBulletsDodged");
		totalBulletsShot = (int)GetDictionaryValue("totalBulletsShot");
		flashingHits = (int)GetDictionaryValue("flashingHits");
		normalKills = (int)GetDictionaryValue("normalKills");
		shotgunKills = (int)GetDictionaryValue("shotgunKills");
		machinegunKills = (int)GetDictionaryValue("machinegunKills");
		revivePowerupUses = (int)GetDictionaryValue("revivePowerupUses");
		invinciblePowerupUses = (int)GetDictionaryValue("invinciblePowerupUses");
		ammoPowerupUses = (int)GetDictionaryValue("ammoPowerupUses");
		abilityUses = (int)GetDictionaryValue("abilityUses");
		activeMission = (int)GetDictionaryValue("activeMission");
		ZoneLevel.index =  (int)GetDictionaryValue("zoneIndex");
		Squad.index = (int)GetDictionaryValue("squadIndex");;
		_daysPlayedInARow = (int)GetDictionaryValue("daysPlayedInARow");
		lastPlayed = DateTime.FromOADate(Convert.ToDouble(GetDictionaryValue("lastPlayed"), CultureInfo.InvariantCulture));
		GUIDailyRewards.shown = (bool)GetDictionaryValue("dailyRewardsShown");
		GUIAnnouncementScreen.shown = (bool)GetDictionaryValue("announcementShown");
		GUISquadSelectScreen.visitCount = (int)GetDictionaryValue("squadSelectScreenVisitCount");
		totalBoxesOpened = (int)GetDictionaryValue("totalBoxesOpened");
		GUISettingsScreen.oldSound = (float)GetDictionaryValue("oldSound");
		GUISettingsScreen.oldMusic = (float)GetDictionaryValue("oldMusic");
		totalPremiumCurrency = (int)GetDictionaryValue("totalPremiumCurrency");
		totalBaseCurrency = (int)GetDictionaryValue("totalBaseCurrency");
		tournamentsPlayed = (int)GetDictionaryValue("tournamentsPlayed");
		relaysUsed = (int)GetDictionaryValue("relaysUsed");
		
		for(int i = 0; i < Squad.current.Length; i++)
		{
			Squad.current[i] = (int)GetDictionaryValue("currentSquad" + i);
		}
		
		for(int i = 0; i < Powers.current.Length; i++)
		{
			Powers.current[i] = (int)GetDictionaryValue("currentPowers" + i);
		}
		
		foreach(ChallengeEntry  c in challengeData.entries)
		{
			c.score = (int)GetDictionaryValue(c.id + " score");
			c.rewarded = (bool)GetDictionaryValue(c.id + " rewarded");
		}
		
		foreach(Squad s in squadData.entries)
		{
			foreach(int i in s.ids)
			{
				GunFighter g = JsonManager.GetItem<GunFighter>(i);
				g.cooldownEnds = DateTime.FromOADate(Convert.ToDouble(GetDictionaryValue(g.id + " cooldownEnds"), CultureInfo.InvariantCulture));
				g.healthBoost = (int)GetDictionaryValue(g.id + " health");
				g.ammoBoost = (int)GetDictionaryValue(g.id + " ammo");
				g.damageBoost = (int)GetDictionaryValue(g.id + " damage");
				g.reloadBoost = (int)GetDictionaryValue(g.id + " reload");
				g.specialBoost = (int)GetDictionaryValue(g.id + " special");
				g.nonStaticData.locked = (bool)GetDictionaryValue(g.id + " locked");
				g.newlyUnlocked = (bool)GetDictionaryValue(g.id + " newlyUnlocked");
				g.animationPlayed = (bool)GetDictionaryValue(g.id + " animationPlayed");
			}
		}
		
		foreach(ZoneLevel z in zoneData.entries)
		{
			z.shown = (bool)GetDictionaryValue(z.id + " shown");
			foreach(int i in z.levels)
			{
				Level l = JsonManager.GetItem<Level>(i);
				l.played = (bool)GetDictionaryValue(l.id + " played");
				l.explosionPlayed = (bool)GetDictionaryValue(l.id + " explosionPlayed");
				l.bestScore = (int)GetDictionaryValue(l.id + " bestScore");
			}
		}
	}

	/// <summary>
	/// Picks a rarity, counts the entries of that rarity, draws an index below the count, then
	/// walks the entries again counting down to it. Example: matches at entries 1, 4 and 6 give 3
	/// choices; a draw of 2 drops to 1, 0 and -1 and returns entry 6. With no match,
	/// Random.Range(0, 0) returns 0, nothing is found, and the method returns null.
	/// </summary>
	public GunFighter GetGunfighterFromMysteryBox()
	{
		Rarity rarity = GunFighter.GetRandomRarity();
		
		int choices = 0;
		for(int i = 0; i < gunFighterData.entries.Length; i++)
		{
			if(gunFighterData.entries[i].rarity == rarity)
			{
				choices++;
			}
		}
		
		int choice = UnityEngine.Random.Range(0, choices);
		for(int i = 0; i < gunFighterData.entries.Length; i++)
		{
			if(gunFighterData.entries[i].rarity == rarity)
			{
				choice--;
				if(choice < 0)
				{
					return gunFighterData.entries[i];
				}
			}
		}
		return null;
	}
}
