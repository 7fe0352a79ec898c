/*
 * Mutable record for one lock on a target: the target, its timing, spawned effects, combo value
 * and status flags.
 */
using UnityEngine;

public class Lockon
{
	public IShootable enemy;
	public float time;
	public Transform effect;
	public Transform blockedeffect;
	public float blockedDistance;
	public float comboCount;
	public bool comboOpen;
	public Vector3 direction;
	public bool expired;
	public bool shot;
	public bool held;
	public bool blocked;
	public bool makesBallistic;
	public bool free;
	public bool outOfAmmo;
}
