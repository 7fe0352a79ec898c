/*
 * Keeps one persistent GUI manager alive across scene loads. On Start it instantiates the
 * permanent screen prefabs under itself, and it swaps between shell and in-game UI by additively
 * loading UI scenes through SimpleBundleManager while advancing a dialog loading bar. The current
 * field records which screen should stay visible; the Disable methods read it to decide which
 * screen objects remain active. Unseen hint prefabs are spawned after each UI load, and the mail
 * button handler also lives here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef email = 579724813;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef subject = 1685209354;

    /// <summary>
    /// Target screen that the Disable methods keep active; set by SetScreen, and forced to
    /// LottoMain in lotto mode.
    /// </summary>
    internal GUIScreen current;

    /// <summary>
    /// Prefabs assigned in the inspector; null entries are skipped in Start.
    /// </summary>
    public List<Transform> permanentScreens = new List<Transform>();

    /// <summary>
    /// ClearScreens destroys each entry's game object and empties the list before every UI scene
    /// load.
    /// </summary>
    internal List<Transform> loadedScreens = new List<Transform>();
    /// <summary>
    /// Holds the permanent instances except the loading screen, hint manager, both new character
    /// screens and the background.
    /// </summary>
    internal List<Transform> loadedPermanentScreens = new List<Transform>();
    internal static bool areScreensInitialized = false;

    internal List<Transform> screens = new List<Transform>();
    internal List<Transform> popUps = new List<Transform>();

    public static GUIManager instance
    {
        get
        {
            return Singleton<GUIManager>.instance;
        }
    }

    /// <summary>
    /// Because permanent screens are parented to this object, they survive scene loads along with
    /// it.
    /// </summary>
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    private void Start()
    {
        for (int i = 0; i < permanentScreens.Count; i++)
        {
            if (permanentScreens[i] == null)
            {
                continue;
            }
            // Each copy keeps the prefab's position and rotation; resetting the name drops the
            // "(Clone)" suffix Unity adds.
            Transform temp = Instantiate(permanentScreens[i], permanentScreens[i].position, permanentScreens[i].rotation) as Transform;
            temp.parent = this.transform;
            temp.name = permanentScreens[i].name;
            if (temp.GetComponent<GUILoadingScreen>() == null && temp.GetComponent<GUIHintManager>() == null
                && temp.GetComponent<GUINewCharacter>() == null && temp.GetComponent<GUINewCharacterSquad>() == null
                && temp.GetComponent<GUIBackground>() == null)
            {
                loadedPermanentScreens.Add(temp);
            }
            // This runs after each instantiation, so every screen that exists so far gets its
            // initial active state, and the loading screen starts hidden.
            DisablePermanentScreens();
            if (GUILoadingScreen.instance != null)
            {
                GUILoadingScreen.instance.gameObject.SetActive(false);
            }
        }
    }

    public void LoadShellUI()
    {
        // -1 means no dialog, so the coroutine skips the per-frame loading bar updates.
        LoadShellUI(-1);
    }
    public void LoadShellUI(int dialogId)
    {
        if (DebugSettings.LottoMode)
        {
            // Setting current before the load keeps the lotto main screen active in DisableShell.
            current = GUIScreen.LottoMain;
        }
        LoadUIScene("UI_Shell", true, dialogId);
        SpawnShellHints();
    }

    public void LoadInGameUI()
    {
        LoadInGameUI(-1);
    }
    public void LoadInGameUI(int dialogId)
    {
        LoadUIScene("UI_InGame", true, dialogId);
        SpawnInGameHints();
    }

    private void LoadUIScene(string scene, bool additiveLoad, int dialogId)
    {
        LoadScene(scene, additiveLoad, dialogId);
    }
    
    public void ClearScreens()
    {
        for (int i = 0; i < loadedScreens.Count; i++)
        {
            Destroy(loadedScreens[i].gameObject);
        }
        loadedScreens.Clear();
    }
    
    private void LoadScene(string scene, bool additiveLoad, int dialogId)
    {
        // Old screens are destroyed before the new scene starts loading.
        ClearScreens();
        StartCoroutine(LoadLevel_Coroutine(scene, additiveLoad, dialogId));
    }

    private IEnumerator LoadLevel_Coroutine(string scene, bool additiveLoad, int dialogId)
    {
        LevelLoadData load = null;
        if (additiveLoad)
        {
            load = SimpleBundleManager.instance.LoadLevelAdditiveAsync(scene);
        }
        else
        {
            load = SimpleBundleManager.instance.LoadLevelAsync(scene);
        }

        float initialProgress = DialogManager.instance.GetLoadingBarProgress(dialogId);
        // Load progress is mapped onto the remaining part of the bar. Example: an initial value of
        // 0.4 gives a delta of 0.6, so a load progress of 0.5 shows 0.7.
        float deltaProgress = 1.0f - initialProgress;

        while (load.loadProgress < 1.0f)
        {
            if (dialogId != -1)
            {
                DialogManager.instance.UpdateLoadingBar(dialogId, initialProgress + (load.loadProgress * deltaProgress));
            }
            // Waits one frame between progress checks.
            yield return 0;
        }

        DialogManager.instance.UpdateLoadingBar(dialogId, 1.0f);
    }

    private void DisablePermanentScreens()
    {
        // The store screens and squad select stay active only when they are the current screen and
        // no GunThrower instance exists; the other permanent screens are always turned off.
        if (GUIStoreScreen.instance != null) GUIStoreScreen.instance.gameObject.SetActive((current == GUIScreen.Store) && (GunThrower.instance == null));
        if (GUIStoreCategoryScreen.instance != null) GUIStoreCategoryScreen.instance.gameObject.SetActive((current == GUIScreen.Store) && (GunThrower.instance == null));
        if (GUIHintManager.instance != null) GUIHintManager.instance.gameObject.SetActive(false);
        if (GUINewCharacter.instance != null) GUINewCharacter.instance.gameObject.SetActive(false);
        if (GUINewCharacterSquad.instance != null) GUINewCharacterSquad.instance.gameObject.SetActive(false);
        if (GUISummaryScreen.instance != null) GUISummaryScreen.instance.gameObject.SetActive(false);
        if (GUISquadSelectScreen.instance != null) GUISquadSelectScreen.instance.gameObject.SetActive((current == GUIScreen.SquadSelect) && (GunThrower.instance == null));
        if (GUIProfile.instance != null) GUIProfile.instance.gameObject.SetActive(false);
        if (GUIMysteryBoxScreen.instance != null) GUIMysteryBoxScreen.instance.gameObject.SetActive(false);
        if (GUITournamentPrizeScreen.instance != null) GUITournamentPrizeScreen.instance.gameObject.SetActive(false);
        if (GUILoginScreen.instance != null) GUILoginScreen.instance.gameObject.SetActive(false);
        if (GUITransferChoiceScreen.instance != null) GUITransferChoiceScreen.instance.gameObject.SetActive(false);
        if (GUITransferEntryScreen.instance != null) GUITransferEntryScreen.instance.gameObject.SetActive(false);
        if (GUIAchievementsScreen.instance != null) GUIAchievementsScreen.instance.gameObject.SetActive(false);
        if (GUIMysteryContentsScreen.instance != null) GUIMysteryContentsScreen.instance.gameObject.SetActive(false);
    }

    public void DisableShell()
    {
        DisablePermanentScreens();
        if (GUILevelSelectScreen.instance != null) GUILevelSelectScreen.instance.gameObject.SetActive(current == GUIScreen.LevelSelect);
        // The main screen stays active only when it is current and no Preloader exists.
        if (GUIMainScreen.instance != null) GUIMainScreen.instance.gameObject.SetActive((current == GUIScreen.Main) && (Preloader.instance == null));
        if (GUISettingsScreen.instance != null) GUISettingsScreen.instance.gameObject.SetActive(false);
        if (GUITournamentResultsScreen.instance != null) GUITournamentResultsScreen.instance.gameObject.SetActive(false);
        if (GUIAnnouncementScreen.instance != null) GUIAnnouncementScreen.instance.gameObject.SetActive(false);
        if (GUIDailyRewards.instance != null) GUIDailyRewards.instance.gameObject.SetActive(false);
        if (GUIInfoScreen.instance != null) GUIInfoScreen.instance.gameObject.SetActive(false);
        if (GUICollectionScreen.instance != null) GUICollectionScreen.instance.gameObject.SetActive(false);
        if (GUILottoMainScreen.instance != null) GUILottoMainScreen.instance.gameObject.SetActive(current == GUIScreen.LottoMain);
        if (GUILottoFreeLootScreen.instance != null) GUILottoFreeLootScreen.instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each hint prefab not yet listed in hintsViewed is instantiated from the pool and immediately
    /// handed back to Pool.Destroy.
    /// </summary>
    private void SpawnShellHints()
    {
        foreach (var hint in Prefabs.instance.shellHints)
        {
            if (hint != null && !GUIHintManager.hintsViewed.Contains(hint.name))
            {
                Pool.Destroy(Pool.Instantiate(hint).gameObject);
            }
        }
    }

    public void DisableInGame()
    {
        DisablePermanentScreens();
        if (GUIRelayProfile.instance != null) GUIRelayProfile.instance.gameObject.SetActive(false);
        if (GUIBackground.instance != null) GUIBackground.instance.gameObject.SetActive(false);
    }

    private void SpawnInGameHints()
    {
        foreach (var hint in Prefabs.instance.inGameHints)
        {
            if (hint != null && !GUIHintManager.hintsViewed.Contains(hint.name))
            {
                Pool.Destroy(Pool.Instantiate(hint).gameObject);
            }
        }
    }
    
    /// <summary>
    /// Records the target screen, then clears the current zone and all pools before loading the
    /// "Unloader" scene.
    /// </summary>
    public void SetScreen(GUIScreen c)
    {
        current = c;
        ZoneLevel.current = null;
        Pool.DestroyAllPools();
        SimpleBundleManager.instance.LoadLevelAsync("Unloader");
    }

    public void MailButtonClicked(MUIElement element)
    {
        AnalyticsManager.GlobalEvent("Social.InviteFriends", "Email");
        // Opens the platform email composer with a localized recipient and subject, an empty body
        // and a true flag.
        EtceteraAndroid.showEmailComposer(Util.GetLocalizedString(email), Util.GetLocalizedString(subject), string.Empty, true);
    }
}
