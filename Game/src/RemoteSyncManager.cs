/*
 * Downloads a version-specific asset bundle, keeps a copy in persistentDataPath and reloads the
 * game's JSON data from it. The instance getter creates the single, scene-persistent object; Awake
 * destroys later copies. Start, and a resume more than 30 minutes after the last download, run the
 * download coroutine. Outside the editor it falls back to the cached file when the download fails,
 * and drops a cache older than the build. LoadSyncedAssetsFromBundle clears and reloads
 * JsonManager, sets RemoteSyncVersion.instance, raises RemoteSyncCallback and unloads the bundle;
 * state moves from Downloading to Ready or Error and then Applied.
 */
using System.Collections;
using UnityEngine;

public class RemoteSyncManager : MonoBehaviour
{
    public static event System.Action RemoteSyncCallback;
    private static GameObject singletonGO = null;

    internal RemoteSyncManagerState state = RemoteSyncManagerState.None;
    
    /// <summary>
    /// Set only after a successful network download; until then it holds the default DateTime, so
    /// any resume triggers a new download.
    /// </summary>
    private System.DateTime downloadTime;
    /// <summary>
    /// Bundle waiting to be loaded; it is also unloaded here on resume before a new download.
    /// </summary>
    private AssetBundle bundleToLoad;
    private static RemoteSyncManager _instance = null;

    public static RemoteSyncManager instance
    {
        get
        {
            if (_instance == null)
            {
                singletonGO = new GameObject();
                _instance = singletonGO.AddComponent<RemoteSyncManager>();
                singletonGO.name = "RemoteSyncManagerSingleton";

                // Make instance persistent along scenes
                DontDestroyOnLoad(singletonGO);
            }

            return _instance;
        }
    }

    /// <summary>
    /// When the instance getter calls AddComponent, Awake runs before _instance is assigned, so
    /// that first object survives. Only objects created otherwise find _instance already set.
    /// </summary>
    private void Awake()
    {
        if (_instance != null)
        {
            GeneratedPlugin.DebugLogError("Destroying RemoteSyncManager object that was created after singleton, use RemoteSyncManager.Instance");
            Destroy(gameObject); // delete duplicate!
            return;
        }
    }

    private void Start()
    {
        DownloadRemoteSync();
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            // re-download after 30 minutes if we're coming back from a pause
            if (System.DateTime.Now.CompareTo(downloadTime.AddMinutes(30)) > 0)
            {
                if (bundleToLoad != null)
                    bundleToLoad.Unload(false);

                DownloadRemoteSync();
            }
        }
    }

    public void DebugDownloadRemoteSync()
    {
        DownloadRemoteSync();
    }

    private void DownloadRemoteSync()
    {
        // Starting and stopping by name means a download still running is stopped, so only one
        // coroutine runs at a time.
        StopCoroutine("DownloadRemoteSyncCoroutine");
        StartCoroutine("DownloadRemoteSyncCoroutine");
    }

    /// <summary>
    /// The platform is always "Android" and is joined to version without a separator: version "12"
    /// with unityVersion "4.6" gives "remotesync_4.6_Android12.assetbundle".
    /// </summary>
    public static string GetRemoteSyncBundleName(string version, string unityVersion)
    {
        string platform = "Android";
        string syncBundleName = "remotesync_" + unityVersion + "_" + platform + version +".assetbundle";
        return syncBundleName;
    }

    // Downloads a remotesync asset based on our current build
    private IEnumerator DownloadRemoteSyncCoroutine()
    {
        state = RemoteSyncManagerState.Downloading;

        string bundleName = GetRemoteSyncBundleName(MasterObject.build.bundleVersion, GeneratedRemoteVersion.unityVersion);

        string downloadedBundlePath = Application.persistentDataPath + "/" + bundleName;
        bundleToLoad = null;

        string url = MasterObject.build.remoteSyncURL;
        if (SimpleBundleManager.debugBundleSource == SimpleBundleManager.DebugBundleSource.StreamingAssets)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                url = Application.streamingAssetsPath;
                yield return null;
            }
            else
            {
                url = "file://" + Application.streamingAssetsPath;
            }
        }

        // A network download is attempted only when some connection exists and the URL is
        // non-empty; otherwise state becomes Error and the cache fallback below decides.
        if (Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(url))
        {
            GeneratedPlugin.DebugLog("attempting to download: " + url + "/" + bundleName);
            WWW download = new WWW( url + "/" + bundleName );
            yield return download;
            // Taken before the error check, so a non-null bundle from a request that also reports
            // an error still skips the cache fallback.
            bundleToLoad = download.assetBundle;
            if (string.IsNullOrEmpty(download.error) && bundleToLoad != null )
            {
                downloadTime = System.DateTime.Now;

                GeneratedPlugin.DebugLog("download complete, writing bundle to disk with path: " + downloadedBundlePath);

                // delete any existing files
                if (System.IO.File.Exists(downloadedBundlePath))
                    System.IO.File.Delete(downloadedBundlePath);

                // Create the cache file
                System.IO.FileStream file = System.IO.File.Create( downloadedBundlePath );

                // Write the data
                file.Write(download.bytes, 0, download.bytes.Length);
                state = RemoteSyncManagerState.Ready;
                file.Close();
            }
            else
            {
                state = RemoteSyncManagerState.Error;
                if (!string.IsNullOrEmpty(download.error))
                    GeneratedPlugin.DebugLog("Remote sync download error: " + download.error);
                else if (bundleToLoad == null)
                    GeneratedPlugin.DebugLogError("download.assetBundle failed for unknown reason - wrong url?");
            }
        }
        else
        {
            state = RemoteSyncManagerState.Error;
            if (string.IsNullOrEmpty(url))
                GeneratedPlugin.DebugLogWarning("Remove Sync URL is empty");
        }

        // Couldn't download latest sync bundle, so try the cached one we downloaded last time, if any
        if (bundleToLoad == null && !Application.isEditor )
        {
            string bundlePath = "file://" + downloadedBundlePath;
            GeneratedPlugin.DebugLog("Failed to download new bundle, attempting to load previously downloaded bundle: " + bundlePath);
            WWW cachedBundle = new WWW(bundlePath);
            yield return cachedBundle;

            if (string.IsNullOrEmpty(cachedBundle.error))
                bundleToLoad = cachedBundle.assetBundle;

            if (!string.IsNullOrEmpty(cachedBundle.error)) {
                GeneratedPlugin.DebugLog("failed opening " + downloadedBundlePath + " " + cachedBundle.error);
            }

            if (bundleToLoad != null )
            {
                state = RemoteSyncManagerState.Ready;
                GeneratedPlugin.DebugLog("found cached remotesync bundle");

                // check version of cached bundle
                RemoteSyncVersion cachedVersion = (RemoteSyncVersion) bundleToLoad.mainAsset; 

                // oaDate values are OLE Automation dates; a build date later than the cache's
                // means the cache predates this build. Unload(true) also destroys objects already
                // loaded from it.
                if (GeneratedBuildData.instance.oaDate > cachedVersion.oaDate )
                {
                    GeneratedPlugin.DebugLog("cached version is older than build");

                    // this build is newer than our saved version, delete it!
                    bundleToLoad.Unload(true);
                    bundleToLoad = null;
                    state = RemoteSyncManagerState.Error;
                }
            }else{
                state = RemoteSyncManagerState.Error;
            }
        }
        
        // Runs for a fresh download or an accepted cache and leaves state Applied.
        if (bundleToLoad != null)
            LoadSyncedAssetsFromBundle(bundleToLoad);
    }

    public void LoadRemoteSyncIfAvailable()
    {
        // Loads only while state is Ready; after a load it is Applied, so a second call does
        // nothing.
        if (state == RemoteSyncManagerState.Ready)
            LoadSyncedAssetsFromBundle(bundleToLoad);
    }

    private bool LoadSyncedAssetsFromBundle(AssetBundle bundle)
    {
        // Set to Error first, so each early return leaves Error. JsonManager is cleared before the
        // null checks, so even a null bundle clears the loaded data.
        state = RemoteSyncManagerState.Error;
        Debug.Log("LoadSyncedAssetsFromBundle");
        JsonManager.Clear();

        if (bundle == null)
            return false;

        Object[] allAssets = bundle.LoadAll();

        if (allAssets == null)
            return false;

        Object mainAsset = bundle.mainAsset;
        if (mainAsset == null) {
            GeneratedPlugin.DebugLogError ("bundle.mainAsset is null");
        } else {
            // The cast throws if the main asset is some other type. When mainAsset is null,
            // RemoteSyncVersion.instance keeps its earlier value.
            RemoteSyncVersion.instance = (RemoteSyncVersion)mainAsset;
        }
        
        if (RemoteSyncVersion.instance == null)
        {
            GeneratedPlugin.DebugLogError("Expection RemoteSyncVersion.instance to be set");
        }
        else
        {
            GeneratedPlugin.DebugLog("RemoteSyncVersion cl " + RemoteSyncVersion.instance.svnRevision + " " + System.DateTime.FromOADate(RemoteSyncVersion.instance.oaDate).ToLongDateString());
        }

        // Reload happens after the bundle's assets are loaded and before subscribers are told.
        JsonManager.Load();

        if (RemoteSyncCallback != null)
            RemoteSyncCallback();

        state = RemoteSyncManagerState.Applied;
        // false keeps the loaded objects, including RemoteSyncVersion.instance, alive after the
        // bundle is released.
        bundle.Unload(false);

        return true;
    }

    private void OnDestroy()
    {
        // remove ourselves from the singleton if we are being destroyed.
        if (_instance == this)
        {
            GeneratedPlugin.DebugLog("Destroying RemoteSyncManager.Instance");
            _instance = null;

            Destroy(singletonGO);
            singletonGO = null;
        }
    }

    private void OnApplicationQuit()
    {
        if (_instance != null) {
            // force destroy so we clear data on quit
            Destroy (_instance);
        }
    }
}
