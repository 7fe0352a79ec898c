/*
 * Collects analytics values at three scopes (global, session and level) and sends each session and
 * level scope as one batched event through the Analytics wrapper. Keyed string events and integer
 * counters build up in static dictionaries. At report time the bucketed counters are turned into
 * range strings, the unbucketed ones into plain numbers, and all are sent with the event data. The
 * dictionaries are then cleared. Persistent values such as launch and session counts live in the
 * Saveable dictionary set up by AddDefaults, and those counts name each session report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnalyticsManager : Saveable 
{	
	/// <summary>
	/// Pairs a persistent counter name with the short label that stands for it in the session event
	/// name built by GetSessionString.
	/// </summary>
	public class CategoryBucketData 
	{
		public string Name;
		public string Abbreviation;
		public CategoryBucketData(string NameIn, string AbbreviationIn)
		{
			Name = NameIn;
			Abbreviation = AbbreviationIn;
		}
	}

	/// <summary>
	/// Seconds an app must stay paused before resuming counts as a new session. For example, a
	/// pause of 360 s starts one, while 200 s does not.
	/// </summary>
	private const int sessionIdleTimeLimit = 300;
	static AnalyticsSettingsData analyticsSettingsData;

	static Dictionary<string, int> sessionCounterData = new Dictionary<string, int>();
	static Dictionary<string, int> levelCounterData = new Dictionary<string, int>();

	static Dictionary<string, int> sessionCounterDataNoBuckets = new Dictionary<string, int>();
	static Dictionary<string, int> levelCounterDataNoBuckets = new Dictionary<string, int>();
	
	/// <summary>
	/// Per-counter bucket thresholds loaded from settings in AddDefaults; counters without an entry
	/// here fall back to defaultBuckets when reported.
	/// </summary>
	public static Dictionary<string, int[]> counterBuckets = new Dictionary<string, int[]>();

	static Dictionary<string, object> sessionData = new Dictionary<string, object>();
	static Dictionary<string, object> levelData = new Dictionary<string, object>();
	
	/// <summary>
	/// Set only at the end of Start, so pause and resume callbacks that arrive earlier are ignored.
	/// </summary>
	bool initted = false;
	public static CategoryBucketData[] categoryBuckets = new CategoryBucketData[] {
		new CategoryBucketData("Sessions", "P"),
		new CategoryBucketData("InGameCurrencyPurchase", "IG"),
		new CategoryBucketData("RealCurrenyPurchase", "$")
	};
	public static int[] defaultBuckets = new int[]{ 0, 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024};



	public static AnalyticsManager instance
	{
		get { return Singleton<AnalyticsManager>.instance; }
	}
	
	public void Start()
	{		
		// A duplicate component that is not the singleton does nothing, so the services are
		// started and the launch is recorded only once.
		if(instance != this)
		{
			return;
		}
		
		DontDestroyOnLoad(this);
		
		Analytics.StartLocalytics();
		Analytics.StartGoogle();
		Analytics.StartFuse();
		Analytics.StartFlurry();
		Analytics.StartSponsorPay();
		Analytics.StartHasOffers();
		Analytics.StartTapjoy();
		
		GlobalEvent("Application.Start");
		
		Analytics.Screen("Startup");
		
		initted = true;
		
		// The first run sets FirstLaunch, the second run sets SecondLaunch, and later runs change
		// neither key.
		if(PlayerPrefs.GetInt("AnalyticsManager.FirstLaunch", -1) == -1)
		{
			PlayerPrefs.SetInt("AnalyticsManager.FirstLaunch", 1);
		}
		else if(PlayerPrefs.GetInt("AnalyticsManager.SecondLaunch", -1) == -1)
		{
			PlayerPrefs.SetInt("AnalyticsManager.SecondLaunch", 1);
		}

		Analytics.DetectCrash();
	}
	
	
	public override void AddDefaults()
	{
		// Must run before OnApplicationPause's idle check can start sessions, since that check
		// needs analyticsSettingsData to be non-null.
		analyticsSettingsData = (AnalyticsSettingsData)JsonManager.GetJsonData(typeof(AnalyticsSettingsData));

		foreach(CategoryBucketData CategoryBucket in categoryBuckets)
		{
			AddDictionaryValue(CategoryBucket.Name, 0);
		}

		// Each configured counter gets a saved slot starting at 0, and its thresholds are
		// registered so reports bucket it with its own ranges.
		foreach(BucketData Data in analyticsSettingsData.buckets)
		{
			AddDictionaryValue(Data.Name, 0);
			counterBuckets[Data.Name] = Data.buckets;
		}

		AddDictionaryValue("Launches", 0);

		AddDictionaryValue("Created", GoogleBinding.GetEpochTime().ToString());
		AddDictionaryValue("Last", GoogleBinding.GetEpochTime().ToString());
	}
	
	public override void Save()
	{
		SetDictionaryValue("Last", GoogleBinding.GetEpochTime().ToString());
	}
	
	public int Launches()
	{
		return (int)GetDictionaryValue("Launches");
	}
	
	public override void Load()
	{
		// Each load adds one to the persisted launch count.
		instance.Increment("Launches");
		int Launches = (int)GetDictionaryValue("Launches");
		
		if(Launches == 1)
		{
			
		}
		else if(Launches == 2)
		{
			
		}
	}
	
	public static void IncrementKey(string key)
	{
		instance.Increment(key);
	}
	
	public static void SessionStart()
	{
		GeneratedPlugin.DebugLog("AnalyticsManager.StartSession()");
		
		SessionEvent("Device", SystemInfo.deviceModel);
		// Raises the persisted Sessions count that GetSessionString reads for the P label, then
		// saves it straight away.
		instance.Increment("Sessions");
		
		SaveDataInterface.Save();
	}
	
	public static void LevelStart()
	{
		LevelEvent("Device", SystemInfo.deviceModel);
	}
	
	public static void GlobalAndSessionEvent(string key, string value)
	{
		GlobalEvent(key, value);
		SessionEvent(key, value);
	}
	
	public static void LevelAndSessionEvent(string key, string value)
	{
		LevelEvent(key, value);	
		SessionEvent(key, value);
	}
	
	public static void LevelAndSessionCounter(string key)
	{
		LevelAndSessionCounter(key, 1);
	}
	
	public static void LevelAndSessionCounter(string key, int value)
	{
		LevelCounter(key, value);
		SessionCounter(key, value);
	}
	
	public static void LevelAndSessionCounterNoBuckets(string key)
	{
		LevelAndSessionCounterNoBuckets(key, 1);
	}
	
	public static void LevelAndSessionCounterNoBuckets(string key, int value)
	{
		LevelCounterNoBuckets(key, value);
		SessionCounterNoBuckets(key, value);
	}
	
	public static void GlobalEvent(string key)
	{
		Analytics.Event(key);
	}
	
	public static void GlobalEvent(string key, string value)
	{
		Analytics.Event(key, value);
	}
	
	public static void GlobalEvent(string key, Dictionary<string, object> value)
	{
		Analytics.Event(key, value);
	}

	public static void LevelCounter(string key)
	{	
		LevelCounter(key, 1);
	}
	
	/// <summary>
	/// Adds to any earlier total, or creates the key. For example, LevelCounter("k") twice and then
	/// LevelCounter("k", 3) leaves k at 5 until ReportLevel clears it.
	/// </summary>
	public static void LevelCounter(string key, int value)
	{
		if(levelCounterData.ContainsKey(key))
		{
			levelCounterData[key] += value;
		}
		else
		{
			levelCounterData.Add(key, value);
		}
	}

	public static void SessionCounter(string key)
	{
		SessionCounter(key, 1);
	}

	public static void SessionCounter(string key, int value)
	{
		if(sessionCounterData.ContainsKey(key))
		{
			sessionCounterData[key] += value;
		}
		else
		{
			sessionCounterData.Add(key, value);
		}
	}
	
	public static void LevelCounterNoBuckets(string key)
	{	
		LevelCounterNoBuckets(key, 1);
	}
	
	public static void LevelCounterNoBuckets(string key, int value)
	{
		if(levelCounterDataNoBuckets.ContainsKey(key))
		{
			levelCounterDataNoBuckets[key] += value;
		}
		else
		{
			levelCounterDataNoBuckets.Add(key, value);
		}
	}

	public static void SessionCounterNoBuckets(string key)
	{
		SessionCounterNoBuckets(key, 1);
	}

	public static void SessionCounterNoBuckets(string key, int value)
	{
		if(sessionCounterDataNoBuckets.ContainsKey(key))
		{
			sessionCounterDataNoBuckets[key] += value;
		}
		else
		{
			sessionCounterDataNoBuckets.Add(key, value);
		}
	}
	
	/// <summary>
	/// Last write wins. A later value for the same key replaces the earlier one in the next report.
	/// </summary>
	public static void LevelEvent(string key, string value)
	{
		if(levelData.ContainsKey(key))
		{
			levelData[key] = value;
		}
		else
		{
			levelData.Add(key, value);
		}
	}
	
	public static void SessionEvent(string key, string value)
	{
		if(sessionData.ContainsKey(key))
		{
			sessionData[key] = value;
		}
		else
		{
			sessionData.Add(key, value);
		}
	}

	public static void ReportSession()
	{
		ReportSession(true);
	}

	public static string GetSessionString()
	{
		string Name = string.Empty;
		// Builds a label such as "P(a), IG(b), $(c)", where each part is the category's saved
		// count passed through Bucketize with defaultBuckets. A comma goes between entries but not
		// after the last one.
		for(int i = 0; i < categoryBuckets.Length; i++)
		{
			CategoryBucketData CategoryBucket = categoryBuckets[i];

			Name += CategoryBucket.Abbreviation + "(" + Analytics.Bucketize((int)instance.GetDictionaryValue(CategoryBucket.Name), AnalyticsManager.defaultBuckets) + ")";
			if(i + 1 < categoryBuckets.Length)
				Name += ", ";
		}
		return Name;
	}

	public static void ReportSession(bool StartSessionImmediately)
	{
		// Before MasterObject is ready nothing is sent or cleared, so the data builds up until a
		// later report.
		if(!MasterObject.initialized)
			return;

		string Name = GetSessionString();

		GeneratedPlugin.DebugLog("Reporting data for user in category: " + Name);
	

		// Counters are turned into strings inside sessionData before it is sent. A counter with
		// the same key as an earlier SessionEvent overwrites that event's value.
		foreach(KeyValuePair<string, int> NameValuePair in sessionCounterData )
		{
			if(!counterBuckets.ContainsKey(NameValuePair.Key))
			{
				SessionEvent(NameValuePair.Key.ToString(), Analytics.Bucketize(NameValuePair.Value, AnalyticsManager.defaultBuckets));
			}
			else
			{
				int[] buckets = (int[])counterBuckets[NameValuePair.Key];
				SessionEvent(NameValuePair.Key.ToString(), Analytics.Bucketize(NameValuePair.Value, buckets));
			}
			
		}

		foreach(KeyValuePair<string, int> NameValuePair in sessionCounterDataNoBuckets )
		{
			SessionEvent(NameValuePair.Key.ToString(), NameValuePair.Value.ToString());
		}

		// Counters and event data are cleared only after being folded in and sent, so the next
		// session starts empty.
		sessionCounterData.Clear();
		sessionCounterDataNoBuckets.Clear();

		Analytics.Event(Name, sessionData);
		sessionData.Clear();
		
		// Pause and quit pass false, so no new session begins until a resume past the idle limit
		// calls SessionStart.
		if(StartSessionImmediately)
			SessionStart();
	}

	public static void ReportLevelDelayed(string suffix)
	{
		instance.StartCoroutine(instance.ReportLevelCoroutine(suffix));
	}

	IEnumerator ReportLevelCoroutine(string suffix)
	{
		// Waits one frame so that level events logged later in the current frame are included in
		// the report.
		yield return 0;
		ReportLevel( suffix );
	}

	public static void ReportLevel()
	{
		ReportLevel( string.Empty );
	}

	public static void ReportLevel( string suffix )
	{
		foreach(KeyValuePair<string, int> NameValuePair in levelCounterData )
		{
			if(!counterBuckets.ContainsKey(NameValuePair.Key))
			{
				LevelEvent(NameValuePair.Key.ToString(), Analytics.Bucketize(NameValuePair.Value, AnalyticsManager.defaultBuckets));
			}
			else
			{
				int[] buckets = (int[])counterBuckets[NameValuePair.Key];
				LevelEvent(NameValuePair.Key.ToString(), Analytics.Bucketize(NameValuePair.Value, buckets));
			}
		}

		foreach(KeyValuePair<string, int> NameValuePair in levelCounterDataNoBuckets )
		{
			LevelEvent(NameValuePair.Key.ToString(), NameValuePair.Value.ToString());
		}

		// A "Run" value becomes the event name and is removed from the data that is sent.
		// Otherwise the name is "Level:" plus the suffix, which is "Level:" alone for an empty
		// suffix.
		if(levelData.ContainsKey("Run"))
		{
			string eventName = levelData["Run"].ToString();
			levelData.Remove("Run");
			Analytics.Event(eventName, levelData);
		}
		else
		{
			Analytics.Event("Level:" + suffix, levelData);
		}
		
		levelCounterData.Clear();
		levelCounterDataNoBuckets.Clear();
		levelData.Clear();
	}
	
	public void OnApplicationQuit()
	{
		LevelAndSessionEvent("Completion", "Application Quit");
		GlobalEvent("Completion.Quit");
		
		// Sends the session with the Completion value just recorded, without opening a new
		// session.
		ReportSession(false);
		
		Analytics.PauseOrExit();
	}
	
	System.DateTime pauseTime;
	
	void OnApplicationPause(bool paused)
	{
		if(initted)
		{
			if(paused)
			{					
				pauseTime = System.DateTime.Now;
			
				LevelAndSessionEvent("Completion", "Application Pause");
				GlobalEvent("Application.Pause");
				
				// Sends the current session when the app pauses. A resume then either carries on
				// with empty session data or, after the idle limit, calls SessionStart.
				ReportSession(false);
				
				Analytics.PauseOrExit();
			}
			else
			{
				Analytics.Resume();
				
				LevelAndSessionEvent("Completion", "Application Resume");
				GlobalEvent("Application.Resume");
				
				System.TimeSpan dt = System.DateTime.Now.Subtract(pauseTime);
				
				if(analyticsSettingsData != null && dt.TotalSeconds > sessionIdleTimeLimit)
				{
					SessionStart();
				}
			}
		}
	}
	
	public static void SendSocialEvent(SocialEventType t, string key, string val)
	{	
		// Every type except AskForReview first sends a bare "Social" event whose value is the type
		// name.
		if(t != SocialEventType.AskForReview)
		{
			SendSocialEvent("", t.ToString());
		}		
		
		// The key becomes "Social." plus the key, for example "X" becomes "Social.X", and it is
		// recorded at global, session and level scope.
		key = "." + key;
		SendSocialEvent(key, val);
	}
	
	static void SendSocialEvent(string key, string val)
	{
		GlobalEvent("Social" + key, val);
		SessionEvent("Social" + key, val);
		LevelEvent("Social" + key, val);
	}
	
	public void ShowFuseAd()
	{		
		
	}
}
