/*
 * Holds debug switches on a single persistent object that static properties read and write. The
 * static getters report a switch only while the object exists and is active, so deactivating it
 * turns every switch off at once. Setting a switch to true with no object yet spawns the debug
 * prefab. Each setter then reactivates the object and stores the flag, and some also refresh
 * squads or level screens. Awake, Start and Update reclaim the static reference, and Start and
 * Update deactivate the object when no boolean switch is set.
 */
using UnityEngine;

public class DebugSettings : MonoBehaviour {
    /// <summary>
    /// The most recent DebugSettings to run Awake, Start or Update. It is null until one exists.
    /// </summary>
    static DebugSettings _instance;
    public bool        ownAll = false;
    public bool        ownAllPowers = false;
    public bool        unlockAll = false;
    public bool        unlockAllLevels  = false;
    public bool        disableDeath = false;

    public bool        useDebugOwned = false;
    public bool        useDebugSquad = false;
    public bool        useDebugDifficulty = false;

    public bool        skipHints = false;
    public bool        skipFirstTime = false;
	public bool dontSpawnAvatars = false;
    public bool lottoMode = false;
    public bool showDailyRewardEverytime = false;
    public bool disableRewards = false;
    /// <summary>
    /// Read even while the object is inactive, and not counted by BeingUsed.
    /// </summary>
    public int        debugDifficulty = 0;
    /// <summary>
    /// When left empty, DebugFacebookId falls back to its fixed default.
    /// </summary>
    public string     debugFacebookId = "";

    static DebugSettings instance {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }

	internal static bool OwnAll
	{
		// Reads false when there is no instance or when the instance is inactive.
		get { return instance != null && instance.gameObject.activeSelf  && instance.ownAll; }
		set 
		{
            // Only a true value spawns the prefab, so setting false with no instance does nothing.
            // Unity runs an active prefab's Awake inside Instantiate, which assigns instance, so
            // the check below can already find the new object.
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                // Reactivating matters because the getters ignore an inactive object. A false
                // value on an otherwise unused object is switched off again by the next Update.
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.ownAll = value;
                // Squads are refreshed so that ownership changes show at once.
                Squad.RefreshAll();
            }
		}
	}

    internal static bool OwnAllPowers
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.ownAllPowers; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.ownAllPowers = value;
                Squad.RefreshAll();
            }
        }
    }

	internal static bool UnlockAll
	{
        get { return instance != null && instance.gameObject.activeSelf && instance.unlockAll; }
		set 
		{
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.unlockAll = value;
                Squad.RefreshAll();
            }
		}
	}
	internal static bool UnlockAllLevels
	{
        get { return instance != null && instance.gameObject.activeSelf && instance.unlockAllLevels; }
		set
		{
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.unlockAllLevels = value;
				// Level unlocks refresh zones and the main screen instead of squads. The main
				// screen may not exist yet.
				ZoneLevel.Refresh();
				if (GUIMainScreen.instance != null)
				{
					GUIMainScreen.instance.Refresh();
				}
            }
		}
	}

	internal static bool DisableDeath
	{
        get { return instance != null && instance.gameObject.activeSelf && instance.disableDeath; }
		set
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.disableDeath = value;
                Squad.RefreshAll();
            }
        }
	}

    /// <summary>
    /// This setter and the ones after it store the flag with no refresh. Code reading them sees the
    /// change the next time it checks.
    /// </summary>
    internal static bool UseDebugOwned
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.useDebugOwned; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.useDebugOwned = value;
            }
        }
    }
    internal static bool UseDebugSquad
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.useDebugSquad; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.useDebugSquad = value;
            }
        }
    }
    internal static bool UseDebugDifficulty
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.useDebugDifficulty; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.useDebugDifficulty = value;
            }
        }
    }

    internal static bool SkipHints
	{
        get { return instance != null && instance.gameObject.activeSelf && instance.skipHints; }
		set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.skipHints = value;
            }
        }
	}
	internal static bool SkipFirstTime
	{
		get { return instance != null && instance.gameObject.activeSelf && instance.skipFirstTime; }
		set 
		{
			if (instance == null && Prefabs.instance.debugSettings != null && value) {
				GameObject.Instantiate(Prefabs.instance.debugSettings);
			}
			
			if (instance != null) {
				if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
				instance.skipFirstTime = value;
			}
		}
	}
	internal static bool DontSpawnAvatars
	{
		get { return instance != null && instance.gameObject.activeSelf && instance.dontSpawnAvatars; }
		set 
		{
			if (instance == null && Prefabs.instance.debugSettings != null && value) {
				GameObject.Instantiate(Prefabs.instance.debugSettings);
			}
			
			if (instance != null) {
				if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
				instance.dontSpawnAvatars = value;
			}
		}
	}

    internal static bool LottoMode
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.lottoMode; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.lottoMode = value;
            }
        }
    }

    internal static bool ShowDailyRewardEverytime
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.showDailyRewardEverytime; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.showDailyRewardEverytime = value;
            }
        }
    }

    internal static bool DisableRewards
    {
        get { return instance != null && instance.gameObject.activeSelf && instance.disableRewards; }
        set 
        {
            if (instance == null && Prefabs.instance.debugSettings != null && value) {
                GameObject.Instantiate(Prefabs.instance.debugSettings);
            }
            
            if (instance != null) {
                if (!instance.gameObject.activeSelf) instance.gameObject.SetActive(true);
                instance.disableRewards = value;
            }
        }
    }

    internal static int DebugDifficulty
    {
        // Unlike the switches, this ignores whether the object is active. It is 0 when there is no
        // instance.
        get { return instance == null ? 0 : instance.debugDifficulty; }
    }

    internal static string DebugFacebookId {
        // Falls back to the fixed id when there is no instance or the field is left empty.
        get { return instance == null || instance.debugFacebookId == ""
                    ? "fb12345678"
                    : instance.debugFacebookId; }
    }

    public void Awake() {
        // Persisting across scene loads keeps the switches in force for the whole session.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Start() {
        instance = this;
        // Deactivation also stops Update, so an unused object stays off until a setter reactivates
        // it.
        if (!BeingUsed()) gameObject.SetActive(false);
    }

    public void Update() {
        // Reassigning every frame restores the reference if another DebugSettings has claimed it.
        instance = this;
        if (!BeingUsed()) gameObject.SetActive(false);
    }

    bool BeingUsed() {
        // debugDifficulty and debugFacebookId are not checked, so setting only those lets the
        // object switch itself off. DebugDifficulty still reads its value.
        return ownAll || ownAllPowers || unlockAll || unlockAllLevels || disableDeath || 
               useDebugOwned || useDebugSquad || useDebugDifficulty ||
               skipFirstTime || skipHints || dontSpawnAvatars || lottoMode || showDailyRewardEverytime || disableRewards;
    }
}
