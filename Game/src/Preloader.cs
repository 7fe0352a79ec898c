/*
 * Runs the startup sequence. Awake shows the first SplashScreen and hides the rest, and wires the
 * button to play or download depending on whether OBB expansion data is in use. Update counts down
 * each splash's timer and steps to the next one. Near the end it calls ChangeSceneOrDownloadObb,
 * which loads the scene asynchronously once any OBB file has loaded, or shows the button so the
 * user can start a download. The object survives that load; once the main screen exists and login
 * has finished, the button appears, and clicking it shows the loading screen before LoadMain
 * destroys the preloader.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SplashScreen
{
    public Transform transform;
    public AudioClip sound;
    /// <summary>
    /// Seconds this splash stays up before Update moves to the next one.
    /// </summary>
    public float timer = 2.0f;
}

[ExecuteInEditMode]
public class Preloader : MonoBehaviour
{
    public static Preloader instance
    {
        get { return Singleton<Preloader>.instance; }
    }

    [RequireType(typeof(SceneToBuildEntry))]
    public ManagedEntryRef scene = ManagedEntryRef.FromDatabaseID(2054927124);

    public List<SplashScreen> splashScreens = new List<SplashScreen>();

    public MUIButton button;
    public Transform loading;
    public MUISystemOptions muiSystemOptions;
    public BitmapFonts bitmapFonts;

    public Shader spriteMaterial;
    public Shader opaqueSpriteMaterial;
    public Shader graySpriteMaterial;
    public Shader opaqueGraySpriteMaterial;
    public Shader textMaterial;

    public BitmapTextRenderer loadingText;
    public BitmapTextRenderer touchTheScreenText;
    public List<BitmapFont> bitmapFontRefs = new List<BitmapFont>();
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef localizedloadingTextID = ManagedEntryRef.FromDatabaseID(1733370049);
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef localizedTouchTheScreenTextID = ManagedEntryRef.FromDatabaseID(1984257752);
    public LocalizedStringEntry localizedloadingText;
    public LocalizedStringEntry localizedTouchTheScreenText;

    private int index;
    private float timer = -1.0f;
    private string sceneName = string.Empty;
    /// <summary>
    /// Set only when LoadLevelAsync is started. Until then Update keeps calling
    /// ChangeSceneOrDownloadObb each frame, which polls for OBB readiness.
    /// </summary>
    private bool changedScene;

	/// <summary>
	/// Null means no OBB load is running; it is also reset to null after a failed load so the next
	/// CheckDownload starts a new one.
	/// </summary>
	private WWW obbRequest;

	private static bool IsObbActive
	{
		get { return GeneratedAndroidSettings.UseObbSplit; }
	}

    void Awake()
    {
        // The class also runs in the editor, so every lifecycle method returns early when not
        // playing.
        if (!Application.isPlaying)
        {
            return;
        }

        // Kept alive through the scene load it starts, so its Update can later show the play
        // button.
        DontDestroyOnLoad(gameObject);

        BitmapFonts.instance = bitmapFonts;

        index = 0;
        // Needs at least one splash entry; entry 0 is shown and the rest hidden.
        splashScreens[index].transform.gameObject.SetActive(true);
        for (int i = index + 1; i < splashScreens.Count; i++)
        {
            splashScreens[i].transform.gameObject.SetActive(false);
        }

		if (!IsObbActive)
		{
	        button.SetClickCallback(PlayButtonClicked);
		}
		else
		{
			button.SetClickCallback(DownloadButtonClicked);
		}
        // The button's disabled state doubles as a flag: ChangeSceneOrDownloadObb checks
        // GetDisabled to avoid resetting the UI every frame.
        button.SetDisabled(true);
        button.gameObject.SetActive(false);
        loading.gameObject.SetActive(true);

        loadingText.SetText(localizedloadingText.GetLocalizedString());
        touchTheScreenText.SetText(localizedTouchTheScreenText.GetLocalizedString());
    }

    private void PlayButtonClicked(MUIElement element)
    {
		GUILoadingScreen.instance.Show(LoadMain);
    }

    private void LoadMain()
    {
        Destroy(gameObject);
		GUIMainScreen.instance.gameObject.SetActive(true);
    }

    void Start()
    {

        if (!Application.isPlaying)
        {
            return;
        }

		if (!IsObbActive)
		{
	        // With OBB in use, the scene name is looked up later, just before loading, in
	        // ChangeSceneOrDownloadObb.
	        sceneName = JsonManager.GetItem<SceneToBuildEntry>(scene).displayName;
		}

        timer = splashScreens[index].timer;

        if (splashScreens[index].sound != null && SoundManager.GetSFXVolume() > 0.0f)
        {
            audio.PlayOneShot(splashScreens[index].sound);
        }

		RalratiaBinding.sendProfileData(RalratiaBinding.GVCHostType.Live);
    }


    void Update()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        // Update moves through stages: count down the current splash, step to the next one, start
        // the scene change, then reveal the button once the main screen and login are ready.
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
        }
        else if (index < splashScreens.Count)
        {
            
            // Does not advance while a level is loading.
            if (splashScreens[index].transform.gameObject.activeSelf && !Application.isLoadingLevel)
            {
                // Example with 3 splashes: 0→1 shows splash 1. 1→2 shows splash 2 and starts the
                // scene change at once, while splash 2 is still visible. When its timer ends,
                // index becomes 3, this test fails, and later frames use the !changedScene branch.
                // With a single splash, the scene change starts there.
                if(++index < splashScreens.Count)
                {
                    splashScreens[index-1].transform.gameObject.SetActive(false);
                    splashScreens[index].transform.gameObject.SetActive(true);
    
                    timer = splashScreens[index].timer;
    
                    if (splashScreens[index].sound != null && SoundManager.GetSFXVolume() > 0.0f)
                    {
                        audio.PlayOneShot(splashScreens[index].sound);
                    }

                    if (index >= splashScreens.Count - 1)
                    {
						ChangeSceneOrDownloadObb();
                    }
                }
            }
        }
        else if (!changedScene)
        {
			ChangeSceneOrDownloadObb();
        }
        else if (GUIMainScreen.instance != null && !button.gameObject.activeSelf && EVTALIALogin.loggedIn)
        {
            button.SetDisabled(false);
            button.gameObject.SetActive(true);
            loading.gameObject.SetActive(false);

			RalratiaBinding.showBannerID("2496");
			Debug.Log("1st Full Banner Called");
        }
    }

	private void ChangeSceneOrDownloadObb()
	{
		// Waits while the downloader is not ready or an OBB load is still running. The loading
		// view is shown once, guarded by the button not being disabled yet.
		if ((IsObbActive && !GooglePlayDownloader.ReadyForObbCheck()) || (obbRequest != null && obbRequest.isDone == false))
		{
			if (!button.GetDisabled())
			{
				button.SetDisabled(true);
				button.gameObject.SetActive(false);
				loading.gameObject.SetActive(true);
				loadingText.SetText(localizedloadingText.GetLocalizedString());
			}
			return;
		}

		// Builds without OBB load at once; with OBB, loading starts only when CheckDownload
		// reports the file has loaded without error.
		if (!IsObbActive || CheckDownload())
		{
			button.SetDisabled(true);
			button.gameObject.SetActive(false);
			loading.gameObject.SetActive(true);
			loadingText.SetText(localizedloadingText.GetLocalizedString());
			if (string.IsNullOrEmpty(sceneName))
			{
				sceneName = JsonManager.GetItem<SceneToBuildEntry>(scene).displayName;
			}
			changedScene = true;
			Application.LoadLevelAsync(sceneName);
		}
		else if (button.GetDisabled())
		{
			button.SetDisabled(false);
			button.gameObject.SetActive(true);
			loading.gameObject.SetActive(false);
			touchTheScreenText.SetText(localizedTouchTheScreenText.GetLocalizedString());
		}
	}

	/// <summary>
	/// The first call with a known path starts LoadFromCacheOrDownload on a file URL with version
	/// 0. It returns true only when that request is done with no error. While the path is unknown
	/// or the load is running it returns false. An error is logged and clears the request so a
	/// later call retries.
	/// </summary>
	private bool CheckDownload()
	{
		if (obbRequest == null)
		{
			var obbPath = GetObbPathWhenReady();
			if (obbPath != null)
			{
				obbRequest = WWW.LoadFromCacheOrDownload("file://" + obbPath, 0);
			}
		}
		if (obbRequest != null)
		{
			if (obbRequest.isDone)
			{
				if (!string.IsNullOrEmpty(obbRequest.error))
				{
					GeneratedPlugin.DebugLogError("Error getting obb file: " + obbRequest.error);
					obbRequest = null;
				}
				else
				{
					return true;
				}
			}
		}
		return false;
	}

	private string GetObbPathWhenReady()
	{
		// Stays null until the downloader reports an expansion file path.
		string retval = null;
		string mainPath = GooglePlayDownloader.GetExpansionFilePath();
		if (mainPath != null)
		{
			retval = GooglePlayDownloader.GetMainOBBPath(mainPath);
		}
		return retval;
	}

	private void StartDownload()
	{
		GooglePlayDownloader.FetchOBB();
	}

	private void DownloadButtonClicked(MUIElement element)
	{
		// If the OBB is not loaded yet, a click starts the fetch; once it is, the click acts like
		// the play button.
		if (!CheckDownload())
		{
			StartDownload();
		}
		else
		{
			PlayButtonClicked(null);
		}
	}
}
