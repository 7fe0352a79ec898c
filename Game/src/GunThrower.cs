/*
 * Turns touch gestures into shots. Each gesture override works out a hit radius scaled to the
 * screen width, finds Targets at a point or along a segment, touches their owners, and has the
 * spawner's player lock onto lockable ones before aiming. With shotgun guns, holds and drags
 * become a pickup sweep plus a tap shot. The component stores itself as the singleton in Awake,
 * loads squad powers lazily, and flags the HUD when the wave count changes in endless mode.
 */
using System.Collections.Generic;
using UnityEngine;

using PlayerIOClient;

using SharedGameData;

public class GunThrower : Thrower {
    public EnemySpawner spawner;
    public PowerupHandler powerups;
    public float baseFingerRadius = 30;
    public float radiusBoost = 1;
    internal float fingerRadius;

   //super secret powers
    private SquadPower[] _squadPowers;

   internal List<int> itemsToLose = new List<int>();
    private int _waveCount;
    internal int loopCount = 0;
    public int savedCameraMask;


    public static GunThrower instance { get { return Singleton<GunThrower>.instanceNoFind; } }

    internal SquadPower[] squadPowers
    {
        get
        {
            // Built once on first read, with one entry per id in Powers.current, so later changes
            // to that list are not picked up.
            if (_squadPowers == null)
            {
                _squadPowers = new SquadPower[Powers.current.Length];
                for (int i = 0; i < Powers.current.Length; i++)
                {
                    _squadPowers[i] = JsonManager.GetItem<SquadPower>(Powers.current[i]);
                }
            }
            return _squadPowers;
        }
    }
    internal int waveCount {
        get {
            return _waveCount;
        }

        set {
            _waveCount = value;

            // The stored count always changes, but only the endless-mode HUD is told to redraw the
            // wave.
            if (GunfightHud.instance != null && spawner != null && spawner.endlessMode) {
                GunfightHud.instance.updateWave = true;
            }
        }
    }
    void Awake() {
        Singleton<GunThrower>.instanceNoFind = this;
    }
    //display area of effect for a quicker shot
    internal Vector3 positionOfShot = Vector3.zero;
    internal float radiusOfShot = 1;
    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(positionOfShot, radiusOfShot);
    }
    public void SetBonusRadius(float bonus)
    {
        // A zero bonus counts as no boost, so the radius falls back to baseFingerRadius instead of
        // collapsing to zero; for example, bonus 0 with base 30 gives fingerRadius 30.
        if (bonus == 0) bonus = 1;
        radiusBoost = bonus;
        fingerRadius = baseFingerRadius * radiusBoost;
    }
    protected override void DoTouchEvent(Vector3 pos, float time) {
        // The base radius scales with screen width against a 960-pixel reference, so a 1920-wide
        // screen gives 20.
        float fullFingerRadius = 10f * Screen.width / 960f; // Radius of one quad
        Gun gun = spawner.player.gun;
        //determines radius of gunshot
        if (gun.fireType == FireType.Shotgun)
        {
            // Shotgun spread comes from the fighter's special value instead of the finger radius.
            fullFingerRadius *= spawner.player.gunFighter.special;
        }
        else
        {
            // fingerRadius acts in tenths of the base, so fingerRadius 30 on a 960-wide screen
            // gives 10 * 3 = 30.
            fullFingerRadius *= fingerRadius / 10;
        }

        Target.CheckPointAllTargets(pos, fullFingerRadius, delegate(Target t) {
            IShootable targetObj = t.owner;
            if (targetObj == null) return;
            // Shotguns still lock onto targets that are not touchable, and never call Touch here.
            if (!targetObj.Touchable && gun.fireType != FireType.Shotgun) return;
            if (gun.fireType != FireType.Shotgun) targetObj.Touch();
            if (!targetObj.Lockable) return;

            Lockon lockon = spawner.player.LockTarget(pos, time, targetObj);
            // For a blocked target, the blocked flag and the target's block depth are copied onto
            // the lockon.
            if(t.IsBlocked && lockon != null) {
                lockon.blocked = true;
                lockon.blockedDistance = t.blockDepth;
            }
        });
        spawner.player.AimAt(pos);
	}
	
    //trickshot
    protected override void DoQuickSwipeEvent(Vector3 start, Vector3 end, float time) {
        // Only fires when the equipped gun allows trick shots; unlike a tap, only the first target
        // on the swipe segment counts, and the lock direction is the swipe vector.
        if (!spawner.player.gun.trickShot) return;
        float fullFingerRadius = fingerRadius * Screen.width / 960f;

        Target.CheckSegmentFirstTarget(start, end, fullFingerRadius, delegate(Target t) {
            IShootable targetObj = t.owner;
            if (!targetObj.Touchable) return;
            targetObj.Touch();

            if (!targetObj.Lockable) return;

            Lockon lockon = spawner.player.LockTarget(end - start, time, targetObj, true);
            if(t.IsBlocked && lockon != null) {
                lockon.blocked = true;
                lockon.blockedDistance = t.blockDepth;
            }
        });
        spawner.player.AimAt(end);
    }

    protected override void DoTwoTouchEvent(Vector3 pos, float time) {
    }
    protected void CheckPickups(Vector3 pos)
    {
        float fullFingerRadius = 10f * Screen.width / 960f; // Radius of one quad
        Gun gun = spawner.player.gun;
        //determines radius of gunshot
        if (gun.fireType == FireType.Shotgun)
        {
            // Unlike DoTouchEvent, the shotgun radius here is also multiplied by radiusBoost.
            fullFingerRadius *= spawner.player.gunFighter.special * radiusBoost;
        }
        else
        {
            fullFingerRadius *= fingerRadius / 10;
        }
        Target.CheckPointAllTargets(pos, fullFingerRadius, delegate (Target t) {
            IShootable targetObj = t.owner;
            // Owners are only touched; nothing is locked.
            if (targetObj != null && targetObj.Touchable) targetObj.Touch();
        });
    }
    protected override void DoHoldEvent(Vector3 pos, float startTime, float endTime, bool finished)
    {
        // A shotgun hold sweeps pickups at the point, then fires as a single tap at the hold's end
        // time.
        if(spawner != null && spawner.player != null && spawner.player.gun != null && spawner.player.gun.fireType == FireType.Shotgun)
        {
            CheckPickups(pos);
            DoTouchEvent(pos, endTime);
            return;
        }

        float fullFingerRadius = fingerRadius * Screen.width / 960f;

        Target.CheckPointAllTargets(pos, fullFingerRadius, delegate(Target t) {
            IShootable targetObj = t.owner;
            if (targetObj == null) return;
            if (!targetObj.Touchable) return;
            targetObj.Touch();
            if (!targetObj.Lockable) return;

            // A hold has no direction, so the lock uses a zero vector.
            Lockon lockon = spawner.player.LockTarget(Vector3.zero, endTime, targetObj);
            if(t.IsBlocked && lockon != null) {
                lockon.blocked = true;
                lockon.blockedDistance = t.blockDepth;
            }
        });
        if (spawner != null && spawner.player != null)
        {
            spawner.player.AimAt(pos);
        }
	}

    protected override void DoDragEvent(Vector3 start, Vector3 end, float time)
    {
        // A shotgun drag acts on its end point only, just like a hold.
        if(spawner.player.gun.fireType == FireType.Shotgun)
        {
            CheckPickups(end);
            DoTouchEvent(end, time);
            return;
        }
        float fullFingerRadius = fingerRadius * Screen.width / 960f;

        // Every target along the drag segment is touched and locked, with the drag vector as the
        // direction.
        Target.CheckSegmentAllTargets(start, end, fullFingerRadius, delegate(Target t) {
            IShootable targetObj = t.owner;
            if (targetObj == null) return;
            if (!targetObj.Touchable) return;
            targetObj.Touch();
            if (!targetObj.Lockable) return;

            Lockon lockon = spawner.player.LockTarget(end - start, time, targetObj);
            if(t.IsBlocked && lockon != null) {
                lockon.blocked = true;
                lockon.blockedDistance = t.blockDepth;
            }
        });
        spawner.player.AimAt(end);
    }
	
	protected override void DoSwipeEvent(Vector3 start, Vector3 end, float time) {
	}
}
