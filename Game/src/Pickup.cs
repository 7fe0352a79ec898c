/*
 * A pooled collectable that lives in the play area until it is collected or its lifetime runs out.
 * Awake caches the renderers, the trail and the Target, and builds a second list of shaders that
 * is index-aligned with the renderers; OnEnable resets the timers and shaders each time the pool
 * reuses the object. While uncollected, Update moves it with velocity and acceleration scaled by
 * the player's enemy time scale, bounces it inside the zone, lands it on floorHeight, and counts
 * down its lifetime, its unpickupable window and any autocollect delay. Collect marks it
 * collected, takes it off spawner.activePickups and shows the trail. From then on LateUpdate flies
 * it toward a HUD icon and, on arrival, applies it to one player or to every living player.
 * Whoever spawns it must set spawner, zone, floorHeight and player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pickup : MonoBehaviour, IShootable
{
	public PickupType type;
	/// <summary>
	/// Lifetime in seconds. It is copied into timeRemaining on every enable and counted down in
	/// scaled time.
	/// </summary>
	public float duration = 7.5f;
	[RequireType(typeof(Item))]
	public ManagedEntryRef itemID;
	public int quantity;
	public bool applyToAll;
	/// <summary>
	/// How many independent random picks Collect makes from pickupToSpawn, so the same entry can be
	/// spawned more than once.
	/// </summary>
	public int numberOfPickupsToSpawn;
	public Transform pickupEffect;
	public Transform collectedEffect;
	/// <summary>
	/// Seconds during which Touchable stays false after enabling. This window is counted in time
	/// with Time.timeScale divided out.
	/// </summary>
	public float unpickupableTime = 0.5f;
	public List<Pickup> pickupToSpawn = new List<Pickup>();

	/// <summary>
	/// When positive, counts down in scaled time and then forces a pickup through spawner.DoPickup.
	/// Collect sets it to 1.0 on the pickups it spawns.
	/// </summary>
	internal float autocollectTime;
	/// <summary>
	/// Receives ApplyPickup when applyToAll is false, so it must be set before the pickup is
	/// collected.
	/// </summary>
	internal GunEnemy player;
	internal Vector3 vel;
	internal Vector3 acc;
	/// <summary>
	/// Bounce bounds: the x and y of farRight and nearLeft are compared with world x and z.
	/// </summary>
	internal Zone zone;
	/// <summary>
	/// World y at which the pickup lands and stops moving.
	/// </summary>
	internal float floorHeight;
	internal float timeRemaining;
	internal float unpickupabilityRemaining;
	/// <summary>
	/// While this is null, Update does nothing at all.
	/// </summary>
	internal EnemySpawner spawner;

	bool collected;
	/// <summary>
	/// Step length per LateUpdate is speed*time, and time grows each frame. With speed 1 and
	/// fixedDeltaTime 0.02, the steps are 0.02, 0.04, 0.06 and so on, so the flight accelerates.
	/// </summary>
	float speed = 1.0f;
	float time;
	Target target;
	Renderer[] renderers;
	TrailRenderer trailEffect;
	/// <summary>
	/// Both shader lists are index-aligned with renderers: entry r belongs to renderers[r].
	/// </summary>
	private List<Shader> defaultShaders = new List<Shader>();
	private List<Shader> zTestOffShaders = new List<Shader>();

	void Awake ()
	{
		renderers = transform.GetComponentsInChildren<Renderer>();
		trailEffect = transform.GetComponentInChildren<TrailRenderer>();
		target = GetComponentInChildren<Target>();
		target.owner = this;
		// A radius of 0.05 or less is replaced with 0.3 so the target stays hittable.
		if (target.radius <= 0.05f)
		{
			target.radius = 0.3f;
		}

		for (int r = 0; r < renderers.Length; r++)
		{
			// Reading Renderer.material gives each renderer its own material instance, so later
			// shader swaps leave the shared asset untouched.
			defaultShaders.Add(renderers[r].material.shader);
		}

		for(int s = 0; s < defaultShaders.Count; s++)
		{
			// Builds the alternate shader for each default one. These are swapped in once the
			// pickup lands.
			zTestOffShaders.Add(Prefabs.instance.GetShader(defaultShaders[s], transform.name));
		}
	}


	void OnEnable ()
	{
		// The pool reuses instances, so every timer and the collected flag must be reset here
		// rather than in Awake.
		timeRemaining = duration;
		unpickupabilityRemaining = unpickupableTime;
		time = 0.0f;
		autocollectTime = 0.0f;
		collected = false;

		if (trailEffect != null && trailEffect.gameObject.activeSelf)
		{
			trailEffect.gameObject.SetActive(false);
		}

		// Restores the default shaders in case this instance landed and had them swapped during an
		// earlier use.
		for (int r = 0; r < renderers.Length; r++)
		{
			if (renderers[r].material.shader != defaultShaders[r])
			{
				renderers[r].material.shader = defaultShaders[r];
			}
		}
	}


	void Update ()
	{
		if (spawner == null) return;
		if (!collected)
		{
			// This local shadows the time field and holds the frame step scaled by
			// desiredEnemyTimeScale.
			float time = Time.deltaTime;
			time *= spawner.player.desiredEnemyTimeScale;

			// Velocity is updated before position within the same step.
			vel += acc*time;
			Vector3 pos = transform.position;
			if (zone != null)
			{
				// Velocity flips only when the pickup is both outside a bound and still moving
				// outward. This stops a pickup that has overshot an edge from flipping back and
				// forth every frame.
				if (vel.x > 0.0f && pos.x > zone.farRight.x)
				{
					vel.x *= -1.0f;
				}
				if (vel.x < 0.0f && pos.x < zone.nearLeft.x)
				{
					vel.x *= -1.0f;
				}
				if (vel.z > 0.0f && pos.z > zone.farRight.y)
				{
					vel.z *= -1.0f;
				}
				if (vel.z < 0.0f && pos.z < zone.nearLeft.y)
				{
					vel.z *= -1.0f;
				}
			}

			pos += vel*time;
			// Landing clamps y to the floor, stops all motion and switches every renderer to its
			// alternate shader.
			if (pos.y < floorHeight)
			{
				pos.y = floorHeight;
				vel = Vector3.zero;
				acc = Vector3.zero;

				for (int r = 0; r < renderers.Length; r++)
				{
					if (renderers[r].material.shader != zTestOffShaders[r])
					{
						renderers[r].material.shader = zTestOffShaders[r];
					}
				}
			}
			transform.position = pos;
			
			timeRemaining -= time;

			//Restore dt for unpickupability to not be impacted by motions effects
			float trueTime = Time.deltaTime;
			// Divides Time.timeScale back out so the unpickupable window runs in real seconds.
			// With timeScale 0.5 and deltaTime 0.01, 0.02 is subtracted. While paused, the raw
			// deltaTime is used instead.
			if (!GameData.instance.paused) trueTime /= Time.timeScale;
			unpickupabilityRemaining -= trueTime;

			// On expiry the object goes back to the pool and is dropped from the spawner's active
			// list.
			if (timeRemaining < 0.0f)
			{
				Pool.Destroy(gameObject);
				spawner.activePickups.Remove(this);
			}
			if (autocollectTime > 0.0f && !collected)
			{
				autocollectTime -= time;
				if (autocollectTime <= 0.0f)
				{
					// Zeroing the window makes Touchable true at once, so the forced pickup is not
					// refused.
					unpickupabilityRemaining = 0f;
					spawner.DoPickup(this);
				}
			}
		}
	}


	/// <summary>
	/// Projects through the UI camera. LateUpdate converts the result back with Camera.main, where
	/// the screen z (depth from the UI camera) becomes the distance from the main camera.
	/// </summary>
	Vector3 ScreenLocation (Vector3 position)
	{
		return MUISystem.instance.camera.WorldToScreenPoint(position);
	}


	public void LateUpdate ()
	{
		if (collected)
		{
			if (Camera.main != null && GunfightHud.instance != null)
			{
				Vector3 screenPos = Vector3.zero;
				Transform destination = null;

				// Each lotto type aims at the icon whose index equals the current count, clamped
				// to the last icon. For example, with 3 icons and lottoStars 5 it uses icon 2. An
				// empty icon list gives a zero screen position and no destination.
				if (DebugSettings.LottoMode)
				{
					switch(type)
					{
						case PickupType.LottoStar:
							screenPos = GunfightHud.instance.lottoIconsStar.Count > 0 ? GunfightHud.instance.lottoStars < GunfightHud.instance.lottoIconsStar.Count ? ScreenLocation(GunfightHud.instance.lottoIconsStar[GunfightHud.instance.lottoStars].position) : ScreenLocation(GunfightHud.instance.lottoIconsStar[GunfightHud.instance.lottoIconsStar.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsStar.Count > 0 ? GunfightHud.instance.lottoStars < GunfightHud.instance.lottoIconsStar.Count ? GunfightHud.instance.lottoIconsStar[GunfightHud.instance.lottoStars] : GunfightHud.instance.lottoIconsStar[GunfightHud.instance.lottoIconsStar.Count-1] : null;
							break;
						case PickupType.LottoTreasure:
							screenPos = GunfightHud.instance.lottoIconsTreasure.Count > 0 ? GunfightHud.instance.lottoTreasures < GunfightHud.instance.lottoIconsTreasure.Count ? ScreenLocation(GunfightHud.instance.lottoIconsTreasure[GunfightHud.instance.lottoTreasures].position) : ScreenLocation(GunfightHud.instance.lottoIconsTreasure[GunfightHud.instance.lottoIconsTreasure.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsTreasure.Count > 0 ? GunfightHud.instance.lottoTreasures < GunfightHud.instance.lottoIconsTreasure.Count ? GunfightHud.instance.lottoIconsTreasure[GunfightHud.instance.lottoTreasures] : GunfightHud.instance.lottoIconsTreasure[GunfightHud.instance.lottoIconsTreasure.Count-1] : null;
							break;
						case PickupType.LottoHat:
							screenPos = GunfightHud.instance.lottoIconsHat.Count > 0 ? GunfightHud.instance.lottoHats < GunfightHud.instance.lottoIconsHat.Count ? ScreenLocation(GunfightHud.instance.lottoIconsHat[GunfightHud.instance.lottoHats].position) : ScreenLocation(GunfightHud.instance.lottoIconsHat[GunfightHud.instance.lottoIconsHat.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsHat.Count > 0 ? GunfightHud.instance.lottoHats < GunfightHud.instance.lottoIconsHat.Count ? GunfightHud.instance.lottoIconsHat[GunfightHud.instance.lottoHats] : GunfightHud.instance.lottoIconsHat[GunfightHud.instance.lottoIconsHat.Count-1] : null;
							break;
						case PickupType.LottoBullet:
							screenPos = GunfightHud.instance.lottoIconsBullet.Count > 0 ? GunfightHud.instance.lottoBullets < GunfightHud.instance.lottoIconsBullet.Count ? ScreenLocation(GunfightHud.instance.lottoIconsBullet[GunfightHud.instance.lottoBullets].position) : ScreenLocation(GunfightHud.instance.lottoIconsBullet[GunfightHud.instance.lottoIconsBullet.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsBullet.Count > 0 ? GunfightHud.instance.lottoBullets < GunfightHud.instance.lottoIconsBullet.Count ? GunfightHud.instance.lottoIconsBullet[GunfightHud.instance.lottoBullets] : GunfightHud.instance.lottoIconsBullet[GunfightHud.instance.lottoIconsBullet.Count-1] : null;
							break;
						case PickupType.LottoMoneyBag:
							screenPos = GunfightHud.instance.lottoIconsMoneyBag.Count > 0 ? GunfightHud.instance.lottoMoneyBags < GunfightHud.instance.lottoIconsMoneyBag.Count ? ScreenLocation(GunfightHud.instance.lottoIconsMoneyBag[GunfightHud.instance.lottoMoneyBags].position) : ScreenLocation(GunfightHud.instance.lottoIconsMoneyBag[GunfightHud.instance.lottoIconsMoneyBag.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsMoneyBag.Count > 0 ? GunfightHud.instance.lottoMoneyBags < GunfightHud.instance.lottoIconsMoneyBag.Count ? GunfightHud.instance.lottoIconsMoneyBag[GunfightHud.instance.lottoMoneyBags] : GunfightHud.instance.lottoIconsMoneyBag[GunfightHud.instance.lottoIconsMoneyBag.Count-1] : null;
							break;
						case PickupType.LottoHeart:
							screenPos = GunfightHud.instance.lottoIconsHeart.Count > 0 ? GunfightHud.instance.lottoHearts < GunfightHud.instance.lottoIconsHeart.Count ? ScreenLocation(GunfightHud.instance.lottoIconsHeart[GunfightHud.instance.lottoHearts].position) : ScreenLocation(GunfightHud.instance.lottoIconsHeart[GunfightHud.instance.lottoIconsHeart.Count-1].position) : Vector3.zero;
							destination = GunfightHud.instance.lottoIconsHeart.Count > 0 ? GunfightHud.instance.lottoHearts < GunfightHud.instance.lottoIconsHeart.Count ? GunfightHud.instance.lottoIconsHeart[GunfightHud.instance.lottoHearts] : GunfightHud.instance.lottoIconsHeart[GunfightHud.instance.lottoIconsHeart.Count-1] : null;
							break;
					}
				}
				else
				{
					switch (type)
					{
						case PickupType.Money:
							screenPos = ScreenLocation(GunfightHud.instance.moneyIcon.position);
							destination = GunfightHud.instance.moneyIcon;
							break;
						case PickupType.Dice:
							screenPos = ScreenLocation(GunfightHud.instance.diceIcon.position);
							destination = GunfightHud.instance.diceIcon;
							break;
						case PickupType.InfiniteAmmo:
							screenPos = ScreenLocation(GunfightHud.instance.infiniteAmmoIcon.position);
							destination = GunfightHud.instance.infiniteAmmoIcon;
							break;
						case PickupType.Invincibility:
							screenPos = ScreenLocation(GunfightHud.instance.invincibilityIcon.position);
							destination = GunfightHud.instance.invincibilityIcon;
							break;
						case PickupType.Box:
							screenPos = ScreenLocation(GunfightHud.instance.mysteryBoxIcon.position);
							destination = GunfightHud.instance.mysteryBoxIcon;
							break;
						case PickupType.Ammo:
							// Aims at the icon for the newest clip (ammo_clips - 1), clamped to
							// the last icon, or icon 0 when clips are zero or fewer. For example,
							// 4 clips and 3 icons give icon 2, and 2 clips give icon 1.
							screenPos = GunfightHud.instance.ammo_clipIcons.Count > 0 ? (GunfightHud.instance.ammo_clips > 0 ? GunfightHud.instance.ammo_clips-1 < GunfightHud.instance.ammo_clipIcons.Count ? ScreenLocation(GunfightHud.instance.ammo_clipIcons[GunfightHud.instance.ammo_clips-1].position) : ScreenLocation(GunfightHud.instance.ammo_clipIcons[GunfightHud.instance.ammo_clipIcons.Count-1].position) : ScreenLocation(GunfightHud.instance.ammo_clipIcons[0].position)) : Vector3.zero;
							destination = GunfightHud.instance.ammo_clipIcons.Count > 0 ? (GunfightHud.instance.ammo_clips > 0 ? GunfightHud.instance.ammo_clips-1 < GunfightHud.instance.ammo_clipIcons.Count ? GunfightHud.instance.ammo_clipIcons[GunfightHud.instance.ammo_clips-1] : GunfightHud.instance.ammo_clipIcons[GunfightHud.instance.ammo_clipIcons.Count-1] : GunfightHud.instance.ammo_clipIcons[0]) : null;
							break;
						case PickupType.Luck:
							// Same scheme as ammo, indexed by the spawner player's hit points
							// truncated to int.
							screenPos = GunfightHud.instance.healthIcons.Count > 0 ? ((int)GunThrower.instance.spawner.player.curHitPoints > 0 ? (int)GunThrower.instance.spawner.player.curHitPoints-1 < GunfightHud.instance.healthIcons.Count ? ScreenLocation(GunfightHud.instance.healthIcons[(int)GunThrower.instance.spawner.player.curHitPoints-1].position) : ScreenLocation(GunfightHud.instance.healthIcons[GunfightHud.instance.healthIcons.Count-1].position) : ScreenLocation(GunfightHud.instance.healthIcons[0].position)) : Vector3.zero;
							destination = GunfightHud.instance.healthIcons.Count > 0 ? ((int)GunThrower.instance.spawner.player.curHitPoints > 0 ? (int)GunThrower.instance.spawner.player.curHitPoints-1 < GunfightHud.instance.healthIcons.Count ? GunfightHud.instance.healthIcons[(int)GunThrower.instance.spawner.player.curHitPoints-1] : GunfightHud.instance.healthIcons[GunfightHud.instance.healthIcons.Count-1] : GunfightHud.instance.healthIcons[0]) : null;
							break;
						// Types without a HUD icon play the pickup effect, return to the pool and
						// are applied immediately instead of flying.
						default:
							// pickup effect
							if (pickupEffect != null)
							{
								Pool.Instantiate(pickupEffect,transform.position,transform.rotation);
							}
							Pool.Destroy(gameObject);	// destroy the coin lying around
							
							// actually give it to the player
							if (applyToAll)
							{
								// applyToAll skips players whose curHitPoints are zero or less.
								for (int p = 0; p < GunThrower.instance.spawner.currentPlayers.Count; p++)
								{
									if (GunThrower.instance.spawner.currentPlayers[p].curHitPoints > 0) GunThrower.instance.spawner.currentPlayers[p].ApplyPickup(this);
								}
							}
							else
							{
								player.ApplyPickup(this);
							}
							break;
					}
				}

				Vector3 targetPos = Camera.main.ScreenToWorldPoint(screenPos);
				// Grows by fixedDeltaTime once per LateUpdate, so the flight speed-up does not
				// depend on frame time or timeScale.
				time += Time.fixedDeltaTime;
				// Keeps stepping while the step is shorter than the remaining distance. Otherwise
				// the pickup counts as arrived.
				if (speed*time < Vector3.Distance(transform.position, targetPos))
				{
					transform.position = Vector3.MoveTowards(transform.position, targetPos, speed*time);
				}
				else
				{
					//Make Pickup icon pop in when reaching it
					if (destination != null)
					{
						// Activates the destination icon if needed and replays every Animation
						// under it.
						if (!destination.gameObject.activeSelf) destination.gameObject.SetActive(true);

						Animation[] anims = destination.GetComponentsInChildren<Animation>();
						foreach (Animation anim in anims)
						{
							anim.Play();
						}
					}

					// add an effect if there is one
					if (collectedEffect != null)
					{
						Pool.Instantiate(collectedEffect,transform.position,transform.rotation);
					}
					// actually give it to the player
					if (applyToAll)
					{
						for (int p = 0; p < GunThrower.instance.spawner.currentPlayers.Count; p++)
						{
							if (GunThrower.instance.spawner.currentPlayers[p].curHitPoints > 0) GunThrower.instance.spawner.currentPlayers[p].ApplyPickup(this);
						}
					}
					else
					{
						player.ApplyPickup(this);
					}


					// Returning to the pool ends the flight, and OnEnable clears collected when
					// the object is reused.
					Pool.Destroy(gameObject);
				}
			}
		}
		else
		{
			// Until the pickup is collected, the trail is kept hidden.
			if (trailEffect != null && trailEffect.gameObject.activeSelf)
			{
				trailEffect.gameObject.SetActive(false);
			}
		}
	}


	public bool Touchable
	{
		get
		{
			// Requires both that the pickup is not yet collected and that the unpickupable window
			// has elapsed.
			return !collected && unpickupabilityRemaining <= 0f;
		}
	}


	public bool Lockable	{ get { return false; } }

	public Transform Transform
	{
		get
		{
			return transform;
		}
	}


	public Vector3 GetCenterPoint ()
	{
		return transform.position;
	}


	/// <summary>
	/// Always false, because lifetime is handled by timeRemaining in Update.
	/// </summary>
	public bool Expired
	{
		get
		{
			return false;
		}
	}
	
	
	public Target Target
	{
		get
		{
			return target;
		}
	}
	
	
	// Shootable interface
	public float comboScoreBonus	{ get { return 1.0f; } set { } }
	public int ComboValue	{ get { return 0; } }
	
	
	public void Touch ()
	{
		// Touching does not collect directly; it hands the pickup to the spawner's DoPickup.
		spawner.DoPickup(this);
	}


	/// <summary>
	/// Shots have no effect on a pickup.
	/// </summary>
	public void ReceiveHit (GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, HitQuality hit, bool ballistic)
	{
	}


	public void Collect ()
	{
		if (!collected)
		{
			// A container pickup spawns randomly chosen pickups at its own position that
			// autocollect after 1 second, logs and skips null entries, and returns itself to the
			// pool.
			if (pickupToSpawn.Count > 0)	// can spawn from a pickup
			{
				for (int i=0; i<numberOfPickupsToSpawn; ++i)
				{
					int spawnIndex = Random.Range(0,pickupToSpawn.Count);
					Pickup spawnPickup = pickupToSpawn[spawnIndex];
					if (spawnPickup != null)
					{
						Pickup pickup = spawner.SpawnPickup(spawnPickup.transform, transform.position, floorHeight, zone);
						pickup.autocollectTime = 1.0f;
					}
					else
					{
						Debug.LogError(name + "'s pickupToSpawn[" + spawnIndex + "] is null.");
					}
				}

				Pool.Destroy(gameObject);
			}

			// add an effect if there is one
			if (pickupEffect != null)
			{
				Pool.Instantiate(pickupEffect,transform.position,transform.rotation);
			}

			// Leaving the active list and setting collected stops Update's movement and expiry and
			// starts LateUpdate's flight.
			spawner.activePickups.Remove(this);
			collected = true;

			if (trailEffect != null && !trailEffect.gameObject.activeSelf)
			{
				trailEffect.gameObject.SetActive(true);
			}

		}
	}


	/// <summary>
	/// Only shortens the lifetime, and only to a value above the pending autocollect delay. With
	/// timeRemaining 7 and autocollectTime 1, a cap of 3 sets it to 3, while a cap of 0.5 leaves it
	/// at 7 so the autocollect still fires.
	/// </summary>
	internal void CapExpireTimeAt (float maxtime)
	{
		if ((this.timeRemaining > maxtime) && (maxtime > this.autocollectTime))
		{
			this.timeRemaining = maxtime;
		}
	}
}
