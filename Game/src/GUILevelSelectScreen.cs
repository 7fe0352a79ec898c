/*
 * Builds and runs the zone-paged level-select screen. The first time it is enabled, it
 * instantiates one zone screen per zone that has a prefab and fills that screen's slots with level
 * buttons. Zones whose bundles are not available are covered with a download overlay, and screens
 * and downloadScreens grow together, one entry each per built zone. Page changes from the MUIList
 * update the current zone and header through CurrentScreenCallback, while CallOnceInUpdate sets up
 * the page after a loading screen and then hides that screen. ScreenUpdate polls the login state
 * and any bundle download, and removes overlays once all bundles have arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUILevelSelectScreen : GUIScreenBase
{
    public static GUILevelSelectScreen instance { get { return Singleton<GUILevelSelectScreen>.instance; } }

    /// <summary>
    /// Static, so the banner in CallOnceAfterLoadingScreen is shown at most once per run, not once
    /// per screen instance.
    /// </summary>
    private static bool showBanner = true;

    public Transform downloadLockScreenPrefab;
    internal MUIList list;
    /// <summary>
    /// True between a download request and its completion or error; it blocks a second request and
    /// drives the progress display in ScreenUpdate.
    /// </summary>
    private bool bundleDownloading = false;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef downloadingText;
    /// <summary>
    /// Set while the login screen is being forced up, so the level-select hint waits until that
    /// screen closes.
    /// </summary>
    public bool delayStartHint;

    internal List<GUIZoneScreen> screens = new List<GUIZoneScreen>();
    internal List<Transform> downloadScreens = new List<Transform>();
    
    public void Awake()
    {
        list = GetComponentInChildren<MUIList>();
    }

    public override void OnScreenEnabled(bool on)
    {
        // Zone screens are built only once; later enables only re-subscribe the page handler.
        if (on && screens.Count == 0)
        {
            foreach (ZoneLevel zone in GameData.instance.zoneData.entries)
            {
                // A zone without a prefab gets no screen and no downloadScreens entry.
                if (zone.prefab == null || zone.prefab == "")
                {
                    continue;
                }

                GUIZoneScreen guiZone = Pool.Instantiate(AssetManager.GetAsset<Transform>(zone.prefab)).GetComponent<GUIZoneScreen>();
                screens.Add(guiZone);

                foreach (ManagedEntryRef levelEntry in zone.levels)
                {
                    Level level = JsonManager.GetItem<Level>((int)levelEntry);
                    GUILevel guiLevel = level.Create();
                    
                    if (guiLevel != null)
                    {
                        // Each level is parented to the slot matching its index in the zone
                        // screen, so level.index must be within that zone's levels list.
                        guiLevel.transform.parent = screens[screens.Count - 1].levels[level.index];
                        guiLevel.transform.localPosition = Vector3.zero;
                        screens[screens.Count - 1].guiLevels.Add(guiLevel);
                    }
                }

                screens[screens.Count - 1].zone = zone;

                // A ready zone gets a null entry in downloadScreens, which keeps that list's
                // indices aligned with screens.
                if (SimpleBundleManager.instance.isLevelAvailable(zone.displayName))
                {
                    downloadScreens.Add(null);
                }
                else
                {
                    Transform ds = Pool.Instantiate(downloadLockScreenPrefab);
                    ds.parent = guiZone.transform.parent;
                    ds.localPosition = Vector3.zero;
                    // Copied into a local so each closure captures this zone's index rather than
                    // one shared value.
                    int zoneIdx = screens.Count - 1;
                    Util.DoReplacements(ds, "GoButton", new MUIButton.ButtonReplacementData(delegate(MUIElement e) { DoLoadBundles(zoneIdx); }, null));
                    downloadScreens.Add(ds);
                    Util.DoReplacements(ds, "DownloadProgress", string.Empty);
                    // The zone stays hidden behind its overlay until ScreenUpdate sees its bundles
                    // downloaded.
                    screens[screens.Count - 1].gameObject.SetActive(false);
                }
            }
        }

        if (on)
        {
            // Subscribe and unsubscribe are paired with enable and disable, so the handler is
            // never attached twice.
            list.MUIListPageChanged += this.CurrentScreenCallback;
        }
        else
        {
            list.MUIListPageChanged -= this.CurrentScreenCallback;
        }
    }

    private void DoLoadBundles(int zoneIdx)
    {
        if (bundleDownloading)
        {
            return;
        }

        // Requests every bundle, whichever zone's button was pressed. Completion is detected by
        // polling in ScreenUpdate, and errors arrive through BundleDownloadError.
        SimpleBundleManager.instance.DownloadBundles(BundleDownloadType.All, new System.Action(BundleDownloadError));
        bundleDownloading = true;
    }

    private void BundleDownloadError()
    {
        Debug.LogError("Bundle Download Error!");
        // Clearing the flag lets a later button press retry.
        bundleDownloading = false;
    }
    
    public override void CallOnceAfterLoadingScreen()
    {
        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }

        // Skipped for anonymous users; showBanner stays true, so the banner can still appear after
        // they log in.
        if (showBanner && !EVTALIALogin.IsAnonymousUser)
        {
            showBanner = false;
            RalratiaBinding.showBannerID("2497");
            Debug.Log("2nd Full Banner Called");
        }
    }

    public override void ScreenUpdate()
    {
        // On the first-time-played path nothing in this chain runs. Otherwise an anonymous user is
        // sent to the login screen every frame and the hint is deferred.
        if (GameData.instance.firstTimePlayed)
        {

        }
        else if (EVTALIALogin.IsAnonymousUser)
        {
            GUILoginScreen.instance.gameObject.SetActive(true);
            delayStartHint = true;
        }
        else if (delayStartHint && !GUILoginScreen.instance.gameObject.activeSelf)
        {
            // Once the login screen has closed, the deferred hint is shown a single time.
            GUIHintManager.instance.Show(Prefabs.instance.hints.levelSelect);
            delayStartHint = false;
        }

        if (bundleDownloading)
        {
            // The progress fraction becomes a two-digit percentage, e.g. 0.45 gives "45".
            string downloadProgress = Util.GetLocalizedString(downloadingText, new object[] { (SimpleBundleManager.instance.GetTotalDownloadProgress() * 100).ToString("00") });
            // The text goes to the overlay at the current zone's index.
            Util.DoReplacements(downloadScreens[ZoneLevel.index], "DownloadProgress", downloadProgress);

            if (SimpleBundleManager.instance.HasDownloadedBundles(BundleDownloadType.All))
            {
                // All bundles are present, so each available zone's overlay is removed and its
                // screen shown. The bounds and null checks cover zones that never got a screen or
                // an overlay.
                bundleDownloading = false;

                for (int i = 0; i < GameData.instance.zoneData.entries.Length; ++i)
                {
                    ZoneLevel zone = GameData.instance.zoneData.entries[i];

                    if (SimpleBundleManager.instance.isLevelAvailable(zone.displayName))
                    {
                        if (i < downloadScreens.Count && downloadScreens[i] != null)
                        {
                            Pool.Destroy(downloadScreens[i]);
                            downloadScreens[i] = null;
                        }

                        if (i < screens.Count && screens[i] != null)
                        {
                            screens[i].gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public override void CallOnceInUpdate()
    {
        Analytics.Screen("Level.Select");

        HidePreviousScreens();
        GUIBackground.instance.gameObject.SetActive(true);

        // The current zone comes from the stored index. Refresh may then advance that index, and
        // SetPage uses the possibly advanced value.
        ZoneLevel.current = GameData.instance.zoneData.entries[ZoneLevel.index];
        Refresh(true);
        list.SetPage(ZoneLevel.index);
        // Only flags the loading screen to close; it fades out once its own minimum time has
        // passed.
        GUILoadingScreen.instance.Hide();
    }

	internal void Refresh(bool refreshLevels)
    {
        GUIBackground.instance.Refresh();
        
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["back"] = new MUIButton.ButtonReplacementData(new MUICallback(BackButtonClicked), null);
        // The header is the zone name and date joined by a space.
        replacements["text"] = Util.GetLocalizedString(ZoneLevel.current.nameEntry) + " " + Util.GetLocalizedString(ZoneLevel.current.dateEntry);
        Util.DoReplacements(GUIBackground.instance.transform, replacements);

        // When the current zone is completed, not yet shown and not the last zone, the index moves
        // to the next zone. shown is set on the still-current completed zone, so this happens only
        // once; e.g. completing zone 0 of 3 moves the index to 1.
        if (ZoneLevel.current.completed && !ZoneLevel.current.shown && ZoneLevel.index < GameData.instance.zoneData.entries.Length - 1)
        {
            ZoneLevel.index++;
            ZoneLevel.current.shown = true;
        }

        if (refreshLevels)
        {
            foreach (GUIZoneScreen zone in screens)
            {
                foreach (GUILevel guiLevel in zone.guiLevels)
                {
                    // Re-seats each level in its slot before refreshing its look.
                    guiLevel.transform.parent = zone.levels[guiLevel.level.index];
                    guiLevel.transform.localPosition = Vector3.zero;
                    guiLevel.Refresh();
                }
            }

            // Reports Level.levelsWon to the LevelsWon challenge category after all levels are
            // refreshed.
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.LevelsWon, Level.levelsWon, null);
        }
	}

    private void AchievementsButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadAchievements);
    }

    private void LoadAchievements()
    {
        GUIAchievementsScreen.instance.gameObject.SetActive(true);
    }

    private void CurrentScreenCallback (int i)
	{
		// Page indices outside the zone list are ignored.
		if (i >= 0 && i < GameData.instance.zoneData.entries.Length) {
			ZoneLevel.index = i;
			ZoneLevel.current = GameData.instance.zoneData.entries [i];

			Analytics.Screen ("Zone." + ZoneLevel.current.nameEntry);

			// With false, a page change updates only the background and header; the level buttons
			// are left as they are.
			Refresh (false);
		}
	}

    private void BackButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(Back);
    }

    public override void Back()
    {
        // Deactivates every managed screen, this one included, before turning the main screen on.
        foreach (Transform screen in GUIManager.instance.screens)
        {
            screen.gameObject.SetActive(false);
        }
        
        GUIMainScreen.instance.gameObject.SetActive(true);
    }
}
