/*
 * Bootstraps the game from one persistent object. Duplicate copies destroy themselves, and the
 * surviving singleton runs Initialize. Initialize sets up the frame rate, analytics, build data,
 * dialogs, logging, login, save data and spawned prefabs, then sets the static initialized flag
 * that other code polls. The class also resolves the display language, mapping zh-Hant, zh-TW and
 * zh-HK cultures to ChineseTraditional. It lazily resolves the BuildSetting and SynchedBuildData,
 * falling back to default objects when a lookup fails.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MasterObject : MonoBehaviour 
{
	public const string MASTER_OBJECT_PREFAB_PATH = "Assets/template/Prefabs/MasterObject.prefab";
	
	public SystemLanguage debugLanguage = SystemLanguage.Unknown;
	public static bool localized = true;
	
	/// <summary>
	/// With an instance, the language is computed once and cached until SetLanguage changes it.
	/// Without an instance, it is recomputed on each call, and the culture is checked only when the
	/// system language is Chinese.
	/// </summary>
	public static SystemLanguage GetLanguage()
	{
		if (instance != null)
		{
			if (currentLanguage == SystemLanguage.Unknown)
			{
				currentLanguage = instance.Language();
			}
			
			return currentLanguage;
		}
		
		if (localized)
		{
			if (Application.systemLanguage == SystemLanguage.Chinese && 
				(LocaleManager.CurrentCulture.Name.Contains("zh-Hant") || LocaleManager.CurrentCulture.Name == "zh-TW" || LocaleManager.CurrentCulture.Name == "zh-HK"))
			{
				return SystemLanguage.ChineseTraditional;
			}
			
			return Application.systemLanguage;
		}
		
		return SystemLanguage.English;
	}
					
	/// <summary>
	/// Setting Unknown makes the next GetLanguage call with an instance compute the language again.
	/// </summary>
	public static void SetLanguage(SystemLanguage language)
	{
		currentLanguage = language;
	}
	
	static SystemLanguage currentLanguage = SystemLanguage.Unknown;
	SystemLanguage Language()
	{
		if (localized)
		{
			if ((LocaleManager.CurrentCulture.Name.Contains("zh-Hant") || LocaleManager.CurrentCulture.Name == "zh-TW" || LocaleManager.CurrentCulture.Name == "zh-HK"))
			{
				return SystemLanguage.ChineseTraditional;
			}
			
			return Application.systemLanguage;
		}
		
		return SystemLanguage.English;
	}

	public static BuildSetting _build = null;
	public static BuildSetting build
	{
		get
		{
			if (_build == null)
			{
				// A build reference of 0 skips the lookup, so a BuildSetting named Unknown is
				// created and logged as a warning.
				if(GeneratedBuildData.instance.build != 0)
				{
					_build = (BuildSetting)JsonManager.ManagedEntriesDictionary[typeof(BuildSetting)][(int)GeneratedBuildData.instance.build];
					if(_build == null)
						GeneratedPlugin.DebugLogError("can't find build! " + GeneratedBuildData.instance.build);
				}
				
				if (_build == null)
				{
					_build = new BuildSetting();
					_build.displayName = "Unknown";
					GeneratedPlugin.DebugLogWarning("no build set - creating a temp build\n");
				}
			}
		
			return _build;
		}
	}
	
	public static SynchedBuildData synchedBuild;
	
	internal static MasterObject instance {get { return Singleton<MasterObject>.instance;}}
	
	public int frameRate = 60;
	
	public static bool initialized = false;
	
	public static GameObject GetMasterObjectPrefab()
	{
		
		return null;
	}

	void Start()
	{
		// Only the singleton initializes; any other copy destroys its whole GameObject.
		if (instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			StartCoroutine(Initialize());
		}
	}

	protected virtual IEnumerator Initialize()
	{
		Application.targetFrameRate = frameRate;
		
		DontDestroyOnLoad(this);

		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
		Screen.sleepTimeout = -1;
		
		if (AnalyticsManager.instance == null)
		{
			gameObject.AddComponent(typeof(AnalyticsManager));
		}

		// This reads the lazy build getter and leaves synchedBuild non-null for every step after
		// it.
		InitBuildSynched();
		
		if (DialogManager.instance != null)
		{
			DialogManager.instance.Init();
		}
		
		// Only non-debug builds forward Unity log messages to Analytics.HandleLog.
		if (GeneratedBuildData.instance.type != BuildMode.debug)
		{
			Application.RegisterLogCallback(Analytics.HandleLog);
		}
		
		DALVEROFacebookBinding.Init();
		
		// log in automatically
		EVTALIALogin.instance.AutoLogin(null, false);
		
		Debug.LogWarning("prelogin");
		
		Debug.LogWarning("postlogin");

		SaveDataInterface.Initialize(this.gameObject, false);

		SystemIdentifier.instance.LogSystemInfo();

		SystemIdentifier.instance.SetupShaderLOD();
		
		if( PrefabSpawner.instance != null )
		{
			PrefabSpawner.instance.Spawn();
		}
			
		if( DebugMenu.instance != null )
		{
			DebugMenu.instance.Init();
		}
	
		// The flag is set only after every step above, so code polling it waits for the full
		// setup.
		initialized = true;
	
		yield return 0;
	}

	void InitBuildSynched()
	{
		if (build.synchedBuild != 0)
		{
			// A missing key is caught and turned into null, so it gets the same error log and
			// fallback as a null entry.
			try
			{
				synchedBuild = (SynchedBuildData) JsonManager.ManagedEntriesDictionary[typeof(SynchedBuildData)][(int)build.synchedBuild];
			}
			catch(KeyNotFoundException)
			{
				synchedBuild = null;
			}
			
			if(synchedBuild == null)
				GeneratedPlugin.DebugLogError("can't find synched build! " + build.synchedBuild);
		}
		
		// After this point synchedBuild is never null; a default SynchedBuildData is used when
		// none was found.
		if(synchedBuild == null)
		{
			GeneratedPlugin.DebugLogWarning("no synched build set");
			synchedBuild = new SynchedBuildData();
		}
	}
}
