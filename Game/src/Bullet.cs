/*
 * Moves a projectile that a GunEnemy fires at an IShootable and settles how it ends. Fire takes
 * the target and computes the flight time, effective speed and, for dumb-fire shots, when a dodge
 * is scored. Each Update then moves a flat track point toward the target and draws the bullet
 * above it on a hump of height arc. Update also tests for a hit, a scored dodge, leaving the
 * screen and the end of the flight. ReceiveHit covers the bullet being shot down. Fire must run
 * before Update, and player and scoring state is reached through GunThrower.instance.spawner.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Target))]
public class Bullet : MonoBehaviour, IShootable
{
	/// <summary>
	/// Base travel speed. Fire and Update multiply it by 45 over the main camera's field of view,
	/// so it is used unchanged at 45 degrees and scaled down in proportion for wider views.
	/// </summary>
	public float speed;
	/// <summary>
	/// Peak height added above the flat path at mid-flight. A value of zero also selects the
	/// fly-past variant of a dumb-fire shot in Fire.
	/// </summary>
	public float arc;
	public bool dumbFire, explode;
	public bool shootable;
	/// <summary>
	/// Shortest allowed flight time. A closer target gets a slower actualSpeed instead of an
	/// earlier arrival.
	/// </summary>
	public float minTime;
	public Transform shotEffect, dodgeEffect, explodeEffect;
	public int pointsForShoot, pointsForDodge;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef comboText = (ManagedEntryRef)1186153018;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef dodgeText = (ManagedEntryRef)712838593;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef shotText = (ManagedEntryRef)869463456;

	internal IShootable aimingAt;
	internal bool shootingPlayer;
	internal GunEnemy shooter;
	internal float actualSpeed;
	internal float travelTime, curTime;
	/// <summary>
	/// Position along the straight track without the arc. Update adds the hump height to it to get
	/// the drawn position.
	/// </summary>
	internal Vector3 flatPosition;
	internal Vector3 targetPosition, dodgePosition;
	internal bool dodgeable;
	internal float dodgeTime;
	internal TrailRenderer trail;
	internal float oldTrailTime;
	internal int trailDelayFrames;

	private Target target;
	private float _comboScoreBonus;

	void Awake()
	{
		trail = GetComponentInChildren<TrailRenderer>();
		if (trail != null)
		{
			// Kept so the trail can be restored after Fire sets its time to zero.
			oldTrailTime = trail.time;
		}
	}

	void Start()
	{
		target = GetComponent<Target>();
		target.owner = this;
	}

	#region IShootable Members

	#region IShootable Public members
	
	public bool Touchable
	{
		get { return shootable; }
	}

	public bool Lockable
	{
		get { return shootable; }
	}

	public Transform Transform
	{
		get { return transform; }
	}

	public bool Expired
	{
		get { return false; }
	}

	public Target Target
	{
		get { return target; }
	}

	public Vector3 GetCenterPoint()
	{
		return transform.position;
	}

	public float comboScoreBonus {
		get { return _comboScoreBonus; }
		set { _comboScoreBonus = value; }
	}

	public int ComboValue
	{
		get { return 1; }
	}

	#region IShootable Public methods
	
	public void Touch() { }
	
	public void ReceiveHit(GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, HitQuality hit, bool ballistic)
	{
		// The hit details are not used. Any hit scores the shot-down bonus, scaled by this
		// bullet's combo bonus, and then returns the bullet to the pool.
		EnemySpawner spawner = GunThrower.instance.spawner;

		spawner.ScoreBulletShot(this);
		SpawnScoreEffect(shotEffect, transform.position, pointsForShoot, PlayerScore.GetScoreBonus(_comboScoreBonus));
		Die();
	}

	private void SpawnScoreEffect(Transform shotEffect, Vector3 pos, int score, float combo)
	{
		if (shotEffect != null)
		{
			float mult = GunThrower.instance.spawner.player.ActivePowerEffectiveness(SquadPowerEffect.ScoreMultiplier);
			// A zero multiplier is read as no active power, so the score is left unscaled.
			// Example: 10 points with combo 1.5 and multiplier 2 give 30, truncated to an int.
			if (mult == 0)
			{
				mult = 1;
			}
			int addScore = (int)(score * combo * mult);
			Transform effect = Pool.Instantiate(shotEffect, pos, Quaternion.identity);
			// The shot and dodge lines share the same score > 1 toggle. The dodge call passes
			// combo 1, so its combo line stays hidden.
			var replacements = new Dictionary<string, object>() {
				{ "dodge_toggle", score > 1 },
				{ "dodge", Util.GetLocalizedString(dodgeText, addScore.ToString()) },
				{ "shot_toggle", score > 1 }, 
				{ "shot", Util.GetLocalizedString(shotText, addScore.ToString()) },
				{ "combo_toggle", combo > 1 }, 
				{ "combo", Util.GetLocalizedString(comboText, combo.ToString()) }
			};
			Util.DoReplacements(effect, replacements);
		}
	}

	public void Fire(GunEnemy shooter, IShootable aimingAt)
	{
		this.shooter = shooter;
		this.aimingAt = aimingAt;
		// The flag lets Update re-read the current player every frame instead of keeping this
		// reference.
		if (aimingAt as GunEnemy == GunThrower.instance.spawner.player)
		{
			shootingPlayer = true;
		}
		else
		{
			shootingPlayer = false;
		}
		flatPosition = transform.position;
		targetPosition = aimingAt.GetCenterPoint();
		Vector3 diff = targetPosition - transform.position;
		float dist = diff.magnitude;
		// Example: speed 10, field of view 45 and a target 20 units away give travelTime 2. With
		// minTime 3, actualSpeed becomes 10 * 2 / 3, about 6.67, and travelTime becomes 3.
		float normSpeed = speed * 45 / Camera.main.fieldOfView;
		dodgeable = false;

		travelTime = dist / normSpeed;
		if (travelTime < minTime)
		{
			actualSpeed = speed * travelTime / minTime;
			travelTime = minTime;
		}
		else
		{
			actualSpeed = speed;
		}
		if (dumbFire && !explode)
		{
			dodgeable = true;
			// A flat dumb-fire shot aims at a point twice as far away, past the target, which
			// doubles the flight. Its dodge counts 0.2 seconds after it would have reached where
			// the target stood.
			if (arc == 0)
			{
				dodgeTime = travelTime + .2f;
				travelTime *= 2;
				dodgePosition = targetPosition;
				targetPosition = flatPosition + 2 * diff;
			}
			else
			{
				dodgePosition = targetPosition;
				dodgeTime = travelTime;
			}
		}
		curTime = 0;

		if (trail != null)
		{
			trail.time = 0;
		}
		// Together with trail.time = 0, this keeps the trail hidden for two Update calls so it
		// does not stretch back to the spawn point.
		trailDelayFrames = 2;
		// Which hint shows depends on the player's reload state: a shootable bullet gets its hint
		// while the player can fire, a dodgeable one while the player is reloading.
		if (shootable && GunThrower.instance.spawner.player.reloadTimer <= 0)
		{
			GUIHintManager.instance.Show(Prefabs.instance.hints.enemyBullet);
		}
		else if (dodgeable && GunThrower.instance.spawner.player.reloadTimer > 0)
		{
			GUIHintManager.instance.Show(Prefabs.instance.hints.dodge);
		}
	}

	#endregion

	#endregion

	#endregion

	public void Update()
	{
		// Without a running game, the bullet is deactivated rather than returned to the pool.
		if (GunThrower.instance == null
			|| GunThrower.instance.spawner == null
			|| GunThrower.instance.spawner.player == null
			|| GunThrower.instance.spawner.gameOver)
		{
			gameObject.SetActive(false);
			return;
		}

		// adjust my target position if I'm shooting the player and the player is
		// invulnerable
		bool invulnerable = false;
		if (shootingPlayer)
		{
			var player = GunThrower.instance.spawner.player;
			aimingAt = player;
			// Invulnerability only switches off the hit test below. The bullet keeps flying.
			if (player.animInvuln && player.noFlash)
			{
				invulnerable = true;
			}
		}

		if (aimingAt == null || aimingAt.Expired)
		{
			// Die does not return, so stop here before aimingAt is used below.
			Die();
			return;
		}

		// if the target moves, we should chase it
		if (!dumbFire)
		{
			targetPosition = aimingAt.GetCenterPoint();
		}

		// don't show the trail for a few frames so it doesn't stretch out
		if (trail != null)
		{
			if (trailDelayFrames > 0)
			{
				trailDelayFrames--;
			}
			else
			{
				trail.time = oldTrailTime;
			}
		}

		// if the bullet has gone off the screen, then it can't be shot down
		if (!dodgeable || curTime >= dodgeTime)
		{
			// While a dodge is still pending, this test is skipped, so a fly-past shot can leave
			// the view before its dodge is scored.
			target.GetScreenLoc();
			if (target.screenCenter.z < 0
				|| !new Rect(0, 0, Screen.width, Screen.height).Contains(target.screenCenter))
			{
				Die();
			}
		}

		Vector3 flatDiff = targetPosition - flatPosition;

		bool noTurn = false;
		// When no distance remains, the bullet keeps its current heading and skips LookAt, which
		// avoids a zero-length direction.
		if (flatDiff.magnitude < .0001f)
		{
			flatDiff = transform.forward;
			noTurn = true;
		}
		float flatDist = flatDiff.magnitude;
		flatDiff /= flatDist;

		// Find the direction the bullet needs to travel to follow the aiming system
		// evently and smoothly
		float normSpeed = actualSpeed * Time.deltaTime;
		// Same scaling as in Fire, plus the spawner's enemy speed scale, turned into a distance
		// per frame.
		normSpeed *= GunThrower.instance.spawner.EnemySpeedScale;
		normSpeed *= 45 / Camera.main.fieldOfView;
		if (float.IsNaN(normSpeed))
		{
			Debug.LogWarning("modified speed is nan!");
		}

		// Actually move the bullet
		if (flatDist < normSpeed)
		{
			flatPosition = targetPosition;
		}

		float distToTarget = (aimingAt.GetCenterPoint() - transform.position).magnitude;

		// Detect a hit on the target
		if (!invulnerable)
		{
			// The distance is measured from the drawn position, which includes the arc height. The
			// normSpeed test catches a target that is closer than one frame's step.
			if (distToTarget < GameTuningParameters.instance.playerHitRadius || distToTarget < normSpeed)
			{
				aimingAt.ReceiveHit(shooter, flatDiff, flatDiff, HitQuality.Hit, false);
				Die();
				if (dodgeable && GunThrower.instance.spawner.player.reloadTimer > 0)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.dodge);
				}
			}
			else
			{
				flatPosition += flatDiff * normSpeed;
			}
		}
		else
		{
			flatPosition += flatDiff * normSpeed;
		}

		// detect a dodge
		curTime += Time.deltaTime * GunThrower.instance.spawner.EnemySpeedScale;
		if (dodgeable && curTime >= dodgeTime)
		{
			GunThrower.instance.spawner.ScoreBulletDodged(this);
			SpawnScoreEffect(dodgeEffect, dodgePosition, pointsForDodge, 1);
			dodgeable = false;
		}

		// update my position to match the flat position and the arc height
		if (curTime < travelTime)
		{
			// hump shape
			float y = (curTime - travelTime / 2) / (travelTime / 2);
			// Example: at curTime 0 or at travelTime, y is 0. At half of travelTime, y is 1, which
			// puts the bullet arc units above its track.
			y = 1 - y * y;
			transform.position = flatPosition + new Vector3(0, arc * y, 0);
		}
		else
		{
			// Past travelTime, dumb-fire and exploding shots end here. A homing shot keeps
			// following its target at track height.
			if (dumbFire || explode)
			{
				if (explode)
				{
					if (explodeEffect != null)
					{
						Pool.Instantiate(explodeEffect, transform.position, Quaternion.identity);                        
					}
					GunThrower.instance.spawner.player.StartBomb(transform, 2, 3);
				}
				Die();
			}
			else
			{
				if (float.IsNaN(flatPosition.x))
				{
					Debug.LogWarning("position is nan!");
				}
				transform.position = flatPosition;
			}
		}

		if (!noTurn)
		{
			transform.LookAt(targetPosition);
		}
	}

	internal void Die()
	{
		// Bullets go back to the pool rather than being destroyed, so a reused bullet relies on
		// Fire to reset its flight state.
		Pool.Destroy(gameObject);
	}
}
