/*
 * Runs one stage of a wave-based gunfight. It spawns the player's squad, picks enemy setups by
 * difficulty, spawns enemies and schedules their shots, drops pickups, tracks score and challenge
 * progress, drives camera zooms and decides when the stage ends. Update is the hub: each frame it
 * waits through start-up, intro, story pages and pause screens, then advances the current setup
 * through SetupInProgress and UpdateSpawnSetup; when the waves run out it either hands players,
 * pickups and level flow to switchToSpawner through SwitchFrom, or calls GameOver. Spawning, shot
 * scheduling and the free-location test all share livingEnemies and queuedSpawns, so both present
 * and pending enemies are taken into account. Score events go to the active fighter and are summed
 * over allPlayers for challenge categories, and SetFinalValues writes the totals to GameData once
 * after GameOver; in the editor Update only keeps the zone planes and zone bounds in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// Runs in the editor as well, so Awake, Start and Update each check Application.isPlaying before
/// touching game state.
/// </summary>
[ExecuteInEditMode]
public class EnemySpawner : MonoBehaviour
{
	/// <summary>
	/// Read by the static ChallengeCompleted handler through GunThrower's current spawner.
	/// FinishStarting also uses it to choose between activating level challenges and setting all
	/// level goals.
	/// </summary>
	internal bool endlessMode = false;

    public EnemySpawner skipTo = null;
    public List<Transform> storyPrefabs = new List<Transform>();
    /// <summary>
    /// Story page instances created by StoryUpdate, with only one page active at a time; while any
    /// exist, UpdateInputEnabled keeps player input off.
    /// </summary>
    internal List<Transform> spawnedStories = new List<Transform>();
    public bool showGoals = false;
    /// <summary>
    /// SwitchFrom reads these two flags on the spawner that follows the one now starting, and uses
    /// them to toggle the HUD's wave banners.
    /// </summary>
    public bool secondToLastWave = false;
    public bool lastWave = false;
    /// <summary>
    /// Set by EndStory. Once it is true, Update chooses no further setups on this spawner and goes
    /// straight to the hand-off or game over.
    /// </summary>
    internal bool storyPlayed = false;
    /// <summary>
    /// Set by the Next button; StoryUpdate consumes it to advance exactly one page.
    /// </summary>
    private bool next = false;

    /// <summary>
    /// SwitchFrom copies this base value into modifiedSpeedMultiplier before applying the loop
    /// bonus.
    /// </summary>
    public float enemySpeedMultiplier = 1.0f;
	internal float modifiedSpeedMultiplier = 1.0f; //speed multiplier combined with loop bonus
    /// <summary>
    /// CameraZoomUpdate sets this to the player's desiredEnemyTimeScale, or to 0 while the summary
    /// screen is up.
    /// </summary>
    internal float temporaryEnemySpeedScale = 1; //temporary mulitiplier, generally freeze powerups
    /// <summary>
    /// Effective enemy speed factor. Example: a looped multiplier of 1.21 and a freeze scale of 0.5
    /// give 0.605.
    /// </summary>
    public float EnemySpeedScale 
    {
        get
        {
            return modifiedSpeedMultiplier * temporaryEnemySpeedScale;
        }
    }

    public List<EnemySetup> setups;
    /// <summary>
    /// When set, ChooseNewSetup always picks debugSetup instead of a random setup filtered by
    /// difficulty. With loopDebugSetup also set, FinishStarting puts the wave countdown at 9999 so
    /// the setup keeps repeating.
    /// </summary>
    public bool useDebugSetup;
    public bool debugEnemyIdle;
    public bool loopDebugSetup;
    public EnemySetup debugSetup;
    public bool debugSkipIntro;
    /// <summary>
    /// When above zero, Update makes the player shoot every enemy each time debugShootTimer passes
    /// this many seconds.
    /// </summary>
    public float debugShootTime;
    internal float debugShootTimer;
    public bool debugShootLeftToRight;

    public List<Transform> playerPrefabs;

    /// <summary>
    /// Position of the first squad member and the fallback swap-in location. Its rotation is used
    /// for every squad member.
    /// </summary>
    public Transform playerSpawn;
    /// <summary>
    /// Squad member i may stand at entry i - 1 when that entry passes FinishStarting's bounds test;
    /// otherwise the member uses playerSpawn.
    /// </summary>
    public List<Transform> extraPlayerSpawns;
	
	public float playerAngle;
	public float enemyAngle;

    /// <summary>
    /// Both lists are filled from the same spawned squad in FinishStarting and are shared by
    /// reference with the next spawner in SwitchFrom. Score totals iterate allPlayers, while
    /// liveness checks and swapping iterate currentPlayers.
    /// </summary>
    public List<GunEnemy> currentPlayers = new List<GunEnemy>();
    public List<GunEnemy> allPlayers = new List<GunEnemy>();
    /// <summary>
    /// Enemies spawned by SpawnSetup. Update drops null or inactive entries each frame before any
    /// spawning decision reads the count.
    /// </summary>
    public List<GunEnemy> livingEnemies = new List<GunEnemy>();
    /// <summary>
    /// activePickups gains every pickup created by SpawnPickup. At the end of a wave Update caps
    /// their expiry and waits while any remain.
    /// </summary>
    public List<Pickup> pickups = new List<Pickup>();
    public List<Pickup> activePickups = new List<Pickup>();
    public bool useBossMeter;
    public int bossHearts;
    /// <summary>
    /// The squad member currently in play; every Score method and most per-frame checks act on it.
    /// </summary>
    public GunEnemy player;
    public int curPlayerIndex = 0;

    public List<Zone> zones;
    /// <summary>
    /// Set by ScoreCombo whenever a combo closes.
    /// </summary>
    protected bool comboEnd;
    protected IShootable comboEndTarget;
    /// <summary>
    /// ScoreCombo hands the banked combo score and the banked pickups to this enemy.
    /// </summary>
    internal GunEnemy lastKilled;
    public Camera camera;
    /// <summary>
    /// In SwitchFrom the player is swapped in at playerSpawn only when this is set and the camera
    /// actually changes.
    /// </summary>
    public bool respawnPlayerOnSwitch;
    /// <summary>
    /// Once numberOfWavesToSwitchAfter setups have been started, Update hands over to
    /// switchToSpawner, or ends the game when it is null. A count of zero lets setups keep coming
    /// without a limit.
    /// </summary>
    public EnemySpawner switchToSpawner;
    public int numberOfWavesToSwitchAfter;
    public bool useZoneEndAnimation;
    /// <summary>
    /// When the next spawner switches in from this one, GunThrower's loop count goes up. That
    /// raises enemy speed and enables loop replacement of enemies.
    /// </summary>
    public bool endlessLoopPoint;
    /// <summary>
    /// Blend duration that Update passes to the next spawner's SwitchFrom.
    /// </summary>
    public float cameraSwitchTime = 1f;
    /// <summary>
    /// Setups still to start before the hand-off; it is decremented each time Update calls
    /// ChooseNewSetup.
    /// </summary>
    internal int waveCountdown;
    /// <summary>
    /// Setup currently being played, null between waves. UpdateSpawnSetup clears it when nothing
    /// more is pending.
    /// </summary>
    private EnemySetup curSpawningSetup;
    /// <summary>
    /// Countdown and boss hit-point pool for Timed and Boss setups, both loaded by ChooseNewSetup.
    /// DoBossDamage zeroes both when the pool runs out.
    /// </summary>
    internal float remainingTime;
    internal float remainingBossHp;
    /// <summary>
    /// Level flow data holding the random and loop replacement tables that SpawnSetup uses.
    /// </summary>
    internal LevelFlow flow;
    /// <summary>
    /// Spawns with a positive delay waiting to appear. They count as active enemies when a setup is
    /// filled, and LocationIsFree checks their destinations.
    /// </summary>
    private List<QueuedSpawn> queuedSpawns = new List<QueuedSpawn>();
    /// <summary>
    /// Pickup bundles from max-combo kills, which UpdateQueuedDrops releases after coinDropDelay.
    /// </summary>
    private List<QueuedDrops> queuedDrops = new List<QueuedDrops>();
    /// <summary>
    /// Seconds Update waits after the intro fighters have left before play starts; SwitchFrom sets
    /// it to zero.
    /// </summary>
    public float startTimer = 1f;
    /// <summary>
    /// starting blocks gameplay in Update until the intro ends. startFinished stays false until
    /// FinishStarting reaches its end, and Update calls FinishStarting again while it is false.
    /// </summary>
    internal bool starting;
    private bool startFinished = true;
    /// <summary>
    /// Seconds since the current setup started. Only Normal setups advance it, and it is compared
    /// with each spawn's delay.
    /// </summary>
    private float spawningTime;
    internal bool gameOver;
    /// <summary>
    /// Set by SwitchFrom so that Start, when it runs on a newly enabled spawner, does not build a
    /// second squad.
    /// </summary>
    private bool skipSetup;
    /// <summary>
    /// Camera blend countdown and its full length, both set by SwitchFrom. While switchTimer is
    /// above zero, Update does nothing but blend the camera.
    /// </summary>
    private float switchTimer;
    private float switchTime = 1f;
    /// <summary>
    /// Camera pose captured at start or at a switch. CameraZoomUpdate returns the main camera to
    /// this pose whenever no zoom is active.
    /// </summary>
    private Camera prevCamera;
    internal Vector3 cameraLoc;
    private Quaternion cameraRot;
    private float cameraFov;
    /// <summary>
    /// gameOverCamPercent counts down from gameOverStartPercent to 0 in GameOverMan and drives the
    /// closing camera move. gameOverTime records when GameOver ran.
    /// </summary>
    private float gameOverCamPercent;
    private readonly float gameOverStartPercent = 0.75f;
    private float gameOverTime;
    /// <summary>
    /// win is true when any level goal is complete or a lotto row is full; alive is the argument
    /// GameOver received. Either one leads to the summary screen, neither leads to the relay
    /// profile.
    /// </summary>
    private bool win;
    private bool alive;
    /// <summary>
    /// Makes HideGoals act only once, so an endless run spends a single tournament ticket.
    /// </summary>
    private bool ticketSpent;
    /// <summary>
    /// Update checks these each frame. While swapInCalled is set, the player is swapped in at
    /// swapInLoc, and swapInInvuln chooses whether it is invulnerable.
    /// </summary>
    internal bool swapInCalled;
    internal bool swapInInvuln;
    /// <summary>
    /// Smallest gap in seconds that ScheduleShootTime allows between two enemies' shots.
    /// </summary>
    public float minShootInterval;
    public ZoomParameters zoomParameters;
    /// <summary>
    /// Wait before the next setup once a wave is clear. Update only ever resets it to 0, so the
    /// next setup starts on the first frame it goes negative.
    /// </summary>
    private float spawnTimer;
    /// <summary>
    /// Player centre captured when the zoom target changes, so the zoom framing does not follow a
    /// moving player.
    /// </summary>
    private Vector3 zoomHoldPlayerLoc;
    /// <summary>
    /// Set by ScoreHit. ScoreUpdate passes it to ScoreCombo when an automatic gun's combo lapses.
    /// </summary>
    protected GunEnemy lastShotTarget;
    public Transform swapInLoc;

    internal static bool characterNotDead = true; //used to tell animations that their character died during THIS frame, for purposes of animation state updates

    /// <summary>
    /// Pixel margin at each side of the screen that LocationIsFree rejects for movers without a
    /// zone.
    /// </summary>
    public static float screenEdgeWidth = 100;

    /// <summary>
    /// Swaps coordinates so that each zone's nearLeft holds the smaller x and y and farRight the
    /// larger, which GetZoneForPoint's range tests and the gizmo rectangles assume. Example:
    /// nearLeft (8,2) and farRight (3,6) become (3,2) and (8,6).
    /// </summary>
    void Awake()
    {
        if (!Application.isPlaying)
        {
            return;
        }
        for (int i = 0; i < zones.Count; i++)
        {
            var zone = zones[i];
            if (zone.nearLeft.x > zone.farRight.x)
            {
                var swap = zone.nearLeft.x;
                zone.nearLeft.x = zone.farRight.x;
                zone.farRight.x = swap;
            }
            if (zone.nearLeft.y > zone.farRight.y)
            {
                var swap = zone.nearLeft.y;
                zone.nearLeft.y = zone.farRight.y;
                zone.farRight.y = swap;
            }
        }
        // Locks the application's frame rate at 60.
        Application.targetFrameRate = 60;
        starting = false;
    }

    /// <summary>
    /// Coroutine that yields one frame at a time until MasterObject reports initialized, then turns
    /// on the camera and builds the squad. A spawner brought in through SwitchFrom skips all of it,
    /// because skipSetup is set before it is enabled.
    /// </summary>
    public IEnumerator Start()
    {
        if (Application.isPlaying && !skipSetup)
        {
            while (!MasterObject.initialized)
            {
                yield return 0;
            }
            starting = true;
            startFinished = false;
            if (!camera.gameObject.activeSelf)
            {
                camera.gameObject.SetActive(true);
            }
            if (GunfightHud.instance != null)
            {
                GunfightHud.instance.playerChanged = true;
            }
            FinishStarting();
        }
    }

    /// <summary>
    /// Cleans the setups in place. Null setups and null spawns are removed, with the index stepped
    /// back so the next entry is not skipped. Boss setups are forced to at least 1 hit point and to
    /// have a boss spawn, and non-Boss setups lose any boss hit points; each repair is logged as an
    /// error.
    /// </summary>
    public void ValidateSetups()
    {
        for(int i = 0; i < setups.Count; i++)
        {
            if (setups[i] == null)
            {
                setups.RemoveAt(i);
                i--;
                continue;
            }

            var setup = setups[i];
            var hasBoss = false;
            // The scan stops at the first boss spawn, so entries after it are not checked for
            // null.
            for(int j = 0; j < setup.spawns.Count; j++)
            {
                if(setup.spawns[j] == null)
                {
                    setup.spawns.RemoveAt(j);
                    j--;
                    continue;
                }

                var spawn = setup.spawns[j];
                if (spawn.isBoss)
                {
                    hasBoss = true;
                    break;
                }
            }

            if (setup.type == SpawnType.Boss)
            {
                if(setup.bossHitPoints == 0)
                {
                    Debug.LogError("Setup " + setup.name + " is a Boss type setup but boss HP is zero.");
                    setup.bossHitPoints = 1;
                }
                if(!hasBoss)
                {
                    Debug.LogError("Setup " + setup.name + " is a Boss type setup but there are no bosses spawned.");
                    // When no spawn is marked as the boss, the first spawn is promoted; an empty
                    // spawn list is left as it is.
                    if(setup.spawns.Count > 0)
                    {
                        setup.spawns[0].isBoss = true;
                    }
                }
            }
            else
            {
                // Boss spawns in a non-Boss setup are only reported, not changed.
                if(hasBoss)
                {
                    Debug.LogError("Setup " + setup.name + " is not a Boss type setup but there are are bosses spawned.");
                }
                if(setup.bossHitPoints > 0)
                {
                    Debug.LogError("Setup " + setup.name + " is not a Boss type setup but boss HP is set.");
                    setup.bossHitPoints = 0;
                }
            }
        }
    }

    /// <summary>
    /// Builds the squad and links it into shared systems. When GameData's squad has gunfighters,
    /// their prefabs replace the inspector list. Each prefab is spawned, marked as a player owned
    /// by this spawner, given a zone and given its gunfighter data. The first one becomes the
    /// active player; then the camera pose is stored, the level and challenges are loaded, and
    /// ScoreSwapIn marks that first fighter as used.
    /// </summary>
    public void FinishStarting()
    {
        var playerPrefabs = this.playerPrefabs;
        var squadGunFighters = new List<GunFighter>();

        if (GameData.instance != null)
        {
            squadGunFighters = GameData.instance.GetSquadGunfighters();
            if (squadGunFighters.Count > 0)
            {
                playerPrefabs = new List<Transform>();
                for (int i = 0; i < squadGunFighters.Count; i++)
                {
                    Transform prefab = null;
                    prefab = AssetManager.GetAsset<Transform>(squadGunFighters[i].prefab);

                    // An asset missing from the asset manager is logged and skipped, so that
                    // fighter gets no instance.
                    if (prefab == null)
                    {
                        Debug.LogError("no prefab found for " + squadGunFighters[i].displayName + " in the asset manager.");
                        continue;
                    }
                    playerPrefabs.Add(prefab);
                }
            }
            else
            {
                Debug.LogWarning("Game data has no gunfighters!");
            }
        }

        allPlayers.Clear();
        currentPlayers.Clear();

        for (int i = 0; i < playerPrefabs.Count; i++)
        {
            var loc = playerSpawn.position;

            // Squad member 0 always stands at playerSpawn. Later members use extraPlayerSpawns[i -
            // 1] when the bounds test passes and the entry is set.
            if (i > 0 && i < extraPlayerSpawns.Count - 1 && extraPlayerSpawns[i - 1] != null)
            {
                loc = extraPlayerSpawns[i - 1].position;
            }

            var player = Pool.Instantiate(playerPrefabs[i], loc, playerSpawn.rotation).GetComponent<GunEnemy>();
            allPlayers.Add(player);
            currentPlayers.Add(player);
            player.isEnemy = false;
            player.spawner = this;
            player.zone = GetZoneForPoint(loc);

            // Fighters from the inspector list have no squad entry here, so they only log an
            // error.
            if (i < squadGunFighters.Count && squadGunFighters[i] != null)
            {
                player.ApplyGunFighterData(squadGunFighters[i]);
            }
            else
            {
                Debug.LogError(player.name + " gunFighter is null.");
            }

            // Only the first fighter stays on screen. The others are flagged to despawn once their
            // entry animation ends (after ApplyGunFighterData, which clears the flag).
            if (i > 0)
            {
                player.despawnAfterAnim = true;
            }
        }
        // The first spawned fighter starts as the active player, and the default swap-in location
        // is the spawn point.
        this.player = currentPlayers[0];
        swapInLoc = playerSpawn;
        GunThrower.instance.spawner = this;
        // GunThrower is pointed at this spawner; both the static ChallengeCompleted check and
        // GameOverMan's camera target read it back from there.
        GunThrower.instance.SetTrail(this.player.gun.trail);

        // Counts setups until the hand-off. A value of 9999 keeps a looping debug setup running
        // without reaching a switch in practice.
        waveCountdown = numberOfWavesToSwitchAfter;
        if (loopDebugSetup && useDebugSetup)
        {
            waveCountdown = 9999;
        }

        // The stored pose is the rest pose that zooms blend from and return to.
        cameraLoc = camera.transform.position;
        cameraRot = camera.transform.rotation;
        cameraFov = camera.fieldOfView;

        //new HUD uses the mask
        camera.cullingMask &= ~MUISystem.instance.HudMask;

        // Loads the level record from GameData's current level reference when no level has been
        // set yet.
        if (Level.current == null)
        {
            Level.current = JsonManager.GetItem<Level>((int)GameData.instance.curLevelDataRef);
        }
        flow = Level.current.flow;

        // Endless runs have the level activate challenges with 3; all other runs set every level
        // goal.
        if (endlessMode)
        {
            Level.current.ActivateChallenges(3, true);
        }
        else
        {
            ChallengeManager.instance.SetAllLevelGoals();
        }

        // A static event; the handler is removed before it is added, so only one subscription remains.
        ChallengeManager.challengeCompleted -= ChallengeCompleted;
        ChallengeManager.challengeCompleted += ChallengeCompleted;
        ScoreSwapIn();
        startFinished = true;
    }
	
	/// <summary>
	/// Static handler for ChallengeManager's completion event. It acts only when GunThrower's
	/// current spawner is in endless mode: the finished challenge is deactivated, the level
	/// activates challenges again with 3, and the names of the active goals are logged.
	/// </summary>
	static void ChallengeCompleted(ChallengeEntry entry)
	{
		if(GunThrower.instance != null && GunThrower.instance.spawner != null && GunThrower.instance.spawner.endlessMode)
		{
			Debug.Log("challenge " + entry.displayName + " complete");
			entry.active = false;
			Level.current.ActivateChallenges(3, false);
			var prnt = "active challenges: ";
			
			for(int i = 0; i < Level.current.goals.Length; i++)
			{
				var c = JsonManager.GetItem<ChallengeEntry>((int)Level.current.goals[i]);
				if(c.active)
				{
					prnt = prnt + c.displayName + " ";
				}
			}
			Debug.Log(prnt);
		}
	}

    /// <summary>
    /// Called on the next spawner by the one that ran out of waves. It disables prev and prev's
    /// camera, then takes over prev's pickups, players, active player and flow, and points
    /// GunThrower and every current player at itself. It sets the HUD banners and prepares a camera
    /// blend of the given length. It also advances the endless wave count, counts a loop when prev
    /// is a loop point, and recomputes the enemy speed multiplier.
    /// </summary>
    private void SwitchFrom(EnemySpawner prev, float time)
    {
        // Set before SetActive, so that Start on this newly enabled spawner skips building a
        // second squad.
        skipSetup = true;
        startTimer = 0f;

        this.pickups = prev.pickups;
        prev.gameObject.SetActive(false);
        prev.camera.gameObject.SetActive(false);

        gameObject.SetActive(true);
        camera.gameObject.SetActive(true);
        camera.cullingMask &= ~MUISystem.instance.HudMask;
        this.player = prev.player;
        allPlayers = prev.allPlayers;
        currentPlayers = prev.currentPlayers;
        flow = prev.flow;
        GunThrower.instance.spawner = this;
        for (int i = 0; i < currentPlayers.Count; i++)
        {
            currentPlayers[i].spawner = this;
        }

        if (GunfightHud.instance != null)
        {
            // The banners describe this spawner's own switchToSpawner, the stage after the one now
            // starting.
            Util.DoReplacements(GunfightHud.instance.transform, "2nd_to_final_wave_toggle", switchToSpawner != null && switchToSpawner.secondToLastWave);
            Util.DoReplacements(GunfightHud.instance.transform, "final_wave_toggle", switchToSpawner != null && switchToSpawner.lastWave);
        }

        //don't respawn already existing players if we aren't switching cameras
        if (camera != prev.camera && respawnPlayerOnSwitch)
        {
            player.SwapIn(false, playerSpawn);
        }

        waveCountdown = numberOfWavesToSwitchAfter;

        switchTimer = time;
        switchTime = time;
        prevCamera = prev.camera;
        // prev's camera is put back to its stored rest pose, which is where the blend in
        // SpawnSwitchUpdate starts from.
        prevCamera.transform.position = prev.cameraLoc;
        prevCamera.transform.rotation = prev.cameraRot;
        prevCamera.fieldOfView = prev.cameraFov;

        // This spawner's own camera pose is captured before the camera is moved, and it becomes
        // the end pose of the blend.
        cameraLoc = camera.transform.position;
        cameraRot = camera.transform.rotation;
        cameraFov = camera.fieldOfView;

        // With a time of zero the camera stays where it is and no blend runs.
        if (time > 0)
        {
            camera.transform.position = prevCamera.transform.position;
            camera.transform.rotation = prevCamera.transform.rotation;
            camera.fieldOfView = prevCamera.fieldOfView;
        }

        // Zoom settings carry over only when prev had zooming enabled; otherwise this spawner
        // keeps its own.
        if (prev.zoomParameters.zoomOnReload || prev.zoomParameters.zoomOnShoot)
        {
            zoomParameters = prev.zoomParameters;
        }

        if (Level.current != null && Level.current.endless)
        {
            // waveCount++ passes the count from before the increment. Example: a count of 4
            // reports 4 and leaves 5.
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.WavesCompleted, GunThrower.instance.waveCount++);
        }

        if (prev.endlessLoopPoint)
        {
            GunThrower.instance.loopCount++;
        }
        var loopCount = GunThrower.instance.loopCount;
        
        // Recomputed from the base value on every switch, so the bonus does not compound across
        // spawners. Example: speedup 1.1, loop count 2 and cap 1.5 give 1.0 × min(1.5, 1.21) =
        // 1.21.
        modifiedSpeedMultiplier = enemySpeedMultiplier;
        if (loopCount > 0)
        { //enemy speed mulitplier grows exponentially with loops up to a maximum
            modifiedSpeedMultiplier *= Mathf.Min(GameTuningParameters.instance.endlessLoopMaxSpeedup, Mathf.Pow(GameTuningParameters.instance.endlessLoopSpeedup, loopCount)); 
        }
    }

    /// <summary>
    /// Picks the next setup and resets its spawn state. Outside debug mode it gathers the setups
    /// whose inclusive difficulty range contains GameData's difficulty and picks one uniformly; if
    /// none match, it picks from all setups.
    /// </summary>
    void ChooseNewSetup()
    {
        if (useDebugSetup)
        {
			curSpawningSetup = debugSetup;
        }
        else
        {
            var list = new List<EnemySetup>();
            int thisDifficulty = GameData.instance.difficulty;
            for (int i = 0; i < setups.Count; i++)
            {
                var setup = setups[i];
                if (setup.minDifficulty <= thisDifficulty && setup.maxDifficulty >= thisDifficulty)
                {
                    list.Add(setup);
                }
            }
            if (list.Count == 0)
            {
                list = setups;
            }
            var damnYouRandomness = UnityEngine.Random.Range(0, list.Count);
            curSpawningSetup = list[damnYouRandomness];
        }

        // Restarting the clock and clearing queued spawns stops leftover spawns from the previous
        // setup firing in this one.
        spawningTime = 0.0f;
        queuedSpawns.Clear();
        if (curSpawningSetup)
        {
            // Normal setups keep exactly enemiesAtOnce spawns by disabling random ones. Example: 6
            // spawns and enemiesAtOnce 4 disable 2 chosen at random, and a pick that is already
            // disabled is simply drawn again. With enemiesAtOnce 0, or at least the spawn count,
            // all spawns stay enabled.
            if (curSpawningSetup.type == SpawnType.Normal)
            {
                for (int i = 0; i < curSpawningSetup.spawns.Count; i++)
                {
                    curSpawningSetup.spawns[i].spawnEnabled = true;
                }
                int numberToSkip = 0;
                if (curSpawningSetup.enemiesAtOnce > 0)
                {
                    numberToSkip = curSpawningSetup.spawns.Count - curSpawningSetup.enemiesAtOnce;
                }
                while (numberToSkip > 0)
                {
                    int whichSetup = UnityEngine.Random.Range(0, curSpawningSetup.spawns.Count);
                    if (curSpawningSetup.spawns[whichSetup].spawnEnabled)
                    {
                        curSpawningSetup.spawns[whichSetup].spawnEnabled = false;
                        numberToSkip--;
                    }
                }
            }
            else
            {
                // Timed and Boss setups start their countdown and their boss hit-point pool
                // instead.
                remainingTime = curSpawningSetup.duration;
                remainingBossHp = curSpawningSetup.bossHitPoints;
            }
        }
    }
    
    /// <summary>
    /// Advances the current setup by one frame and clears it once nothing more is pending; queued
    /// spawns also count down here.
    /// </summary>
    void UpdateSpawnSetup()
    {
        if (curSpawningSetup == null)
        {
            return;
        }
        var stillPlaying = false;
        // A Normal setup fires each enabled spawn in the frame whose window, from spawningTime
        // inclusive to spawningTime + deltaTime exclusive, holds its delay. Example: at 0.98 with
        // deltaTime 0.035, a delay of 1.0 fires, and a delay of 0 fires on the first frame. The
        // setup stays alive while any enabled spawn is still due or any enemy lives.
        if (curSpawningSetup.type == SpawnType.Normal)
        {
            var st = spawningTime + Time.deltaTime;
            for (int i = 0; i < curSpawningSetup.spawns.Count; i++)
            {
                var spawn = curSpawningSetup.spawns[i];
                if (!spawn.spawnEnabled)
                {
                    continue;
                }
                if (spawningTime <= spawn.delay)
                {
                    stillPlaying = true;
                    if (st > spawn.delay)
                    {
                        SpawnSetup(spawn);
                    }
                }
            }
            if (livingEnemies.Count > 0)
            {
                stillPlaying = true;
            }
            spawningTime = st;
        }
        else
        {
            // Timed and Boss setups keep going while time remains (a duration of 0 means no limit)
            // and, for Boss setups, while boss hit points remain.
            if ((curSpawningSetup.duration == 0 || remainingTime > 0) && (curSpawningSetup.type != SpawnType.Boss || remainingBossHp > 0))
            {
                stillPlaying = true;
                // The clock pauses while the summary or loading screen is up.
                if (!(GUISummaryScreen.instance.gameObject.activeSelf || GUILoadingScreen.instance.gameObject.activeSelf))
                {
                    remainingTime -= Time.deltaTime;
                }
                // New enemies are placed only while the player is not in the middle of a shot.
                if(!player.CurrentlyShooting())
                {
                    var spawnMooks = true;
                    if(curSpawningSetup.respawnMinionsInWaves)
                    {
                        //need to check for all non-boss, non-special enemies
                        //if any exist, we don't spawn
                        for(int i = 0; i < livingEnemies.Count; i++)
                        {
                            var e = livingEnemies[i];
                            if(e.isBomb || e.isBoss || e.isPinata || e.isHostage)
                            {
                                continue;
                            }
                            spawnMooks = false;
                            break;
                        }
                    }
                    if(spawnMooks)
                    {
                        curSpawningSetup.Scramble();
                        // Queued spawns count as present, so delayed enemies are not
                        // double-booked. The loop fills up to enemiesAtOnce, trying one candidate
                        // per pass in the order boss, bomb, piñata, then ordinary enemy, each with
                        // its own cursor; running past the end of a type's list ends the fill for
                        // this frame.
                        int active = livingEnemies.Count + queuedSpawns.Count;
                        int currentBoss = 0;
                        int currentBomb = 0;
                        int currentMook = 0;
                        int currentPinata = 0;
                        while (active < curSpawningSetup.enemiesAtOnce)
                        {
                            // A boss is wanted only when none is alive or queued. A Boss setup
                            // with no boss spawns is logged and demoted to Normal.
                            bool needBoss = curSpawningSetup.type == SpawnType.Boss;
                            if (needBoss)
                            {
                                for (int i = 0; i < livingEnemies.Count; i++)
                                {
                                    if (livingEnemies[i].isBoss)
                                    {
                                        needBoss = false;
                                        break;
                                    }
                                }
                                for (int i = 0; i < queuedSpawns.Count; i++)
                                {
                                    if (queuedSpawns[i].spawn.isBoss)
                                    {
                                        needBoss = false;
                                        break;
                                    }
                                }
                                if (curSpawningSetup.bossSpawns.Count == 0)
                                {
                                    Debug.LogError("setup " + curSpawningSetup.name + " requires a boss but there are no bosses in the spawns.");
                                    needBoss = false;
                                    curSpawningSetup.type = SpawnType.Normal;
                                }
                            }

                            // Hostages count toward the bomb quota, and ordinary enemies are held
                            // back when the missing bombs would take every remaining slot.
                            // Example: enemiesAtOnce 4, numBombs 2 and 3 living enemies, 1 of them
                            // a bomb, give need 1; 3 + 1 ≥ 4, so no ordinary enemy spawns this
                            // pass.
                            bool needBomb = curSpawningSetup.numBombs > 0;
                            bool canSpawnMook = true;
                            if (needBomb)
                            {
                                if (curSpawningSetup.bombSpawns.Count == 0)
                                {
                                    Debug.LogError("setup " + curSpawningSetup.name + " requires a bomb but there are no bombs in the spawns.");
                                    needBomb = false;
                                    curSpawningSetup.numBombs = 0;
                                }

                                int numBombs = 0;
                                for (int i = 0; i < livingEnemies.Count; i++)
                                {
                                    if (livingEnemies[i].isBomb || livingEnemies[i].isHostage)
                                    {
                                        numBombs++;
                                    }
                                }
                                for (int i = 0; i < queuedSpawns.Count; i++)
                                {
                                    if (queuedSpawns[i].spawn.enemy.isBomb || queuedSpawns[i].spawn.enemy.isHostage)
                                    {
                                        numBombs++;
                                    }
                                }
                                if (numBombs >= curSpawningSetup.numBombs)
                                {
                                    needBomb = false;
                                }
                                else
                                {
                                    var need = curSpawningSetup.numBombs - numBombs;
                                    if (livingEnemies.Count + need >= curSpawningSetup.enemiesAtOnce)
                                    {
                                        canSpawnMook = false;
                                    }
                                }
                            }

                            // Piñatas follow the same quota rule with their own gate on ordinary
                            // enemies.
                            bool needPinata = curSpawningSetup.numPinatas > 0;
                            bool canSpawnMookP = true;
                            if (needPinata)
                            {
                                if (curSpawningSetup.pinataSpawns.Count == 0)
                                {
                                    Debug.LogError("setup " + curSpawningSetup.name + " requires a pinata but there are no pinatas in the spawns.");
                                    needPinata = false;
                                    curSpawningSetup.numPinatas = 0;
                                }

                                int numPinata = 0;
                                for (int i = 0; i < livingEnemies.Count; i++)
                                {
                                    if (livingEnemies[i].isPinata)
                                    {
                                        numPinata++;
                                    }
                                }
                                for (int i = 0; i < queuedSpawns.Count; i++)
                                {
                                    if (queuedSpawns[i].spawn.enemy.isPinata)
                                    {
                                        numPinata++;
                                    }
                                }
                                if (numPinata >= curSpawningSetup.numPinatas)
                                {
                                    needPinata = false;
                                }
                                else
                                {
                                    var need = curSpawningSetup.numPinatas - numPinata;
                                    if (livingEnemies.Count + need >= curSpawningSetup.enemiesAtOnce)
                                    {
                                        canSpawnMookP = false;
                                    }
                                }
                            }


                            EnemySpawn spawn = null;
                            if (needBoss)
                            {
                                if (currentBoss >= curSpawningSetup.bossSpawns.Count)
                                {
                                    break;
                                }
                                spawn = curSpawningSetup.GetBoss(currentBoss);
                                currentBoss++;
                            }
                            else if (needBomb)
                            {
                                if (currentBomb >= curSpawningSetup.bombSpawns.Count)
                                {
                                    break;
                                }
                                spawn = curSpawningSetup.GetBomb(currentBomb);
                                currentBomb++;
                                // A bomb whose destination is reserved is dropped, and the pass
                                // may fall through to an ordinary enemy.
                                if (!LocationIsFree(spawn.destination.position, Time.time + spawn.delay, null))
                                {
                                    spawn = null;
                                }
                            }
                            else if (needPinata)
                            {
                                if (currentPinata >= curSpawningSetup.pinataSpawns.Count)
                                {
                                    break;
                                }
                                spawn = curSpawningSetup.GetPinata(currentPinata);
                                currentPinata++;
                            }

                            // Ordinary enemies fill in only when no special spawn was chosen and
                            // neither quota blocks them.
                            if (spawn == null && canSpawnMook && canSpawnMookP)
                            {
                                if (currentMook >= curSpawningSetup.mookSpawns.Count)
                                {
                                    break;
                                }
                                spawn = curSpawningSetup.GetMook(currentMook);
                                currentMook++;
                            }

                            // A rejected candidate has already advanced its cursor, so the next
                            // pass tries the next entry.
                            if (spawn == null)
                            {
                                continue;
                            }
                            // The destination must be free at the moment the enemy will arrive,
                            // counting its delay.
                            var t = Time.time + spawn.delay;
                            if (!LocationIsFree(spawn.destination.position, t, null))
                            {
                                continue;
                            }

                            spawn.GetEnemies();
                            // Delayed spawns are queued and appear once their countdown drops
                            // below zero. Undelayed spawns appear now and join livingEnemies,
                            // which raises the active count.
                            if (spawn.delay > 0)
                            {
                                var qs = new QueuedSpawn(spawn, spawn.delay);
                                queuedSpawns.Add(qs);
                            }
                            else
                            {
                                SpawnSetup(spawn);
                            }
                            active = livingEnemies.Count + queuedSpawns.Count;
                        }
                    }
                }
            }
            else
            {
                //here's that frenzy
                for (int i = 0; i < livingEnemies.Count; i++)
                {
                    // When the time or the boss pool runs out, every living enemy's exit time is
                    // set to 0. stillPlaying stays false, so the setup is cleared below.
                    livingEnemies[i].exitTime = 0f;
                }
            }
            if (!stillPlaying)
            {
                curSpawningSetup = null;
            }
        }
        // Queued spawns count down even after the setup was cleared in this call. Stepping the
        // index back after a removal keeps the next entry from being skipped.
        for (int i = 0; i < queuedSpawns.Count; i++)
        {
            var qs = queuedSpawns[i];
            qs.time -= Time.deltaTime;
            if (qs.time < 0)
            {
                SpawnSetup(qs.spawn);
                queuedSpawns.RemoveAt(i);
                i--;
            }
        }
        if (!stillPlaying)
        {
            curSpawningSetup = null;
        }
    }

    /// <summary>
    /// Creates one enemy from a spawn entry. Ordinary enemies may be randomly replaced by
    /// flow.randomReplaceEnemy; otherwise, on looped runs, the enemy follows flow's replacement
    /// chain. The instance is given moves to the destination and copies its shot, exit and boss
    /// settings from the spawn. It gets its follow-up animations, a scheduled first shot and the
    /// gunfighter data matching the final prefab name, may show a hint and play a sound, then
    /// finishes its post-spawn setup.
    /// </summary>
    private void SpawnSetup(EnemySpawn spawn)
    {
        // A spawn with no destination is logged and skipped.
        if (spawn.destination == null)
        {
            Debug.LogWarning("setup " + curSpawningSetup.spawns.IndexOf(spawn) + " in " + curSpawningSetup.name + "(used by " + name + ") is missing a destination");
            return;
        }
        spawn.GetEnemies();
        var enemy = spawn.enemy.transform;

        var replaced = false;

        if (!spawn.isBoss)
        { //bosses aren't replaced
            var gf = spawn.enemy;
            if (!gf.isPinata && !gf.isBomb && !gf.isHostage)
            { //neither pinatas, bombs nor hostages are replaced
                // Example: with randomReplaceChance 0.2, about one in five eligible spawns uses
                // the replacement prefab.
                if (UnityEngine.Random.value < flow.randomReplaceChance && flow.randomReplaceEnemy.name != string.Empty)
                { //pinatas and bombs don't randomly change either
                    // randomly select replacement enemy
                    var replacement = AssetManager.GetAsset<GameObject>(flow.randomReplaceEnemy);
                    enemy = replacement.transform;
                    replaced = true;
                }
            }
        }
        // Each loop walks one step along the chain from loopEnemyToReplace to
        // loopReplaceEnemyWith, stopping early where the chain ends. Example: loop count 2 with
        // A→B and B→C turns A into C; with only A→B it becomes B; with no match the prefab is
        // unchanged.
        if (GunThrower.instance.loopCount > 0 && !replaced)
        {
            var replacementName = spawn.enemy.name;
            var rep = GunThrower.instance.loopCount;
            while (rep > 0)
            {
                var found = false;
                for (int i = 0; i < flow.loopEnemyToReplace.Count; i++)
                {
                    if (flow.loopEnemyToReplace[i].name == replacementName)
                    {
                        rep--;
                        replacementName = flow.loopReplaceEnemyWith[i].name;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    break;
                }
            }
            // rep being below the loop count means at least one step of the chain was taken.
            if (rep < GunThrower.instance.loopCount)
            {
                enemy = AssetManager.GetAsset<GameObject>(replacementName).transform;
            }
        }
        // Created 1000 units below the origin, out of view, until its moves place it.
        var instance = Pool.Instantiate(enemy, new Vector3(0f, -1000f, 0f), spawn.destination.transform.rotation).GetComponent<GunEnemy>();
        livingEnemies.Add(instance);
        instance.spawner = this;

        var dest = spawn.destination.transform.position;
        var enemyMoves = instance.MakeMoves(spawn.moveType, dest, spawn.travelTime, spawn.shootTime);
        instance.moves = enemyMoves;

        // The zone comes from the destination, not from the start position.
        instance.zone = GetZoneForPoint(dest);
        instance.reshootTime = spawn.reshootTime;
        instance.burstReshoot = spawn.burstReshoot;
        instance.burstSize = spawn.burstSize;
        instance.exitTime = spawn.exitTime;
        instance.exitAnim = spawn.exitAnim;
        instance.isBoss = spawn.isBoss;
        instance.noHitReact = spawn.noHitReact;

        instance.ReserveOnStartup(dest);
		
		// The list is cleared before adding, so only this spawn's follow-up animations remain
		// queued.
		instance.queuedAnims.Clear();
		
		instance.AddQueuedAnimsAndUpdateZone(spawn.nextAnims, dest);
        
		instance.loopQueuedAnims = spawn.loopNextAnims;

        // Moves the first shot so that no two enemies fire within minShootInterval of each other.
        ScheduleShootTime(spawn.shootTime, instance);

        // Stats are looked up by the name of the prefab actually spawned, so a replaced enemy gets
        // the replacement's data.
        bool found2 = false;
        for (int i = 0; i < GameData.instance.gunFighterData.entries.Length; i++)
        {
            var fighter = GameData.instance.gunFighterData.entries[i];
            if (fighter.prefab.name == enemy.name)
            {
                instance.ApplyGunFighterData(fighter);
                found2 = true;
                break;
            }
        }
        if (!found2)
        {
            Debug.LogError(spawn.enemy.name + " was not found in gunfighter.json.");
        }

        if (instance.hint != null)
        {
            GUIHintManager.instance.Show(instance.hint);
        }

        // soundChance works as a percentage. Example: with 30, Range(0, 100) yields 0 to 99, so 30
        // of the 100 values play a sound.
        if (instance.sounds.Count > 0 && UnityEngine.Random.Range(0, 100) < instance.soundChance)
        {
            var index = UnityEngine.Random.Range(0, instance.sounds.Count);
            SoundManager.data.pos = instance.transform.position;
            SoundManager.PlayOneShot(instance.sounds[index]);
        }

        //will load the first anim into the upper layer; if it's the first frame of an idle, this loads that anim into the main layer, doesn't start idle
        //(this prevents other things from having to deal with the difference)
        //this also will reset their HP, reloads, etc
        instance.DoPostSpawnStuff();

        if (instance.zone == null)
        {
            if (instance.isBoss)
            {
                Debug.LogWarning("zone not found! (spawning " + spawn.enemy.name + " at " + spawn.destination.name + ")");
            }
        }
    }

    /// <summary>
    /// Tells Update whether to keep driving the current setup. spawningTime only advances for
    /// Normal setups, so for Timed and Boss setups it stays 0 and this returns true while any
    /// spawn's delay is zero or more. A Normal setup counts as in progress until its clock passes
    /// the largest delay.
    /// </summary>
    private bool SetupInProgress()
    {
        if (curSpawningSetup == null)
        {
            return false;
        }
        for (int i = 0; i < curSpawningSetup.spawns.Count; i++)
        {
            if (spawningTime <= curSpawningSetup.spawns[i].delay)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Throws a pickup out from a position toward the camera. It starts half a unit up and one unit
    /// toward the camera, rises at 3 to 10 units per second under -15 gravity, and drifts at 2.5
    /// units per second toward the camera, turned by up to about 55 degrees either way. It is added
    /// to activePickups, so the end of a wave waits for it.
    /// </summary>
    public Pickup SpawnPickup(Transform toSpawn, Vector3 position, float floorHeight, Zone zone)
    {
        var dir = (UnityEngine.Camera.main.transform.position - position).normalized;
        var offset = new Vector3(0, 0.5f, 0) + dir;
        var inst = Pool.Instantiate(toSpawn, position + offset, Quaternion.identity);
        var p = inst.GetComponent<Pickup>();
        p.zone = zone;
        p.floorHeight = floorHeight;
        p.vel = new Vector3(0, UnityEngine.Random.Range(3f, 10f), 0);
        p.acc = new Vector3(0, -15, 0);
        dir = Quaternion.Euler(0, UnityEngine.Random.Range(-55, 55), 0) * dir;
        p.vel += dir * 2.5f;
        activePickups.Add(p);
        p.spawner = this;
        return p;
    }

    /// <summary>
    /// Drops held back during a combo with non-automatic guns; ScoreCombo hands them to the last
    /// killed enemy.
    /// </summary>
    protected List<Transform> bankedPickups = new List<Transform>();
    /// <summary>
    /// -1 means no combo score is banked. ScoreKill starts it at 0 and adds each kill's score gain,
    /// and ScoreCombo passes it on and resets it.
    /// </summary>
    protected int bankedComboScore = -1;

    public void BankPickup(Transform pickup)
    {
        bankedPickups.Add(pickup);
    }

    /// <summary>
    /// A delayed spawn with its remaining seconds and the destination captured when it was queued,
    /// used by LocationIsFree's overlap test.
    /// </summary>
    class QueuedSpawn
    {
        public EnemySpawn spawn;
        public float time;
        public Vector3 position;

        public QueuedSpawn(EnemySpawn spawn, float time)
        {
            this.spawn = spawn;
            this.time = time;
            position = spawn.destination.position;
        }
    }

    /// <summary>
    /// A pickup bundle that waits time seconds before SpawnDelayedPickups drops it at position in
    /// zone.
    /// </summary>
    class QueuedDrops
    {
        public Vector3 position;
        public List<Transform> drops;
        public float time;
        public Zone zone;
    }

    /// <summary>
    /// Drops the bundle at the zone's floor height, or at pos.y when there is no zone. When
    /// delayedCoinPickupTime is positive, each pickup gets that autocollect delay; null entries are
    /// logged and skipped.
    /// </summary>
    public void SpawnDelayedPickups(List<Transform> pickups, Vector3 pos, Zone zone)
    {
        float height;
        if (zone != null)
        {
            height = zone.height;
        }
        else
        {
            height = pos.y;
        }

        for (int i = 0; i < pickups.Count; i++)
        {
            if (pickups[i] == null)
            {
                Debug.LogError(name + "'s pickups[" + i + "] is null.");
                continue;
            }
            var p = SpawnPickup(pickups[i], pos, height, zone);

            if (GameTuningParameters.instance.delayedCoinPickupTime > 0)
            { //starts collecting coins after a delay, good for when doing soon multiple kills (ricochet)
                p.autocollectTime = GameTuningParameters.instance.delayedCoinPickupTime;
            }
        }


    }

    /// <summary>
    /// Drops a killed enemy's pickupsToDrop. The zone comes from the kill position, falling back to
    /// the enemy's own zone. At or above the max combo the bundle is queued for coinDropDelay
    /// seconds; below it everything drops now. Either way the enemy's list is cleared so it cannot
    /// drop twice.
    /// </summary>
    public void SpawnBankedPickups(GunEnemy killed)
    {
        var toSpawn = killed.pickupsToDrop;
        if (toSpawn == null)
        {
            return;
        }

        var pos = killed.transform.position;
        var zone = GetZoneForPoint(pos);
        if (zone == null)
        {
            zone = killed.zone;
        }

        float height;
        if (zone != null)
        {
            height = zone.height;
        }
        else
        {
            height = pos.y;
        }

        if(killed.comboScoreBonus >= GameTuningParameters.instance._maxCombo)
        {
            var qd = new QueuedDrops();
            qd.time = GameTuningParameters.instance.coinDropDelay;
            qd.position = pos;
            qd.zone = zone;
            qd.drops = killed.pickupsToDrop;
            killed.pickupsToDrop = null;
            queuedDrops.Add(qd);
        }
        else
        {
            for (int i = 0; i < toSpawn.Count; i++)
            {
                if (toSpawn[i] == null)
                {
                    Debug.LogError(name + "'s pickupsToDrop[" + i + "] is null.");
                    continue;
                }
                SpawnPickup(toSpawn[i], pos, height, zone);
            }
            killed.pickupsToDrop = null;
        }
    }

    /// <summary>
    /// Treats the drop as not coming from a hit.
    /// </summary>
    public void CheckSpawningPickups(GunEnemy killed, LootTable lootTable, float combo, bool auto)
    {
        CheckSpawningPickups(killed, lootTable, combo, auto, false);
    }

    /// <summary>
    /// Rolls the loot table with a bonus derived from the combo. A null roll entry is logged and
    /// ends the loop, so later entries are not handled.
    /// </summary>
    public void CheckSpawningPickups(GunEnemy killed, LootTable lootTable, float combo, bool auto, bool hitLoot)
    {
        if (lootTable == null)
        {
            return;
        }

        var toSpawns = lootTable.Roll(PlayerScore.GetDropBonus(combo));
        for (int i = 0; i < toSpawns.Count; i++)
        {
            var toSpawn = toSpawns[i];
            if (toSpawn == null)
            {
                Debug.LogError(name + "'s spawnlist[" + i + "] is null.");
                return;
            }

            // With non-automatic guns each result is banked until the combo ends. Passing auto or
            // hitLoot drops it at once whatever the gun, and auto also adds an autocollect delay.
            if (player.gun.fireType != FireType.Automatic && !auto && !hitLoot)
            {
                BankPickup(toSpawn);
            }
            else
            {
                var pos = killed.transform.position;
                var zone = GetZoneForPoint(pos);
                if (zone == null)
                {
                    zone = killed.zone;
                }

                float height;
                if (zone != null)
                {
                    height = zone.height;
                }
                else
                {
                    height = pos.y;
                }

                if (toSpawn == null)
                {
                    Debug.LogError(name + "'s toSpawn is null in " + zone + ".");
                    return;
                }
                var p = SpawnPickup(toSpawn, pos, height, zone);
                if (auto)
                {
                    p.autocollectTime = GameTuningParameters.instance.delayedCoinPickupTime;
                }
            }
        }
    }    


    /// <summary>
    /// In the editor it keeps zone planes and zone data in step. In play it drives the frame, with
    /// several early returns that freeze gameplay.
    /// </summary>
    void Update()
    {
        if (!Application.isPlaying)
        {
            for (int i = 0; i < zones.Count; i++)
            {
                var plane = zones[i].fromPlane;
                if (plane != null)
                {
                    plane.rotation = Quaternion.identity;
                    // A plane at unit x and z scale is rebuilt from the zone data, dividing by 10
                    // because Unity's plane mesh spans 10 units. Example: nearLeft (0,0) and
                    // farRight (20,10) give centre (10,5) and scale (2,1,1).
                    if (plane.localScale.x == 1 && plane.localScale.z == 1)
                    { //plane size dirty, rescale
                        var center = (zones[i].nearLeft + zones[i].farRight) / 2.0f;
                        var size = zones[i].farRight - zones[i].nearLeft;
                        plane.position = new Vector3(center.x, zones[i].height, center.y);
                        plane.localScale = new Vector3(size.x, 1, size.y) / 10.0f;
                    }
                    else
                    { //plane size hasn't been touched by us, rescreate from size
                        // Otherwise the plane has been resized by hand, so the zone takes its
                        // corners from the plane's local ±5 points and its height from the
                        // near-left corner.
                        var nl = plane.TransformPoint(new Vector3(-5, 0, -5));
                        var fr = plane.TransformPoint(new Vector3(5, 0, 5));
                        zones[i].nearLeft = new Vector2(nl.x, nl.z);
                        zones[i].farRight = new Vector2(fr.x, fr.z);
                        zones[i].height = nl.y;
                    }
                }
            }
            return;
        }

        // Gameplay waits until every HUD singleton exists, and pauses while a new-character screen
        // is showing.
        if (GunfightHud.instance == null || GUISummaryScreen.instance == null || GUINewCharacter.instance == null || 
			GUINewCharacterSquad.instance == null || GUIStoreScreen.instance == null || GUIHintManager.instance == null || GUIRelayProfile.instance == null)
        {
            return;
        }
        if (GUINewCharacterSquad.instance.gameObject.activeSelf || GUINewCharacter.instance.gameObject.activeSelf)
        {
            return;
        }
        // Runs FinishStarting again when it has not yet reached its end.
        if (starting)
        {
            if (!startFinished)
            {
                FinishStarting();
            }
        }

        if (debugShootTime > 0)
        {
            debugShootTimer += Time.deltaTime;
            if (debugShootTimer > debugShootTime)
            {
                debugShootTimer = 0;
                player.ShootEveryEnemy(debugShootLeftToRight);
            }
        }

        UpdateInputEnabled();

        // The intro waits while any squad member after the first is still active, then counts down
        // startTimer. debugSkipIntro hides those members and zeroes the timer at once.
        if (starting)
        {
            bool playerTransitioning = false;
            for (int i = 1; i < currentPlayers.Count; i++)
            {
                if (debugSkipIntro)
                {
                    currentPlayers[i].gameObject.SetActive(false);
                }
                if (currentPlayers[i].gameObject.activeSelf)
                {
                    playerTransitioning = true;
                }
            }
            if (!playerTransitioning)
            {
                if (debugSkipIntro)
                {
                    startTimer = 0;
                }

                startTimer -= Time.deltaTime;
                if (startTimer < 0)
                {
                    starting = false;
                    startTimer = 0;
                }
            }
            if (starting)
            {
                return;
            }
        }

        // The camera blend from SwitchFrom runs before any other gameplay, and nothing else
        // updates until it ends.
        SpawnSwitchUpdate();

        if (switchTimer > 0)
        {
            return;
        }

        // These screens pause gameplay but not the camera blend above.
        if (GUISummaryScreen.instance.gameObject.activeSelf || GUIStoreScreen.instance.gameObject.activeSelf || GUIRelayProfile.instance.gameObject.activeSelf ||
             GUIMysteryBoxScreen.instance.gameObject.activeSelf || GUITournamentPrizeScreen.instance.gameObject.activeSelf || GUIAchievementsScreen.instance.gameObject.activeSelf)
        { //debug things or screens that pause the game during gameplay
            return;
        }

        // Story pages hold the rest of the frame while StoryUpdate returns true.
        if (storyPrefabs.Count > 0)
        {
            if (StoryUpdate())
            {
                return;
            }
        }

        if (GUILoadingScreen.instance.gameObject.activeSelf)
        {
            return;
        }

        // Goals are shown once on the summary screen; HideGoals, wired to its ok button, closes
        // it.
        if (showGoals)
        {
            
            GUISummaryScreen.instance.Show(InGameGoalReplace);
            showGoals = false;
            GunfightHud.instance.goalsShown = true;
            return;
        }

        // The swap-in location falls back to playerSpawn when none is set.
        if (swapInCalled)
        {
            if (swapInLoc == null)
            {
                swapInLoc = playerSpawn;
            }
            player.SwapIn(swapInInvuln, swapInLoc);
        }

        UpdateSwappedOutRecovery();

        // Enemies killed or despawned since the last frame leave the list before any count below
        // is read.
        livingEnemies.RemoveAll((t) => t == null || t.gameObject.activeSelf == false);

        UpdateQueuedDrops();

        CameraZoomUpdate();

        if (DebugSettings.LottoMode)
        {
            // In lotto mode, filling any one icon row ends the stage alive.
            if (GunfightHud.instance.lottoStars >= GunfightHud.instance.lottoIconsStar.Count || GunfightHud.instance.lottoTreasures >= GunfightHud.instance.lottoIconsTreasure.Count || GunfightHud.instance.lottoHats >= GunfightHud.instance.lottoIconsHat.Count || GunfightHud.instance.lottoBullets >= GunfightHud.instance.lottoIconsBullet.Count || GunfightHud.instance.lottoMoneyBags >= GunfightHud.instance.lottoIconsMoneyBag.Count || GunfightHud.instance.lottoHearts >= GunfightHud.instance.lottoIconsHeart.Count)
            {
                GameOver(true);
            }
        }

        // The game ends with alive false once every squad member's gunfighter is dead.
        bool allPlayersDead = true;
        foreach (var fighter in currentPlayers)
        {
            if (!fighter.gunFighter.dead)
            {
                allPlayersDead = false;
            }
        }
        if (allPlayersDead)
        {
            GameOver(false);
        }

        // A setup in progress is advanced. Otherwise, once the field is clear and the player is
        // not shooting, the next setup starts or the spawner hands off.
        if (SetupInProgress())
        {
            UpdateSpawnSetup();
        }
        else if (livingEnemies.Count == 0 && !player.CurrentlyShooting())
        {
            spawnTimer -= Time.deltaTime;
            if (spawnTimer < 0)
            {
                // A new setup starts only if no story has played on this spawner, and either
                // setups remain before the hand-off or numberOfWavesToSwitchAfter is 0, meaning no
                // limit.
                if (!storyPlayed && (waveCountdown > 0 || numberOfWavesToSwitchAfter == 0))
                {
                    ChooseNewSetup();
                    spawnTimer = 0;
                    waveCountdown--;
                    GunfightHud.instance.skipStory = false;
                }
                else
                {
                    // The hand-off always waits for queued drops. Unless the next spawner shares
                    // this camera, it also waits for loose pickups, whose expiry is capped here,
                    // and while the player has no hit points or no ammo.
                    bool cameraSwitchWaiting = false;
                    if (switchToSpawner != null && switchToSpawner.camera == camera)
                    {
                        cameraSwitchWaiting = true;
                    }
                    bool pickupsInProgress = false;
                    if (queuedDrops.Count > 0)
                    {
                        pickupsInProgress = true;
                    }

                    if (!cameraSwitchWaiting)
                    {
                        if (activePickups.Count > 0)
                        {
                            for (int i = 0; i < activePickups.Count; i++)
                            {
                                if (activePickups[i] != null && GameTuningParameters.instance != null)
                                {
                                    activePickups[i].CapExpireTimeAt(GameTuningParameters.instance.timeToWaitForCoinsAtEndOfWave);
                                }
                            }
                            pickupsInProgress = true;
                        }
                        if (player.curHitPoints <= 0 || player.ammo == 0)
                        {
                            pickupsInProgress = true;
                        }
                    }

                    if (!pickupsInProgress)
                    {
                        // With no next spawner the stage ends alive.
                        if (switchToSpawner != null)
                        {
                            switchToSpawner.SwitchFrom(this, cameraSwitchTime);
                        }
                        else
                        {
                            GameOver(true);
                        }
                    }
                }
            }
        }

        ScoreUpdate();
        // A fighter at zero hit points is swapped out with invulnerability whenever another
        // fighter can come in.
        if(player.curHitPoints <= 0)
        {
            if(SwapPlayers(true))
            {
                AnalyticsManager.LevelAndSessionCounter("Auto.Swap");
            }
        }
        // After game over, GameOverMan drives the camera and the result screens; otherwise a
        // leftover results panel is hidden.
        if (gameOver)
        {
            GameOverMan();
        }
        else
        {
            if (GunfightHud.instance.results.gameObject.activeSelf)
            {
                GunfightHud.instance.results.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts each queued bundle down and drops it once its time goes below zero, stepping the
    /// index back after each removal.
    /// </summary>
    void UpdateQueuedDrops()
    {
        for (int i = 0; i < queuedDrops.Count; i++)
        {
            var drop = queuedDrops[i];
            drop.time -= Time.deltaTime;
            if (drop.time < 0)
            {
                SpawnDelayedPickups(drop.drops, drop.position, drop.zone);
                queuedDrops.RemoveAt(i);
                i--;
            }
        }
    }

    //gameover before results...
    void GameOverMan()
    {
        // gameOverCamPercent falls from 0.75 to 0 over 0.75 seconds, so the lerp factor percent /
        // 0.75 runs from 1 to 0. Because the lerp's far end is the camera's current position each
        // frame, the camera eases toward a point offset from the player's centre by
        // gameOverZoomPosition.
        if (gameOverCamPercent > 0)
        {
            gameOverCamPercent -= Time.deltaTime;
        }
        else
        {
            gameOverCamPercent = 0;
        }
        // Turns the player and the camera to face each other.
        player.transform.rotation = Quaternion.LookRotation(UnityEngine.Camera.main.transform.forward * -1);
        UnityEngine.Camera.main.transform.rotation = Quaternion.LookRotation(player.transform.forward * -1);
        UnityEngine.Camera.main.transform.position = Vector3.Lerp(GunThrower.instance.spawner.player.GetCenterPoint() + player.transform.rotation * GunfightHud.instance.gameOverZoomPosition, UnityEngine.Camera.main.transform.position, gameOverCamPercent / gameOverStartPercent);

        // Four seconds after GameOver, a win or a live ending opens the summary screen, and a loss
        // opens the relay profile.
        if (Time.time > gameOverTime + 4)
        {
            if (win || alive)
            {
                GUISummaryScreen.instance.Show(ResultsReplace);
            }
            else
            {
                GUIRelayProfile.instance.Show();

            }
        }
    }

    /// <summary>
    /// Wires the summary buttons. Endless levels send ok to squad select and enable a cancel button
    /// leading to level select; other levels send ok to level select and disable cancel.
    /// </summary>
    public void ResultsReplace()
    {
        Analytics.Screen("Results");        
        
        var replacements = new Dictionary<string, object>();
        if (Level.current != null &&  Level.current.endless)
        {
                    
            replacements["ok_button"] = new MUIButton.ButtonReplacementData(SquadSelectButtonClicked,null);
            replacements["cancel_button"] = new MUIButton.ButtonReplacementData(LevelSelectButtonClicked, null);
            replacements["cancel_button_set_disabled"] = false;
        }
        else
        {
            replacements["ok_button"] = new MUIButton.ButtonReplacementData(LevelSelectButtonClicked, null);
            replacements["cancel_button_set_disabled"] = true;
        }

        Util.DoReplacements(GUISummaryScreen.instance.transform,replacements);
    }

    void LevelSelectButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(GunfightHud.LoadLevelSelect, null);
    }

    void SquadSelectButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(SquadSelectScreen, null);
        
    }
    
    /// <summary>
    /// Callback that SquadSelectButtonClicked hands to the loading screen.
    /// </summary>
    void SquadSelectScreen()
    {
        GUIManager.instance.SetScreen(GUIScreen.SquadSelect);
    }

    /// <summary>
    /// Player input is on only when there is no intro, pause, story page, summary or loading
    /// screen, the goals have been shown, and the game is not over.
    /// </summary>
    void UpdateInputEnabled()
    {
        bool enabled = true;
        if (starting || GameData.instance.paused || spawnedStories.Count > 0 || GUISummaryScreen.instance.transform.gameObject.activeSelf || GUILoadingScreen.instance.gameObject.activeSelf || !GunfightHud.instance.goalsShown || gameOver)
        {
            enabled = false;
        }
        GunThrower.instance.EnableInput(enabled);
    }

    /// <summary>
    /// Benched fighters that still have hit points recover; the active player and downed fighters
    /// do not.
    /// </summary>
    void UpdateSwappedOutRecovery()
    {
        for (int i = 0; i < currentPlayers.Count; i++)
        {
            if(currentPlayers[i] == player)
            {
                continue;
            }
            if(currentPlayers[i].curHitPoints <= 0)
            {
                continue;
            }
            currentPlayers[i].DoRecovery();
        }
    }

    void SkipStory(MUIElement element)
    {
        GunfightHud.instance.skipStory = true;
    }

    /// <summary>
    /// Returns true while story pages should hold the frame. The first call shows the story panel
    /// with a skip button and destroys every live Bullet among Target.allTargets. Pages are then
    /// spawned under the panel with only the first active. The Next button advances one page, and
    /// passing the last page or skipping calls EndStory.
    /// </summary>
    bool StoryUpdate()
    {
        if (GunfightHud.instance.skipStory)
        {
            EndStory();
            return false;
        }
        if(!GunfightHud.instance.story.gameObject.activeSelf)
        {
            GunfightHud.instance.story.gameObject.SetActive(true);

            var replacements = new Dictionary<string, object>();
            replacements["skip"] = new MUIButton.ButtonReplacementData(SkipStory, null);
            replacements["click_anywhere_toggle"] = true;
            Util.DoReplacements(GunfightHud.instance.story, replacements);

            for(int i = 0; i < Target.allTargets.Count; i++)
            {
                var owner = Target.allTargets[i].owner;
                if(owner.GetType() == typeof(Bullet))
                {
                    Pool.Destroy(owner.Transform.gameObject);
                }
            }
        }
        // While loading, the story holds the frame without spawning pages.
        if (GUILoadingScreen.instance.gameObject.activeSelf)
        {
            return true;
        }
        if(spawnedStories.Count == 0)
        {
            next = false;

            var replacements = new Dictionary<string, object>();
            replacements["next"] = new MUIButton.ButtonReplacementData(Next, null);
            replacements["next_toggle"] = true;
            Util.DoReplacements(GunfightHud.instance.story, replacements);

            for (int i = 0; i < storyPrefabs.Count; i++)
            {
                if (storyPrefabs[i] != null)
                {
                    Transform t = Pool.Instantiate(storyPrefabs[i],storyPrefabs[i].position,storyPrefabs[i].rotation);
                    t.parent = GunfightHud.instance.story;
                    Util.SetActive(t.gameObject, (spawnedStories.Count == 0));
                    spawnedStories.Add(t);
                }
            }
            // When every prefab entry is null, the story ends at once.
            if (spawnedStories.Count == 0)
            {
                EndStory();
            }
            return true;
        }

        for (int i = 0; i < spawnedStories.Count; i++)
        {
            if (spawnedStories[i].gameObject.activeSelf)
            {
                if (next)
                {
                    AnalyticsManager.LevelAndSessionCounter("RPG");
                    next = false;
                    Util.SetActive(spawnedStories[i].gameObject, false);
                    if (i + 1 < spawnedStories.Count)
                    {
                        Util.SetActive(spawnedStories[i+1].gameObject, true);
                        return true;
                    }
                    EndStory();
                    return true;
                }
                return true;
            }
        }

        // With no page active, the rest of the frame continues.
        return false;
    }

    /// <summary>
    /// Closes the goals screen once. Endless levels spend a tournament ticket and count a
    /// tournament played. Every level is marked played, and a squad swap is attempted without
    /// invulnerability.
    /// </summary>
    void HideGoals(MUIElement element)
    {
        if (ticketSpent)
        {
            return;
        }

        if (Level.current.endless)
        {
            TournamentManager.instance.ticketCount--;

            // Pre-increment, so the challenge receives the new count.
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TournamentsPlayed, ++GameData.instance.tournamentsPlayed);
        }

        ticketSpent = true;

        Level.current.played = true;
		SwapPlayers(false);

        GUISummaryScreen.instance.Hide();
    }

    void Next(MUIElement element)
    {
        next = true;
    }

    /// <summary>
    /// Wires the goals screen: ok starts play through HideGoals, and cancel asks whether to quit.
    /// </summary>
    void InGameGoalReplace()
    {
        var replacements = new Dictionary<string, object>();
        replacements["ok_button"] = new MUIButton.ButtonReplacementData(HideGoals, null);
        replacements["cancel_button"] = new MUIButton.ButtonReplacementData(QuitButtonClicked, null);
        Util.DoReplacements(GUISummaryScreen.instance.transform, replacements);
    }

    /// <summary>
    /// Asks for confirmation in a yes/no dialog and calls QuitLevel on yes.
    /// </summary>
    void QuitButtonClicked(MUIElement element)
    {
        GunfighterDialog.instance.DoYesNoDialog(Util.GetLocalizedString(GunfightHud.instance.quitID), QuitLevel, null);        
    }

    /// <summary>
    /// Reports analytics for the surviving squad: living fighters, their summed hit points, the
    /// total score, the star result, and the zone and level names.
    /// </summary>
    internal void Remaining() 
    { 
        int remain = 0;
        int remainHP = 0;
        foreach (var player in currentPlayers)
        {
            if (!player.gunFighter.dead)
            { 
                remain++;
                // Each fighter's hit points are cast to int before summing, so 2.7 and 1.5 add up
                // to 3.
                remainHP += (int)player.curHitPoints;
            }
        }
        
        AnalyticsManager.LevelAndSessionCounter("Remaining.Hearts", remainHP); 
        AnalyticsManager.LevelAndSessionCounter("Remaining.Characters", remain);
        AnalyticsManager.LevelAndSessionCounter("Points", GetTotalScore());

        AnalyticsManager.LevelAndSessionEvent("Completion", Level.current.stars + " Stars");

        if (ZoneLevel.current != null && Level.current != null)
        { 
            AnalyticsManager.ReportLevel(Util.GetEnglishString(ZoneLevel.current.nameEntry)+"."+Level.current.index+"."+Util.GetEnglishString(Level.current.nameEntry));
        }
    }

    /// <summary>
    /// Treats quitting as a loss for goals, reports it, and returns to level select.
    /// </summary>
    void QuitLevel(MUIElement element)
    {
        Lose();        
        AnalyticsManager.LevelAndSessionEvent("Completion", "Quit At Start"); 
        GUILoadingScreen.instance.Show(GunfightHud.LoadLevelSelect, null);   
    }

    /// <summary>
    /// Destroys the page instances, marks the story as played, and empties both lists so
    /// StoryUpdate is not entered again on this spawner.
    /// </summary>
    void EndStory()
    {
        foreach (var story in spawnedStories)
        {
            Pool.Destroy(story.gameObject);
        }
        storyPlayed = true;
        storyPrefabs.Clear();
        spawnedStories.Clear();

        if (GunfightHud.instance.story.gameObject.activeSelf)
        {
            GunfightHud.instance.story.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// percent runs from 1 down to 0 as switchTimer counts down, moving the camera from the
    /// previous camera's pose to this spawner's stored pose. Example: with a 1 second switch, after
    /// 0.25 seconds percent is 0.75, a quarter of the way to its own pose.
    /// </summary>
    public void SpawnSwitchUpdate()
    {
        if (switchTimer > 0)
        {
            switchTimer -= Time.deltaTime;
            if (switchTimer < 0)
            {
                switchTimer = 0;
            }
            float percent = switchTimer / switchTime;
            var position = Vector3.Lerp(cameraLoc, prevCamera.transform.position, percent);
            var rotation = Quaternion.Slerp(cameraRot, prevCamera.transform.rotation, percent);
            var fov = Mathf.Lerp(cameraFov, prevCamera.fieldOfView, percent);
            
            camera.transform.position = position;
            camera.transform.rotation = rotation;
            camera.fieldOfView = fov;
        }
    }

    /// <summary>
    /// Picks a zoom target and blends the main camera toward a framed view of it under a zoom time
    /// scale. With no target it restores the time scale, the enemy speed and the rest pose.
    /// </summary>
    public void CameraZoomUpdate()
    {
        GunEnemy shooter = null;
        if (zoomParameters.zoomOnShoot)
        {
            // The last living enemy whose shootTime is below shootPreviewZoomTime is chosen, and a
            // reloading player overrides any enemy.
            for (int i = 0; i < livingEnemies.Count; i++)
            { //find enemy shooting within a given frame
                if (livingEnemies[i].shootTime < zoomParameters.shootPreviewZoomTime)
                {
                    shooter = livingEnemies[i];
                }
            }
        }
        if (zoomParameters.zoomOnReload && player.reloadTimer > 0)
        {
            shooter = player;
        }

        // A new target restarts the zoom and freezes the player position used for framing.
        if (shooter != zoomParameters.cameraZoomTarget && shooter != null)
        {
            zoomParameters.cameraZoomTimer = 0;
            zoomParameters.cameraZoomTarget = shooter;
            zoomHoldPlayerLoc = player.GetCenterPoint();
        }

        if (zoomParameters.cameraZoomTarget != null)
        {
            if ((zoomParameters.cameraZoomTarget.GetCenterPoint() - player.GetCenterPoint()).magnitude < 1.5f)
            { //no zoom if shooter is super close to the player (they'll be staring down him in this case, don't bother)
                shooter = null;
                zoomParameters.cameraZoomTarget = null;
            }
        }

        // The zoom runs only outside pause and the summary screen.
        if (zoomParameters.cameraZoomTarget != null && !(GameData.instance.paused || GUISummaryScreen.instance.gameObject.activeSelf))
        {

            Time.timeScale = zoomParameters.zoomTimeScale;

            zoomParameters.cameraZoomTimer += Time.deltaTime;
            float percent = zoomParameters.cameraZoomTimer / zoomParameters.zoomTime;
            if (percent > 1)
            {
                percent = 1;
            }

            Vector3 cameraStart = cameraLoc;
            Vector3 playerPos = zoomHoldPlayerLoc;
            Vector3 enemyPos = zoomParameters.cameraZoomTarget.GetCenterPoint();
            var playerToEnemy = enemyPos - playerPos;
            var distance = playerToEnemy.magnitude;
            // Camera distance comes from the size ratio r as d·r/(1−r). Example: r 0.25 and a
            // player-to-enemy distance of 6 give 6·0.25/0.75 = 2.
            float camDistance = distance * zoomParameters.playerToEnemySizeRatio / (1 - zoomParameters.playerToEnemySizeRatio);
            // Field of view comes from the desired on-screen size as 2·asin(640 /
            // (4·playerScreenSize·camDistance)), in degrees; the ratio inside Asin has to stay
            // within 1 for it to give a number.
            float camFov = 2 * Mathf.Asin((640) / (4 * zoomParameters.playerScreenSize * camDistance)) * Mathf.Rad2Deg;

            var enemyToCam = -(playerToEnemy.normalized) * camDistance;

            var enemyToTargetPos = enemyToCam - enemyPos;
            // The offset is turned about the vertical axis by zoomFrameRotAngle while its height
            // is kept.
            var keepY = enemyToTargetPos.y;
            enemyToTargetPos.y = 0;
            enemyToTargetPos = Quaternion.Euler(0, zoomParameters.zoomFrameRotAngle, 0) * enemyToTargetPos;
            enemyToTargetPos.y = keepY;
        
            var camPos = enemyPos + enemyToTargetPos;

            //calculating a new position such that the target is in a roughly 4:3 screen rect (though it's a 16:9 screen rect)
            //this is just done by artist preference on the four tweaked cutscene shots we did
            var extendCamPos = camPos + (playerPos - camPos).normalized * enemyToTargetPos.magnitude;
            enemyPos = (enemyPos + extendCamPos) * 0.5f;
            camPos.y += 0.25f;

            var camRot = Quaternion.LookRotation(enemyPos - camPos);


            UnityEngine.Camera.main.transform.position = Vector3.Lerp(cameraStart, camPos, percent);
            UnityEngine.Camera.main.transform.rotation = Quaternion.Slerp(cameraRot, camRot, percent);
            UnityEngine.Camera.main.fieldOfView = Mathf.Lerp(cameraFov, camFov, percent);
            // The zoom ends after the preview and post-shot times have passed, once no shooter
            // holds it.
            if (zoomParameters.cameraZoomTimer > zoomParameters.shootPreviewZoomTime + zoomParameters.postShootZoomTime && shooter == null)
            {

                zoomParameters.cameraZoomTarget = null;
            }
        }
        else
        {
            bool gameIsOver = (GUISummaryScreen.instance != null && GUISummaryScreen.instance.gameObject.activeSelf);
            // Without a zoom, the time scale follows the player's slow-down request. Otherwise it
            // returns to 1, unless the game is paused or a summary or prize screen is up.
            if (player.desiredTimeScale < 1 && (!GameData.instance.paused && !gameIsOver))
            {
                Time.timeScale = player.desiredTimeScale;
            }
            else if (!GameData.instance.paused && !gameIsOver && !GUISummaryScreen.instance.gameObject.activeSelf && !GUITournamentPrizeScreen.instance.gameObject.activeSelf)
            {
                Time.timeScale = 1.0f;
            }
            // Enemies freeze while the summary is up, and they are notified only when the scale
            // actually changes.
            float gameOverScale = 1;
            if (GUISummaryScreen.instance.gameObject.activeSelf)
            {
                gameOverScale = 0;
            }

            var newEnemyScale = player.desiredEnemyTimeScale * gameOverScale;
            if (newEnemyScale != temporaryEnemySpeedScale)
            {
                temporaryEnemySpeedScale = newEnemyScale;
                for (int i = 0; i < livingEnemies.Count; i++)
                {
                    livingEnemies[i].NotifySpeedScaleChanged();
                }
            }

            if (UnityEngine.Camera.main == null)
            {
                Debug.LogError("There is no main camera (in " + name + ")");
                return;
            }
            // Snaps the main camera back to the rest pose on every frame without a zoom.
            UnityEngine.Camera.main.transform.position = cameraLoc;
            UnityEngine.Camera.main.transform.rotation = cameraRot;
            UnityEngine.Camera.main.fieldOfView = cameraFov;
        }
    }

    /// <summary>
    /// Updates the active player's combo and tells it whether any living enemy is ballistic. When a
    /// combo above 1 falls back to 1 with a non-lockon gun, every living enemy's combo bonus resets
    /// to 1, and automatic guns close the combo through ScoreCombo with the last shot target.
    /// </summary>
    public void ScoreUpdate()
    {
        var ballistics = false;
        for (int i = 0; i < livingEnemies.Count; i++)
        {
            if (livingEnemies[i].ballistic)
            {
                ballistics = true;
            }
        }
        // The cast truncates, so a combo value of 1.9 counts as 1 and does not trigger the reset.
        int prevCombo = (int)player.score.comboValue;
        player.score.Update(ballistics);

        if (prevCombo > 1 && player.score.comboValue == 1 && player.gun.fireType != FireType.Lockon)
        {
            for (int i = 0; i < livingEnemies.Count; i++)
            {
                livingEnemies[i].comboScoreBonus = 1;
            }
            if (player.gun.fireType == FireType.Automatic)
            {
                ScoreCombo(prevCombo, lastShotTarget);
            }
        }
    }

    public int GetPlayerScore()
    {
        return player.score.score;
    }

    /// <summary>
    /// These totals run over allPlayers, so swapped-out fighters still count.
    /// </summary>
    public int GetTotalMaxCombos()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.GetTotalCombos(GameTuningParameters.instance.maxCombo);
        }
        return result;
    }

    public int GetTotalCombos(int combo)
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.GetTotalCombos(combo);
        }
        return result;
    }

    public int GetTotalScore()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.score;
        }
        return result;
    }

    public int GetTotalMoney()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.money;
        }
        return result;
    }

    public int GetTotalKills()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.killCount;
        }
        return result;
    }

    /// <summary>
    /// Lockon is the fire type counted as the normal gun.
    /// </summary>
    public int GetNormalGunKills()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].gun.fireType == FireType.Lockon)
            { 
                result += allPlayers[i].score.killCount;    
            }
        }
        return result;
    }

    public int GetShotgunKills()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].gun.fireType == FireType.Shotgun)
            {
                result += allPlayers[i].score.killCount;  
            }
        }
        return result;
    }

    public int GetMachinegunKills()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].gun.fireType == FireType.Automatic)
            {
                result += allPlayers[i].score.killCount;  
            }
        }
        return result;
    }

    public int GetTotalFlashingHits()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.flashingHits;
        }
        return result;
    }

    public int GetTotalHitsTaken()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.hitsTaken;
        }
        return result;
    }

    public int GetTotalUsed()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].score.used)
            {
                result++;
            }
        }
        return result;
    }

    public int GetTotalDeaths()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.deaths;
        }
        return result;
    }
    public int GetTotalBulletsShot()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.bulletsShot;
        }
        return result;
    }
    public int GetTotalBulletsDodged()
    {
        int result = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            result += allPlayers[i].score.bulletsDodged;
        }
        return result;
    }

    public float GetCurComboValue()
    {
        return player.score.comboValue;
    }

    /// <summary>
    /// Subtracts from the boss pool, and a drop below zero clamps it and zeroes the remaining time.
    /// Example: 3 left and 5 damage leave 0 with no time; exactly 3 damage leaves 0 without
    /// touching the time, which still ends a Boss setup in UpdateSpawnSetup.
    /// </summary>
    public void DoBossDamage(float damage)
    {
        remainingBossHp -= damage;
        if (remainingBossHp < 0)
        {
            remainingBossHp = 0;
            remainingTime = 0;
        }
    }

    public int GetBossHearts()
    {
        return bossHearts;
    }

    /// <summary>
    /// Fraction of the pool left; 25 of 100 gives 0.25. ValidateSetups raises a Boss setup's zero
    /// boss hit points to 1.
    /// </summary>
    public float GetBossHp()
    {
        if (curSpawningSetup == null)
        {
            Debug.LogError("GetBossHp curSpawningSetup == null");
            return 0;
        }
        return remainingBossHp / curSpawningSetup.bossHitPoints;
    }

    /// <summary>
    /// True when any fighter other than the active one reports that it can swap in.
    /// </summary>
    internal bool CanSwap()
    {
        for (int i = 0; i < currentPlayers.Count; i++)
        {
            if(currentPlayers[i] != player && currentPlayers[i].CanSwapIn())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Swaps out the active fighter, then brings in the chosen one at the old fighter's transform
    /// and marks it as used.
    /// </summary>
    private void DoPlayerSwap(int playerToSwapToIdx, bool withInvuln)
    {
        player.SwapOut();
        var loc = player.transform; //not using playerspawn pos because the user might have swapped in the middle of the level
        player = currentPlayers[playerToSwapToIdx];
        ScoreSwapIn();
        player.SwapIn(withInvuln, loc);
    }

    /// <summary>
    /// An index at or above the current player count is logged and ignored.
    /// </summary>
    internal void SwapTo(int playerToSwapIn, bool withInvuln)
    {//0-2
        if (playerToSwapIn >= currentPlayers.Count)
        {
            Debug.LogWarning("can't swap to player " + playerToSwapIn + ", only " + currentPlayers.Count + " players exist");
            return;
        }
        DoPlayerSwap(playerToSwapIn, withInvuln);
    }

    /// <summary>
    /// Swaps to the first fighter in list order that can swap in, which may be the active one, and
    /// returns whether a swap ran. Does nothing after game over.
    /// </summary>
    internal bool SwapPlayers(bool withInvuln) 
    {
        if (gameOver)
        {
            return false;
        }

        foreach (var fighter in currentPlayers)
        {
            if (fighter.CanSwapIn())
            {
                SwapTo(fighter.gunFighter.indexInCurrentPlayers, withInvuln);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prefers any other fighter that can swap in, in list order, and falls back to the active one.
    /// </summary>
    internal bool SwapToNext(bool withInvuln)
    {
        foreach (var fighter in currentPlayers)
        {
            if (fighter == player)
            {
                continue;
            }

            if (fighter.CanSwapIn())
            {
                SwapTo(fighter.gunFighter.indexInCurrentPlayers, withInvuln);
                return true;
            }
        }
        //ok but none of THOSE characters (if any exist) are available
        //is curPlayer available?
        if (player.CanSwapIn())
        {
            SwapTo(player.gunFighter.indexInCurrentPlayers, withInvuln);
            return true;
        }

        return false;
    }

    /// <summary>
    /// In play mode, draws each zone's rectangle at its height, with x from nearLeft.x to
    /// farRight.x and z from nearLeft.y to farRight.y.
    /// </summary>
    void OnDrawGizmos()
    {
        bool playing = true;
        Zone selected = null;
        if (!Application.isPlaying)
        {
            playing = false;
        }

        if (playing)
        {
            for (int i = 0; i < zones.Count; i++)
            {
                Zone zone = zones[i];
                Gizmos.color = Color.blue;
                if (zone == selected)
                {
                    Gizmos.color = new Color(0.5f, 0.5f, 1);
                }

                var nl = new Vector3(zone.nearLeft.x, zone.height, zone.nearLeft.y);
                var nr = new Vector3(zone.farRight.x, zone.height, zone.nearLeft.y);
                var fr = new Vector3(zone.farRight.x, zone.height, zone.farRight.y);
                var fl = new Vector3(zone.nearLeft.x, zone.height, zone.farRight.y);
                Gizmos.DrawLine(nl, nr);
                Gizmos.DrawLine(nr, fr);
                Gizmos.DrawLine(fr, fl);
                Gizmos.DrawLine(fl, nl);
            }
        }
    } 

    //checks destination against all other
    //reservations on all other enemies, return true if
    //no conflict found
    //checks if moving doesn't put enemy in spawner's observable space
    //(if so, enemy can crash into display board and fall)
    internal bool LocationIsFree(Vector3 dest, float time, GunEnemy checker)
    {
        // A mover without a zone may not end within screenEdgeWidth pixels of either side of the
        // screen. Example: on a 1920-pixel screen, an x below 100 or above 1820 fails.
        if (checker != null && checker.zone == null)
        {
            var screenPos = UnityEngine.Camera.main.WorldToScreenPoint(dest);
            if (screenPos.x < screenEdgeWidth || screenPos.x > Screen.width - screenEdgeWidth)
            {
                return false;
            }
        }

        // Each other living enemy is asked whether dest is reserved at time, with both radii added
        // together; with no checker, only the other enemy's radius counts.
        for (int i = 0; i < livingEnemies.Count; i++)
        {
            if (livingEnemies[i] == checker)
            {
                continue;
            }
            var rad = livingEnemies[i].radius;
            if (checker != null)
            {
                rad += checker.radius;
            }
            if (livingEnemies[i].IsSpaceReservedAt(dest, rad, time))
            {
                return false;
            }
        }
        // A queued spawn holds its destination from its arrival time for
        // locationReserveTimeWhenDelayed seconds, within its enemy's radius. Example: a spawn
        // queued 2 seconds ahead at time 10, with a 1 second reserve, blocks requests for times 12
        // to 13.
        for (int i = 0; i < queuedSpawns.Count; i++)
        {
            var qSpawn = queuedSpawns[i];
            var t = qSpawn.time + Time.time;
            if (time >= t && time <= t + qSpawn.spawn.locationReserveTimeWhenDelayed)
            {
                if ((qSpawn.position - dest).magnitude < qSpawn.spawn.enemy.radius)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Recursion depth shared by every ScheduleShootTime call; loopFail limits the overflow error
    /// to a single log.
    /// </summary>
    static int loopDepth;
    static bool loopFail;
    /// <summary>
    /// Sets checker's shot to requestedTime and, recursing, pushes apart any enemy whose shot falls
    /// within minShootInterval; a coin flip decides which of the pair moves later.
    /// </summary>
    internal void ScheduleShootTime(float requestedTime, GunEnemy checker)
    {
        loopDepth++;
        // Beyond 200 nested calls the request is dropped, and the shot time stays as last set.
        if (loopDepth > 200)
        {
            if (!loopFail)
            {
                Debug.LogError("too much recursion on scheduleshoot!");
            }
            loopFail = true;
            loopDepth--;
            return;
        }

        // A shot at or after the exit time is set 10 seconds past the exit time.
        if (requestedTime >= checker.exitTime)
        {
            checker.SetShootTime(checker.exitTime + 10);
            loopDepth--;
            return;
        }

        // Set the desired shoot time.
        checker.SetShootTime(requestedTime); 
        // Example: minShootInterval 0.5, a request of 2.0 and another enemy at 2.3 leave a gap of
        // 0.3. One of the two is rescheduled to 2.5 and the other to 2.0, and each call checks
        // again against all the others.
        for (int i = 0; i < livingEnemies.Count; i++)
        {
            if (livingEnemies[i] == checker)
            {
                continue;
            }

            // If too close, make a thing happen.
            if (Mathf.Abs(livingEnemies[i].shootTime - requestedTime) < minShootInterval)
            {
                // Calculate both solutions.
                if (UnityEngine.Random.value < 0.5f)
                {
                    //run the closest first, then move the callee
                    ScheduleShootTime(requestedTime + minShootInterval, livingEnemies[i]);
                    ScheduleShootTime(requestedTime, checker);
                }
                else
                {
                    ScheduleShootTime(requestedTime + minShootInterval, checker);
                    ScheduleShootTime(requestedTime, livingEnemies[i]);
                }
            }
        }

        loopDepth--;
    }


    //gets zone closest above point
    internal Zone GetZoneForPoint(Vector3 point)
    {
        // Among zones whose rectangle holds the point's x and z, the highest floor at or below the
        // point wins. A zone above the point is kept only when it was the first match and no zone
        // at or below follows. Example: floors 0 and 2 under a point at height 3 give the floor-2
        // zone; a first match at 5 is replaced by a later one at 0. No match returns null.
        var minDiff = float.MinValue;
        Zone result = null;

        for (int i = 0; i < zones.Count; i++)
        {
            var zone = zones[i];
            if (point.x < zone.nearLeft.x || point.x > zone.farRight.x)
            {
                continue;
            }
            if (point.z < zone.nearLeft.y || point.z > zone.farRight.y)
            {
                continue;
            }
            if (result == null)
            {
                result = zone;
                //height diff check
                if (result.height <= point.y)
                {
                    minDiff = result.height;
                }
            }
            else
            {
                //height diff check, but if the zone is floor level, use it anyway
                if (zone.height > minDiff && zone.height <= point.y)
                {
                    result = zone;
                    minDiff = zone.height;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Clears the newly-completed flag on every level goal, then reports the remaining squad.
    /// </summary>
    internal void Lose()
    {
        if (Level.current != null)
        {
            foreach (var goalRef in Level.current.goals)
            {
                var goalEntry = JsonManager.GetItem<ChallengeEntry>((int)goalRef);
                if (goalEntry != null)
                {
                    goalEntry.newlyCompleted = false;
                }
            }
        }

        Remaining();
    }

    /// <summary>
    /// Ends the stage once; later calls return at once. It removes active powerup and attached
    /// effects, decides win from the level goals and lotto totals, shows victory or failure on the
    /// HUD, and plays the closing animations. alive means the squad survived, but a win also needs
    /// at least one goal complete.
    /// </summary>
    internal void GameOver(bool alive)
    {
        if (gameOver)
        {
            return;
        }

        this.alive = alive;
        win = false;
        // Deactivate all the running powers
        foreach (var powerup in GunThrower.instance.powerups.activePowerups)
        {
            if (powerup.playerEffect != null)
            {
                Pool.Destroy(powerup.playerEffect.gameObject);
            }
            if (powerup.screenEffect != null)
            {
                Pool.Destroy(powerup.screenEffect.gameObject);
            }
        }

        // Kill spinning skulls.
        foreach (var attachedEffect in player.attachedEffects)
        {
            if (attachedEffect != null)
            {
                Pool.Destroy(attachedEffect.gameObject);
            }
        }

        var replacements = new Dictionary<string, object>();
        
        // A single completed goal is enough for a win.
        if (alive)
        {
            ChallengeManager.instance.SaveCompletedLevelGoals();
            foreach (var goalRef in Level.current.goals)
            {
                var goal = JsonManager.GetItem<ChallengeEntry>((int)goalRef);
                if (ChallengeManager.instance.ChallengeIsComplete(goal.id))
                {
                    win = true;
                }
            }

            if (DebugSettings.LottoMode)
            {
                if (GunfightHud.instance.lottoStars >= GunfightHud.instance.lottoIconsStar.Count || GunfightHud.instance.lottoTreasures >= GunfightHud.instance.lottoIconsTreasure.Count || GunfightHud.instance.lottoHats >= GunfightHud.instance.lottoIconsHat.Count || GunfightHud.instance.lottoBullets >= GunfightHud.instance.lottoIconsBullet.Count || GunfightHud.instance.lottoMoneyBags >= GunfightHud.instance.lottoIconsMoneyBag.Count || GunfightHud.instance.lottoHearts >= GunfightHud.instance.lottoIconsHeart.Count)
                {
                    win = true;
                    replacements["victory_stars_toggle"] = (GunfightHud.instance.lottoStars >= GunfightHud.instance.lottoIconsStar.Count);
                    replacements["victory_treasure_toggle"] = (GunfightHud.instance.lottoTreasures >= GunfightHud.instance.lottoIconsTreasure.Count);
                    replacements["victory_hats_toggle"] = (GunfightHud.instance.lottoHats >= GunfightHud.instance.lottoIconsHat.Count);
                    replacements["victory_bullets_toggle"] = (GunfightHud.instance.lottoBullets >= GunfightHud.instance.lottoIconsBullet.Count);
                    replacements["victory_money_bags_toggle"] = (GunfightHud.instance.lottoMoneyBags >= GunfightHud.instance.lottoIconsMoneyBag.Count);
                    replacements["victory_hearts_toggle"] = (GunfightHud.instance.lottoHearts >= GunfightHud.instance.lottoIconsHeart.Count);

                    Util.DoReplacements(GunfightHud.instance.transform, replacements);
                    replacements.Clear();
                    Debug.Log("Stars: " + GunfightHud.instance.lottoStars);
                    Debug.Log("Treasures: " + GunfightHud.instance.lottoTreasures);
                    Debug.Log("Hats: " + GunfightHud.instance.lottoHats);
                    Debug.Log("Bullets: " + GunfightHud.instance.lottoBullets);
                    Debug.Log("MoneyBags: " + GunfightHud.instance.lottoMoneyBags);
                    Debug.Log("Hearts: " + GunfightHud.instance.lottoHearts);
                }
            }
        }
        replacements["victory_toggle"] = win;
        replacements["failure_toggle"] = !win;
        Util.DoReplacements(GunfightHud.instance.transform, replacements);
        if (win)
        {
            if (Level.current != null)
            {
                // Outside endless levels, a win returns each item in itemsToLose to the inventory.
                if (!Level.current.endless)
                {
                    foreach (var powerup in GunThrower.instance.itemsToLose)
                    {
                        InventoryManager.instance.AddItems(powerup, 1);
                    }
                }        
                foreach (var goalRef in Level.current.goals)
                {
                    var goal = JsonManager.GetItem<ChallengeEntry>((int)goalRef);
                    // Goals that must be finished without doing something, and that are not marked
                    // complete, have newlyCompleted flipped.
                    if (goal != null && goal.mustCompleteGameWithoutDoingThis)
                    {
                        if (!ChallengeManager.instance.ChallengeIsComplete(goal.id))
                        {
                            goal.newlyCompleted = !goal.newlyCompleted;
                        }
                    }
                }            
            }
            player.DoVictoryAnim();
            Remaining();
        }
        else
        {
            // The failure animation plays only when the squad is alive, while the enemies
            // celebrate on any loss.
            if (alive)
            {
                player.DoFailureAnim();
            }
            for (int i = 0; i < livingEnemies.Count; i++)
            {
                livingEnemies[i].DoVictoryAnim();
            }
        }
        // Starts GameOverMan's camera move and its four-second wait.
        gameOverTime = Time.time;
        gameOverCamPercent = gameOverStartPercent;
        gameOver = true;
        GunfightHud.instance.results.gameObject.SetActive(true);
    }

    /// <summary>
    /// Limits SetFinalValues to a single run.
    /// </summary>
    private bool setFinalValues = false;

    /// <summary>
    /// After game over, writes the run's totals once. Money goes to currency and boxes to the
    /// inventory; kill, score, death, bullet and gun-type statistics and the uses of the Dice,
    /// Invincible and Infinity powerups go to GameData. It then reports each fighter's damage and
    /// points, submits the score and saves.
    /// </summary>
    public void SetFinalValues()
    {
        if (setFinalValues || !gameOver)
        { //write final variables out...
            return;
        }
        setFinalValues = true;

        GameData.instance.baseCurrency += GetTotalMoney();
        foreach(var gf in allPlayers) 
        {
            foreach (var box in gf.score.boxes)
            {
                InventoryManager.instance.AddItems(box, 1);
            }
        }
        var score = GetTotalScore();


		GameData.instance.totalKills += GetTotalKills();
		GameData.instance.totalMoney += GetTotalMoney();
		GameData.instance.totalScore += score;
		GameData.instance.totalDeaths += GetTotalDeaths();
		GameData.instance.totalBulletsShot += GetTotalBulletsShot();
		GameData.instance.totalBulletsDodged += GetTotalBulletsDodged();
		GameData.instance.normalKills += GetNormalGunKills();
		GameData.instance.shotgunKills += GetShotgunKills();
		GameData.instance.machinegunKills += GetMachinegunKills();
		GameData.instance.flashingHits += GetTotalFlashingHits();

        for (int i = 0; i < GunThrower.instance.powerups.powerups.Count; i++)
        {
            var powerup = GunThrower.instance.powerups.powerups[i];
            switch (powerup.effect)
            {
                case PowerupEffect.Dice:
                    GameData.instance.revivePowerupUses += powerup.useCount;
                    break;
                case PowerupEffect.Invincible:
                    GameData.instance.invinciblePowerupUses += powerup.useCount;
                    break;
                case PowerupEffect.Infinity:
                    GameData.instance.ammoPowerupUses += powerup.useCount;
                    break;
            }
        }



        foreach (var p in GunThrower.instance.spawner.allPlayers)
        {
            AnalyticsManager.LevelEvent("Damage.Dealt." + p.name, p.totalDamageDealt.ToString());
            AnalyticsManager.LevelEvent("Points.Gained." + p.name, p.totalScore.ToString());
        }

        GUISummaryScreen.SubmitScoreAndUpdateLeaderboard(score);
        SaveDataInterface.Save();
    }

    public bool GameIsOver()
    {
        return gameOver;
    }

    /// <summary>
    /// Records the hit on the active player and remembers the target for ScoreUpdate. Hits on
    /// flashing targets also update three categories: the run total, this fighter, and the lifetime
    /// total plus the run.
    /// </summary>
    public void ScoreHit(GunEnemy target, float damage, bool overkill)
    {
        lastShotTarget = target;
        player.score.ScoreHit(target, damage, overkill);
        if (target.isFlashing)
        {
            player.score.flashingHits++;
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.FlashingHits, GetTotalFlashingHits(), this);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CharacterFlashingHits, player.score.flashingHits, this);
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalFlashingHits, GameData.instance.flashingHits + GetTotalFlashingHits(), this);
        }
    }

    /// <summary>
    /// Records the kill, adds the score gain to the banked combo score, and pushes kill and score
    /// totals to challenges. Example: a score of 1200 before and 1450 after banks 250. Each
    /// category triplet is the run total over allPlayers, the active fighter, and GameData's
    /// lifetime total plus the run.
    /// </summary>
    public void ScoreKill(GunEnemy target)
    {
        var prev = player.score.score;
        player.score.ScoreKill(target);
        var delta = player.score.score - prev;
        
        if (bankedComboScore == -1)
        {
            bankedComboScore = 0;
        }
        bankedComboScore += delta;
        

        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Kills, GetTotalKills(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CharacterKills, player.score.killCount, this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalKills, GameData.instance.totalKills + GetTotalKills(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Score, GetTotalScore(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CharacterScore, player.score.score, this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalScore, GameData.instance.totalScore + GetTotalScore(), this);

        // Gun-type kill categories follow the active gun's fire type.
        switch (player.gun.fireType)
        {
            case FireType.Lockon:
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.NormalGunKills, GetNormalGunKills(), this);
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalNormalGunKills, GameData.instance.normalKills + GetNormalGunKills(), this);
                break;
            case FireType.Shotgun:
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.ShotgunKills, GetShotgunKills(), this);
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalShotgunKills, GameData.instance.shotgunKills + GetShotgunKills(), this);
                break;
            case FireType.Automatic:
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.MachinegunKills, GetMachinegunKills(), this);
                ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalMachinegunKills, GameData.instance.machinegunKills + GetMachinegunKills(), this);
                break;
        }

    }
    /// <summary>
    /// Closes a combo. When a score is banked and an enemy was last killed, that enemy gets the
    /// banked score, the combo to display and the banked pickups, which are appended to its drops
    /// or become its drop list. Combos of 1 or less stop there; larger ones update MaxCombo and
    /// each threshold reached. Example: a combo of 4 updates Combo2Plus, Combo3Plus and Combo4Plus,
    /// and ComboMaxPlus too if 4 reaches _maxCombo.
    /// </summary>
    public void ScoreCombo(int combo, IShootable target)
    {
        if (this.lastKilled != null && bankedComboScore != -1)
        {
            this.lastKilled.scoreToDisplay = bankedComboScore;
            if (this.lastKilled.pickupsToDrop != null)
            {
                for (int i = 0; i < bankedPickups.Count; i++)
                {
                    this.lastKilled.pickupsToDrop.Add(bankedPickups[i]);
                }
            }
            else
            {
                this.lastKilled.pickupsToDrop = bankedPickups;
            }
            // A fresh list is needed because the old one may now be the enemy's drop list.
            bankedPickups = new List<Transform>();
            this.lastKilled.comboToDisplay = combo;
            this.lastKilled.comboFinished = true;
        }
        bankedComboScore = -1;

        comboEnd = true;

        if (combo <= 1)
        {
            return;
        }
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.MaxCombo, combo, this);

        player.score.ScoreCombo(combo);
        if (combo >= 2)
        {
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Combo2Plus, GetTotalCombos(2), this);
        }
        if (combo >= 3)
        {
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Combo3Plus, GetTotalCombos(3), this);
        }
        if (combo >= 4)
        {
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Combo4Plus, GetTotalCombos(4), this);
        }
        if (combo >= 5)
        {
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Combo5Plus, GetTotalCombos(5), this);
        }
        if (combo >= GameTuningParameters.instance._maxCombo)
        {
            ChallengeManager.instance.SetCategoryScore(ChallengeCategory.ComboMaxPlus, GetTotalMaxCombos(), this);
        }
    }

    public void ScoreMiss()
    {
        player.score.ScoreMiss();
    }

    public void ScoreBox(int quantity)
    {
        player.score.ScoreBox(quantity);
    }

    /// <summary>
    /// Money categories use the run total, this fighter's money, and the lifetime total plus the
    /// run.
    /// </summary>
    public void ScoreMoney(int quantity)
    {
        player.score.ScoreMoney(quantity);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Dollars, GetTotalMoney(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CharacterDollars, player.score.money, this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalDollars, GameData.instance.totalMoney + GetTotalMoney(), this);
    }

    public void ScoreHitTaken(GunEnemy enemy, float damage)
    {
        player.score.ScoreHitTaken(enemy, damage);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.HitsTaken, GetTotalHitsTaken(), this);
    }

    public void ScoreDeath()
    {
        player.score.deaths++;
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Deaths, GetTotalDeaths(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalDeaths, GameData.instance.totalDeaths + GetTotalDeaths(), this);
    }

    /// <summary>
    /// Marks the active fighter as used; the CharactersUsed category counts the used fighters in
    /// allPlayers.
    /// </summary>
    public void ScoreSwapIn()
    {
        player.score.used = true;
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.CharactersUsed, GetTotalUsed(), this);
    }
    public void ScoreBulletDodged(Bullet bullet)
    {
        player.score.ScoreBulletDodged(bullet);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.BulletsDodged, GetTotalBulletsDodged(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalBulletsDodged, GameData.instance.totalBulletsDodged + GetTotalBulletsDodged(), this);
    }
    public void ScoreBulletShot(Bullet bullet)
    {
        player.score.ScoreBulletShot(bullet);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.BulletsShot, GetTotalBulletsShot(), this);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.TotalBulletsShot, GameData.instance.totalBulletsShot + GetTotalBulletsShot(), this);
    }

    /// <summary>
    /// which indexes Squad.current. The fighter's gunfighter record leads to its slot in
    /// currentPlayers, which gets full hit points, one ammo pickup's worth of ammo, and its dead
    /// flag cleared.
    /// </summary>
    private void Revive(int which)
    {
        var gunFighter = JsonManager.GetItem<GunFighter>(Squad.current[which]);
        var gun = currentPlayers[gunFighter.indexInCurrentPlayers];
        gun.curHitPoints = gun.MaxHitPoints;
        gun.ammo = gun.ammoPickupSize;
        gun.gunFighter.dead = false;
        StartCoroutine(GunfightHud.instance.PlaySuccessDiceEffect(which));
    }

    /// <summary>
    /// Dice revive. It counts filled squad slots (non-zero ids), draws a number from 1 to that
    /// count, and marks a random filled slot on each of that many draws. Marked slots revive; every
    /// other slot, filled or empty, plays the failure dice effect.
    /// </summary>
    public void RandomlyRevive()
    {
        var revived = new int[Squad.current.Length];
        var total = 0;
        for (int i = 0; i < Squad.current.Length; i++)
        {
            if (Squad.current[i] != 0)
            {
                total++;
            }
        }
        var which = UnityEngine.Random.Range(1, total + 1);
        var revCounter = 0;
        while (revCounter < which)
        {
            var index = UnityEngine.Random.Range(0, Squad.current.Length);
            if (Squad.current[index] != 0)
            {
                revived[index] = 1;
                revCounter++;
            }
        }
        for (int i = 0; i < revived.Length; i++)
        {
            if (revived[i] == 1)
            {
                Revive(i);
            }
            else
            {
                StartCoroutine(GunfightHud.instance.PlayFailureDiceEffect(i));
            }
        }
        if (GunfightHud.instance != null)
        {
            GunfightHud.instance.playerChanged = true;
        }
    }

    /// <summary>
    /// Builds a multi-line status. It lists difficulty, the spawner with setups started out of its
    /// limit, the setup with boss hit points and time left where they apply, and the player's
    /// animation and pickup amnesty. It then lists each living enemy, the queued spawns, the
    /// shooting flag and the combo. Example: a limit of 5 with a countdown of 3 shows (2/5).
    /// </summary>
    public string GetDebugText()
    {
        string prnt = "";
        if (Level.current != null)
        {
            prnt += "Difficulty: " + Level.current.difficulty + "\n";
        }
        string waveStuff = " (" + (numberOfWavesToSwitchAfter - waveCountdown) + "/" + numberOfWavesToSwitchAfter + ")";

        prnt += "Active Spawner: " + name + waveStuff + "\n";
        if (curSpawningSetup != null)
        {
            var objName = curSpawningSetup.name;
            prnt += "Active Setup: " + objName + "\n";
            if (curSpawningSetup.type == SpawnType.Boss)
            {
                prnt += "Boss HP: " + remainingBossHp + "\n";
            }
            if (curSpawningSetup.type == SpawnType.Timed || remainingTime > 0)
            {
                prnt += "Time Left: " + remainingTime + "\n";
            }
        }
        else
        {
            prnt += "Active Setup: <none>\n";
        }

        if (player)
        {
            prnt+= "Player: " + player.CurAnimName;
            if (player.LayerAnimName != string.Empty)
            {
                prnt += " (" + player.LayerAnimName + ")";
            }
            prnt += " " + player.pickupMissAmnesty.ToString("0.0");
            prnt += "\n";
        }
        prnt += "Enemies: (" + livingEnemies.Count + ")\n";
        for (int i = 0; i < livingEnemies.Count; i++)
        {
            if (livingEnemies[i] != null)
            {
                var exitTime = livingEnemies[i].exitTime;
                string bossHp = string.Empty;
                if (livingEnemies[i].bossBreakMeter > 0)
                {
                    bossHp = livingEnemies[i].bossBreakMeter.ToString("0.0");
                }
                prnt += livingEnemies[i].name + " :" + livingEnemies[i].CurAnimName + " (" + exitTime.ToString("0.0") + ") " + bossHp + "\n";
            }
        }
        for (int i = 0; i < queuedSpawns.Count; i++)
        {
            prnt += "spawn " + queuedSpawns[i].spawn.enemy.name + " in " + queuedSpawns[i].time.ToString("0.0") + "\n";
        }
        if (player != null && player.CurrentlyShooting())
        {
            prnt += "player is shooting\n";
        }
        if (player != null && player.score != null)
        {
            prnt += "combo " + player.score.comboValue + " (" + player.score.comboTimer.ToString("0.0") + ")";
        }
        return prnt;
    }

    internal void SetComboForLockons(float value)
    {
        player.score.SetComboForLockons(value);
    }

    /// <summary>
    /// Collects a touchable pickup for the active player and sets the pickup-miss amnesty to 0.3.
    /// </summary>
    internal void DoPickup(Pickup p)
    {
        if (!p.Touchable)
        {
            return;
        }
        p.player = player;
        p.Collect(); 
        player.pickupMissAmnesty = 0.3f;
    }
}
