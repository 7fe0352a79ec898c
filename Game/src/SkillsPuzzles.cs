/*
 * Blocker keeps a static list of enabled instances and tests whether a screen point falls inside a
 * world-space rectangle projected to the screen, returning the blocker's camera depth on a hit.
 * Enemy counts down hit points as its Target children are hit, can destroy each target as it is
 * hit, and replaces itself with a timed destroyed effect when its hit points reach zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Blocker : MonoBehaviour
{
    public static List<Blocker> allBlockers = new List<Blocker>();

    public float width;
    public float height;

    private Vector3 screenLocation;
    private float screenWidth;
    private float screenHeight;
    private int screenCheckFrame;

    void Update()
    {
        // The point is discarded, but the call refreshes each blocker's cached projection and, in
        // the editor, draws its debug rectangle every frame.
        CheckAllBlockers(Vector3.zero);
    }

    void OnEnable()
    {
        allBlockers.Add(this);
    }

    void OnDisable()
    {
        allBlockers.Remove(this);
    }

    public static float CheckAllBlockers(Vector3 pt)
    {
        float checkResult;

        for (int i = 0; i < allBlockers.Count; ++i)
        {
            // Returns the depth of the first blocker in list order that contains the point, so
            // with overlapping blockers the result follows enable order, not nearness; 0 means
            // unblocked.
            checkResult = allBlockers[i].CheckPoint(pt, 0);
            if (checkResult > 0)
            {
                return checkResult;
            }
        }
        return 0;
    }

    public void OnDrawGizmos()
    {
        if (!Application.isPlaying)
        {
            Gizmos.color = new Color(0.9f, 0.9f, 0);
            Gizmos.DrawWireCube(transform.position + new Vector3(0, height / 2, 0), new Vector3(width, height, 0));
            Gizmos.DrawWireCube(transform.position + new Vector3(0, height / 2, 0), new Vector3(0, height, width));
        }
    }

    public float CheckPoint(Vector3 pt, float extraDistance)
    {
        if (Camera.main == null)
        {
            return 0f;
        }
        // The projection is computed once per frame and reused for every point checked in that
        // frame.
        if (Time.frameCount != screenCheckFrame)
        {
            screenCheckFrame = Time.frameCount;
            screenLocation = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 up = Camera.main.WorldToScreenPoint(transform.position + Vector3.up);
            // Screen pixels per world unit at the blocker, measured from a point one unit above
            // it. Example: 40 pixels with width 2 and height 3 give an 80 by 120 pixel box centred
            // on the base and rising upward.
            float upDst = (up - screenLocation).magnitude;

            screenWidth = width * upDst;
            screenHeight = height * upDst;
        }

        float left = screenLocation.x - (screenWidth / 2);
        float right = screenLocation.x + (screenWidth / 2);
        float top = screenLocation.y + screenHeight;
        float bottom = screenLocation.y;

        if (Application.isEditor)
        {
            Vector3 lb = new Vector3(left, bottom, 1);
            Vector3 rb = new Vector3(right, bottom, 1);
            Vector3 lt = new Vector3(left, top, 1);
            Vector3 rt = new Vector3(right, top, 1);

            lb = MUISystem.instance.camera.ScreenToWorldPoint(lb);
            rb = MUISystem.instance.camera.ScreenToWorldPoint(rb);
            lt = MUISystem.instance.camera.ScreenToWorldPoint(lt);
            rt = MUISystem.instance.camera.ScreenToWorldPoint(rt);

            Color c = Color.yellow;
            Debug.DrawLine(lb, rb, c);
            Debug.DrawLine(rb, rt, c);
            Debug.DrawLine(lt, rt, c);
            Debug.DrawLine(lt, lb, c);
        }

        // A point nearer the camera than the blocker lies in front of it and is not blocked.
        if (pt.z < screenLocation.z)
        {
            return 0;
        }

        if (pt.x >= left && pt.x <= right && pt.y <= top && pt.y >= bottom)
        {
            return screenLocation.z;
        }
        else
        {
            return 0;
        }
    }
}

public class Enemy : MonoBehaviour
{
    public int hitPoints;
    public bool hpFromTargets;
    public bool destroyTargetsOnHit;
    public Transform destroyed;

    public Target[] targets;

    private void Start()
    {
        // With hpFromTargets each Target child is worth one hit; for example, three targets mean
        // three hits destroy the enemy.
        targets = GetComponentsInChildren<Target>();
        if (hpFromTargets)
        {
            hitPoints = targets.Length;
        }
    }

    private void DoHit(Target t)
    {
        // A disabled enemy ignores hits and keeps its hit points.
        if (!enabled)
        {
            return;
        }

        hitPoints--;

        if (destroyTargetsOnHit)
        {
            Transform dest = (Transform)GameObject.Instantiate(destroyed, t.transform.position, t.transform.rotation);
            Destroy(dest.gameObject, 0.75f);
            Destroy(t.gameObject);
        }

        if (hitPoints <= 0)
        {
            Transform dest = (Transform)GameObject.Instantiate(destroyed, transform.position, transform.rotation);
            Destroy(dest.gameObject, 0.75f);
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        
    }
}
