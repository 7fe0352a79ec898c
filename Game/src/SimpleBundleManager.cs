using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SimpleBundleManager : Saveable
{
	public enum DebugBundleSource
	{
		Project,
		StreamingAssets,
		WebDevelop,
		WebRelease,
	}

	public const int BUNDLE_VERSION = 1;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef bundleFailedToDownload;
	
	public static DebugBundleSource debugBundleSource = DebugBundleSource.Project;
	public bool downloadOnInit = true;
	private List<BundleData> bundles = new List<BundleData>();
	private List<LevelLoadData> loadQueue = new List<LevelLoadData>();
	private int loadQueueIndex = 0;
	public BundleDownloadType bundleDownloadType = BundleDownloadType.All;
	private int failedCount = 0;
	
	public static SimpleBundleManager instance
	{
		get
		{ 
			return Singleton<SimpleBundleManager>.instance;
		}	
	}
	
	public void ToggleBundleSource()
	{
		switch (debugBundleSource) {
		case DebugBundleSource.Project:
			debugBundleSource = DebugBundleSource.StreamingAssets;
			break;
		case DebugBundleSource.StreamingAssets:
			debugBundleSource = DebugBundleSource.WebDevelop;
			break;
		case DebugBundleSource.WebDevelop:
			debugBundleSource = DebugBundleSource.WebRelease;
			break;
		case DebugBundleSource.WebRelease:
			if(Application.isEditor)
			{
				debugBundleSource = DebugBundleSource.Project;
			}
			else
			{
				debugBundleSource = DebugBundleSource.StreamingAssets;
			}
			break;
		}
		
		PlayerPrefs.SetInt("debugBundleSource", (int)debugBundleSource);
	}
	
	public bool HasDownloadedBundles(BundleDownloadType bundleDownloadType)
	{
		for(int i = 0; i < bundles.Count; i++)
		{
			if(!Caching.IsVersionCached(bundles[i].url, BUNDLE_VERSION))
			{
				if(bundles[i].IsLowEndBundle() && bundleDownloadType == BundleDownloadType.HighEnd)
					continue;
				if(!bundles[i].IsLowEndBundle() && bundleDownloadType == BundleDownloadType.LowEnd)
					continue;
				return false;
			}
		}
		Debug.Log("HasDownloadedBundles: true");
		return true;
	}
	
	public float GetTotalDownloadProgress()
	{
		if(bundles.Count == 0) {
			return 0;
		}
		
		bool downloadLowEnd = bundleDownloadType == BundleDownloadType.All || bundleDownloadType == BundleDownloadType.LowEnd;
		bool downloadHighEnd = bundleDownloadType == BundleDownloadType.All || bundleDownloadType == BundleDownloadType.HighEnd;
		
		float progress = 0;
		float counter = 0;
		for(int i = 0; i < bundles.Count; i++)
		{
			if(bundles[i].IsLowEndBundle() && !downloadLowEnd) continue;
			if(!bundles[i].IsLowEndBundle() && !downloadHighEnd) continue;
			
			counter+=1;
			if(bundles[i].isDownloaded || Caching.IsVersionCached(bundles[i].url, BUNDLE_VERSION)) 
			{
				progress+=1;
				continue;
			} 
			else 
			{
				progress+=bundles[i].downloadProgress;
			}
		}
		
		return progress/counter;
	}
	
	public bool IsDoneLoading()
	{
		return loadQueue.Count == 0;
	}
	
	public float GetLoadProgress()
	{
		if(loadQueue.Count == 0) return 1;
		
		float progress = 0;
		for(int i = 0; i <= loadQueueIndex && i < loadQueue.Count; i++) 
		{
			if(loadQueue[i] is LevelBundleLoadData)
			{
				LevelBundleLoadData levelbundleLoadData = loadQueue[i] as LevelBundleLoadData;
				progress+=levelbundleLoadData.bundleData.downloadProgress*0.7f;
				progress+=levelbundleLoadData.loadProgress*0.3f;
			}
			else 
			{
				progress+=loadQueue[i].loadProgress;
			}
		}
		
		return (float)progress/(loadQueueIndex+1);
	}
	
	public void DownloadBundles(BundleDownloadType downloadType, Action errorCallback = null)
	{
		bundleDownloadType = downloadType;
		StartCoroutine("DownloadBundles_Coroutine", errorCallback);
	}
	
	public void CancelDownload()
	{
		StopCoroutine("DownloadBundles_Coroutine");
	}
	
	public bool isLevelAvailable(string scene)
	{
		bool isLevelABundle = false;
		for (int i = 0; i < bundles.Count; i++) 
		{
            if (bundles[i].filename == scene) 
			{
                isLevelABundle = true;
                break;
            }
		}
        
		if(!isLevelABundle)
		{
			return true;
		}
		
		if (Application.CanStreamedLevelBeLoaded(scene)) 
		{
			return true;
		}
		
		string url = MasterObject.build.remoteBundleURL + scene + ".unity3d";
		
		return Caching.IsVersionCached(url, BUNDLE_VERSION);
	}
	
	public LevelLoadData LoadLevel(string scene)
	{
		return LoadLevel(scene, false, false);
	}
	
	public LevelLoadData LoadLevelAsync(string scene)
	{
		return LoadLevel(scene, false, true);
	}
	
	public LevelLoadData LoadLevelAdditive(string scene)
	{
		return LoadLevel(scene, true, false);
	}
	
	public LevelLoadData LoadLevelAdditiveAsync(string scene)
	{
		return LoadLevel(scene, true, true);
	}
	
	private LevelLoadData LoadLevel(string scene, bool additive, bool async)
	{
		BundleData bundle = null;
		for (int i = 0; i < bundles.Count; i++) 
		{
            if (bundles[i].filename == scene) 
			{
				bundle = bundles[i];
				break;
			}
		}
		
		LevelLoadData levelLoadData = null;
		
		if(bundle != null) 
		{
			levelLoadData = new LevelBundleLoadData(bundle, scene, additive, async);
		}
		else
		{
			levelLoadData = new LevelLoadData(scene, additive, async);
		}
		loadQueue.Add(levelLoadData);		
		
		if(loadQueue.Count == 1)
		{
			StartCoroutine(ProcessLoadQueue());
		}
		
		return levelLoadData;
	}
	
	#region MasterObject
	override public void Init()
	{
		debugBundleSource = DebugBundleSource.WebDevelop;
			
		if(JsonManager.ManagedEntriesDictionary.ContainsKey(typeof(SceneToBuildEntry)))
		{
			Dictionary<int, ManagedEntry> temp = JsonManager.ManagedEntriesDictionary[typeof(SceneToBuildEntry)];
			foreach(KeyValuePair<int, ManagedEntry> pair in temp)
			{
				SceneToBuildEntry stbEntry = pair.Value as SceneToBuildEntry;
				if(stbEntry != null)
				{
					bool scenebundle = stbEntry.bundle;
#if UNITY_ANDROID
					scenebundle = stbEntry.bundleAndroid;
#endif
					if(scenebundle && !stbEntry.disableHighEnd)
					{
						bundles.Add(new BundleData(stbEntry.path, string.Empty, false));
					}

					if(stbEntry.bundleLowEnd && !stbEntry.disableLowEnd)
					{
						bundles.Add(new BundleData(stbEntry.path, "_3gs", true));
					}
				}
			}
		
			if(BundleList.instance != null)
			{
				foreach(BundleItem item in BundleList.instance.bundles)
				{
					bundles.Add(new BundleData(item.name, true));
				}
			}
		}
	}
	#endregion
	
	private IEnumerator ProcessLoadQueue()
	{
		loadQueueIndex = 0;
		while(loadQueueIndex < loadQueue.Count)
		{
			//wait on unloading unused assets
			AsyncOperation unloadAsync = Resources.UnloadUnusedAssets();
			while(!unloadAsync.isDone)
			{
				yield return 0;
			}

			if(loadQueue[loadQueueIndex] is LevelBundleLoadData)
			{
				yield return StartCoroutine(LoadLevelFromBundle(loadQueue[loadQueueIndex] as LevelBundleLoadData));
			}
			else 
			{
				yield return StartCoroutine(LoadLevelFromBuildSettings(loadQueue[loadQueueIndex]));
			}
			loadQueueIndex++;

			//wait on unloading unused assets
			AsyncOperation unloadToBeSafe = Resources.UnloadUnusedAssets();
			while(!unloadToBeSafe.isDone)
			{
				yield return 0;
			}
		}
		
		loadQueue.Clear();
	}
	
	private IEnumerator LoadLevelFromBuildSettings(LevelLoadData levelLoadData)
	{
		if(levelLoadData.async)
		{
			AsyncOperation asyncOperation = null;
			if(levelLoadData.additive)
			{
				asyncOperation = Application.LoadLevelAdditiveAsync(levelLoadData.scene);
			}
			else
			{
				asyncOperation = Application.LoadLevelAsync(levelLoadData.scene);
			}
			
			while(!asyncOperation.isDone)
			{
				levelLoadData.loadProgress = asyncOperation.progress;
				yield return 0;
			}
		}
		else
		{
			if(levelLoadData.additive)
			{
				Application.LoadLevelAdditive(levelLoadData.scene);
			}
			else
			{
				Application.LoadLevel(levelLoadData.scene);
			}
		}
		
		levelLoadData.loadProgress = 1;
	}

	private IEnumerator LoadLevelFromBundle(LevelBundleLoadData levelLoadData)
	{
		//load asset bundle
		WWW downloader = WWW.LoadFromCacheOrDownload(levelLoadData.bundleData.url, BUNDLE_VERSION);
		while(!downloader.isDone)
		{
			levelLoadData.loadProgress = downloader.progress;
			yield return 0;
		}
		
		if(!string.IsNullOrEmpty(downloader.error))
		{
			DialogManager.instance.DoOneButtonDialog( Util.GetLocalizedString(instance.bundleFailedToDownload, MasterObject.build.remoteBundleURL + name + ".unity3d"), downloader.error);
		}
		else
		{
			AssetBundle loader = downloader.assetBundle;
			if(loader != null)
			{
				if(levelLoadData.async)
				{
					AsyncOperation asyncOperation = null;
					if(levelLoadData.additive)
					{
						asyncOperation = Application.LoadLevelAdditiveAsync(levelLoadData.scene);
					}
					else
					{
						asyncOperation = Application.LoadLevelAsync(levelLoadData.scene);
					}
					
					while(!asyncOperation.isDone)
					{
						yield return 0;
						levelLoadData.loadProgress = asyncOperation.progress;
					}
				}
				else
				{
					if(levelLoadData.additive)
					{
						Application.LoadLevelAdditive(levelLoadData.scene);
					}
					else
					{
						Application.LoadLevel(levelLoadData.scene);
					}
					yield return 0;
				}
				
				loader.Unload(false);
				Destroy(loader);
				loader = null;
				levelLoadData.bundleData.isDownloaded = true;
				
				//update progress
				levelLoadData.loadProgress = 1;
			}
			else
			{
				GeneratedPlugin.DebugLogError("error failed to get bundle from download??? ");
			}
			
			downloader.Dispose();
			downloader = null;
		}
	}
	
	private IEnumerator DownloadBundles_Coroutine(Action errorCallback)
	{
		bool downloadLowEnd = bundleDownloadType == BundleDownloadType.All || bundleDownloadType == BundleDownloadType.LowEnd;
		bool downloadHighEnd = bundleDownloadType == BundleDownloadType.All || bundleDownloadType == BundleDownloadType.HighEnd;
		
		Debug.Log("Downloading lowEnd: "+downloadLowEnd+", highEnd: "+downloadHighEnd);
		
		yield return 0;
		failedCount = 0;
		
		if(HasDownloadedBundles(bundleDownloadType)) {
			for(int i = 0; i < bundles.Count; i++)
			{
				bundles[i].isDownloaded = true;
				bundles[i].downloadProgress = 1;
			}
		} else {
			for(int i = 0; i < bundles.Count; i++)
			{
				if(bundles[i].IsLowEndBundle() && !downloadLowEnd) continue;
				if(!bundles[i].IsLowEndBundle() && !downloadHighEnd) continue;
				if(bundles[i].isDownloaded) continue;
					
				if(Caching.IsVersionCached(bundles[i].url, BUNDLE_VERSION)) 
				{
					bundles[i].isDownloaded = true;
				}
				else
				{
					GeneratedPlugin.DebugLog("downloading: "+ bundles[i].url);

					WWW downloader = WWW.LoadFromCacheOrDownload(bundles[i].url, BUNDLE_VERSION);
					
					bool failed = false;
					while(!downloader.isDone && string.IsNullOrEmpty(downloader.error))
					{
						yield return 0;
						bundles[i].downloadProgress = downloader.progress;
					}
					
					GeneratedPlugin.DebugLog("done trying to download file: "+ bundles[i].url);
					
					if(!string.IsNullOrEmpty(downloader.error))
					{
						DialogManager.instance.DoOneButtonDialog( Util.GetLocalizedString(instance.bundleFailedToDownload, MasterObject.build.remoteBundleURL + name + ".unity3d"), downloader.error);
						failed = true;
					}
					else
					{
						GeneratedPlugin.DebugLog("did not error!");

						AssetBundle loader = downloader.assetBundle;
						if(loader != null)
						{
							loader.Unload(true);
							Destroy(loader);
							bundles[i].isDownloaded = true;
							
							GeneratedPlugin.DebugLog("downloaded the bundle! yay");

						}
						else
						{
							GeneratedPlugin.DebugLogError("error failed to get bundle from download? Attempted to download from url: " + bundles[i].url);
							failed = true;
						}
						loader = null;
					}
					
					downloader.Dispose();
					downloader = null;
					
					//wait on unloading unused assets
					GeneratedPlugin.DebugLog("unloading unused assets...");
					
					AsyncOperation asyncUnload = Resources.UnloadUnusedAssets();
					while(!asyncUnload.isDone)
					{
						yield return 0;
					}
					GC.Collect();
					
					GeneratedPlugin.DebugLog("done unloading unused assets...");
					
					if(failed) 
					{
						failedCount++;
						GeneratedPlugin.DebugLog("failed download, failCount: "+failedCount);
						i--;
						if(failedCount == 3)
						{
							GeneratedPlugin.DebugLogWarning("Failed to download 3 times, attempting to call error callback!");
							if(errorCallback != null) 
							{
								GeneratedPlugin.DebugLog("Calling errorCallback() now");
								errorCallback();
							}
							yield break;
						}
					}
				}
			}
		}
	}
}
