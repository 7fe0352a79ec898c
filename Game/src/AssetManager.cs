using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour
{
	public const string			DATA_PATH = "assets/template/resources/assetmanager_data.json.txt";
	public const string 		resourceDir = "Assets/AssetManager/Resources/";
	public const string 		bundleDir = "Assets/AssetManager/Bundles/";
	public const string 		masterObjDir = "Assets/AssetManager/MasterObj/";

	public AssetManager()
	{
	}

	internal static bool simulateWeb = true;
	
	public static AssetManager instance = null;
	
	// This is our core dictionary of all local game items, it is populated once at startup from the standard resources path and keyed
	//  off of the file names (without extensions)
	public List<UnityEngine.Object> allAssets;
	public AssetStorageDataWrapper wrapper;
	private static Dictionary<String, UnityEngine.Object> assets = new Dictionary<String, UnityEngine.Object>();
	// This dicionary is populated only when assets are laodind from the server, and directly point to the asset bundle, since we don't
	// expect to access this more than once there is no need to store the object in the game assets
	private static Dictionary<String, UnityEngine.Object> loadedAssets = new Dictionary<String, UnityEngine.Object>();
	
	// This table is a reference to the loaded asset bundles and the URL to load from for the link to them
	public static Dictionary<String, BundleItem> bundleAssets = new Dictionary<String, BundleItem>();
	
	static int pendingLoads = 0;
	
	public static void GetBundleData()
	{
		bundleAssets.Clear();
		
		if (BundleList.instance != null) {
			for (int i = 0; i < BundleList.instance.bundles.Length; i++) {
				bundleAssets[BundleList.instance.bundles[i].name.ToLower()] = BundleList.instance.bundles[i];
			}
		}
	}	
	
	public void LoadBundleAsset(string name, Type type)
	{
		if (bundleAssets.ContainsKey(name.ToLower())) {
			StartCoroutine(LoadBundleAssetCoroutine(name, type));	
		}
	}
	
	public bool DoneLoading()
	{
		return (pendingLoads == 0);
	}
	
	IEnumerator LoadBundleAssetCoroutine(string name, Type type)
	{
		#if UNITY_EDITOR
		Debug.LogError("loading: " + MasterObject.build.remoteBundleURL + name + ".unity3d");
		#else
		Debug.LogWarning("loading " + name);
		#endif
		
		pendingLoads++;
		WWW downloader = WWW.LoadFromCacheOrDownload(MasterObject.build.remoteBundleURL + name+".unity3d", 1);
		yield return downloader;

		if (!string.IsNullOrEmpty(downloader.error)) {
			DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(SimpleBundleManager.instance.bundleFailedToDownload, MasterObject.build.remoteBundleURL + name + ".unity3d"),
												downloader.error);
		} else {
			UnityEngine.Object asset = downloader.assetBundle.Load(name, type);
			if (asset == null) {
				Debug.LogError("null asset " + name + " " + type);
			}
			
			// once we have the asset in memeory we never unload it, we store it in a loadedAssets
			loadedAssets[name.ToLower()] = asset;
		
			downloader.assetBundle.Unload(false);
		}

		pendingLoads--;
		
		#if UNITY_EDITOR
		Debug.LogError("done loading: " + MasterObject.build.remoteBundleURL + name + ".unity3d");
		#else
		Debug.LogWarning("done loading " + name);
		#endif
	}
	
	public void UnloadAssets()
	{
		loadedAssets.Clear();
	}
	

	//client interfaces
	void Start()
	{
		// to make life easier and to avoid asset duplication, we'll check to make sure we don't double instantiate.
		if (instance != null) {
			// it's too early in the code to convert this to a static or singleton, so just delete this one.
			#if UNITY_EDITOR
			DestroyImmediate(this);	 // for the editor
			#else
			Destroy(this);	// actual on device
			#endif
			return;
		}
		
		GetBundleData();

		instance = this;
		
		// Only happens on device, we populate this table from the asset data file we 
		//   loaded from the server at startup, if you are looking for uncontained assets
		//   then they'd be in here.
		if (wrapper != null) {
			foreach (AssetStorageEntry entry in wrapper.data.entries) {
				allAssets.Add(entry.o);
			}
		}

		// first merge the asset bundle data with the data in the Resources folders in the project
		
		foreach (UnityEngine.Object reference in allAssets) {
			if (reference != null) {
				if (!assets.ContainsKey(reference.name.ToLower())) {
					assets.Add(reference.name.ToLower(), reference);
				} else {
					GeneratedPlugin.DebugLogWarning(reference.name.ToLower() + " is in the assetmanager twice.");
					continue;
				}
			}
		}
	}
	
	// loads in an asset by reference, not just by name
	protected static object GetAsset<T>(T obj, string name, Type type) where T : UnityEngine.Object
	{
		if ((obj == null) && loadedAssets.ContainsKey(name)) 
		{
			// special case GameObject->Transform
			if ((loadedAssets[name].GetType() == typeof(GameObject)) && (typeof(T) == typeof(Transform))) 
			{
				GameObject go = (GameObject)loadedAssets[name];
				obj = go.transform as T;
			}
			else
			{				
				obj = loadedAssets[name] as T;
			}
		}

		// if it is null, we'll try loading the asset from the resources path
		if (obj == null) 
		{
			AssetManagerResource amr = (AssetManagerResource)Util.ResourcesLoad(name, typeof(AssetManagerResource));
			
			if (amr != null) 
			{
				if (amr.obj == null) 
				{
					GeneratedPlugin.DebugLogError("amr.obj == null");
				}
					
				else if ((typeof(T) == typeof(Transform)) && (amr.obj.GetType() != typeof(Transform))) 
				{
					// Assume GameObject
					GameObject go = amr.obj as GameObject;
					if (go == null)
					{
						GeneratedPlugin.DebugLogError("unable to get gameObject from transform");
					}
					else
					{
						obj = go.transform as T;
					}
				}
				else
				{
					obj = amr.obj as T;
				}
			}
		}				
		
		return obj;
	}
	
	/// <summary>
	/// This is the preferred way to get an asset it handles bundles correctly
	/// </summary>
	/// <param name="amr"></param>
	/// <returns></returns>
	public static T GetAsset<T> (AssetManagerRef amr) where T : UnityEngine.Object
	{
		return GetAsset<T>(amr.name);
	}	

	/// <summary>
	/// This style is deprecated but currently used, use the new version with the asset manager ref for all future development
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public static T GetAsset<T>(string name) where T : UnityEngine.Object
	{
		// use the base function with a true for required for now (which triggers warning), but in the future it might be better for people
		//	to know they supply the name wrongly and are just asking for a null back, which might be OK sometimes.
		return GetAsset<T>(name, true);
	}

	/// <summary>
	/// Looks up an asset by name, with special support for transforms embedded in prefabs ("prefab+child")
	/// </summary>
	/// <param name="name"></param>
	/// <param name="isRequired"></param>
	/// <returns></returns>
	public static T GetAsset<T>(string name, bool isRequired) where T : UnityEngine.Object
	{
		if (string.IsNullOrEmpty(name)) 
		{
			return null;
		}
		
		name = name.ToLower();

		// Resolve the asset from memory first.  We'll grab it from the bundles cache later
		T obj = null;
		if (assets.ContainsKey(name)) {
			// special case GameObject->Transform
			if ((assets[name].GetType() == typeof(GameObject)) && (typeof(T) == typeof(Transform))) {
				GameObject go = (GameObject)assets[name];
				obj = go.transform as T;
			} else {				
				obj = assets[name] as T;
			}
		}

		obj = GetAsset<T>(obj, name, typeof(T)) as T;
		if ((obj == null) && (typeof(T) == typeof(Transform))) {
			int plusIndex = name.IndexOf('+');
			if (plusIndex > -1) {
				// it's a transform normally embedded in a prefab
				string childName = name.Substring(plusIndex + 1);
				name = name.Substring(0, plusIndex);
				if (assets.ContainsKey(name)) {
					obj = (assets[name].GetType() == typeof(GameObject)) ? ((GameObject)assets[name]).transform as T : assets[name] as T;
				}
				
				obj = GetAsset<T>(obj, name, typeof(T)) as T;
				Transform obj1 = obj as Transform;
				if (obj != null) {
					foreach (Transform tf in obj1) {
						if (tf.name.ToLower() == childName) {
							return tf as T;
						}
					}
				} else {
					GeneratedPlugin.DebugLog("couldn't find " + name);
				}
			}
		}
		
		if ((obj == null) && isRequired) {
			GeneratedPlugin.DebugLogError("couldn't find asset " + name);
		}
	
		return obj as T;
	}
	
	
	// if this is called outside bundle loading something has gone wrong
	// AssetManager.AddAsset() is called from our loader once the bundle load is completed
	internal static void AddAsset(UnityEngine.Object o)
	{
		string key = o.name.ToLower();
		if (assets.ContainsKey(key)) {
			GeneratedPlugin.DebugLogWarning("loading asset: " + key + " twice.");
			return;
		}
		
		assets.Add(o.name.ToLower(), o);
	}
	
}

/// <summary>
/// This is an intermediate class that we use to store references that might not be serializable into
/// </summary>
public class AssetManagerResource : ScriptableObject
{
	public UnityEngine.Object obj;
}
