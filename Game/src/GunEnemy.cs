using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GunEnemy : MonoBehaviour, IShootable
{
	private const float shotDistFromPlayer = 8f;

	internal Target[] targets;

	internal bool loopQueuedAnims;

	internal int curMove;
	internal float moveTime;
	internal PlayerScore score;

	internal float shootTime;
	internal float reshootTime;
	internal float burstReshoot;		// for shooting in tighter bursts. This is the interval
	internal int burstSize;				// and the number of shots.

	internal float shootWarnTime;
	private float lookAtDecaySpeed = 9999f;

	internal bool despawnAfterAnim;			// walk off? flip off? This means being destroyed at the end.
	internal float exitTime;
	internal string exitAnim;
	internal Vector3 vel;
	internal Vector3 acc;

	// Ballistic things
	internal float hitStun;
	internal float reloadTimer;
	internal bool waitingToReload;
	internal float bossBreakMeter;
	internal float bossBreakReset;
	internal float totalDamageDealt = 0f;

	private float bulletRechargeTime = 5f;	// for player gaining ammo when not reloading
	private float healthRechargeTime = 10f;	// ditto for health

	private float bulletRechargeDelay;		// for player gaining ammo when not reloading
	private float healthRechargeDelay;		// ditto for health

	public List<AudioClip> sounds = new List<AudioClip>();
	internal float desiredTimeScale = 1f;
	internal float desiredEnemyTimeScale = 1f;

	public string physicsRootName = "SD_Root";
	public string physicsSubRootName = "SD_Pelvis";
	internal float totalScore = 0f;
	internal bool physics;
	internal bool ballistic;
	protected bool aiming;
	protected bool aimHeld;
	protected float aimStartTime;
	protected Vector3 aimTarget;
	protected Vector3 aimScreenPt;
	protected Animation anim;
	protected float curAnimSpeed = 1f;
	protected int doShootEffect = -1;
	protected float shootEffectPitch = 1f;
	protected float shootEffectCombo = 1f;
	protected string curAnim = string.Empty;
	protected string layerAnim = string.Empty;
	protected AnimData curAnimData;
	protected AnimData layerAnimData;
	protected Vector3 animFudgeDistance;

	public PlayerAnimList anims;
	internal bool swappingOut;
	internal bool swappingIn;
	internal float invulnTimer;
	internal bool animInvuln;
	internal float hitFlashTimer;
	internal bool noFlash;
	internal bool noHitReact;
	internal float swappedOutHealTime;
	internal float swappedOutReloadTime;
	internal float treasureBoost;
	internal float accuracyBoost;
	internal List<Transform> pickupsToDrop;
	internal int indexInSquad = -1;
	internal List<Transform> attachedEffects = new List<Transform>();
	public List<AudioClip> deathSounds = new List<AudioClip>();

	internal string CurAnimName
	{
		get
		{
			return curAnim;
		}
	}

	internal string LayerAnimName
	{
		get
		{
			return layerAnim;
		}
	}

	public float speedMultiplier
	{
		get
		{
			return gunFighter.speedMultiplier;
		}
	}

	public int soundChance
	{
		get
		{
			return gunFighter.soundChance;
		}
	}

	public float hitInvulnerability
	{
		get
		{
			return gunFighter.hitInvulnerability;
		}
	}

	public float hitVerticalKnock
	{
		get
		{
			return gunFighter.hitVerticalKnock;
		}
	}

	public float hitHorizontalKnock
	{
		get
		{
			return gunFighter.hitHorizontalKnock;
		}
	}

	public float hitIncreaseSpeed
	{
		get
		{
			return gunFighter.hitIncreaseSpeed;
		}
	}

	public float hitSpeedCap
	{
		get
		{
			return gunFighter.hitSpeedCap;
		}
	}

	public float radius
	{
		get
		{
			return gunFighter.radius;
		}
	}

	public LootTable lootTable
	{
		get
		{
			return gunFighter.lootTableEntry;
		}
	}

	public LootTable hitLootTable
	{
		get
		{
			return gunFighter.hitLootTableEntry;
		}
	}

	public LootTable stealLootTable
	{
		get
		{
			return gunFighter.stealLootTableEntry;
		}
	}
	public float MaxHitPoints
	{
		get
		{
			if (isEnemy)
			{
				if (pinataInvulnerability)
				{
					return 100f;
				}
				return gunFighter.hitpoints;
			}
			else
			{
				return gunFighter.health;
			}
		}
	}

	private float _curHitPoints;
	public float curHitPoints
	{
		get
		{
			return _curHitPoints;
		}
		set
		{
			_curHitPoints = value;
			if(GunfightHud.instance != null)
			{
				GunfightHud.instance.updateHealth = true;
			}
		}
	}
	internal Zone zone;
	internal List<EnemyMove> moves = new List<EnemyMove>();
	internal List<string> queuedAnims = new List<string>();
	private Transform physicsRoot;
	private Transform physicsSubRoot;
	private Transform physicsIntermediateRoot;
	internal float lookAtDecay;
	protected Vector3 reservedSpace;
	protected float reservedUntil;
	private Gun _gun;
	protected float lastShootTime;		// semiauto guns
	internal float pickupMissAmnesty;
	protected Vector3 shootDir;
	internal int ammoPickupSize;
	private int _ammo;
	internal int bulletsPickedUpWhileReloading = 0;
	internal float backgroundReloadTimer = -1f;
	internal float reloadTime;
	private bool muzzleSet; //true when the muzzle points have been looked up.
	public Gun gun
	{
		get
		{
			if (_gun == null)
			{
				_gun = AssetManager.GetAsset<Transform>(gunFighter.gunEntry.prefab).GetComponent<Gun>();
				_gun.gunEntry = gunFighter.gunEntry;
			}
			return _gun;
		}
	}
	internal int ammo
	{
		get
		{
			return _ammo;
		}
		set
		{
			_ammo = value;
			if(GunfightHud.instance != null && GunThrower.instance != null && GunThrower.instance.spawner != null && GunThrower.instance.spawner.player == this)
			{
				GunfightHud.instance.updateAmmo = true;
				GunfightHud.instance.updateReloadButton = true;
			}
		}
	}

	internal static string[] leftShootMoveAnims = new string[] { "Pistols_Flip_FrntRight2FrntLeft", "Pistols_Dash_FrntRight2FrntLeft" };
	internal static string[] rightShootMoveAnims = new string[] { "Pistols_Flip_FrntLeft2FrntRight", "Pistols_Dash_FrntLeft2FrntRight" };
	public static string[] hitAnims = new string[] { "hit_flipB", "hit_flipF", "hit_react1", "hit_spinL", "hit_spinR" };

	private GunFighter _gunFighter;
	public GunFighter gunFighter
	{
		get
		{
			if (_gunFighter == null && GameData.instance != null)
			{
				UnityEngine.Debug.Log(transform.name + " is searching for it's GunFighter data.");
				// Searches loaded gunfighter.json for a matching name, or name substring.
				for (int i = 0; i < GameData.instance.gunFighterData.entries.Length; i++)
				{
					if (name.Contains(GameData.instance.gunFighterData.entries[i].prefab.name))
					{
						_gunFighter = GameData.instance.gunFighterData.entries[i];
						break;
					}
				}
				if (_gunFighter == null)
				{
					UnityEngine.Debug.LogError(transform.name + " was not found in gunfighter.json.");
				}
			}
			return _gunFighter;
		}
		set
		{
			_gunFighter = value;
		}
	}
	public bool backTurned;

	public bool CanSwapIn()
	{
		return curHitPoints > 0f;
	}

	public bool CanShoot()
	{
		return (!spawner.GameIsOver() && curHitPoints > 0f && reloadTimer <= 0f && ammo > 0);
	}

	public Dictionary<string, string> animOverrides;
	public bool animDebugMode;

	private Transform propBone;
	private Transform propBone2;
	private Transform muzzlePoint;
	private Transform muzzlePoint2;
	internal FaceAnimator faceAnimator;

	public Transform vanishEffect;
	public Transform dieEffect;
	public Transform aimEffect;
	protected Transform spawnedAimEffect;

	protected HealthMeter healthMeter;

	internal bool isBoss;
	internal EnemySpawner spawner;
	public List<EnemyMoveType> validMoves;

	private bool postSpawned;

	private Vector3 lastPhysicsRootPosition;
	private bool animTransitioned;
	private float lastAnimTime;
	private Quaternion lastPhysicsRootRot;
	private Quaternion manualPhysicsRootRot;

	private float touchTimer;
	private Vector3 lastTouchPosition;
	private int touchFrame;
	private bool swiped;
	public bool animDebugPrint;

	public float suspendedAnimTime;
	public string suspendedAnim = string.Empty;

	private int animStartFrame;

	private IShootable lastAutoTarget;

	internal static Dictionary<string, List<Transform>> bodies;
	private Renderer[] renderers;
	private Transform body;
	private Vector3 bodyPos;
	private Quaternion bodyRot;

	public bool IsSpaceReservedAt(Vector3 loc, float radius, float time)
	{
		if(time > reservedUntil)
		{
			return false;
		}
		if((loc-reservedSpace).magnitude < radius)
		{
			return true;
		}
		return false;
	}

	void OnEnable()
	{
		ShowAndReattachBody();
	}

	void Awake()
	{
		score = new PlayerScore();
		anim = GetComponentInChildren<Animation>();

		AnimationSetManager animSets = anim.GetComponent<AnimationSetManager>();
		if (animSets != null)
		{
			for (int i = 0; i < animSets.animationSets.Count; ++i)
			{
				AnimationSetWithData animSet = (AnimationSetWithData)animSets.animationSets[i];
				if (animSet != null)
				{
					for (int j = 0; j < animSet.animData.Count; ++j)
					{
						AnimData datum = animSet.animData[j];
						if (animData.ContainsKey(datum.name))
						{
							UnityEngine.Debug.LogWarning("adding animdata " + datum.name + " twice: at " + i + " and " + j);
						}
						else
						{
							animData.Add(datum.name, datum);
						}
					}
				}
			}
		}

		GunAnimEvents animEvents = anim.GetComponent<GunAnimEvents>();
		if (animEvents != null)
		{
			animEvents.owner = this;
		}
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			if (t.name == physicsRootName)
			{
				physicsRoot = t;
			}
			if (t.name == physicsSubRootName)
			{
				physicsSubRoot = t;
				if(physicsSubRoot.parent != physicsRoot) {
					physicsIntermediateRoot = physicsSubRoot.parent;
				}
			}
		}
		if(animDebugMode)
		{
			isEnemy = false;
		}
	}

	public void SetPropBones()
	{
		if(propBone == null)
		{
			foreach (Transform t in GetComponentsInChildren<Transform>())
			{
				switch(t.name) {
				case "SD_PropBoneR":
				case "HermitPalmPropBoneR": // added since spawned Hermit was missing this info.
					propBone = t;
					break;
				case "SD_PropBoneL":
				case "HermitPalmPropBoneL": // added since spawned Hermit was missing this info.
					propBone2 = t;
					break;
				}
			}
		}
	}

	public void DoPostSpawnStuff()
	{
		postSpawned = true;
		curMove = 0;
		moveTime = 0f;
		doShootEffect = -1;
		physics = false;
		ballistic = false;
		// A squad fighter keeps the flag FinishStarting gave it: it leaves after its intro.
		despawnAfterAnim = despawnAfterAnim && !isEnemy;
		swappingOut = false;
		
		if(!animTransitioned)
		{
			if (layerAnim != string.Empty)
			{
				anim.Stop(layerAnim);
				layerAnim = string.Empty;
			}

			if(anims.introAnim != string.Empty && !spawner.debugSkipIntro)
			{
				DoAnim(anims.introAnim, 0f);
			}
			else
			{
				DoAnim(anims.idleAnim, 0f);
			}
		}
			
		if(isEnemy)
		{
			if(gunFighter != null)
			{
				curHitPoints =  gunFighter.hitpoints;
			}
			if(isBoss && curHitPoints > spawner.remainingBossHp)
			{
				curHitPoints = spawner.remainingBossHp;
			}
		}
		else
		{
			curHitPoints =  gunFighter.health;
		}
        
		noFlash = false;
		invulnTimer = 0f;
		hitStun = 0f;
		if(spawner.lastKilled == this)
		{
			spawner.lastKilled = null;
		}

		ammo = ammoPickupSize;
		if(isEnemy)
		{
			ammo = 999;
		}

		if (isEnemy)
		{
			if (moves.Count > 0)
			{
				StartMove(moves[0]);
			}
		}

		if(isBoss && spawner.useBossMeter)
		{
			healthMeter = Pool.Instantiate(GameData.instance.bossMeter.transform, transform.position, Quaternion.identity).GetComponent<HealthMeter>();
			healthMeter.transform.parent = transform;
			healthMeter.SetValues(spawner.GetBossHearts(), spawner.GetBossHp());
		}

		if(!animTransitioned)
		{
			lastPhysicsRootPosition = Vector3.zero;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		targets = GetComponentsInChildren<Target>();
		for (int i = 0; i < targets.Length; ++i)
		{
			targets[i].owner = this;
			if (targets[i].radius <= 0.05f)
			{
				if (isEnemy)
				{
					targets[i].radius = 0.45f;
				}
				else
				{
					targets[i].radius = 0.8f;
				}
			}
			else
			{
				if (!isEnemy)
				{
					targets[i].radius = targets[i].radius * 1.5f;
				}
			}
		}
		if(!isEnemy)
		{
			DoPostSpawnStuff();
		}

		SetOverrideAnim("shoot1_air");
		SetOverrideAnim("insta_shoot");
		SetOverrideAnim("throw");
		SetOverrideAnim("throw_air");
		SetOverrideAnim("shoot1_air_fast");

		GetAnimData("shoot1").lookAtPlayer = true;
		GetAnimData("shoot2").lookAtPlayer = true;

		GetAnimData("shoot_assaultrifle").lookAtPlayer = true;
		GetAnimData("assaultrifle_ShtLoop_Up").lookAtPlayer = true;
		GetAnimData("assaultrifle_ShtLoop").lookAtPlayer = true;

		GetAnimData("shoot_revolver").lookAtPlayer = true;

		GetAnimData("shoot_rifle").lookAtPlayer = true;
		GetAnimData("shoot_rifles_staggered").lookAtPlayer = true;
		GetAnimData("shoot_rifles_unison").lookAtPlayer = true;

		GetAnimData("shoot_uzi").lookAtPlayer = true;
		GetAnimData("shoot_uzis").lookAtPlayer = true;

		GetAnimData("Shotgun_ShtLoop").lookAtPlayer = true;
		GetAnimData("Shotgun_ShtLoop_Up").lookAtPlayer = true;

		GetAnimData("throw").lookAtPlayer = true;

		GetAnimData("aim").lookAtPlayer = true;
		GetAnimData("aim_air").lookAtPlayer = true;
		GetAnimData("aim_rifle").lookAtPlayer = true;
		GetAnimData("aim_rifles").lookAtPlayer = true;
		GetAnimData("aim_uzi").lookAtPlayer = true;
		GetAnimData("aim_uzis").lookAtPlayer = true;

        GetAnimData("GatlingGun_ShtLoop").lookAtPlayer = true;
        GetAnimData("GatlingGun_ShtLoop_Up").lookAtPlayer = true;

		GetAnimData("jump_shoot").lookAtPlayer = true;
		GetAnimData("jump_shoot_2shots").lookAtPlayer = true;
		GetAnimData("jump_shoot_3shots").lookAtPlayer = true;
		GetAnimData("jump_shoot_4shots").lookAtPlayer = true;
		GetAnimData("MP5_ShtLoop").lookAtPlayer = true;
		GetAnimData("MP5_ShtLoop_up").lookAtPlayer = true;
		GetAnimData("pistol_ShtLoop").lookAtPlayer = true;
		GetAnimData("pistol_ShtLoop_Up").lookAtPlayer = true;

		if(GunThrower.instance != null)
		{
			GunThrower.instance.SetBonusRadius(accuracyBoost);
		}
	}

	public void SetMuzzlePoints()
	{
		if(muzzleSet)
		{
			return;
		}


		if(gun.model != null && muzzlePoint == null)
		{
			Transform gunModel = Pool.Instantiate(gun.model, Vector3.zero, Quaternion.identity);
			gunModel.parent = propBone;
			gunModel.transform.localPosition = Vector3.zero;
			gunModel.transform.localRotation = Quaternion.identity;
			Transform[] muzzleTransforms = gunModel.GetComponentsInChildren<Transform>();
			
			for (int i = 0; i < muzzleTransforms.Length; i++)
			{
				if(muzzleTransforms[i].name == "FX_node")
				{
					muzzlePoint = muzzleTransforms[i];
					break;
				}
			}
			if(muzzlePoint == null)
			{
				UnityEngine.Debug.LogError(transform.name + "'s muzzlePoint not found!");
			}
		}
		else
		{
			UnityEngine.Debug.LogError(transform.name + "'s gun.model not found!");
		}

		if(gun.model2 != null && muzzlePoint2 == null)
		{
			Transform gunModel = Pool.Instantiate(gun.model2, Vector3.zero, Quaternion.identity);
			gunModel.parent = propBone2;
			gunModel.transform.localPosition = Vector3.zero;
			gunModel.transform.localRotation = Quaternion.identity;
			Transform[] muzzleTransforms = gunModel.GetComponentsInChildren<Transform>();
			
			for (int i = 0; i < muzzleTransforms.Length; i++)
			{
				if(muzzleTransforms[i].name == "FX_node")
				{
					muzzlePoint2 = muzzleTransforms[i];
					break;
				}
			}
			if(muzzlePoint2 == null)
			{
				UnityEngine.Debug.LogError(transform.name + "'s muzzlePoint2 not found!");
			}
		}
		muzzleSet = true;
	}

	void SetOverrideAnim(string name)
	{
		anim[name].AddMixingTransform(physicsSubRoot);
		anim[name].layer = 1;
		GetAnimData(name).overlay = true;
	}

	bool AnimFinished()
	{
		if(curAnim == string.Empty)
		{
			return true;
		}
		AnimationState state = anim[curAnim];
		if(state.time < lastAnimTime)
		{
			if(animDebugPrint)
			{
				UnityEngine.Debug.Log(UnityEngine.Time.frameCount + ": " + state.name + " has looped " + state.time + " vs. " + lastAnimTime);
			}
			return true;
		}
		lastAnimTime = state.time;
		if(!anim.isPlaying)
		{
			if(animDebugPrint)
			{
				UnityEngine.Debug.Log(UnityEngine.Time.frameCount + ": " + state.name + " not playing");
			}
			return true;
		}

		if(state.normalizedTime >= 1f)
		{
			if (state.name == "hit_react1")
			{
				return false;
			}
			if(animDebugPrint)
			{
				UnityEngine.Debug.Log(UnityEngine.Time.frameCount + ": " + state.name + " past time - " + state.normalizedTime + " - " + state.time + " / " + state.length);
			}
			return true;
		}
		return false;
	}

	internal void StartBomb(Transform dest, float time, float maxTime)
	{
		TakeDamage(9999f, 1f);
	}

	internal bool CanDodgeFromAnim(string animToCheck)
	{

		if(animToCheck.StartsWith("idle"))
		{
			return true;
		}
		else if(anims.reloadAnim == animToCheck)
		{
			return GameTuningParameters.instance.moveWhileReloading;
		}
		else if(GameTuningParameters.instance.doubleJumpEnabled)
		{
			return true;
		}
		else if(animToCheck == anims.swapInAnim)
		{
			return true;
		}
		else if(anims.randomPlayerAnims.Contains(animToCheck))
		{
			return true;
		}
		else if(leftShootMoveAnims.Contains(animToCheck))
		{
			return true;
		}
		else if(rightShootMoveAnims.Contains(animToCheck))
		{
			return true;
		}
		else if(hitAnims.Contains(animToCheck))
		{
			return true;
		}
		else if(anims.moveAnims.Contains(animToCheck) && OnGround())
		{
			return true;
		}
		else
		{
			for(int i = 0; i < gun.directionalShotAnims.Count; i++)
			{
				if(gun.directionalShotAnims[i].animation == animToCheck)
				{
					return true;
				}
			}
		}
		if(animToCheck == "shoot1" || animToCheck == "shoot1_air" || animToCheck == "idle")
		{
			return true;
		}

		string replacementString;
		if(animOverrides.TryGetValue("idle", out replacementString) && replacementString == animToCheck)
		{
			return true;
		}
		if(animOverrides.TryGetValue("shoot1", out replacementString) && replacementString == animToCheck)
		{
			return true;
		}
		if(animOverrides.TryGetValue("shoot1_air", out replacementString) && replacementString == animToCheck)
		{
			return true;
		}

		return false;
	}

	//this gets called by touch on the mouse.
	public void Touch()
	{
		if(!isEnemy && GameTuningParameters.instance.movePlayerOnlyOnTouch)
		{
			if(swappingOut)
			{
				return;
			}
			if(GameTuningParameters.instance.moveInSwipeDirection)
			{
				if(UnityEngine.Time.frameCount - touchFrame == 1)
				{
					if(!swiped)
					{
						Vector3 swipeTouch = lastTouchPosition - Input.mousePosition;
						//touch minimum distance.
						if (swipeTouch.magnitude > GameTuningParameters.instance.dodgeSwipeMinDistance * Screen.width/960f)
						{
							swipeTouch.Normalize();
							float swipeAngle = Mathf.Atan2(swipeTouch.x, -swipeTouch.y) * Mathf.Rad2Deg;
							bool upSwipe = false;
							if(swipeAngle > -GameTuningParameters.instance.dodgeUpAngle && swipeAngle < GameTuningParameters.instance.dodgeUpAngle)
							{
								upSwipe = true;
							}
							if(upSwipe)
							{
								swipeTouch.y = 1f;
							}
							else
							{
								swipeTouch.y = 0f;
							}
							if(swipeTouch.x > 0)
							{
								swipeTouch.x = 0.75f;
							}
							else
							{
								swipeTouch.x = -0.75f;
							}
							if(CanDodgeFromAnim(curAnim) && anims.moveAnims.Length > 0)
							{
								Vector3 animDistance;
								string dodgeAnim = PickFreeAnimInDir(anims.moveAnims, swipeTouch.normalized, "idle", GameTuningParameters.instance.dodgeFudgeDistance, out animDistance);
								if(dodgeAnim != "idle")
								{
									DoAnim(dodgeAnim, anim[dodgeAnim].length, 0f, animDistance);
									swiped = true;
								}
								else
								{
									dodgeAnim = PickFreeAnimInDir(anims.fallbackMoveAnims, swipeTouch.normalized, "idle", GameTuningParameters.instance.dodgeFudgeDistance, out animDistance);
									if (dodgeAnim != "idle")
									{
										DoAnim(dodgeAnim, anim[dodgeAnim].length, 0f, animDistance);
										swiped = true;
									}
								}
							}
						}
					}
					touchFrame = UnityEngine.Time.frameCount;
				}
				else
				{
					lastTouchPosition = Input.mousePosition;
					touchFrame = UnityEngine.Time.frameCount;
					swiped = false;
				}
			}
			else if (anims.randomPlayerAnims.Contains(curAnim) && anims.moveAnims.Length > 0)
			{
				string dodgeAnim = PickFreeAnim(anims.moveAnims, "idle");
				if (dodgeAnim != "idle")
				{
					DoAnim(dodgeAnim, anim[dodgeAnim].length * UnityEngine.Time.timeScale);
					swiped = true;
				}
			}
			pickupMissAmnesty = 0.1f;
		}
		else
		{
			touchTimer = GameTuningParameters.instance.enemyTouchScaleTime;
			if(isBomb && gameObject.activeSelf)
			{
				Explode();
			}
		}
	}

	public void AttemptToUsePower(MUIElement element)
	{

		int index = (int)element.customData;
		if(GunThrower.instance.squadPowers[index] == null)
		{
			UnityEngine.Debug.Log("need a squad power to use the squad power");
			return;
		}
		if(GunThrower.instance.squadPowers[index].effect == SquadPowerEffect.Nothing)
		{
			return;
		}
		if(GunThrower.instance.squadPowers[index].cooldownTimer > 0f)
		{
			UnityEngine.Debug.Log("power is on cooldown!");
			return;
		}
		else
		{
			GunThrower.instance.squadPowers[index].cooldownTimer = GunThrower.instance.squadPowers[index].cooldown;
			GunThrower.instance.squadPowers[index].useTimer = GunThrower.instance.squadPowers[index].duration;

			if(GunThrower.instance.squadPowers[index].playerEffect != (AssetManagerRef)string.Empty)
			{
				Transform prefab = AssetManager.GetAsset<Transform>(GunThrower.instance.squadPowers[index].playerEffect);
				GunThrower.instance.squadPowers[index].spawnedPlayerEffect = Pool.Instantiate(prefab, GetCenterPoint(), transform.rotation);
				GunThrower.instance.squadPowers[index].spawnedPlayerEffect.parent = transform;
			}
			if(GunThrower.instance.squadPowers[index].screenEffect != (AssetManagerRef)string.Empty)
			{
				Transform prefab = AssetManager.GetAsset<Transform>(GunThrower.instance.squadPowers[index].screenEffect);

				GunThrower.instance.squadPowers[index].spawnedScreenEffect = Pool.Instantiate(prefab, prefab.position, prefab.rotation);
			}
			switch(GunThrower.instance.squadPowers[index].effect)
			{
			case SquadPowerEffect.ExtraHeart:
				for(int i = 0; i < spawner.currentPlayers.Count; i++)
				{
					spawner.currentPlayers[i].curHitPoints = spawner.currentPlayers[i].curHitPoints + GunThrower.instance.squadPowers[index].effectiveness;
				}
				break;
			case SquadPowerEffect.Invulnerability:
				for(int i = 0; i < spawner.currentPlayers.Count; i++)
				{
					spawner.currentPlayers[i].invulnTimer = GunThrower.instance.squadPowers[index].duration;
				}
				break;
			case SquadPowerEffect.SlowTime:
				// Handled in UpdatePowers
				break;
			case SquadPowerEffect.StealCoins:
				StealFromAllEnemies(1f);
				break;
			case SquadPowerEffect.PickupAllCoins:
				PickupAllPickups();
				break;
			case SquadPowerEffect.Reload:
				ammo = ammo + (int)(ammoPickupSize * GunThrower.instance.squadPowers[index].effectiveness);
				if(ammo > ammoPickupSize)
				{
					ammo = ammoPickupSize;
				}
				break;
			case SquadPowerEffect.Speedup:
				NotifySpeedScaleChanged();
				break;

			}
		}

		ChallengeManager.instance.SetCategoryScore(ChallengeCategory.AbilitiesUsed, ++GameData.instance.abilityUses, null);
	}

	public float ActivePowerEffectiveness(SquadPowerEffect effect)
	{
		for(int i = 0; i < GunThrower.instance.squadPowers.Length; i++)
		{
			if(GunThrower.instance.squadPowers[i] == null)
			{
				continue;
			}
			if(GunThrower.instance.squadPowers[i].effect == effect && GunThrower.instance.squadPowers[i].useTimer > 0f)
			{
				return GunThrower.instance.squadPowers[i].effectiveness;
			}
		}
		return 0f;
	}

	public void UpdatePowers(bool playerActive)
	{
		if(playerActive)
		{
			
			for(int i = 0; i < GunThrower.instance.squadPowers.Length; i++)
			{
				if(GunThrower.instance.squadPowers[i] == null)
				{
					continue;
				}
				if(GunThrower.instance.squadPowers[i].cooldownTimer > 0f)
				{
					GunThrower.instance.squadPowers[i].cooldownTimer = GunThrower.instance.squadPowers[i].cooldownTimer - Time.deltaTime;
				}
				if(GunThrower.instance.squadPowers[i].useTimer > 0f)
				{
					SquadPowerEffect effect = GunThrower.instance.squadPowers[i].effect;
					switch(effect)
					{
					case SquadPowerEffect.MegaDamage:
					case SquadPowerEffect.ShootAllEnemies:
					case SquadPowerEffect.ShootAllBullets:
					case SquadPowerEffect.ShootEnemiesAndBullets:
						float power = GunThrower.instance.squadPowers[i].effectiveness;
						float ticks = 2f;
						if(gun.fireType == FireType.Automatic)
						{
							ticks *= 3f;
						}
						if(gun.fireType == FireType.Lockon)
						{
							ticks *= 2f;
						}
						// The power's effectiveness is spread across every tick. For example,
						// effectiveness 12 over a 3 second duration with ticks 2 gives 12 * 2 / 3
						// = 8 damage per tick, or 24 in total.
						float attackPower = power * ticks / GunThrower.instance.squadPowers[i].duration;

						
						// Power attacks fire when the use timer crosses a tick boundary. With
						// ticks = 2 the attack fires twice per second, so a 3 second use gives
						// about 6 hits. Automatic guns use ticks = 6 and lock-on guns use ticks =
						// 4.
						int curTimer = (int)(GunThrower.instance.squadPowers[i].useTimer * ticks);
						int nextTimer = (int)((GunThrower.instance.squadPowers[i].useTimer - Time.deltaTime) * ticks);
						if(curTimer != nextTimer)
						{
							DoMegaDamageAttack(effect != SquadPowerEffect.ShootAllBullets, effect != SquadPowerEffect.ShootAllEnemies, attackPower);
						}
						break;
					case SquadPowerEffect.StealCoins:
						power = GunThrower.instance.squadPowers[i].effectiveness;
						// Steal Coins uses its effectiveness as the ticks per second. An
						// effectiveness of 2 steals twice each second.
						curTimer = (int)(GunThrower.instance.squadPowers[i].useTimer * power);
						nextTimer = (int)((GunThrower.instance.squadPowers[i].useTimer - Time.deltaTime) * power);
						if(curTimer != nextTimer)
						{
							StealFromAllEnemies(1f);
						}
						break;
					}
					
					GunThrower.instance.squadPowers[i].useTimer = GunThrower.instance.squadPowers[i].useTimer - Time.deltaTime;
					if(GunThrower.instance.squadPowers[i].useTimer <= 0f)
					{
						if(GunThrower.instance.squadPowers[i].effect == SquadPowerEffect.ExtraHeart)
						{
							// When Extra Heart ends, only the bonus above base health is removed,
							// and health is never lowered below gunFighter.health. A player who
							// took damage during the power keeps the hits they have left.
							for(int c = 0; c < spawner.currentPlayers.Count; c++)
							{
								if(spawner.currentPlayers[c].curHitPoints > spawner.currentPlayers[c].gunFighter.health)
								{
									spawner.currentPlayers[c].curHitPoints = spawner.currentPlayers[c].curHitPoints - GunThrower.instance.squadPowers[i].effectiveness;
									if(spawner.currentPlayers[c].curHitPoints < spawner.currentPlayers[c].gunFighter.health)
									{
										spawner.currentPlayers[c].curHitPoints = spawner.currentPlayers[c].gunFighter.health;
									}
								}
							}									
						}
						else if(GunThrower.instance.squadPowers[i].effect == SquadPowerEffect.Speedup)
						{
							NotifySpeedScaleChanged();
						}
						if(GunThrower.instance.squadPowers[i].spawnedPlayerEffect != null)
						{
							Pool.Destroy(GunThrower.instance.squadPowers[i].spawnedPlayerEffect.gameObject);
						}
						if(GunThrower.instance.squadPowers[i].spawnedScreenEffect != null)
						{
							Pool.Destroy(GunThrower.instance.squadPowers[i].spawnedScreenEffect.gameObject);
						}
					}
					// The slowest active Slow Time wins, because enemy time scale only moves
					// downward here. UpdateLockons resets it to 1 every frame before this runs.
					if(GunThrower.instance.squadPowers[i].effect == SquadPowerEffect.SlowTime && GunThrower.instance.squadPowers[i].effectiveness < desiredEnemyTimeScale)
					{
						desiredEnemyTimeScale = GunThrower.instance.squadPowers[i].effectiveness;
					}	
				}
			}
		}
	}

	private void DoMegaDamageAttack(bool vsEnemies, bool vsBullets, float damage)	//mega damage, all enemies, etc.
	{
		Vector3 aimHere = ScreenPtToAimPt(new Vector3((float)UnityEngine.Random.Range(0, Screen.width), (float)UnityEngine.Random.Range(0, Screen.height), 0f));
		// DoFire stamps lastShootTime, so it is saved and restored here. Power attacks therefore
		// never delay the player's own refire timer.
		float factoryLastShootTime = lastShootTime;
		DoFire(aimHere, true);
		DoMiss(aimHere);
		if(vsEnemies)
		{
			for (int i = 0; i < spawner.livingEnemies.Count; i++)
			{
				aimHere.Normalize();
				GunEnemy enemy = spawner.livingEnemies[i];
				if(enemy.curHitPoints > 0)
				{
					enemy.ReceiveHit(this, aimHere, Vector3.zero, damage);
				}
			}
		}
		if(vsBullets)
		{
			Target bullet;
			for (int i = 0; i < Target.allTargets.Count; i++)
			{
				bullet = Target.allTargets[i];
				IShootable owner = bullet.owner;
				if(owner.GetType() == typeof(Bullet))
				{
					owner.ReceiveHit(this, aimHere, Vector3.zero, HitQuality.Hit, false);
				}
			}
		}
		lastShootTime = factoryLastShootTime;
	}

	public void TouchUpdate()
	{

		touchTimer -= Time.deltaTime;
		if(touchTimer > 0f)
		{
			float ratioTouched = touchTimer / GameTuningParameters.instance.enemyTouchScaleTime * GameTuningParameters.instance.enemyTouchScaleAmount;
			physicsRoot.localScale = Vector3.one * (1+ ratioTouched);
		}
		else
		{
			physicsRoot.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Root motion is folded back into the object here. The physics root's local offset since the
	/// last frame moves the transform, and then the root is zeroed. Because of this the transform,
	/// not the bone, always holds the fighter's true position.
	/// </summary>
	public void LateUpdate()
	{
		Vector3 change = physicsRoot.localPosition - lastPhysicsRootPosition;
		
		if(change != Vector3.zero)
		{
			transform.position += physicsRoot.parent.TransformDirection(change);
		}
		if (animFudgeDistance != Vector3.zero)
		{
			// The fudge distance is applied in proportion to how far along the anim's own distance
			// this frame moved. For example, moving 1 of a 4 unit anim adds a quarter of
			// animFudgeDistance.
			float distanceAnimated = Vector3.Dot(change, curAnimData.distance.normalized);
			transform.position += (distanceAnimated / curAnimData.distance.magnitude) * animFudgeDistance;
		}

		if(animTransitioned)
		{
			RecalculateNextShootTime();
			animTransitioned = false;
		}
		
		lastPhysicsRootPosition = physicsRoot.localPosition;
		physicsRoot.localPosition = Vector3.zero;
		// If something other than the previous look-at pass rotated the root, that rotation is
		// kept as the new base. Otherwise the base is restored, so the look-at rotation never
		// builds up from frame to frame.
		if(physicsRoot.rotation != manualPhysicsRootRot)
		{
			lastPhysicsRootRot = physicsRoot.rotation;
		}
		else
		{
			physicsRoot.rotation = lastPhysicsRootRot;
		}



		Quaternion lookAtRotation = Quaternion.identity;
		if(curAnimData != null && curAnimData.lookAtPlayer || layerAnimData != null && layerAnimData.lookAtPlayer)
		{
			lookAtDecay = 1f;
		}
		float turnAround = 0f;
		if(spawner != null)
		{
			if((spawner.starting && spawner.startTimer > 0.5f) || backTurned)
			{
				turnAround = -180f;
			}
		}
		if(lookAtDecay > 0f && spawner != null)
		{

			Vector3 toPlayer;
			float lookOffset;

			if(isEnemy)
			{
				toPlayer = spawner.player.GetCenterPoint() - GetCenterPoint();
				toPlayer = transform.InverseTransformDirection(toPlayer);
				toPlayer.y = 0f;
				lookOffset = 0f;
			}
			else
			{
				toPlayer = aimTarget - spawner.player.GetCenterPoint();
				toPlayer = transform.InverseTransformDirection(toPlayer);
				toPlayer.y = 0f;
				lookOffset = 0f;
			}
			lookAtRotation = Quaternion.Euler(0f, Mathf.Atan2(toPlayer.x, toPlayer.z) * Mathf.Rad2Deg + lookOffset, 0f);
			if(lookAtDecay < 1f)
			{
				lookAtRotation = Quaternion.Slerp(Quaternion.Euler(0f, turnAround, 0f), lookAtRotation, lookAtDecay);
			}
			// With a decay speed of 9999, the look-at lasts about one frame after the anim stops
			// asking for it.
			lookAtDecay -= Time.deltaTime * lookAtDecaySpeed;
			physicsRoot.rotation = lookAtRotation * physicsRoot.rotation;
			manualPhysicsRootRot = physicsRoot.rotation;
		}
		else
		{
			physicsRoot.rotation = Quaternion.Euler(0f, turnAround, 0f) * physicsRoot.rotation;
			manualPhysicsRootRot = physicsRoot.rotation;
		}

		if(doShootEffect != -1)
		{
			Vector3 shootPoint;
			Quaternion shootRot;
			Transform spawnPoint = muzzlePoint;
			if(doShootEffect == 1)
			{
				spawnPoint = muzzlePoint2;
			}
			if(spawnPoint != null)
			{
				shootPoint = spawnPoint.position;
				shootRot = Quaternion.Euler(0f, 90f, 0f) * spawnPoint.rotation;
			}
			else
			{
				shootPoint = GetCenterPoint() + shootDir * 0.75f;
				if(shootDir.magnitude > 0f)
				{
					shootRot = Quaternion.LookRotation(shootDir);
				}
				else
				{
					shootRot = Quaternion.identity;
				}
			}

			if(gun.bullet != null)
			{
				Transform t = Pool.Instantiate(gun.bullet, shootPoint, shootRot);
				t.GetComponent<Bullet>().Fire(this, spawner.player);
			}

			Transform muzzleFlare = gun.GetMuzzleFlare(shootEffectCombo);

			if(muzzleFlare != null)
			{
				Transform flare = Pool.Instantiate(muzzleFlare, shootPoint, shootRot);
				PitchEffectSound(flare, shootEffectPitch);
			}
			
			if(gun.fireSound != null)
			{
				SoundManager.data.pos = shootPoint;
				SoundManager.PlayOneShot(gun.fireSound);
			}
			doShootEffect = -1;
			shootEffectPitch = 1f;
		}
		
		Color flash = new Color(0, 0, 0, 0);
		if(invulnTimer > 0f && !noFlash)
		{
			invulnTimer -= Time.deltaTime;
			if(invulnTimer < 0f)
			{
				invulnTimer = 0f;
				flash = new Color(0, 0, 0, 0);
			}
			else
			{
				float blinkTime = GameTuningParameters.instance.invulnBlinkRate;
				// The blink toggles every invulnBlinkRate seconds. Even multiples of the blink
				// rate show no tint, and odd ones show the flash colour.
				int flashTimes = Mathf.FloorToInt(invulnTimer / blinkTime);
				int parity = flashTimes % 2;
				if(parity == 0)
				{
					flash = new Color(0,0,0,0);
				}
				else
				{
					flash = GameTuningParameters.instance.invulnFlashColor;
				}
			}
		}
		else if(animInvuln && !noFlash)
		{
			flash = new Color(0.5f, 0.5f, 1f, 0.5f);
		}
		if(isEnemy)
		{
			float alertTime = GameTuningParameters.instance.shootAlertTime;
			if(shootWarnTime < alertTime)
			{
				// Over the alert window, particTimer runs from 0 to 1 and is cut into six slices.
				// Slices 0, 2 and 4 flash white, which gives three blinks before the shot.
				float particTimer = 1f - (shootWarnTime/alertTime) ;
				int parity = (int) (particTimer * 6);
				Color shouldFlash;
				switch(parity) {
				case 0 :
				case 2 :
				case 4 :
					shouldFlash = new Color(1f, 1f, 1f, 0.6f);
					break;
				default :
					shouldFlash = new Color(0, 0, 0, 0);
					break;
				}
				flash = shouldFlash;
			}
		}
		if(hitFlashTimer > 0f)
		{
			hitFlashTimer -= Time.deltaTime;
			if(!isEnemy && curHitPoints > 0)
			{
				flash = new Color(1f, 0f, 0f);
			}
			else
			{
				flash = new Color(1f, 0f, 0f);
			}
		}
		if(faceAnimator != null)
		{
			faceAnimator.SetFlashColor(flash);
		}
		if(touchTimer > 0f)
		{
			TouchUpdate();
		}
	}

	void RecalculateNextShootTime()
	{
		float toShoot = -1;

		if(curAnimData == null)
		{
			return;
		}
        

		if(curAnimData.shootTime >= 0f)
		{
			toShoot = curAnimData.shootTime;
		}
		else
		{
			float t = anim[curAnim].length;

			// If the current anim has no shoot time, the time until the first queued shot is
			// found. The current anim's length and the lengths of queued anims are added up until
			// one with a shoot time is reached.
			for(int i = 0; i < queuedAnims.Count; i++)
			{
				float queueShootTime = animData[queuedAnims[i]].shootTime;
				if(queueShootTime >= 0f)
				{
					t += queueShootTime;
					toShoot = t;
					break;
				}
				else if(anim[queuedAnims[i]] != null)
				{
					t += anim[queuedAnims[i]].length;
				}
			}
		}

		// This can only bring the warning earlier, never later.
		if(toShoot >= 0 && toShoot < shootWarnTime)
		{
			shootWarnTime = toShoot;
		}
	}

	string PickFreeAnimInDir(string[] anims, Vector3 dir, string fallback, float fudgeDistance, out Vector3 animFudgeDistance)
	{
		float slop = GameTuningParameters.instance.moveDirectionSlop;
		animFudgeDistance = Vector3.zero;
		List<KeyValuePair<string, float>> matchingDirections = new List<KeyValuePair<string, float>>();
		for(int i = 0; i < anims.Length; ++i)
		{
			// Screen-space direction: z is dropped and x is mirrored to match the swipe axes. The
			// random slop adds jitter, so near-equal directions are picked at random.
			Vector3 animDir = GetAnimData(anims[i]).midDistance;
			animDir.z = 0f;
			animDir.x = -animDir.x;
			animDir.Normalize();
			float matchDir = Vector3.Dot(animDir, dir) + UnityEngine.Random.Range(0f, slop);
			if (matchDir > 0f)
			{
				matchingDirections.Add(new KeyValuePair<string, float>(anims[i], matchDir));
			}
		}

		matchingDirections.Sort((x, y) => -x.Value.CompareTo(y.Value));

		for(int i = 0; i < matchingDirections.Count; ++i)
		{
			string animName = matchingDirections[i].Key;
			Vector3 destination = transform.TransformDirection(GetAnimDistance(animName));  //supports rotated axis such as with flips.
			Vector3 destSpot = transform.position + destination;
			float distanceOutside = 0f;
			if (zone != null)
			{
				distanceOutside = zone.DistanceOutside(destSpot);
			}
			// An anim that lands up to fudgeDistance outside the zone is still accepted. The
			// overshoot becomes a backward fudge, so the move ends at the zone edge.
			if (distanceOutside <= fudgeDistance)
			{
				if (anim[animName] == null)
				{
					continue;
				}
				UnityEngine.Debug.DrawLine(transform.position, destSpot, Color.green, 0.2f);

				animFudgeDistance = (destination.normalized) * -distanceOutside;
				return animName;
			}
			UnityEngine.Debug.DrawLine(transform.position, destSpot, Color.blue, 0.2f);
		}
		return fallback; 
	}

	string PickFreeAnim(string[] anims, string fallback)
	{
		// Shuffles the caller's array in place, so the order of anims.* arrays changes each call.
		for(int i = 0; i < anims.Length; i++)
		{
			int index = UnityEngine.Random.Range(0, anims.Length);
			string temp = anims[index];
			anims[index] = anims[i];
			anims[i] = temp;
		}

		for(int i = 0; i < anims.Length; i++)
		{
			Vector3 destSpot = transform.position + transform.TransformDirection(GetAnimDistance(anims[i]));

			if(zone == null || zone.Contains(destSpot))
			{
				if(anim[anims[i]] == null)
				{
					continue;
				}
				// The destination must also be free of other fighters' reservations for the anim's
				// full length.
				if(spawner != null && spawner.LocationIsFree(destSpot, Time.time + anim[anims[i]].length, this))
				{
					UnityEngine.Debug.DrawLine(transform.position, destSpot, Color.green, 0.2f);

					return anims[i];
				}
			
			}
			UnityEngine.Debug.DrawLine(transform.position, destSpot, Color.blue, 0.2f);
		}
		return fallback; 
	}

	void LayerAnim(string newAnim)
	{
		layerAnim = newAnim;
		layerAnimData = GetAnimData(newAnim);
		anim.Play(newAnim);
	}

	void PushAnim(string newAnim)
	{
		suspendedAnim = curAnim;
		suspendedAnimTime = anim[curAnim].time;
		DoAnim(newAnim, 0f);
	}

	void DoAnim(string newAnim)
	{
		DoAnim(newAnim, 0f, 0f, Vector3.zero);
	}

	void DoAnim(string newAnim, Vector3 fudgeDistance)
	{
		DoAnim(newAnim, 0f, 0f, fudgeDistance);
	}

	void DoAnim(string newAnim, float duration)
	{
		DoAnim(newAnim, duration, 0f, Vector3.zero);
	}

	void DoAnim(string newAnim, float duration, float startTime, Vector3 fudgeDistance)
	{
		string replacementString;
		// Overrides are applied first and recursively, so an override that maps back onto itself
		// would never end.
		if(animOverrides.TryGetValue(newAnim, out replacementString))
		{
			DoAnim(replacementString, duration, startTime, fudgeDistance);
			return;
		}
		AnimData newData = GetAnimData(newAnim);
		if (newData.overlay)
		{
			LayerAnim(newAnim);
			return;
		}
		// A looping anim that is already playing is not restarted, which keeps its phase.
		if (newAnim == curAnim && newData.looping)
		{
			return;
		}
		if (animDebugPrint)
		{
			UnityEngine.Debug.Log(UnityEngine.Time.frameCount + ": " + this.name + " doing anim: " + newAnim);
		}

		AnimationState state = anim[newAnim];
		if (state == null)
		{
			UnityEngine.Debug.LogError("anim not found: " + newAnim);
			return;
		}
		
		if (newData.blendTime > 0f)
		{
			anim.CrossFade(newAnim, newData.blendTime);
		}
		else
		{
			anim.Play(newAnim);
		}
		
		if (duration > 0f)
		{
			// startTime is measured in the caller's duration units. For example, startTime 1 of a
			// 2 second duration starts at the halfway point.
			state.normalizedTime = startTime / duration;
		}
		else
		{
			state.time = startTime;
		}
		if (animDebugPrint)
		{
			UnityEngine.Debug.Log("state time (" + state.name + ") is " + state.time + " / " + state.normalizedTime);
		}

		if(physicsIntermediateRoot != null)
		{
			physicsIntermediateRoot.localRotation = Quaternion.identity;
		}
		animTransitioned = true;

		// Zeroing the root and sampling here stops LateUpdate from reading the jump between the
		// old and new clip as movement.
		physicsRoot.localPosition = Vector3.zero;
		anim.Sample();
		lastPhysicsRootPosition = physicsRoot.localPosition;
		lastAnimTime = state.time;
		curAnim = newAnim;
		curAnimData = newData;
		float speed = 1f;
		if(duration != 0f)
		{
			// Speed stretches the clip to fit the requested duration. A 2 second clip given 1
			// second plays at speed 2.
			speed = state.length / duration;
		}
		else
		{
			duration = state.length;
		}
		curAnimSpeed = speed;
		speed *= AnimSpeedMultiplier;
		duration /= AnimSpeedMultiplier;
		state.speed = speed;

		if(faceAnimator != null)
		{
			faceAnimator.SetFace(string.Empty);
		}
		if(animInvuln)
		{
			animInvuln = false;
			noFlash = false;
		}

		reservedSpace = transform.position + transform.TransformDirection(GetAnimDistance(curAnim) + fudgeDistance);
		// The destination stays reserved 0.2 seconds beyond the anim's scaled end, for
		// PickFreeAnim collision checks.
		reservedUntil = Time.time + duration + 0.2f;
		animStartFrame = UnityEngine.Time.frameCount;
		desiredTimeScale = 1f;
		animFudgeDistance = fudgeDistance;
	}

	public void NotifySpeedScaleChanged()
	{
		anim[curAnim].speed = curAnimSpeed * AnimSpeedMultiplier;
	}

	public void ReserveOnStartup(Vector3 loc)
	{
		reservedSpace = loc;
		reservedUntil = Time.time + 0.2f;
	}

	public void OnDrawGizmos()
	{
		if(reservedUntil >= Time.time)
		{
			Vector3 c = reservedSpace;
			Gizmos.color = Color.red;
			for(int i = 0; i < 24; i++)
			{
				float theta = 2f * Mathf.PI * i / 24f;
				float nextTheta = 2f * Mathf.PI * (i+1) / 24f;
				Gizmos.DrawLine(c + new Vector3(radius * Mathf.Sin(theta), 0f, radius * Mathf.Cos(theta)),
								c + new Vector3(radius * Mathf.Sin(nextTheta), 0f, radius * Mathf.Cos(nextTheta)));
				
			}
		}
	}

	void StartMove(EnemyMove move)
	{
		
		transform.position = move.start;
		float t = move.time;

		if (move.isIdle)
		{
			t = 0f;
		}
		else
		{
			DoAnim(move.anim, t);
		}

		if (move.isPhysics)
		{
			physics = true;
			vel = move.jumpVel;
			acc = move.jumpAcc;
		}
	}

	#region Lockon stuff
	private List<Lockon> lockons = new List<Lockon>();

	public Lockon LockTarget(Vector3 direction, float time, IShootable enemy)
	{
		return LockTarget(direction, time, enemy, false);
	}
	public Lockon LockTarget(Vector3 direction, float time, IShootable enemy, bool ballistic)
	{

		// A shotgun can lock with an empty magazine. Its ammo check is the player's ammo below.
		// Other guns need ammo unless Infinity is active.
		if(!CanSwapIn() || gun.fireType != FireType.Shotgun && !GunThrower.instance.powerups.EffectActive(PowerupEffect.Infinity) && ammo <= 0)
		{
			return null;
		}
		if((enemy as GunEnemy) == this)
		{
			return null;
		}

		if(gun.fireType == FireType.Shotgun)
		{
			if( !gun.allowMidairShoot && !OnGround() || spawner.player.ammo <= 0)
			{
				return null;
			}
		}

		bool seekingTime = false;
		Lockon toLock = null;
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].enemy == enemy)
			{
				toLock = lockons[i];
				// Re-locking an existing target re-arms it once the refire time has passed. This
				// is what lets held automatic fire hit one target again and again.
				if(time - lockons[i].time > gun.refireTime / AnimSpeedMultiplier)
				{
					lockons[i].time = time;
					lockons[i].shot = false;
				}
				lockons[i].held = true;
				if(ballistic)
				{
					lockons[i].makesBallistic = true;
					lockons[i].direction = direction;
				}
				seekingTime = true;
				break;
			}
		}

		if(!seekingTime)
		{
			toLock = new Lockon();
			toLock.enemy = enemy;
			toLock.direction = direction;
			toLock.time = time;
			float comboVal = 1;
			// Once there are as many lockons as rounds, further locks are marked out of ammo and
			// get the -1 combo effect. They are never actually fired.
			if(spawner.player.ammo <= 0 || !GunThrower.instance.powerups.EffectActive(PowerupEffect.Infinity) && lockons.Count >= ammo)
			{
				toLock.outOfAmmo = true;
				comboVal = - 1;
			}
			else
			{
				toLock.makesBallistic = ballistic;
				// The lockon gun counts up the combo across the chain of lockons.
				if (gun.fireType == FireType.Lockon)
				{
					toLock.comboCount = 0;
					if(lockons.Count > 0)
					{
						Lockon previous = lockons[lockons.Count - 1];
						if(previous.comboOpen)
						{
							// The previous target may be gone (or a bullet), so stay null-safe.
							if (previous.enemy == null)
							{
								// If the previous target is gone, the chain carries on without
								// adding anything for it.
								toLock.comboCount = previous.comboCount + 0;
							}
							else
							{
								toLock.comboCount = previous.comboCount + previous.enemy.ComboValue;
							}
							toLock.comboOpen = true;
						}
						else
						{
							toLock.comboCount = 1;
							toLock.comboOpen = true;
						}
					}
					else
					{
						toLock.comboCount = 1;
						toLock.comboOpen = true;
					}
					comboVal = toLock.comboCount;
				}
				else
				{
					comboVal = spawner.GetCurComboValue();
				}
			}
			
			Transform prefab = gun.GetLockEffect(comboVal);
			if(prefab != null)
			{
				toLock.effect = (Transform)Pool.Instantiate(prefab, Vector3.zero, Quaternion.identity);
				toLock.effect.parent = enemy.Transform;
				toLock.effect.localRotation = Quaternion.identity;
				Vector3 effectPosition = enemy.GetCenterPoint() - enemy.Transform.position;
				toLock.effect.localPosition = effectPosition;
			}
			lockons.Add(toLock);
		}
		return toLock;
	}

	public void StealFromAllEnemies(float amount)
	{
		float adjustedAmount = amount;
		for(int i = 0; i < spawner.livingEnemies.Count; i++)
		{
			GunEnemy enemy = spawner.livingEnemies[i];
			bool pickupAll = spawner.player.ActivePowerEffectiveness(SquadPowerEffect.PickupAllCoins) > 0f;
			spawner.CheckSpawningPickups(enemy, enemy.stealLootTable, adjustedAmount, pickupAll, true);
		}
	}

	public void PickupAllPickups()
	{
		// The decrement and increment cancel, so i stays 0. It depends on Pickup.Touch removing
		// the pickup from activePickups. If it did not, this would never end.
		for(int i = 0; i < spawner.activePickups.Count; i--, i++)
		{
			Pickup pickup = spawner.activePickups[i];
			pickup.unpickupabilityRemaining = 0f;
			pickup.Touch();
		}
	}

	public void ShootEveryEnemy(bool leftToRight)
	{
		for(int i = 0; i < spawner.livingEnemies.Count; i++)
		{
			GunEnemy enemy = spawner.livingEnemies[i];
			if(enemy.isBomb || enemy.isHostage)
			{
				continue;
			}
			Lockon lockon = LockTarget(Vector3.up, Time.time, enemy);
			// LockTarget returns null when the player cannot fire.
			if(lockon != null)
			{
				lockon.free = true;
			}
		}
		lockons.Sort(delegate(Lockon a, Lockon b) {
			if(leftToRight)
			{
				return a.enemy.Transform.position.x.CompareTo(b.enemy.Transform.position.x);
			}
			else
			{
				return -a.enemy.Transform.position.x.CompareTo(b.enemy.Transform.position.x);
			}

		});
	}

	public void ShootEveryBullet(bool leftToRight)
	{
		for(int i = 0; i < Target.allTargets.Count; i++)
		{
			IShootable owner = Target.allTargets[i].owner;
			if(owner.GetType() == typeof(Bullet))
			{
				Lockon lockon = LockTarget(Vector3.up, Time.time, owner);
				if(lockon != null)
				{
					lockon.free = true;
				}
			}
		}
		lockons.Sort(delegate(Lockon a, Lockon b) {
			if(leftToRight)
			{
				return a.enemy.Transform.position.x.CompareTo(b.enemy.Transform.position.x);
			}
			else
			{
				return -a.enemy.Transform.position.x.CompareTo(b.enemy.Transform.position.x);
			}

		});
	}

	internal int GetGunToFire()
	{
		if(reloadTimer > 0)
		{
			return -1;
		}
		else if(ammo == 0)
		{
			return -1;
		}
		else
		{
			if(gun.IsDual)
			{
				// Dual guns alternate with each round: even ammo fires gun 0 and odd ammo fires
				// gun 1.
				if(ammo % 2 == 0)
				{
					return 0;
				}
				return 1;
			}
			else
			{
				return 0;
			}
		}		
	}

	private void UpdateAnimState(bool randomMode)
	{
		if(layerAnim != string.Empty)
		{
			if(anim[layerAnim].weight == 0f)
			{
				layerAnim = string.Empty;
				layerAnimData = null;
			}
			else if(anim[layerAnim].normalizedTime >= 1)
			{
				layerAnim = string.Empty;
				layerAnimData = null;
			}
		}

		if(curAnimData.nextGround != string.Empty && OnGround())
		{
			string nextAnim = curAnimData.nextGround;
			if(curAnimData.nextGround == "idle")
			{
				if(randomMode)
				{
					if(isEnemy)
					{
						nextAnim = PickFreeAnim(anims.randomAnims, anims.idleAnim);
					}
					else
					{
						nextAnim = PickFreeAnim(anims.randomPlayerAnims, anims.idleAnim);
					}
				}
				else
				{
					nextAnim = anims.idleAnim;
				}
			}
			DoAnim(nextAnim, 0f);
		}
		else if(AnimFinished())
		{
			if(spawner != null && spawner.starting && despawnAfterAnim)
			{
				despawnAfterAnim = false;

				SwapOut();
				return;
			}
			if(isEnemy && anims.moveAnims.Contains(curAnim))
			{
				physics = true;
			}
			if(UnityEngine.Time.frameCount - animStartFrame <= 1)
			{
				UnityEngine.Debug.Log(curAnim + " finished in one frame " );
			}
			// While aiming, an anim's nextFiring successor is used instead of next.
			bool shouldAdoptNewBehavior = aiming;
			string nextAnim = GetNextAnim(curAnim, shouldAdoptNewBehavior);
			if(nextAnim == string.Empty)
			{
				if(suspendedAnim != string.Empty)
				{
					DoAnim(suspendedAnim, 0f, suspendedAnimTime, Vector3.zero);
					suspendedAnim = string.Empty;
					return;
				}
				if(exitTime >= 0f)
				{
					if(queuedAnims.Count > 0)
					{
						nextAnim = queuedAnims[0];
						queuedAnims.RemoveAt(0);
						// With looping on, played anims are added back to the end, so the queue
						// cycles.
						if(loopQueuedAnims)
						{
							queuedAnims.Add(nextAnim);
						}
					}
					else if(randomMode)
					{
						if(isEnemy)
						{
							nextAnim = PickFreeAnim(anims.randomAnims, anims.idleAnim);
						}
						else
						{
							nextAnim = PickFreeAnim(anims.randomPlayerAnims, anims.idleAnim);
						}
					}
					else
					{
						nextAnim = anims.idleAnim;
					}
				}
				else
				{
					nextAnim = exitAnim;
				}
			}
			DoAnim(nextAnim, 0f);
			return;
		}
	}

	protected bool OnGround()
	{
		return vel.y <= 0f && transform.position.y - GetFloorHeight() < 0.01f;
	}

	protected void PitchEffectSound(Transform effect, float pitch)
	{
		ParticleSystemOneShotOnActive sound = effect.GetComponentInChildren<ParticleSystemOneShotOnActive>();
		if(sound != null)
		{
			sound.effectPitch = pitch;
		}
	}

	protected void TurnOffEffectSound(Transform effect)
	{
		ParticleSystemOneShotOnActive sound = effect.GetComponentInChildren<ParticleSystemOneShotOnActive>();
		if(sound != null)
		{
			sound.effectMute = true;
		}
	}

	private void RemoveLocksOn(GunEnemy enemy)
	{
		for(int i = 0; i < lockons.Count; i++)
		{
			if((lockons[i].enemy as GunEnemy) == enemy)
			{
				lockons[i].enemy = null;
			}
		}
	}
	
	private void BeDestroyed()
	{
		if(healthMeter != null)
		{
			Pool.Destroy(healthMeter.gameObject);
			healthMeter = null;
		}
		for(int i = 0; i < attachedEffects.Count; i++)
		{
			if(attachedEffects[i] != null && attachedEffects[i].gameObject.activeInHierarchy)
			{
				Pool.Destroy(attachedEffects[i].gameObject);
			}
		}
		List<Lockon> allLockons = spawner.player.lockons;
		for(int i = 0; i < allLockons.Count; i++)
		{
			if((allLockons[i].enemy as GunEnemy) == this && allLockons[i].effect != null)
			{
				Pool.Destroy(allLockons[i].effect.gameObject);
				allLockons[i].effect = null;
			}
		}
		attachedEffects.Clear();

		spawner.player.RemoveLocksOn(this);
		HideAndDetatchBody();

		Pool.Destroy(gameObject);
	}

	private void EnemyUpdate()
	{

		if(!postSpawned)
		{
			return;
		}
		bool randomMode = false;
		if(curMove < moves.Count)
		{
			randomMode = moves[curMove].isIdle;
			// Random idle wandering only happens while there is still time before the exit.
			randomMode = randomMode && exitTime > 0f;
		}
		if(spawner != null && spawner.debugEnemyIdle)
		{
			randomMode = false;
		}
		if(despawnAfterAnim && AnimFinished())
		{
			BeDestroyed();
			return;
		}

		if(spawner.GameIsOver())
		{
			return;
		}
		UpdateAnimState(randomMode);

		exitTime -= Time.deltaTime * AnimSpeedMultiplier;
		if(exitTime <= 0f)
		{
			if(curAnim == "idle")
			{
				if(exitAnim == string.Empty)
				{
					BeDestroyed();
					return;
				}
				else
				{
					DoAnim(exitAnim);
					despawnAfterAnim = true;
				}
			}
			else if(curAnim == exitAnim || exitAnim == string.Empty)
			{
				despawnAfterAnim = true;
			}
		}
		
		bool shootingFree = spawner.player.gun.fireType == FireType.Automatic;
		if(hitStun > 0f || ballistic)
		{
			hitStun -= Time.deltaTime;
			// The last kill stays in stun, invulnerable and without flashing, until the combo is
			// finished, so its score shows after the combo. Automatic guns skip this wait.
			if(spawner.lastKilled == this && !comboFinished && !shootingFree && hitStun <= 0f)
			{
				hitStun = 0.01f;
				invulnTimer = 1.5f;
				noFlash = true;
			}
		}
		else
		{
			if(curHitPoints <= 0f)
			{
				bool awardScore = comboFinished || shootingFree;
				float bonus = PlayerScore.GetScoreBonus(comboScoreBonus);
				int score = 0;
				if(shootingFree)
				{
					if(gunFighter != null)
					{
						score = (int)(gunFighter.pointvalue * bonus);
						float enemyMultiplier = spawner.player.ActivePowerEffectiveness(SquadPowerEffect.ScoreMultiplier);
						if(enemyMultiplier > 0f)
						{
							score = (int)(score * enemyMultiplier);
						}
					}
					else
					{
						UnityEngine.Debug.LogError(transform.name + "'s json gunfighter is null.");
					}
				}
				else if(awardScore)
				{
					score = scoreToDisplay;
					bonus = comboToDisplay;
				}
				if(awardScore)
				{
					spawner.SpawnBankedPickups(this);
				}

				if(vanishEffect != null)
				{
					Transform effect = Pool.Instantiate(vanishEffect, GetCenterPoint(), Quaternion.identity);
					ComboEffect combofx = effect.GetComponent<ComboEffect>();
					if(combofx != null)
					{
						if(awardScore)
						{
							combofx.SetCombo((int)comboScoreBonus);
						}
						else
						{
							combofx.SetCombo(0);
						}
					}

					BitmapTextRenderer[] textElements = effect.GetComponentsInChildren<BitmapTextRenderer>();
					for (int i = 0; i < textElements.Length; i++)
					{
						if(textElements[i].name == "Score")
						{
							if(awardScore)
							{
								textElements[i].gameObject.SetActive(true);
								textElements[i].text = score.ToString();
							}
							else
							{
								textElements[i].gameObject.SetActive(false);
							}
						}
						else if(textElements[i].name == "Combo")
						{
							if(bonus > 1f)
							{
								textElements[i].text = Util.GetLocalizedString(comboText, bonus.ToString());
							}
							else
							{
								textElements[i].text = string.Empty;
							}
						}
					}
					float pitchChange = 2f;
					if(bonus >= pitchChange)
					{
						PitchEffectSound(effect, 1f + ((bonus - pitchChange) / 10f));
					}
					else
					{
						TurnOffEffectSound(effect);
					}
				}
				BeDestroyed();
				return;
			}
			else if(bossBreakMeter >= 1f && !despawnAfterAnim)
			{
				string popout = PickFreeAnim(anims.moveAnims, "idle");
				if(popout != "idle")
				{
					physics = false;
					DoAnim(popout);
				}
				bossBreakMeter = 0;
				bossBreakReset = 0f;
			}
			else if(bossBreakMeter > 0)
			{
				bossBreakReset += Time.deltaTime;
				if(bossBreakReset > GameTuningParameters.instance.bossBreakResetTime)
				{
					bossBreakMeter = 0f;
					bossBreakReset = 0f;
				}
			}
		}
		if(bossBreakMeter >= 1f)
		{
			invulnTimer = GameTuningParameters.instance.bossBreakInvulnTime;
		}
		
		float oldShootTime = shootTime;
		shootTime -= Time.deltaTime * AnimSpeedMultiplier;
		float oldShootWarn = shootWarnTime;
		shootWarnTime -= Time.deltaTime * AnimSpeedMultiplier;
		if(!gun.allowMidairShoot && !OnGround() && shootTime < 0f)
		{
			shootTime = 0f;
		}

		float alertTime = GameTuningParameters.instance.shootAlertTime;
		// The aim effect spawns only on the frame shootWarnTime crosses into the alert window.
		if(shootWarnTime > 0f && shootWarnTime < alertTime & oldShootWarn >= alertTime)
		{
			if(aimEffect != null)
			{
				Transform effect = Pool.Instantiate(aimEffect, GetCenterPoint(), Quaternion.identity);
				if(faceAnimator != null && faceAnimator.head != null)
				{
					effect.parent = faceAnimator.head;
				}
				else
				{
					effect.parent = transform;
				}
				spawnedAimEffect = effect;
			}
		}

		if(shootTime < 0f)
		{

			bool fireNow = false;
			// One shot per burstReshoot interval that shootTime passes below zero. For example,
			// with interval 0.2 and burst 3, shots fire at 0, -0.2 and -0.4.
			if(Mathf.Floor(shootTime / burstReshoot) != Mathf.Floor(oldShootTime /burstReshoot))
			{
				fireNow = true;
			}

			if(fireNow)
			{
				string shootAnim = "shoot1";
				if(!OnGround())
				{
					shootAnim = "shoot1_air";
				}
				
				string replacementString;
				if(animOverrides.TryGetValue(shootAnim, out replacementString))
				{
					shootAnim = replacementString;
				}
				
				if(OnGround() || GetAnimData(shootAnim).overlay)
				{
					DoAnim(shootAnim);
				}
				else
				{
					PushAnim(shootAnim);
				}
			}

			// After the last shot of the burst, the spawner schedules the next shoot time.
			if(shootTime < -burstReshoot * (burstSize-1))
			{
				ResetShootTime();
			}
		}
		
		
		if(!physics)
		{
			moveTime += Time.deltaTime * AnimSpeedMultiplier;
			if (curMove >= moves.Count)
			{
				UnityEngine.Debug.Log("move " + curMove + " out of range");
				return;
			}
			if (moves[curMove] == null)
			{
				UnityEngine.Debug.Log("no moves!");
				return;
			}

			if(moveTime > moves[curMove].time)
			{
			
				moveTime -= moves[curMove].time;
				curMove++;
				if(curMove >= moves.Count)
				{
					BeDestroyed();
					return;
				}
				StartMove(moves[curMove]);
			}
			
			if(isBoss)
			{
				if(transform.position.y < GetFloorHeight() && exitTime > 0f)
				{
					transform.position = new Vector3(transform.position.x, GetFloorHeight(), transform.position.z);
				}
			}
			
		}
		else
		{
			float timeScale = Time.deltaTime;
			timeScale *= spawner.EnemySpeedScale;
			moveTime += timeScale;

			if(!ballistic)
			{
				vel += acc * timeScale;
			}
			Vector3 nextPoint = transform.position + vel * timeScale;
			
			if(ballistic)
			{
				// A ballistic body knocks into others within 1.5 units, for 3 damage and 0.75
				// seconds of stun. Hit-stunned enemies are skipped, so each one is hit once per
				// stun.
				for(int i =0; i < spawner.livingEnemies.Count; i++)
				{
					GunEnemy enemy = spawner.livingEnemies[i];
					if(enemy != this && enemy.hitStun <= 0f)
					{
						if((nextPoint - enemy.transform.position).magnitude < 1.5f)
						{
							float damage = 3f;
							float stun = 0.75f;
							enemy.TakeHit(this, damage, stun, Vector3.up, false);
						}
					}
				}
			}
			
			Vector3 screenPos = Camera.main.WorldToScreenPoint(nextPoint);
			bool flip = false;
			Vector3 flipBackDir = Vector3.zero;
            if (nextPoint.x > GetRightEdge() || screenPos.x > Screen.width - EnemySpawner.screenEdgeWidth)
			{
				flip = true;
				flipBackDir = new Vector3(-0.25f, 0.25f, 0f);
				if(!ballistic)
				{
					vel.x = -vel.x;
				}
			}
            else if (nextPoint.x < GetLeftEdge() || screenPos.x < EnemySpawner.screenEdgeWidth)
			{
				flip = true;
				flipBackDir = new Vector3(0.25f, 0.25f, 0f);
				if(!ballistic)
				{
					vel.x = -vel.x;
				}
			}

			if(nextPoint.z < GetBackEdge() || nextPoint.z > GetFrontEdge())
			{
				vel.z = -vel.z;
			}
			float upEdge = screenPos.y;
			if(upEdge > Screen.height - EnemySpawner.screenEdgeWidth)
			{
				flipBackDir = Vector3.zero;
				flip = true;
			}
			if(nextPoint.y < GetFloorHeight())
			{
				// Bounce direction off the floor keeps some of the horizontal speed. For example,
				// vel.x 6 gives 0.5 sideways.
				flipBackDir = new Vector3(vel.x/12f, 0.25f, 0f);
				flip = true;
			}
			if(flip && ballistic)
			{
				DoKnock(flipBackDir * 1.3f, false);
				DoAnim("hit_flipB", 0f);
				hitStun = 0.25f;
			}
			transform.position = transform.position + vel * timeScale;
			if(isBoss)
			{
				if(transform.position.y < GetFloorHeight() && exitTime > 0f)
				{
					transform.position = new Vector3(transform.position.x, GetFloorHeight(), transform.position.z);
				}
			}
			if(transform.position.y <= GetFloorHeight() && vel.y < 0f)
			{
				physics = false;
				transform.position = new Vector3(transform.position.x, GetFloorHeight(), transform.position.z);
				// Landing moves on to the next scripted move, which starts from where the body
				// landed rather than its planned spot.
				if(curMove < moves.Count-1 && !moves[curMove].isIdle)
				{
					curMove++;
					moves[curMove].start = transform.position;
					moves[curMove].end = transform.position;
					StartMove(moves[curMove]);
				}
			}
		}
	}

	internal T PickRandom<T>(List<T> list)
	{
		if(list == null || list.Count == 0)
		{
			return default(T);
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	internal void TakeDamage(float damage, float breakAmt)
	{
		if(swappingOut)
		{
			return;
		}
		if(curHitPoints > 0f)
		{
			// Hit points can go negative here. They are clamped to 0 only after the death handling
			// below.
			curHitPoints -= damage;
			if(!isEnemy)
			{
				GunfightHud.instance.shakeCamera = true;
				if(sounds.Count > 0 && UnityEngine.Random.Range(0, 100) < soundChance)
				{
					int soundIndex = UnityEngine.Random.Range(0, sounds.Count);
					SoundManager.data.pos = transform.position;
					SoundManager.PlayOneShot(sounds[soundIndex]);
				}
			}
			if(isBoss)
			{
				spawner.DoBossDamage(damage);
				if(healthMeter != null)
				{
					healthMeter.SetValues(spawner.GetBossHearts(), spawner.GetBossHp());
				}
				// One break hit adds 1/bossBreakHitsRequired, so the meter fills at 1.0.
				bossBreakMeter += breakAmt / GameTuningParameters.instance.bossBreakHitsRequired;
				bossBreakReset = 0f;
			}
			else if(isEnemy && curHitPoints > 0f && !isHostage && !isPinata)
			{
				if(healthMeter == null)
				{
					healthMeter = Pool.Instantiate(GameData.instance.bossMeter.transform, transform.position, Quaternion.identity).GetComponent<HealthMeter>();
					healthMeter.transform.parent = transform;
				}
				healthMeter.SetValues(0, curHitPoints / MaxHitPoints);
			}
			if(curHitPoints <= 0f)
			{
				if(dieEffect != null)
				{
					Transform effect = Pool.Instantiate(dieEffect, GetCenterPoint(), Quaternion.identity);
					ComboEffect combofx = effect.GetComponent<ComboEffect>();
					if(combofx != null)
					{
						combofx.SetCombo((int)comboScoreBonus);
					}
				}
				AudioClip deathSound = PickRandom(deathSounds);
				if(deathSound != null)
				{
					SoundManager.data.pos = transform.position;
					SoundManager.PlayOneShot(deathSound);
				}
				spawner.lastKilled = this;
				// The kill is not scored until comboFinished is set elsewhere. EnemyUpdate holds
				// the body until then.
				comboFinished = false;
				if(isEnemy)
				{
					bool pickupAll = spawner.player.ActivePowerEffectiveness(SquadPowerEffect.PickupAllCoins) > 0f;
					spawner.CheckSpawningPickups(this, lootTable, comboScoreBonus, pickupAll);
					spawner.ScoreKill(this);
				}
				else
				{
					spawner.ScoreDeath();
				}
				curHitPoints = 0f;
			}
		}
	}

	internal float GetFloorHeight()
	{
		float height = 0f;
		if(zone != null)
		{
			height = zone.height;
		}
		if(!isEnemy && spawner != null)
		{
			if(spawner.playerSpawn.position.y > height)
			{
				height = spawner.playerSpawn.position.y;
			}
		}
		return height;
	}

	private float GetLeftEdge()
	{
		if(zone != null)
		{
			return zone.nearLeft.x;
		}
		return float.MinValue;
	}

	private float GetRightEdge()
	{
		if(zone != null)
		{
			return zone.farRight.x;
		}
		return float.MaxValue;
	}

	private float GetBackEdge()
	{
		if(zone != null)
		{
			return zone.nearLeft.y;
		}
		return float.MinValue;
	}

	private float GetFrontEdge()
	{
		if(zone != null)
		{
			return zone.farRight.y;
		}
		return float.MaxValue;
	}

	public void DoVictoryAnim()
	{
		string victoryAnim = anims.victoryAnim;
		if(spawner.useZoneEndAnimation && anims.zoneEndVictoryAnim != string.Empty)
		{
			victoryAnim = anims.zoneEndVictoryAnim;
		}
		if(isEnemy)
		{
			victoryAnim = anims.enemyVictoryAnim;
		}
		if(victoryAnim != string.Empty)
		{
			Vector3 pos = transform.position;
			pos.y = GetFloorHeight();
			transform.position = pos;
			DoAnim(victoryAnim);
		}
	}

	public void DoFailureAnim()
	{
		string failureAnim = anims.failureAnim;
		if(failureAnim != string.Empty)
		{
			Vector3 pos = transform.position;
			pos.y = GetFloorHeight();
			transform.position = pos;
			DoAnim(failureAnim);
		}
	}

	private void TrickShotLockons()
	{
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].makesBallistic)
			{
				Vector3 targetPoint = lockons[i].enemy.GetCenterPoint();
				DoFire(targetPoint, false);
				lockons[i].enemy.ReceiveHit(this, targetPoint-GetCenterPoint(), lockons[i].direction, HitQuality.Hit, lockons[i].makesBallistic);
				if(gun.swipeEffect != null)
				{
					Vector3 ballisticDir = lockons[i].direction;
					Pool.Instantiate(gun.swipeEffect, targetPoint - ballisticDir * 0.4f, Quaternion.FromToRotation(Vector3.forward, ballisticDir));
				}
				ClearLockons();
				return;
			}
		}
	}

	private void ShotgunLockons()
	{
		if(Time.time - lastShootTime < gun.refireTime / AnimSpeedMultiplier)
		{
			ClearLockons();
			return;
		}
		if(lockons.Count == 0)
		{
			return;
		}

		Vector3 targetPoint = Vector3.zero;
		float comboCount = lockons.Count;
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].enemy != null)
			{
				targetPoint += lockons[i].enemy.GetCenterPoint();
			}
			lockons[i].comboCount = comboCount;
		}

		targetPoint = targetPoint / lockons.Count;
		DoFire(targetPoint, false);

		bool ballistic = false;
		for(int i = 0; i < lockons.Count; i++)
		{
			Lockon lockon = lockons[i];
			if(lockon.enemy == null)
			{
				continue;
			}
			if(lockon.blocked)
			{
				DoBlocked(lockon.enemy.GetCenterPoint(), lockon.blockedDistance);
			}
			if(!lockon.blocked || gun.armorPiercing)
			{
				lockon.enemy.comboScoreBonus = comboCount;
				spawner.SetComboForLockons(comboCount);
				if(lockon.makesBallistic)
				{
					ballistic = true;
				}
				lockon.enemy.ReceiveHit(this, lockon.enemy.GetCenterPoint()-GetCenterPoint(), lockon.direction, HitQuality.Hit, lockon.makesBallistic);
			}
		}
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].enemy != null)
			{
				spawner.ScoreCombo((int) comboCount, lockons[i].enemy);
				break;
			}
		}

		if(ballistic)
		{
			Transform ballisticEffect = null;
			Vector3 location = Util.ScreenSpaceToUI(InputEx.mouseDownPos);
			location.z = 8f;
			if(gun.gunCategory == GunCategory.Shotgun && gun.missEffect.Count > gunFighter.specialBoost)
			{
				ballisticEffect = gun.missEffect[gunFighter.specialBoost];
			}
			else if(gun.missEffect.Count > 0)
			{
				ballisticEffect = gun.missEffect[0];
			}
			if(ballisticEffect != null)
			{
				Pool.Instantiate(ballisticEffect, location, Quaternion.identity);
			}
		}
		else
		{
			Vector3 aimPoint = ScreenPtToAimPt(aimScreenPt);
			DoMiss(aimPoint);
		}
		ClearLockons();
	}

	private Vector3 ScreenPtToAimPt(Vector3 screenPt)
	{
		if(Camera.main == null)
		{
			return Vector3.zero;
		}
		Vector3 enemyHighPt = GetCenterPoint();
		float farDist = (Camera.main.transform.position - enemyHighPt).magnitude + shotDistFromPlayer;
		if(Camera.main.transform.position.y > enemyHighPt.y)
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPt);
			Plane plane = new Plane(Vector3.down, enemyHighPt);
			float dist;
			if(plane.Raycast(ray, out dist))
			{
				if(dist < farDist)
				{
					return ray.direction * dist + ray.origin;
				}
			}
		}

		screenPt.z = 10f;
		return Camera.main.ScreenToWorldPoint(screenPt);
	}

	private void SetBlockedEffect(Lockon lockon, bool blocked)
	{
		if(blocked)
		{
			if(lockon.effect != null && lockon.effect.gameObject.activeSelf)
			{
				lockon.effect.gameObject.SetActive(false);
			}
		}
		else
		{
			if(lockon.effect != null && !lockon.effect.gameObject.activeSelf)
			{
				lockon.effect.gameObject.SetActive(true);
			}
		}
	}

	private void UpdateLockons()
	{
		desiredEnemyTimeScale = 1f;
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].enemy == null || lockons[i].enemy.Expired)
			{
				lockons[i].expired = true;
				continue;
			}
			bool blocked = lockons[i].enemy.Target.IsBlocked;
			if(blocked != lockons[i].blocked)
			{
				SetBlockedEffect(lockons[i], blocked);
				lockons[i].blocked = blocked;
				lockons[i].blockedDistance = lockons[i].enemy.Target.blockDepth;
			}
		}
		if(gun.fireType == FireType.Shotgun)
		{
			ShotgunLockons();
			return;
		}
		if(gun.trickShot)
		{
			TrickShotLockons();
		}

		bool shootNow = true;
		if(gun.fireType == FireType.Lockon)
		{
			if(lockons.Count > 0)
			{
				if(lockons[0].comboOpen)
				{
					shootNow = false;
				}
			}
		}

		if(shootNow)
		{
			if(lockons.Count > 0 && !(reloadTimer > 0f))
			{
				desiredEnemyTimeScale = gun.shootTimeScale;
			}

			float best = float.MaxValue;
			Lockon bestLockon = null;
			Lockon secondLockon = null;
			for (int i = lockons.Count - 1; i >= 0; i--)
			{
                if (lockons[i].expired)
				{
					continue;
				}
				if(!lockons[i].shot)
				{
					float comparison = (float)i;
					if(comparison < best)
					{
						secondLockon = bestLockon;
						best = comparison;
						bestLockon = lockons[i];
					}
				}
			}
		
			if(bestLockon != null)
			{
				// The shot only scores its combo if it beats the next pending lockon's count, so
				// repeated counts do not score twice.
				bool newEffectiveness = secondLockon == null || secondLockon.comboCount < bestLockon.comboCount;
				if(OnGround() && gun.fireType == FireType.Lockon)
				{

					// A timed dodge-shot triggers in the one frame where time left drops to 0.05
					// seconds short of the refire window, but only on chains longer than 4.
					float viewTime = gun.refireTime * desiredTimeScale;
					float realTime = Time.time - lastShootTime;
					float timeLeft = viewTime - realTime;
					float timeMore = viewTime - 0.05f;
					if(timeLeft <= timeMore && timeLeft + Time.deltaTime > timeMore && bestLockon.comboCount > 4 && newEffectiveness) 
					{
						Vector3 playerScreenPos = Camera.main.WorldToScreenPoint(transform.position);
						Vector3 lockonScreenPos = Camera.main.WorldToScreenPoint(bestLockon.enemy.Transform.position);
						bool blockLeft = (lockonScreenPos - playerScreenPos).x < 0f;
						
						timeMore = timeLeft;
						string darkShootAnim = "idle";
						if(blockLeft)
						{
							darkShootAnim = PickFreeAnim(leftShootMoveAnims, "idle");
						}
						else
						{
							darkShootAnim = PickFreeAnim(rightShootMoveAnims, "idle");
						}
						if(darkShootAnim != "idle")
						{
							DoAnim(darkShootAnim, timeMore);
							float animLength = anim[curAnim].length;
							// Halves the slow-motion to fit the dodge, and never goes below 0.02.
							desiredTimeScale = timeMore / animLength/2f;
							if(desiredTimeScale < 0.02f)
							{
								desiredTimeScale = 0.02f;
							}
						}
					}
				}

				bool shouldFire = Time.time - lastShootTime >= gun.refireTime / AnimSpeedMultiplier;
				if(gun.fireType == FireType.Automatic)
				{
					if(bestLockon.enemy != lastAutoTarget)
					{
						shouldFire = true;
					}
					lastAutoTarget = bestLockon.enemy;
				}
				if(bestLockon.outOfAmmo)
				{
					bestLockon.shot = true;
				}
				if(!shouldFire || (!bestLockon.free && (reloadTimer > 0f || ammo <= 0)))
				{
					return;
				}
				
				if(!gun.allowMidairShoot && !OnGround())
				{
					if(gun.fireType == FireType.Shotgun)
					{
						ClearLockons();
					}
					return;
				}
				
				bestLockon.shot = true;
				
				HitQuality shot = HitQuality.Hit;

				if(gun.fireType == FireType.Lockon)
				{
					bestLockon.enemy.comboScoreBonus = bestLockon.comboCount;
					spawner.SetComboForLockons(bestLockon.comboCount);
				}

				DoFire(bestLockon.enemy.GetCenterPoint(), bestLockon.free);
				if (!bestLockon.blocked || gun.armorPiercing)
				{
					bestLockon.enemy.ReceiveHit(this, 
						bestLockon.enemy.GetCenterPoint()-GetCenterPoint(),
						bestLockon.direction, shot, bestLockon.makesBallistic);//dir, hitquality, ballistic
				}
				if (bestLockon.blocked)
				{
					DoBlocked(bestLockon.enemy.GetCenterPoint(), bestLockon.blockedDistance);
				}
				if (gun.fireType == FireType.Lockon && newEffectiveness)
				{
					spawner.ScoreCombo((int)bestLockon.comboCount, bestLockon.enemy);
				}
			}
		}

		bool updateEffects = false;

		// Expire lockons and shift the combo counts of the ones after them.
		if(gun.fireType == FireType.Lockon)
		{
			for(int i = 0; i < lockons.Count; i++)
			{
				if(lockons[i].expired)
				{
					if(lockons[i].effect != null)
					{
						Pool.Destroy(lockons[i].effect.gameObject);
					}
					// Each expired lockon passes its combo count down the chain, so the remaining
					// lockons keep counting up without gaps.
					for(int j = lockons.Count-1; j > i; j--)
					{
						lockons[j].comboCount = lockons[j-1].comboCount;
						updateEffects = true;
					}
				}
			}
		}
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].shot)
			{
				// Lock-on shots always expire. Other guns keep a held lock for refiring.
				if(!lockons[i].held || gun.fireType == FireType.Lockon)
				{
					lockons[i].expired = true;
				}
			}
			lockons[i].held = false;
			if(lockons[i].expired && lockons[i].effect != null)
			{
				Pool.Destroy(lockons[i].effect.gameObject);
			}
		}

		lockons.RemoveAll(lockon => lockon.expired);

		if(updateEffects)
		{
			for(int i = 0; i < lockons.Count; i++)
			{
				Lockon lockon = lockons[i];
				Transform newEffect = gun.GetLockEffect(lockon.comboCount);
				if(lockon.effect != null && lockon.effect.name != newEffect.name)
				{
					Pool.Destroy(lockon.effect.gameObject);
					lockon.effect = (Transform)Pool.Instantiate(newEffect, Vector3.zero, Quaternion.identity);
					lockon.effect.parent = lockon.enemy.Transform;
					lockon.effect.localRotation = Quaternion.identity;
					lockon.effect.localPosition = new Vector3(0f, 0.5f, 0.4f);
				}
			}
		}
	}
	#endregion

	private void PlayerUpdate()
	{
		if(swappingOut)
		{
			if(AnimFinished())
			{
				gameObject.SetActive(false);
				swappingOut = false;
				invulnTimer = 0f;
			}
			return;
		}

		if(swappingIn)
		{
			if(AnimFinished() || curAnim != anims.swapInAnim)
			{
				swappingIn = false;
				if (gun.fireType == FireType.Automatic)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.machinegun);
				}
				else if (gun.fireType == FireType.Shotgun)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.shotgun);
				}
				else if (gun.fireType == FireType.Lockon)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.pistol);
				}
				if(!OnGround())
				{
					BeginDrop();
				}
			}
		}

		if(spawner != null && spawner.GameIsOver())
		{
			return;
		}
		
		if(GUILoadingScreen.instance != null && GUILoadingScreen.instance.gameObject.activeSelf)
		{
			return;
		}

		if(GunfightHud.instance != null)
		{
			if(!GunfightHud.instance.inGame.gameObject.activeSelf)
				return;
		}

		bool autoSwitch = false;
		if(curHitPoints <= 0f)
		{
			ClearLockons();
			autoSwitch = true;
			// A tiny upward speed makes OnGround false, so the dead fighter is not treated as
			// standing.
			vel.y = 0.001f;
			if(gunFighter == null)
			{
				UnityEngine.Debug.Log(name + " has null gunfighter");
			}
			else
			{
				gunFighter.dead = true;
			}
		}
		else if(OutOfAmmo() && !waitingToReload && reloadTimer <= 0f)
		{
			Reload(false);
		}

		if(autoSwitch)
		{
			bool finalDeath = curHitPoints <= 0f;
			if(!spawner.SwapPlayers(finalDeath))
			{
				SwapOut();
			}
		}
		if(curHitPoints <= 0f)
		{
			return;
		}
		if(waitingToReload && OnGround())
		{
			waitingToReload = false;
			StartReload();
		}
		
		if(reloadTimer > 0f || backgroundReloadTimer > 0f)
		{
			// Foreground and background reload both have to finish before the magazine refills.
			reloadTimer -= Time.deltaTime * AnimSpeedMultiplier;
			backgroundReloadTimer -= Time.deltaTime * AnimSpeedMultiplier;
			if(reloadTimer <= 0f && backgroundReloadTimer <= 0f)
			{
				FinishReload();
			}
		}

		UpdateLockons();
		UpdatePowers(true);
		
		if(gun.aimTime > 0f && aiming && Time.time > aimStartTime + gun.aimTime * gun.aimTimeScale)
		{
			AimRelease();
		}

		pickupMissAmnesty -= Time.deltaTime;

		if(aiming)
		{
			if(gun.fireType == FireType.SemiAuto || gun.fireType == FireType.Lockon)
			{
				if(aimHeld)
				{
					aimHeld = false;
				}
				else
				{
					AimRelease();
				}
			}
			else if(gun.fireType == FireType.Automatic || gun.fireType == FireType.Shotgun)
			{
				if(Time.time - lastShootTime > gun.refireTime / AnimSpeedMultiplier && pickupMissAmnesty <= 0f)
				{
					Vector3 aimPoint = ScreenPtToAimPt(aimScreenPt);
					DoFire(aimPoint, false);
					int gunOrder = GetGunToFire();
					if(gunOrder > -1)
					{
						if(gun.fireType != FireType.Shotgun)
						{
							Vector3 blockCheck = aimScreenPt + new Vector3(0f, 0f, 50f);
							
							float blockDistance = Blocker.CheckAllBlockers(blockCheck);
							if(blockDistance > 0f)
							{
								DoBlocked(aimPoint, blockDistance);
							}
							if(blockDistance <= 0f || gun.armorPiercing)
							{
								DoMiss(aimPoint);
							}
						}
						else
						{
							DoMiss(aimPoint);
						}
					}
				}
				if(!aiming)
				{
					aimHeld = false;
				}
				aiming = false;
			}
		}
		
		bool aimClick = Input.GetMouseButtonUp(0);
		Rect safeArea = new Rect(0f, 0f, Screen.width, Screen.height);
		if (!safeArea.Contains(InputEx.mousePosition) && Input.GetMouseButton(0))
		{
			aimClick = true;
			GunThrower.instance.ForceRelease();
		}
		if(aimClick)
		{
			if(gun.fireType == FireType.Shotgun)
			{
				// Pushes lastShootTime back 5 seconds, so the shotgun is ready to fire on the next
				// lock.
				lastShootTime = Time.time - 5f;
			}
			else if(gun.fireType == FireType.Lockon && lockons.Count > 0)
			{
				for(int i = 0; i < lockons.Count; i++)
				{
					lockons[i].comboOpen = false;
				}
			}
		}

		if(acc != Vector3.zero)
		{
			vel += acc * Time.deltaTime;
			Vector3 nextPoint = transform.position;
			nextPoint += vel * Time.deltaTime;
			float floorHeight = GetFloorHeight();
			if(nextPoint.y < floorHeight)
			{
				nextPoint.y = floorHeight;
				vel = Vector3.zero;
				acc = Vector3.zero;
			}
			transform.position = nextPoint;
		}
		else
		{
			Vector3 nextPoint = transform.position;
			float floorHeight = GetFloorHeight();
			if(nextPoint.y < floorHeight)
			{
				nextPoint.y = floorHeight;
				vel = Vector3.zero;
				acc = Vector3.zero;

				transform.position = nextPoint;
			}
		}

		bool updateAnim = true;
		if(spawner != null && spawner.starting)
		{
			updateAnim = false;
		}
		if(AnimFinished())
		{
			if (reloadTimer > 0f)
			{
				DoAnim(anims.reloadAnim, reloadTime, reloadTime - reloadTimer, Vector3.zero);
			}
			if (!OnGround())
			{
				BeginDrop();
			}
		}
		UpdateAnimState(updateAnim);
	}

	private void BeginDrop()
	{
		// Starts a fall with gravity -8. PlayerUpdate stops it at the floor.
		vel = -2 * Vector3.up;
		acc = -8 * Vector3.up;
	}
	
	private bool OutOfAmmo()
	{
		if(ammo > 0)
		{
			return false;
		}
		return true;
	}

	internal bool isEnemy = true;

	public void ApplyGunFighterData(GunFighter data)
	{
		gunFighter = data;
		if(gun == null)
		{
			UnityEngine.Debug.LogError(name + " has no gun! This will cause trouble.");
		}
		if(anims == null)
		{
			UnityEngine.Debug.LogError(name + " has no anim list! This will cause trouble.");
		}
		// Ammo is temporarily 1. Players are reset to ammoPickupSize below, and enemies get 999
		// after spawning.
		ammo = 1;
		animOverrides = new Dictionary<string, string>();
		faceAnimator = GetComponent<FaceAnimator>();
        if (gun != null)
        {
            for (int i = 0; i < gun.animOverrideKeys.Count; i++)
            {
                animOverrides[gun.animOverrideKeys[i]] = gun.animOverrideValues[i];
            }
        }
		SetPropBones();
		SetMuzzlePoints();
		
		if(!isEnemy)
		{
			ammoPickupSize = gunFighter.ammoPickupSize;
			reloadTime = gunFighter.reloadTime;
			ammo = ammoPickupSize;
			indexInSquad = gunFighter.indexInSquad;
		}
		curHitPoints = MaxHitPoints;
		swappingIn = false;
		swappingOut = false;
		despawnAfterAnim = false;
	}

	void Update()
	{
		if(spawner == null || GunThrower.instance == null || GunThrower.instance.spawner == null)
		{
			return;
		}
		if(isEnemy)
		{
			EnemyUpdate();
		}
		else
		{
			PlayerUpdate();
		}
	}
	
	public void FireGunInDirection(Vector3 dir, int gunIndex, bool freeShot)
	{
		if(gunIndex == -1)
		{
			if(gun.outOfAmmoSound != null)
			{
				AudioSource.PlayClipAtPoint(gun.outOfAmmoSound, transform.position);
			}
			lastShootTime = Time.time;
			return;
		}
		if(isEnemy)
		{
			return;
		}	

		ShootDirection shootDirection = ShootDirection.Default;
		Vector3 dirInCameraSpace = Camera.main.transform.InverseTransformDirection(dir);
		float xinCameraSpace = Mathf.Rad2Deg * Mathf.Atan2(dirInCameraSpace.x, dirInCameraSpace.z);
		float yinCameraSpace = Mathf.Rad2Deg * Mathf.Atan2(dirInCameraSpace.y, dirInCameraSpace.z);

		bool fromPowersprite = backTurned;
		
		bool doPowerspriteThings = lockons.Count <= 1 && spawner.GetCurComboValue() > 2;

		if(!doPowerspriteThings)
		{
			shootDirection = ShootDirection.Loop;
		}
		else if((xinCameraSpace < -90f || xinCameraSpace > 90f))
		{
			shootDirection = ShootDirection.Loop;
		}
		else if(xinCameraSpace < -20f)
		{
			shootDirection = ShootDirection.Left;
		}
		else if(xinCameraSpace > 20f)
		{
			shootDirection = ShootDirection.Right;
		}
		else
		{
			shootDirection = ShootDirection.Forward;
		}
		
		if(yinCameraSpace > 20f)
		{
			shootDirection = shootDirection | ShootDirection.Up;
		}
		else
		{
			shootDirection = shootDirection | ShootDirection.Level;
		}

		string shootAnim = gun.GetAnim(shootDirection, gunIndex == 1, fromPowersprite);
		if(OnGround() && !anims.moveAnims.Contains(curAnim))
		{
			DoAnim(shootAnim);
		}
		else
		{
			DoAnim("shoot" + (gunIndex+1) + "_air");
		}
		if(!isEnemy)
		{
			aimTarget = GetCenterPoint() + dir;
		}
			
		doShootEffect = gunIndex;
		shootEffectCombo = spawner.GetCurComboValue();
		lastShootTime = Time.time;
		if(!freeShot)
		{
			if(GunThrower.instance.powerups == null || !GunThrower.instance.powerups.EffectActive(PowerupEffect.Infinity))
			{
				ammo--;
			}
		}
		
		if(ammo == 0)
		{
			Reload(false);
				// Shows the swap hint only when a living second squad member is available.
				if(GunThrower.instance.spawner.currentPlayers.Count > 1 && GunThrower.instance.spawner.player.indexInSquad != 1 && Squad.current[1] != 0 && !JsonManager.GetItem<GunFighter>(Squad.current[1]).dead)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.swap);
				}
		}
	}

	public void DoFire(Vector3 targetPoint, bool freeShot)
	{
		int gunOrder = GetGunToFire();
		// A free shot with an empty or reloading gun still fires, using a random gun if there are
		// two.
		if(freeShot && gunOrder == -1)
		{
			if (gun.model2 != null)
			{
				gunOrder = UnityEngine.Random.Range(0, 2);
			}
			else
			{
				gunOrder = 0;
			}
		}

		Vector3 dir = targetPoint - GetCenterPoint();
		
		
		FireGunInDirection(dir, gunOrder, freeShot);
		pickupMissAmnesty = 0f;
	}

	public void ReceiveHit(GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, float damage)
	{
        
		GunEnemy hit = this;
		if(hit.invulnTimer > 0f || hit.animInvuln)
		{
			return;
		}
		if(hit.mustKillInOneShot && damage < hit.curHitPoints)
		{
			return;
		}
		// This uses the ballistic field, not a parameter.
		hit.TakeHit(shooter, damage, 0.25f, swipeDir, ballistic);
		Transform hitEffect = null;
		if(hit.isEnemy  || hit.curHitPoints <= 0f)
		{
			hitEffect = shooter.gun.GetHitEffect(hit.comboScoreBonus);
		}
		
		if(hitEffect != null)
		{
			Vector3 shootDirection = shootDir.normalized;
			Pool.Instantiate(hitEffect, hit.GetCenterPoint() - shootDirection * 0.3f, Quaternion.LookRotation(-shootDirection));
		}
	}
	public void ReceiveHit(GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, HitQuality hit, bool ballistic)
	{
        
		GunEnemy receiver = this;
		if(receiver.invulnTimer > 0f || receiver.animInvuln || (!isEnemy && (GunThrower.instance.powerups.EffectActive(PowerupEffect.Invincible) || ActivePowerEffectiveness(SquadPowerEffect.Invulnerability) > 0f)))
		{
			hit = HitQuality.Miss;
		}
		float damage = 0f;
		if(hit != HitQuality.Miss)
		{
			damage = shooter.GetGunDamage(spawner.GetCurComboValue());
			if(receiver.mustKillInOneShot && damage < receiver.curHitPoints)
			{
				hit = HitQuality.Miss;
			}
		}
		if(hit != HitQuality.Miss)
		{
			receiver.TakeHit(shooter, damage, 0.25f, swipeDir, ballistic);

			Transform hitEffect = null;
			if(receiver.isEnemy  || receiver.curHitPoints <= 0f)
			{
				hitEffect = shooter.gun.GetHitEffect(receiver.comboScoreBonus);
			}
			else if(shooter.gun.hitPlayerLuckEffect != null)
			{
				hitEffect = shooter.gun.hitPlayerLuckEffect;
			}

			if(hit == HitQuality.Hit && hitEffect != null)
			{
				Vector3 shootDirection = shootDir.normalized;
				Pool.Instantiate(hitEffect, receiver.GetCenterPoint() - shootDirection * 0.3f, Quaternion.LookRotation(-shootDirection));
			}
		}
		else
		{
			Vector3 shootDirection = shootDir.normalized;

			Transform effect = null;
			if(shooter.gun.gunCategory == GunCategory.Shotgun && shooter.gun.missEffect.Count > shooter.gunFighter.specialBoost)
			{
				effect = shooter.gun.missEffect[shooter.gunFighter.specialBoost];
			}
			else if(shooter.gun.missEffect.Count > 0)
			{
				effect = shooter.gun.missEffect[0];
			}
			if(effect != null)
			{
				Pool.Instantiate(effect, receiver.GetCenterPoint()  - shootDirection * 0.3f, Quaternion.LookRotation(-shootDirection));
			}
		}
	}

	public bool Touchable
	{
		get
		{
			return true;
		}
	}
	public bool Lockable
	{
		get
		{
			if(isBomb)
			{
				return false;
			}
			if(!gameObject.activeSelf)
			{
				return false;
			}
			if(curHitPoints <= 0f)
			{
				return false;
			}
			return true;
		}
	}
	
	public Transform Transform
	{
		get
		{
			return transform;
		}
	}
	
	public bool Expired
	{
		get
		{
			return gameObject.activeSelf == false;
		}
	}

	public Target Target
	{
		get
		{
			if(targets.Length > 0)
			{
				return targets[0];
			}
			return null;
		}
	}

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef comboText = (ManagedEntryRef) 1186153018;
	public float comboScoreBonus
	{
		get
		{
			return _comboScoreBonus;
		}
		set
		{
			_comboScoreBonus = value;
		}
	}
	public int ComboValue
	{
		get
		{
			return 1;
		}
	}
	internal float _comboScoreBonus = 1f;

	internal int scoreToDisplay;
	internal int comboToDisplay;
	internal bool comboFinished;

	public void TakeHit(GunEnemy shooter, float damage, float stunTime, Vector3 dir, bool ballistic)
	{
		if(isBomb)
		{
			Explode();
			return;
		}
		if(isHostage)
		{
			HostageShot();
		}
		if(isEnemy)
		{
			if(invulnTimer < hitInvulnerability)
			{
				invulnTimer = hitInvulnerability;
			}
			bool doAnim = true;
            if (!noHitReact)
            {
                if (doAnim && !despawnAfterAnim)
                {
                    if (stunTime > hitStun)
                    {
                        hitStun = stunTime;
                        if (isBoss)
                        {
                            hitStun = hitStun / 2f;
                        }
                    }
                    string breactAnim = "hit_react1";
                    if (dir != Vector3.zero)
                    {
                        // The hit angle picks the reaction anim. Right-pointing hits spin right,
                        // upward hits flip back, downward hits flip forward, and anything else
                        // spins left.
                        float hitAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                        if (hitAngle >= -45f && hitAngle < 45f)
                        {
                            breactAnim = "hit_spinR";
                        }
                        else if (hitAngle >= 45f && hitAngle < 135f)
                        {
                            breactAnim = "hit_flipB";
                        }
                        else if (hitAngle >= -135f && hitAngle < -45f)
                        {
                            breactAnim = "hit_flipF";
                        }
                        else
                        {
                            breactAnim = "hit_spinL";
                        }
                    }
                    if (ballistic)
                    {
                        UnityEngine.Debug.Log("should be doing knockback");
                        DoKnock(dir, true);
                    }
                    else
                    {
                        Vector3 knockVel = Vector3.up * hitVerticalKnock;
                        knockVel += Camera.main.transform.right * hitHorizontalKnock * UnityEngine.Random.Range(-1f, 1f);
                        DoKnock(knockVel, false);
                    }
                    queuedAnims.Clear();

                    DoAnim(breactAnim, 0f);

                }
            }
		}
		
		bool awardScore = curHitPoints < 0f;
		if(isEnemy)	//enemy being shot
		{
			comboScoreBonus = spawner.GetCurComboValue();
			spawner.ScoreHit(this, damage, awardScore);
			bool pickupAll = spawner.player.ActivePowerEffectiveness(SquadPowerEffect.PickupAllCoins) > 0f;
			spawner.CheckSpawningPickups(this, hitLootTable, comboScoreBonus, pickupAll, true);
		}
		else if(curHitPoints > 0f && !OutOfAmmo())	//player being shot
		{
			spawner.ScoreHitTaken(shooter, damage);
			if(anims.dodgeAnims.Length > 0)
			{
				string dodgeAnim = PickFreeAnim(anims.dodgeAnims, "idle");
				DoAnim(dodgeAnim, anim[dodgeAnim].length * UnityEngine.Time.timeScale);
			}
			if(invulnTimer < hitInvulnerability)
			{
				invulnTimer = hitInvulnerability;
			}
		}
		
		if (pinataInvulnerability)
		{
			// Pinata invulnerability takes one point per hit and can never take the last point.
			if (curHitPoints > 1f)
			{
				damage = 1f;
			}
			else
			{
				damage = 0f;
			}
		}
		if(isHostage)
		{
			damage = 0f;
		}
		
		if(hitIncreaseSpeed > 0f)
		{
			NotifySpeedScaleChanged();
		}
		float breakAmt = 1f;
		if(!shooter.isEnemy)
		{
			if(shooter.gun.fireType == FireType.Automatic)
			{
			// Hits required to boss break is set by the Machine Gun's special.
			float hitsRequired = UnityEngine.Mathf.Lerp(GameTuningParameters.instance.bossBreakMachinegunHitsWeak, GameTuningParameters.instance.bossBreakMachinegunHitsStrong, shooter.gunFighter.special / 5f);
				breakAmt = 1f / hitsRequired;
			}
		}
		TakeDamage(damage, breakAmt);

		hitFlashTimer = 0.1f;
	}

	public void DoBlocked(Vector3 location, float dist)
	{
		if(gun.blockEffect != null)
		{
			Vector3 fromCamera = location - Camera.main.transform.position;
			dist = dist - 0.2f;
			location = Camera.main.transform.position + fromCamera.normalized * dist;
			Pool.Instantiate(gun.blockEffect, location, Quaternion.identity);			
		}
		if(!isEnemy)
		{
			spawner.ScoreMiss();
		}
	}

	public void DoMiss(Vector3 location)
	{
		if(gun.gunCategory == GunCategory.Shotgun) {
			location = Util.ScreenSpaceToUI(InputEx.mousePosition);
			location.z = 8f;
			if(gun.missEffect.Count > gunFighter.specialBoost && gun.missEffect[gunFighter.specialBoost] != null)
			{
				Pool.Instantiate(gun.missEffect[gunFighter.specialBoost], location, Quaternion.identity);
			}
		}
		else if(gun.missEffect.Count > 0 && gun.missEffect[0] != null)
		{
			Pool.Instantiate(gun.missEffect[0], location, Quaternion.identity);
		}

		if(!isEnemy)
		{
			spawner.ScoreMiss();
		}
	}

	public bool isFlashing
	{
		get
		{
			return shootWarnTime < GameTuningParameters.instance.shootAlertTime;
		}
	}

	public Vector3 GetCenterPoint()
	{
		return physicsRoot.position + new Vector3(0f, 0.5f, 0f);
	}

	void ResetShootTime()
	{
		float resetTime = reshootTime;
		// A reshoot time of 0 means the enemy in effect never shoots again.
		if(reshootTime == 0f)
		{
			resetTime = 9999f;
		}
		
		spawner.ScheduleShootTime(resetTime, this);
		if(faceAnimator != null)
		{
			faceAnimator.SetFlashColor(new Color(0,0,0,0));
		}
		if(spawnedAimEffect != null)
		{
			Pool.Destroy(spawnedAimEffect.gameObject);
		}
	}

	internal void DoKnock(Vector3 knockVel, bool ballistic)
	{
		physics = true;
		if(ballistic)
		{
			// Low, shallow downward knocks are turned slightly upward so the body skims instead of
			// burying itself. For example, knock (1, -0.5) becomes (1, 0.01).
			if(transform.position.y < GetFloorHeight() + 0.5f && knockVel.y < 0f && Mathf.Abs(knockVel.y / knockVel.x) < 0.75f)
			{
				knockVel.y = Mathf.Abs(knockVel.x) * 0.01f;
			}
		}
		// Knock speed is scaled by 8, with 8 units of gravity.
		vel = knockVel * 8f;
		acc = Vector3.up * -8f;
		this.ballistic = ballistic;
		if(ballistic)
		{
			DoAnim("hit_spinR", 0f);
		}
		if(zone == null)
		{
			zone = spawner.GetZoneForPoint(transform.position);
		}
	}

	public void ApplyPickup(Pickup p)
	{
		switch(p.type)
		{
		case PickupType.Ammo:
			GainAmmo(p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Ammo", p.quantity);
			if(reloadTimer > 0f)
			{
				// A pickup during a reload cuts the foreground reload down to 0.1 seconds.
				reloadTimer = 0.1f;
			}
			if(backgroundReloadTimer > 0f)
			{
				// Rounds picked up during a background reload are added on top of the full
				// magazine when it finishes.
				bulletsPickedUpWhileReloading += p.quantity;
			}
			break;

		case PickupType.Reload:
			GainAmmo(ammoPickupSize*p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Ammo", ammoPickupSize*p.quantity);
			if(reloadTimer > 0f)
			{
				reloadTimer = 0.1f;
			}
			if(backgroundReloadTimer > 0f)
			{
				bulletsPickedUpWhileReloading += ammoPickupSize * p.quantity;
			}
			break;
		case PickupType.Luck:
			GainHealth(p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Heart", p.quantity);
			break;
		case PickupType.Money:
			spawner.ScoreMoney(p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Coin", p.quantity);
			break;
		case PickupType.Box:
			if(Level.current.endless)
			{
				InventoryManager.instance.AddItems((int)p.itemID, p.quantity);		// endless putting boxes in the bank
			}
			for(int i = 0; i < p.quantity; i++)
			{
				GunThrower.instance.itemsToLose.Add((int)p.itemID);					// used to track the not-yet used box items
			}
			GunfightHud.instance.updateConsumables = true;
			GUIHintManager.instance.Show(Prefabs.instance.hints.boxDropped);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Box", p.quantity);
			break;
		case PickupType.InfiniteAmmo:
			InventoryManager.instance.AddItems((int)p.itemID, p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.InfiniteAmmo", p.quantity);
			GunfightHud.instance.updateConsumables = true;
			break;
		case PickupType.Invincibility:
			InventoryManager.instance.AddItems((int)p.itemID, p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Invincibility", p.quantity);
			GunfightHud.instance.updateConsumables = true;
			break;			
		case PickupType.Dice:
			InventoryManager.instance.AddItems((int)p.itemID, p.quantity);
			AnalyticsManager.LevelAndSessionCounter ("Collected.Dice", p.quantity);
			GunfightHud.instance.updateConsumables = true;
			break;
		case PickupType.LottoStar:
			GunfightHud.instance.lottoStars = GunfightHud.instance.lottoStars + p.quantity;
			break;
		case PickupType.LottoTreasure:
			GunfightHud.instance.lottoTreasures = GunfightHud.instance.lottoTreasures + p.quantity;
			break;
		case PickupType.LottoHat:
			GunfightHud.instance.lottoHats = GunfightHud.instance.lottoHats + p.quantity;
			break;
		case PickupType.LottoBullet:
			GunfightHud.instance.lottoBullets = GunfightHud.instance.lottoBullets + p.quantity;
			break;
		case PickupType.LottoMoneyBag:
			GunfightHud.instance.lottoMoneyBags = GunfightHud.instance.lottoMoneyBags + p.quantity;
			break;
		case PickupType.LottoHeart:
			GunfightHud.instance.lottoHearts = GunfightHud.instance.lottoHearts + p.quantity;
			break;
		}
	}

	public void HideAndDetatchBody()
	{
		if(renderers == null)
		{
			renderers = GetComponentsInChildren<Renderer>();
		}

		for(int i = 0; i < renderers.Length; ++i)
		{
			renderers[i].enabled = false;
		}

		if(body == null)
		{
			// The pose is saved only once, so reattaching always restores the original local
			// placement.
			body = anim.transform;
			/* When we reattach this body, we have to restore it to its original
			 * local placement under this object.
			 */
			bodyPos = body.localPosition;
			bodyRot = body.localRotation;
		}
		body.parent = null;
	}

	public void ShowAndReattachBody()
	{
		if(renderers != null)
		{
			for(int i = 0; i < renderers.Length; ++i)
			{
				renderers[i].enabled = true;
			}
		}

		if(body != null)
		{
			body.parent = transform;
			body.localPosition = bodyPos;
			body.localRotation = bodyRot;
		}
	}

	public void SetVisOnAllRenderers(bool vis)
	{
		for(int i = 0; i < renderers.Length; ++i)
		{
			renderers[i].enabled = vis;
		}
	}

	private Dictionary<string, AnimData> animData = new Dictionary<string, AnimData>();

	/// <summary>
	/// Unknown names create and store default data, so this never returns null.
	/// </summary>
	public AnimData GetAnimData(string name)
	{
		AnimData data;
		if(animData.TryGetValue(name, out data))
		{
			return data;
		}
		data = new AnimData(name);
		animData[name] = data;
		return data;
	}

	public string GetNextAnim(string name, bool shooting)
	{
		AnimData data;
		if(animData.TryGetValue(name, out data))
		{
			if(shooting && data.nextFiring != string.Empty)
			{
				return data.nextFiring;
			}
			return data.next;
		}
		return string.Empty;
	}

	public Vector3 GetAnimDistance(string animName)
	{
		if(physicsRoot == null)
		{
			UnityEngine.Debug.LogError("couldn't find physics root");
			return Vector3.zero;
		}

		AnimData data = GetAnimData(animName);
		if (data.distanceComputed)
		{
			return data.distance;
		}
		if(anim[animName] == null)
		{
			UnityEngine.Debug.LogError("anim " + animName + " not found on " + name);
			data.distance = Vector3.zero;
			data.distanceComputed = true;
			return data.distance;
		}
		// Measures root motion by sampling the first and last frames. The result is cached per
		// anim.
		anim.Play(animName);
		anim.Sample();
		Vector3 startVec = physicsRoot.localPosition;
		anim[animName].normalizedTime = 1f;
		anim.Sample();
		Vector3 endVec = physicsRoot.localPosition;
		
		data.distance = endVec - startVec;
		data.distanceComputed = true;
		anim[animName].normalizedTime = 0f;
		return data.distance;
	}
	
	public EnemyMoveType PickMove(List<EnemyMoveType> spawnPointMoves)
	{
		if(spawnPointMoves.Count > 0)
		{
			return spawnPointMoves[UnityEngine.Random.Range(0, spawnPointMoves.Count)];
		}
		else if(validMoves.Count > 0)
		{
			return validMoves[UnityEngine.Random.Range(0, validMoves.Count)];
		}
		return EnemyMoveType.Appear;
	}
	
	public List<EnemyMove> MakeMoves(EnemyMoveType moveType, Vector3 end, float travelTime, float shootTime)
	{
		List<EnemyMove> movesToMake = new List<EnemyMove>();

		movesToMake.Add(MakeMove(moveType, end, travelTime, shootTime));
		movesToMake.Add(MakeIdleMove(end, 60));
		return movesToMake;
	}

	private EnemyMove MakeIdleMove(Vector3 loc, float time)
	{
		EnemyMove mv = new EnemyMove();
		mv.start = loc;
		mv.end = loc;
		mv.time = time;
		mv.anim = "idle";
		mv.isIdle = true;
		
		mv.shootTime = 0f;
		return mv;
	}

	public static string AnimForMoveType(EnemyMoveType moveType)
	{
		string animName = "idle";
		switch (moveType)
		{
		case EnemyMoveType.Flipright:
			animName = "flip_right_8m";
			break;
		case EnemyMoveType.Flyflipright:
			animName = "fly_and_flip_right";
			break;
		case EnemyMoveType.Flyflipleft:
			animName = "fly_and_flip_left";
			break;
		case EnemyMoveType.Flipleft:
			animName = "flip_left_8m";
			break;
		case EnemyMoveType.Drop:
			animName = "drop_down";
			break;
		case EnemyMoveType.Flipup:
			animName = "flip_up_forward";
			break;
		case EnemyMoveType.Slide:
			animName = "slideR";
			break;
		case EnemyMoveType.Flyleft:
			animName = "fly_left";
			break;
		case EnemyMoveType.Flyright:
			animName = "fly_right";
			break;
		case EnemyMoveType.Flipbackward8m:
			animName = "flip_backward_8m";
			break;
		case EnemyMoveType.Rollright:
			animName = "roll_right_5m";
			break;
		case EnemyMoveType.Rollleft:
			animName = "roll_left_5m";
			break;
		case EnemyMoveType.Stairsrevolver:
			animName = "stairs_revolver";
			break;
		case EnemyMoveType.Stairsassaultrifle:
			animName = "stairs_assaultrifle";
			break;
		case EnemyMoveType.Stairspistols:
			animName = "stairs_pistols";
			break;
		case EnemyMoveType.Stairsrifle:
			animName = "stairs_rifle";
			break;
		case EnemyMoveType.Run_Forward_2m:
			animName = "run_forward_2m";
			break;
		case EnemyMoveType.Run_Forward_3m:
			animName = "run_forward_3m";
			break;
		case EnemyMoveType.Run_Forward_5m:
			animName = "run_forward_5m";
			break;
		case EnemyMoveType.Run_Forward_8m:
			// The 8 m run uses the 5 m clip.
			animName = "run_forward_5m";
			break;
		case EnemyMoveType.Fly_In_Out_Right:
			animName = "fly_in_out_right";
			break;
		case EnemyMoveType.Flip_Forward_45_Left:
			animName = "flip_forward_45_left";
			break;
		case EnemyMoveType.Flip_Forward_45_Right:
			animName = "flip_forward_45_right";
			break;
		case EnemyMoveType.SlideL:
			animName = "slideL";
			break;
		case EnemyMoveType.SlideR:
			animName = "slideR";
			break;
		case EnemyMoveType.Roll_Left_2m:
			animName = "roll_left_2m";
			break;
		case EnemyMoveType.Roll_Left_5m:
			animName = "roll_left_5m";
			break;
		case EnemyMoveType.Roll_Right_2m:
			animName = "roll_right_2m";
			break;
		case EnemyMoveType.Roll_Right_5m:
			animName = "roll_right_5m";
			break;
		case EnemyMoveType.Hover_Right_Enter:
			animName = "hover_right_enter";
			break;
		case EnemyMoveType.Hover_Right_Exit:
			animName = "hover_right_exit";
			break;
		case EnemyMoveType.Hover_Right_Loop:
			animName = "hover_right_loop";
			break;
		case EnemyMoveType.Hover_Left_Enter:
			animName = "hover_left_enter";
			break;
		case EnemyMoveType.Hover_Left_Exit:
			animName = "hover_left_exit";
			break;
		case EnemyMoveType.Hover_Left_Loop:
			animName = "hover_left_loop";
			break;
		case EnemyMoveType.Hover_Up:
			animName = "hover_up";
			break;
		case EnemyMoveType.Hover_Down:
			animName = "hover_down";
			break;
		case EnemyMoveType.Hover_Forward:
			animName = "hover_forward";
			break;
		case EnemyMoveType.Jump:
			animName = "jump";
			break;
		case EnemyMoveType.Jumpshoot:
			animName = "jump_shoot";
			break;
		case EnemyMoveType.Jumpshoot_water:
			animName = "jump_shoot_water";
			break;
		case EnemyMoveType.Jump_Shoot_2shots:
			animName = "jump_shoot_2shots";
			break;
		case EnemyMoveType.Jump_Shoot_3shots:
			animName = "jump_shoot_3shots";
			break;
		case EnemyMoveType.Mast_Slide_5m:
			animName = "mast_slide_5m";
			break;
		case EnemyMoveType.Mast_Slide_8m:
			animName = "mast_slide_8m";
			break;
		case EnemyMoveType.Fruitninja_Forward_3m:
			animName = "fruitninja_forward_3m";
			break;
		case EnemyMoveType.Fruitninja_Forward_6m:
			animName = "fruitninja_forward_6m";
			break;
		case EnemyMoveType.Fruitninja_Forward_9m:
			animName = "fruitninja_forward_9m";
			break;
		case EnemyMoveType.Fruitninja_Left_3m:
			animName = "fruitninja_left_3m";
			break;
		case EnemyMoveType.Fruitninja_Left_6m:
			animName = "fruitninja_left_6m";
			break;
		case EnemyMoveType.Fruitninja_Left_9m:
			animName = "fruitninja_left_9m";
			break;
		case EnemyMoveType.Fruitninja_Right_3m:
			animName = "fruitninja_right_3m";
			break;
		case EnemyMoveType.Fruitninja_Right_6m:
			animName = "fruitninja_right_6m";
			break;
		case EnemyMoveType.Fruitninja_Right_9m:
			animName = "fruitninja_right_9m";
			break;
		case EnemyMoveType.Bomber_Alarm_Sitting:
			animName = "Bomber_alarm_sitting";
			break;
		case EnemyMoveType.Float_Left_14m:
			animName = "float_left_14m";
			break;
		case EnemyMoveType.Float_Right_14m:
			animName = "float_right_14m";
			break;
		case EnemyMoveType.Cannon_blast_2m:
			animName = "cannon_blast_2m";
			break;
		case EnemyMoveType.Time_Machine_Drop:
			animName = "EvilTimeMachine_drop_down";
			break;
		case EnemyMoveType.Time_Machine_Shoot:
			animName = "shoot_out_of_time_machine";
			break;
		case EnemyMoveType.Run_Right_5m:
			animName = "run_right_5m";
			break;
		case EnemyMoveType.Run_Left_5m:
			animName = "run_left_5m";
			break;
		case EnemyMoveType.Hermit_Drop:
			animName = "Hermit_drop";
			break;
		case EnemyMoveType.Jumpshoot_2x_Water:
			animName = "jump2x_water";
			break;
		case EnemyMoveType.Barrel_Peek:
			animName = "barrel_head_pop_out";
			break;
		case EnemyMoveType.Water_Peek:
			animName = "water_peek";
			break;
		case EnemyMoveType.Appear:
			animName = "appear";
			break;
		case EnemyMoveType.Fall:
			animName = "idle";
			break;
		default:
			UnityEngine.Debug.Log("there is no anim for " + moveType.ToString());
			animName = "idle";
			break;
		}
		return animName;
	}

	private EnemyMove MakeMove(EnemyMoveType moveType, Vector3 end, float travelTime, float shootTime)
	{
		EnemyMove mv = new EnemyMove();
		
		mv.start = end;
		mv.end = end;

		mv.animMove = true;

		mv.anim = AnimForMoveType(moveType);
		if(anim[mv.anim] == null)
		{
			mv.anim = "idle";
		}

		if(travelTime != 0)
		{
			mv.time = travelTime;
		}
		else
		{
			mv.time = anim[mv.anim].length;
		}

		// The move starts one anim-distance back from end, so root motion lands exactly on end.
		Vector3 movement = transform.TransformDirection(GetAnimDistance(mv.anim));
		mv.start = end - movement;
		mv.end = end - movement;
		return mv;
	}
	
	private EnemyMove MakeAnimMove(string animname, Vector3 loc)
	{
		EnemyMove mv = new EnemyMove();
		mv.start = loc;
		mv.end = loc;
		mv.anim = animname;
		 mv.time = anim[mv.anim].length;
		 mv.animMove = true;
		return mv;
	}

	internal float AnimSpeedMultiplier
    {
        get
        {
			if(isEnemy)
			{
				float speed = spawner.EnemySpeedScale  * speedMultiplier;
				if(hitIncreaseSpeed != 0)
				{
					// Each point of lost health speeds the enemy up, up to hitSpeedCap. For
					// example, 3 hits at 0.1 each gives 1.3.
					int hitCount = (int)(MaxHitPoints - curHitPoints);
					float hitSpeedMod = 1f + hitCount * hitIncreaseSpeed;
					if(hitSpeedMod > hitSpeedCap)
					{
						hitSpeedMod = hitSpeedCap;
					}
					speed *= hitSpeedMod;
				}
				return speed;
			}
			else 
			{
				float powerup = ActivePowerEffectiveness(SquadPowerEffect.Speedup);
				if(powerup != 0f)
				{
					return powerup;
				}
			}
			return 1f;
        }
    }
	
	internal bool AbleToAim()
	{
		if(curAnim != "idle")
		{
			return false;
		}
		// Never true, because the idle check above already returned.
		if(curAnim == "shoot1" || curAnim == "shoot2")
		{
			return false;
		}

		return true;
	}

	void AimStart(Vector3 screenPt)
	{
		aimStartTime = Time.time;
		aimScreenPt = screenPt;
		aiming = true;
		desiredTimeScale = gun.aimTimeScale;
	}

	void AimRelease()
	{
		desiredTimeScale = 1f;
		if(gun.fireType == FireType.Lockon && lockons.Count > 0)
		{
		}
		else if(pickupMissAmnesty <= 0f && aimStartTime > lastShootTime && Time.time - lastShootTime > gun.refireTime / AnimSpeedMultiplier)
		{
			Vector3 aimPoint = ScreenPtToAimPt(aimScreenPt);
			DoFire(aimPoint, false);
			int gunOrder = GetGunToFire();
			if(gunOrder > -1)
			{
				Vector3 blockCheck = aimScreenPt + new Vector3(0f, 0f, 50f);
				
				float blockDistance = Blocker.CheckAllBlockers(blockCheck);
				if(blockDistance > 0f)
				{
					DoBlocked(aimPoint, blockDistance);
				}
				if(blockDistance <= 0f || gun.armorPiercing)
				{
					DoMiss(aimPoint);
				}
			}
		}
		GunThrower.instance.ForceRelease();
		aiming = false;
	}

	internal bool CurrentlyShooting()
	{
		return spawner != null && spawner.GetCurComboValue() > 1f;
	}

	internal void AimAt(Vector3 screenPt)
	{
		if(gun.fireType == FireType.Shotgun)
		{
			aiming = false;
		}
		if(gun.fireType == FireType.Lockon && CurrentlyShooting())
		{
			return;
		}
		if(!aiming && Time.time - lastShootTime > gun.refireTime / AnimSpeedMultiplier)
		{
			AimStart(screenPt);
		}
		if(aiming)
		{
			aimHeld = true;
		}
	}

	internal void ClearLockons()
	{
		for(int i = 0; i < lockons.Count; i++)
		{
			if(lockons[i].effect != null)
			{
				Pool.Destroy(lockons[i].effect.gameObject);
			}
		}
		lockons.Clear();
		desiredEnemyTimeScale = 1f;
	}

	internal void SwapOut()
	{
		if(!postSpawned)
		{
			gameObject.SetActive(false);
			swappingOut = false;
			invulnTimer = 0f;
			return;
		}
		swappedOutHealTime = 0f;
		swappedOutReloadTime = 0f;
		ClearLockons();
		if(curHitPoints <= 0)
		{
			gunFighter.dead = true;
			DoAnim(anims.deathAnim, 0f);
		}
		else if(OutOfAmmo())
		{
			if(!GameTuningParameters.instance.inPlaceSwap)
			{	
				// The swap-out anim is skipped for in-place swaps, so the fighter hides as soon as
				// AnimFinished reports done.
				DoAnim(anims.swapOutAnim, 0f);
			}
		}
		else
		{
			if(!GameTuningParameters.instance.inPlaceSwap)
			{	
				DoAnim(anims.swapOutAnim, 0f);
			}
		}
		swappingOut = true;
		swappingIn = false;
		invulnTimer = 2f;
		noFlash = false;
	}

	internal void SwapIn(bool withInvuln, Transform spawnAt)
	{
		spawner.swapInCalled = true;
		spawner.swapInInvuln = withInvuln;
		if(spawnAt != transform)
		{
			spawner.swapInLoc = spawnAt;
		}
		if(!GunfightHud.instance.ingameHud.gameObject.activeSelf && !GUIRelayProfile.instance.gameObject.activeSelf)
		{
			return;	//make it so you don't poof when there's nothing much to poof to.
		}

		swappingOut = false;
		swappingIn = true;
		gameObject.SetActive(true);
        for (int i = 0; i < GunThrower.instance.squadPowers.Length; i++)
        {
            if (GunThrower.instance.squadPowers[i] != null && GunThrower.instance.squadPowers[i].spawnedPlayerEffect != null)
            {
                GunThrower.instance.squadPowers[i].spawnedPlayerEffect.position = GetCenterPoint();
                GunThrower.instance.squadPowers[i].spawnedPlayerEffect.parent = transform;
            }
        }
        for (int i = 0; i < GunThrower.instance.powerups.activePowerups.Count; i++)
        {
            if (GunThrower.instance.powerups.activePowerups[i] != null && GunThrower.instance.powerups.activePowerups[i].playerEffect != null)
            {
                GunThrower.instance.powerups.activePowerups[i].playerEffect.position = GetCenterPoint();
                GunThrower.instance.powerups.activePowerups[i].playerEffect.parent = transform;
            }
        }
        transform.rotation = spawner.playerSpawn.rotation;
		// Backs off by the swap-in anim's distance so the anim ends on spawnAt.
		transform.position = spawnAt.position - transform.TransformDirection(GetAnimDistance(anims.swapInAnim));
		zone = spawner.GetZoneForPoint(spawnAt.position);
		
		if (GameTuningParameters.instance.inPlaceSwap)
		{
			GunEnemy spawnTemplate = spawnAt.GetComponent<GunEnemy>();
			if (spawnTemplate != null)
			{
				if(!withInvuln)
				{	
					// Takes over the outgoing fighter's anim at the same moment for a seamless
					// in-place swap.
					DoAnim(spawnTemplate.curAnim, 0f, spawnTemplate.anim[spawnTemplate.curAnim].time, spawnTemplate.animFudgeDistance);
					spawnTemplate.gameObject.SetActive(false);

					if(GameData.instance.swapEffect != null)
					{
						Pool.Instantiate(GameData.instance.swapEffect, transform.position, Quaternion.identity);
					}
				}
				zone = spawnTemplate.zone;
			}
			else
			{
				DoAnim(anims.swapInAnim);
			}
		}
		else
		{
			DoAnim(anims.swapInAnim);
		}
		GunThrower.instance.SetTrail(gun.trail);
		GunThrower.instance.SetBonusRadius(accuracyBoost);
		invulnTimer = 0f;
		if(withInvuln)
		{
			invulnTimer = anim[anims.swapInAnim].length + 3f;
		}
		if(GunfightHud.instance != null)
		{
			GunfightHud.instance.playerChanged = true;
		}
		spawner.swapInCalled = false;
	}
	
	internal void GainAmmo(int amount)
	{
		ammo += amount;
		if(ammo > ammoPickupSize)
		{
			ammo = ammoPickupSize;
		}
	}

	internal void GainHealth(float amount)
	{
		curHitPoints += amount;
	}

	internal void DoRecovery()
	{
		float oldHeal = swappedOutHealTime;
		float oldReload = swappedOutReloadTime;

		float healPower = spawner.player.ActivePowerEffectiveness(SquadPowerEffect.Healing);
		if(healPower == 0)
		{
			healPower = 1f;
		}
		healPower *= GameTuningParameters.instance.healSpeedMultiplier;
		swappedOutHealTime += Time.deltaTime * healPower;
		swappedOutReloadTime += Time.deltaTime * GameTuningParameters.instance.reloadSpeedMultiplier;

		if(reloadTimer > 0f || backgroundReloadTimer > 0f)
		{
			reloadTimer -= Time.deltaTime;
			backgroundReloadTimer -= Time.deltaTime;
			if(reloadTimer <= 0f)
			{
				waitingToReload = false;
				reloadTimer = 0f;

				if(backgroundReloadTimer <= 0f)
				{
					FinishReload();
					GunfightHud.instance.PlayReloadEffect(indexInSquad);
					backgroundReloadTimer = 0f;
				}
			}
		}
		else if(bulletRechargeTime > 0f)
		{
			// Off the field, one round comes back per bulletRechargeTime of scaled time. At the
			// default 5 seconds that is 12 rounds a minute.
			int oldTicks = (int)((oldReload-bulletRechargeDelay) / bulletRechargeTime);
			int ticks = (int)((swappedOutReloadTime-bulletRechargeDelay) / bulletRechargeTime);
			if(ticks > 0 && ticks != oldTicks)
			{
				if(ammo < ammoPickupSize)
				{
					GainAmmo(1);
				}
			}
		}
		//health
		if(healthRechargeTime > 0f)
		{
			int oldTicks = (int)((oldHeal - healthRechargeDelay) / healthRechargeTime);
			// One hit point per healthRechargeTime, which is 10 seconds at default speed, sped up
			// by Healing.
			int ticks = (int)((swappedOutHealTime-healthRechargeDelay) / healthRechargeTime);
			if(ticks > 0 && ticks != oldTicks)
			{
				if(curHitPoints < MaxHitPoints)
				{
					GainHealth(1);
					GunfightHud.instance.PlayHealEffect(indexInSquad);
				}
			}
		}
		UpdatePowers(false);
	}

	protected void StartReload()
	{
		if(anims.reloadAnim != string.Empty)
		{
			DoAnim(anims.reloadAnim, reloadTimer);
		}
		if(gun.reloadSound != null)
		{
			AudioSource.PlayClipAtPoint(gun.reloadSound, transform.position);
		}
		ClearLockons();
	}
	
	protected void FinishReload()
	{
		// Can go over ammoPickupSize by the rounds picked up during the reload.
		ammo = ammoPickupSize + bulletsPickedUpWhileReloading;

		
		bulletsPickedUpWhileReloading = 0;
		AnalyticsManager.LevelAndSessionCounter ("Reload");
	}

	internal void Reload(bool manual)
	{
		if(reloadTimer > 0f || backgroundReloadTimer > 0f)
		{
			return;
		}
		//don't reload if we are already full
		if(ammo == ammoPickupSize)
		{
			return;
		}

		//manually throwing away ammo.
		if(manual)
		{
			ammo = 0;
		}
		reloadTimer = reloadTime;
		backgroundReloadTimer = reloadTime;
		waitingToReload = true;
	}

	internal void ShootAnimEvent(int whichGun)
	{
		if(gunFighter != null && !gunFighter.canShoot)
		{
			return;
		}
		if(spawner == null)
		{
			Transform muzzleFlare = gun.GetMuzzleFlare(1f);
			if(muzzleFlare != null)
			{
				Vector3 shootPoint;
				Quaternion shootRot;
				Transform spawnPoint = muzzlePoint;
				if(whichGun == 1)
				{
					spawnPoint = muzzlePoint2;
				}
				shootPoint = spawnPoint.position;
				shootRot = Quaternion.Euler(0f, 90f, 0f) * spawnPoint.rotation;
				Transform flare = Pool.Instantiate(muzzleFlare, shootPoint, shootRot);
				Squad.ChangeLayer(flare, 9);

				if(gun.fireSound != null)
				{
					SoundManager.data.pos = shootPoint;
					SoundManager.PlayOneShot(gun.fireSound);
				}
			}
		}
		else if(isEnemy)
		{
			doShootEffect = whichGun;
			shootEffectCombo = 1f;
			DoFire(spawner.player.transform.position, false);
			if(gun.bullet == null)
			{
				if(GunThrower.instance.powerups == null || !GunThrower.instance.powerups.EffectActive(PowerupEffect.Invincible))
				{
					spawner.player.ReceiveHit(this, spawner.player.transform.position - transform.position, Vector3.zero, HitQuality.Hit, false);
				}
			}
		}
	}

	internal void Explode()
	{
		if(spawner.player.invulnTimer > 0f)
		{
			return;
		}
		if(_curHitPoints <= 0f)
		{
			return;
		}
		if(GunThrower.instance.powerups != null && GunThrower.instance.powerups.EffectActive(PowerupEffect.Invincible))
		{
			return;
		}
		// Bombs whose name starts with Combo vanish without hurting the player.
		if(!name.StartsWith("Combo"))
		{
			spawner.player.StartBomb(transform, 2f, 3f);
            Transform prefab = AssetManager.GetAsset<Transform>(explodeEffect);
			if(prefab != null)
			{
				Pool.Instantiate(prefab, GetCenterPoint(), Quaternion.identity);
			}
		}
		BeDestroyed();
	}

	internal void HostageShot()
	{//hostage prefab needs an effect asset specified on itself in editor
		if(spawner.player.invulnTimer > 0f)
		{
			return;
		}
		if(GunThrower.instance.powerups != null && GunThrower.instance.powerups.EffectActive(PowerupEffect.Invincible))
		{
			return;
		}
		spawner.player.TakeDamage(1f, 1f);
		Transform prefab = AssetManager.GetAsset<Transform>(hostageEffect);
		if(prefab != null)
		{
			Pool.Instantiate(prefab, GetCenterPoint(), Quaternion.identity);
		}
		if(hint != null)
		{
			GUIHintManager.instance.Show(hint);
		}
	}

	internal void SetAnimInvulnerability(bool active)
	{
		animInvuln = active;
		if(!isEnemy)
		{
			noFlash = active;
		}
	}

	internal void PlayEffect(Transform effect)
	{
		Transform dieEffectInstance = Pool.Instantiate(effect, GetCenterPoint(), Quaternion.identity);
		dieEffectInstance.parent = transform;
		attachedEffects.Add(dieEffectInstance);
	}

	internal float GetGunDamage(float combo)
	{
		if(isEnemy)
		{
			return gun.enemyDamage;
		}
		// Damage is computed twice. Only the first result is added to the total.
		totalDamageDealt += gun.GetDamage(combo, gunFighter.damage);
		return gun.GetDamage(combo, gunFighter.damage);
	}

	internal void SetShootTime(float time)
	{
		shootTime = time;
		shootWarnTime = time;
		if(time < exitTime)
		{
			RecalculateNextShootTime();
		}
	}

	internal void AddQueuedAnimsAndUpdateZone(string[] anims, Vector3 start)
	{
		Vector3 dest = start;
		for(int i = 0; i < anims.Length; i++)
		{
			string someAnim = anims[i];
			if(!string.IsNullOrEmpty(someAnim))
			{
				queuedAnims.Add(someAnim);
				dest = dest + transform.TransformDirection(GetAnimDistance(someAnim));
			}
		}
		Zone newZone = spawner.GetZoneForPoint(dest);
		if(newZone != null)
		{
			zone = newZone;
		}
	}

	void OnDestroy()
	{
		anim = null;
		physicsRoot = null;
		physicsSubRoot = null;
		physicsIntermediateRoot = null;

		sounds.Clear();
		hint = null;
		if(pickupsToDrop != null)
		{
			pickupsToDrop.Clear();
		}
		zone = null;
		_gun = null;
		_gunFighter = null;
		attachedEffects.Clear();

		propBone = null;
		propBone2 = null;
		muzzlePoint = null;
		muzzlePoint2 = null;
		faceAnimator = null;
		vanishEffect = null;
		dieEffect = null;
		aimEffect = null;
		deathSounds.Clear();
		spawnedAimEffect = null;
		healthMeter = null;
		spawner = null;
		validMoves.Clear();
		lockons.Clear();
	}

	#region Inspector values
    [RequireType(typeof(Transform))]
    public AssetManagerRef hostageEffect;

	public bool mustKillInOneShot;

	public bool isBomb;
	public bool isHostage;

    [RequireType(typeof(Transform))]
    public AssetManagerRef explodeEffect;

	public Transform hint;

	public bool isPinata;
	public bool pinataInvulnerability;

	internal float lootDropTimer;
	#endregion
}
