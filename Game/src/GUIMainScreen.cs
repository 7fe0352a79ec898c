/*
 * Runs the main menu screen. ScreenStart binds each named button to a handler through
 * Util.DoReplacements, shows the login state and requests pending gifts. ScreenUpdate then polls
 * for gift results each frame and calls Refresh whenever ClientBigDBManager.Today changes. Most
 * navigation buttons show the loading screen with a callback that only activates the target
 * screen. The tournament button instead runs a chain of callbacks, from StartLoadingTournament to
 * FinishLoadingTournament or CancelLoadingTournament, guarded by the loadingTournament flag. The
 * static flags showRewards, showAnnouncement and playMusic decide which pop-up opens and whether
 * music starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton screen whose hooks (ScreenStart, ScreenUpdate, CallOnceInUpdate,
/// CallOnceAfterLoadingScreen, OnScreenEnabled) are overrides of GUIScreenBase.
/// </summary>
public class GUIMainScreen : GUIScreenBase
{
    /// <summary>
    /// Localized text entries resolved with Util.GetLocalizedString for the login status dialog and
    /// the Facebook error dialogs.
    /// </summary>
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loggingInTextID = 4000011;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef fbAlreadyUsedID = 4000013;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef errorTextID = 216966421;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef facebookLoginFailedTextID = 4000012;

    [RequireType(typeof(MusicPlaylistEntry))]
    public ManagedEntryRef music = 751375676;
    [RequireType(typeof(RealCurrencyPurchaseEntry))]
    public ManagedEntryRef starReward = 1866420459;

    /// <summary>
    /// Not assigned in this class; read by CallOnceAfterLoadingScreen to open daily rewards and by
    /// noPopUps to hold back the tournament hint.
    /// </summary>
    public static bool showRewards;
    public static bool showAnnouncement;    
    public MUIButton button_facebook;
    
    /// <summary>
    /// Starts at DateTime.MinValue, so the first ScreenUpdate sees a different day value and calls
    /// Refresh.
    /// </summary>
    private DateTime lastFrameTime = DateTime.MinValue;
    /// <summary>
    /// Set by CallOnceInUpdate when today's tournament level is unlocked, then consumed by
    /// ScreenUpdate once noPopUps holds, so the hint shows at most once per set.
    /// </summary>
    private bool showTournamentHint;
    /// <summary>
    /// Re-entry guard for the tournament load chain; it is cleared only in FinishLoadingTournament
    /// or CancelLoadingTournament.
    /// </summary>
    private bool loadingTournament;
    
    public static GUIMainScreen instance
    {
        get
        {
            return Singleton<GUIMainScreen>.instance;
        }
    }
    /// <summary>
    /// Starts true and is cleared at the end of every ScreenStart, so music starts only on the
    /// first start unless other code sets it back to true.
    /// </summary>
    public static bool playMusic = true;
    /// <summary>
    /// True only when none of these four screens is active and neither static pop-up flag is set.
    /// </summary>
    private bool noPopUps { get { return !GUIDailyRewards.instance.gameObject.activeSelf && !GUIAnnouncementScreen.instance.gameObject.activeSelf && !GUILoginScreen.instance.gameObject.activeSelf && !GUISummaryScreen.instance.gameObject.activeSelf && !showRewards && !showAnnouncement; } }
    
    public override void ScreenStart()
    {
        // Each key names a target that Util.DoReplacements fills with the value, whether a button
        // callback, a string or a texture.
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["quit_button"] = new MUIButton.ButtonReplacementData(new MUICallback(this.QuitButtonClicked), null);
        replacements["playbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.PlayButtonClicked), null);
        replacements["storebutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.StoreButtonClicked), null);
        replacements["settingsbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.SettingsButtonClicked), null);
        replacements["tournamentbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.TournamentButtonClicked), null);
        replacements["infobutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.InfoButtonClicked), null);
        replacements["collectionbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.CollectionButtonClicked), null);
        // The mail button is handled by GUIManager rather than by this screen.
        replacements["mailbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(GUIManager.instance.MailButtonClicked), null);
        replacements["version"] = MasterObject.build.bundleVersion;
        Debug.Log("Getting: main_title_" + MasterObject.GetLanguage());
        // The title texture is looked up per language, for example "main_title_" plus the language
        // code; if no asset is found, the main_title key is simply not set.
        MUITextureAsset texture = AssetManager.GetAsset<MUITextureAsset>("main_title_" + MasterObject.GetLanguage(), false);
        if (texture != null)
        {
            replacements["main_title"] = texture;
        }

        // RefreshLogin applies its own replacement pass right away, before the main batch at the
        // end of this method.
        RefreshLogin();

        replacements["freestarsbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(this.FreeStarsButtonClicked), null);
        // Both gift requests are only started here; their results are picked up later by polling
        // in ScreenUpdate.
        RalratiaBinding.requestRalratiaGift();
        GiftManager.GetGifts();
        
        Util.DoReplacements(this.transform, replacements);

        // button_facebook is optional, so it is null-checked here and again in ScreenUpdate.
        if (button_facebook != null)
        {
            button_facebook.SetClickCallback(new MUICallback(OnFacebookButtonClicked));
        }

        // An anonymous user who has already played is shown the login screen on every ScreenStart.
        if (EVTALIALogin.IsAnonymousUser == true && GameData.instance.firstTimePlayed == false)
        {
            GUILoginScreen.instance.gameObject.SetActive(true);
        }
        
        MusicPlaylistEntry musicPlaylist = JsonManager.GetItem<MusicPlaylistEntry>(music);
        if (playMusic && musicPlaylist != null)
        {
            MusicManager.Play(musicPlaylist.displayName);
        }
        // Cleared even when no playlist was found, so a missing entry also prevents later
        // attempts.
        playMusic = false;

    }

    /// <summary>
    /// Sets the login toggle and username text by login state: anonymous users get toggle off and
    /// an empty name on their first play, otherwise toggle on with a warning text; logged-out users
    /// get toggle off; logged-in users get toggle on and EVTALIALogin.MyUserName.
    /// </summary>
    public void RefreshLogin()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        if (EVTALIALogin.IsAnonymousUser == true)
        {
            if (GameData.instance.firstTimePlayed == true)
            {
                replacements["login_toggle"] = false;
                replacements["username"] = string.Empty;
            }
            else
            {
                replacements["login_toggle"] = true;
                replacements["username"] = "DEBUG WARNING ANONYMOUS LOGIN";
            }
        }
        else if (EVTALIALogin.loggedIn == false)
        {
            replacements["login_toggle"] = false;
            replacements["username"] = "DEBUG WARNING NOT LOGGED IN";
        }
        else
        {
            replacements["login_toggle"] = true;
            replacements["username"] = EVTALIALogin.MyUserName;
        }
        Util.DoReplacements(this.transform, replacements);
    }
    
    /// <summary>
    /// Does nothing while the summary screen is active. Otherwise it shows banner "2498" and opens
    /// at most one pop-up, with daily rewards taking priority over the announcement.
    /// </summary>
    public override void CallOnceAfterLoadingScreen()
    {
        if (!GUISummaryScreen.instance.gameObject.activeSelf)
        {
            RalratiaBinding.showBannerID("2498");
            Debug.Log("Small Botton Banner Called");

            if (showRewards)
            {
                GUIDailyRewards.instance.gameObject.SetActive(true);
            }
            else if (showAnnouncement)
            {
                GUIAnnouncementScreen.instance.gameObject.SetActive(true);
            }
        }
    }

    public override void ScreenUpdate()
    {
        // Refresh runs only when the day value changes, not every frame.
        DateTime curTime = ClientBigDBManager.Today;
        if (lastFrameTime != curTime)
        {
            lastFrameTime = curTime;
            Refresh();
        }

        string cpi;
        // The out parameter carries the gift JSON when a result is ready; ApplyRalratiaGift parses
        // it.
        if (RalratiaBinding.getRalratiaGiftResult(out cpi) == true)
        {
            ApplyRalratiaGift(cpi);
        }
        if (GiftManager.receivedGiftAmount > 0 || GiftManager.receivedGiftItems.Count > 0)
        {
            // ApplyCSGift zeroes the amount and clears the item list, so the same gift is not
            // granted again next frame.
            ApplyCSGift();
        }

        if (button_facebook != null)
        {
            // The Facebook button is hidden when Facebook is already connected or the user is
            // anonymous.
            bool vis = true;
            if (EVTALIALogin.facebookConnected || EVTALIALogin.IsAnonymousUser)
            {
                vis = false;
            }
            button_facebook.gameObject.SetActive(vis);
        }

        // The hint waits until no pop-up is open, so it never overlaps rewards, announcement,
        // login or summary.
        if (showTournamentHint && noPopUps)
        {
            GUIHintManager.instance.Show(Prefabs.instance.hints.tournamentUnlocked);
            showTournamentHint = false;
        }
    }

    /// <summary>
    /// Looks up today's tournament level and sets three toggles: the tournament button follows
    /// whether that level is unlocked, the alert follows whether tournament results are available,
    /// and the free-stars button follows whether the offerwall is enabled.
    /// </summary>
    public void Refresh()
    {
        Level child = JsonManager.GetItem<Level>(TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).level);
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["tournamentbutton_toggle"] = child.unlocked;
        replacements["alert_toggle"] = TournamentManager.instance.TournamentResultsAreAvailable();
        replacements["freestarsbutton_toggle"] = RalratiaBinding.GetOfferwallEnabled();
        Util.DoReplacements(this.transform, replacements);
    }

    /// <summary>
    /// Runs once after the screen is shown. It hides the background's console, which
    /// OnScreenEnabled(false) turns back on, arms the tournament hint, refreshes the toggles and
    /// finally hides the loading screen.
    /// </summary>
    public override void CallOnceInUpdate()
    {
        Analytics.Screen("Main");
        HidePreviousScreens();
        
        GUIBackground.instance.gameObject.SetActive(true);
        Util.DoReplacements(GUIBackground.instance.transform, "console_toggle", false);
        
        Level level = JsonManager.GetItem<Level>(TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).level);
        if (level.unlocked)
        {
            showTournamentHint = true;
        }

        Refresh();

        GUILoadingScreen.instance.Hide();
    }
    
    private void TournamentButtonClicked(MUIElement element)
    {
        // Logged-out users get a yes/no dialog instead; its yes callback, FacebookToTournament,
        // starts the same load without checking login again.
        if (EVTALIALogin.loggedIn)
        {
            StartLoadingTournament();
        }
        else
        {
            GunfighterDialog.instance.DoYesNoDialog(Util.GetLocalizedString(TournamentManager.instance.tournamentUnavailableMessage), new MUICallback(FacebookToTournament));
        }

        // Banner "2498" is freed whichever branch ran; the other navigation buttons do the same.
        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
    }

    private void InfoButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadInfo);

        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
    }

    private void CollectionButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadCollection);

        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
    }

    private void FreeStarsButtonClicked(MUIElement element)
    {
        RalratiaBinding.showOfferScreen();
    }

    private void SettingsButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadSettings);

        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
    }

    private void StoreButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadStore);

        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
    }
    
    /// <summary>
    /// The chosen loader runs only if the network check succeeds. firstTimePlayed picks between the
    /// first-time setup and level select.
    /// </summary>
    private void PlayButtonClicked(MUIElement element)
    {
    	NetworkManager.instance.CheckNetworkReachable(delegate {
	        if (GameData.instance.firstTimePlayed == false)
	        {
	            GUILoadingScreen.instance.Show(LoadLevelSelect);
	        }
	        else
	        {
	            GUILoadingScreen.instance.Show(LoadFirstTime);
	        }
    	}, delegate {
    		GeneratedPlugin.DebugLog("Internet not reachable!");
    		NetworkManager.instance.DisplayInternetUnreachable();
    	});
        // The banner is freed at once, without waiting for the network check callback.
        if (RalratiaBinding.existBannerID("2498"))
        {
            RalratiaBinding.freeBannerID("2498");
        }
	}
    
    private void OnFacebookButtonClicked(MUIElement elem)
    {
        // The status dialog stays open until one of the AddFacebook callbacks closes it.
        DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(loggingInTextID));
        EVTALIALogin.instance.AddFacebook(delegate
        {
            if (EVTALIALogin.facebookConnected)
            {
                button_facebook.gameObject.SetActive(false);
            }
            DialogManager.instance.CloseDialog(true);
        }, delegate (string errorMessage)
        {
            DialogManager.instance.CloseDialog(true);
            // The "FacebookIdAlreadySet" error offers a yes/no dialog wired to
            // GUITransferEntryScreen's Facebook handler; any other error shows a generic failure
            // dialog.
            if (errorMessage == "FacebookIdAlreadySet")
            {
                GunfighterDialog.instance.DoYesNoDialog(Util.GetLocalizedString(fbAlreadyUsedID),
                    new MUICallback(GUITransferEntryScreen.instance.FacebookButtonClicked));
            }
            else
            {
                DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(facebookLoginFailedTextID),
                    Util.GetLocalizedString(errorTextID), null);
            }
        });
        GeneratedPlugin.DebugLog("Facebook button Clicked on main screen");
    }
    
    private void FacebookToTournament(MUIElement elem)
    {
        GeneratedPlugin.DebugLog("Facebook to tournament");
        StartLoadingTournament();
    }
        
    /// <summary>
    /// First step of the tournament chain; a second click while a load is running only logs a
    /// warning.
    /// </summary>
    private void StartLoadingTournament()
    {
        if (loadingTournament)
        {
            GeneratedPlugin.DebugLogWarning("Already loading tournament!");
            return;
        }

        loadingTournament = true;

        GUILoadingScreen.instance.Show(GearsReadyLoadingTournament);
    }

    /// <summary>
    /// Runs as the loading screen callback. If results are pending, tournament rewards are checked
    /// first, and failure leads to CancelLoadingTournament.
    /// </summary>
    private void GearsReadyLoadingTournament()
    {
        if (TournamentManager.instance.TournamentResultsAreAvailable())
        {
            TournamentManager.instance.CheckTournamentRewards(RewardsDoneLoadingTournament, CancelLoadingTournament);
        }
        else
        {
            RewardsDoneLoadingTournament();
        }
    }

    /// <summary>
    /// The level must be set current before the leaderboard update, which either finishes or
    /// cancels the chain.
    /// </summary>
    private void RewardsDoneLoadingTournament()
    {
        // Setup the level data for the previewed tournament level.
        Level level = JsonManager.GetItem<Level>(TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).level);
        level.SetCurrent();

        GUISummaryScreen.UpdateLeaderboard(TournamentReadyLoadingTournament, CancelLoadingTournament);
    }

    private void TournamentReadyLoadingTournament()
    {
        FinishLoadingTournament();
    }

    /// <summary>
    /// Failure exit of the chain: clears the guard so the button works again, refreshes the
    /// toggles, shows the unavailable dialog and hides the loading screen.
    /// </summary>
    private void CancelLoadingTournament()
    {
        loadingTournament = false;
        Refresh();
        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(TournamentManager.instance.tournamentUnavailableMessage),
            Util.GetLocalizedString(TournamentManager.instance.tournamentUnavailableTitle), null);

        GUILoadingScreen.instance.Hide();
    }

    /// <summary>
    /// Success exit of the chain: clears the guard and opens today's tournament level through its
    /// ClickCallback before hiding the loading screen.
    /// </summary>
    private void FinishLoadingTournament()
    {
        loadingTournament = false;
        
        Level level = JsonManager.GetItem<Level>(TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).level);
        level.ClickCallback(null);

        Refresh();

        GUILoadingScreen.instance.Hide();
    }
    
    /// <summary>
    /// Order matters here. GetFirstUnlockedLevel reads ZoneLevel.current, so the zone is set first,
    /// and GetStartingOwnedGunFighters sizes its array from the old Squad.current before the
    /// assignment replaces it. Clearing firstTimePlayed sends the next Play click to level select.
    /// </summary>
    private void LoadFirstTime()
    {
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.GunFightersOwned, GunFighter.count);
        GameData.instance.firstTimePlayed = false;
        ZoneLevel.current = GetFirstUnlockedZone();
        Level.current = GetFirstUnlockedLevel();
        Squad.current = GetStartingOwnedGunFighters();
        Pool.DestroyAllPools();
        SimpleBundleManager.instance.LoadLevelAsync("Unloader");
    }
    
    /// <summary>
    /// Returns the first unlocked zone in zoneData order, or null with a warning if none is
    /// unlocked.
    /// </summary>
    private ZoneLevel GetFirstUnlockedZone()
    {
        foreach (ZoneLevel zone in GameData.instance.zoneData.entries)
        {
            if (zone.unlocked)
            {
                return zone;
            }
        }
        GeneratedPlugin.DebugLogWarning("No unlocked zone found.");
        return null;
    }
    
    /// <summary>
    /// Scans the levels of ZoneLevel.current in order and returns the first unlocked one, or null
    /// with a warning.
    /// </summary>
    private Level GetFirstUnlockedLevel()
    {
        foreach (ManagedEntryRef levelId in ZoneLevel.current.levels)
        {
            Level level = JsonManager.GetItem<Level>(levelId);
            if (level.unlocked)
            {
                return level;
            }
        }
        GeneratedPlugin.DebugLogWarning("No unlocked level found.");
        return null;
    }
    
    /// <summary>
    /// Fills a squad the size of the current one with owned fighter ids, walking squadData entries
    /// and their ids in order and stopping when full; unused slots stay 0. Example: with three
    /// slots, entries [A owned, B not] and [C owned] give [A.id, C.id, 0].
    /// </summary>
    private int[] GetStartingOwnedGunFighters()
    {
        int[] squad = new int[Squad.current.Length];
        for (int i = 0, j = 0; i < GameData.instance.squadData.entries.Length && j < Squad.current.Length; i++)
        {
            for (int k = 0; k < GameData.instance.squadData.entries[i].ids.Length && j < Squad.current.Length; k++)
            {
                GunFighter gunFighter = JsonManager.GetItem<GunFighter>(GameData.instance.squadData.entries[i].ids[k]);
                if (gunFighter.owned)
                {
                    squad[j++] = gunFighter.id;
                }
            }
        }
        return squad;
    }

    /// <summary>
    /// Expects a "gift" array whose objects carry numeric "value" strings, and grants their sum
    /// once as starReward. Example: values "5" and "10" grant 15.
    /// </summary>
    private void ApplyRalratiaGift(string cpi)
    {
        Hashtable ht = MiniJsonExtensions.hashtableFromJson(cpi);
        ArrayList gifts = (ArrayList)ht["gift"];
        int totalStars = 0;
        for (int j = 0; j < gifts.Count; j++)
        {
            Hashtable gift = (Hashtable)gifts[j];
            totalStars += int.Parse((string)gift["value"]);
        }
        GUIRewardsManager.GiveReward(starReward, totalStars, Prefabs.instance.hints.reward);
    }

    private void ApplyCSGift()
    {
        // The amount is zeroed before the reward is given, so the ScreenUpdate check does not fire
        // again for it.
        int amount = GiftManager.receivedGiftAmount;
        if (amount > 0)
        {
            GiftManager.receivedGiftAmount = 0;
            GUIRewardsManager.GiveReward(starReward, amount, Prefabs.instance.hints.reward);
        }

        if (GiftManager.receivedGiftItems.Count > 0)
        {
            for (int i = 0; i < GiftManager.receivedGiftItems.Count; i++)
            {
                // In each pair, Key is the count and Value is the reward type passed to
                // GiveReward.
                int count = GiftManager.receivedGiftItems[i].Key;
                int type = GiftManager.receivedGiftItems[i].Value;
                GUIRewardsManager.GiveReward(type, count, Prefabs.instance.hints.reward);
            }
            GiftManager.receivedGiftItems.Clear();
        }
    }

    /// <summary>
    /// Restores the background console that CallOnceInUpdate hid, once this screen is disabled.
    /// </summary>
    public override void OnScreenEnabled(bool on)
    {
        if (!on)
        {
            Util.DoReplacements(GUIBackground.instance.transform, "console_toggle", true);
        }
    }
    
    /// <summary>
    /// The Load methods are loading-screen callbacks; each only activates its target screen.
    /// </summary>
    private void LoadCollection()
    {
        GUICollectionScreen.instance.gameObject.SetActive(true);
    }

    private void LoadStore()
    {
        GUIStoreCategoryScreen.instance.gameObject.SetActive(true);
    }

    private void LoadLevelSelect()
    {
        GUILevelSelectScreen.instance.gameObject.SetActive(true);
    }
    
    private void LoadSettings()
    {
        GUISettingsScreen.instance.gameObject.SetActive(true);
    }

    private void LoadInfo()
    {
        GUIInfoScreen.instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Delegates quitting to the confirmation dialog of AndroidBackButtonManager.
    /// </summary>
    private void QuitButtonClicked(MUIElement element)
    {
        AndroidBackButtonManager.instance.QuitGameDialog();
    }
}
