/*
 * Hit-tests touch points and swipe segments against every enabled sphere-shaped target in screen
 * space. Each enabled Target registers itself in allTargets. GetScreenLoc projects its sphere to a
 * screen circle at most once per frame. CheckPoint and CheckSegment compare pixel distances
 * against that circle's radius plus a margin the caller supplies. The static scans walk
 * allTargets, gather matches into the shared hits buffer and pass each match to a callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Target : MonoBehaviour
{
	public static List<Target> allTargets = new List<Target>();
	
	public float radius;
	internal Vector3 screenCenter;
	float screenRadius;
	/// <summary>
	/// Frame number of the last projection; GetScreenLoc skips the work when called again in the
	/// same frame.
	/// </summary>
	int screenCheckFrame;
	
	public IShootable owner; 			//this is the object that can receive scores or take bullet damage
	
	public HitQuality quality; //hint to the object about how well it was hit
	public float blockDepth; //depth of what it's blocked by (0 if not blocked)
	
	static List<Target> hits = new List<Target>();
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
	
	void OnEnable()
	{
		allTargets.Add(this); 
	}
    void OnDisable()
	{
		allTargets.Remove(this);
	}
	
	public bool IsBlocked
	{
		get {
			GetScreenLoc();
			blockDepth = Blocker.CheckAllBlockers(screenCenter);
			return blockDepth > 0; 
		}
	}
	
	public void GetScreenLoc()
	{
		if (Camera.main == null)
			return;
		if (Time.frameCount == screenCheckFrame)
			return;
		screenCheckFrame = Time.frameCount;
		
		screenCenter = Camera.main.WorldToScreenPoint(
			transform.position);
		// A depth under 1 puts the centre behind the camera or closer than one unit, so the circle
		// is moved off-screen to (-1000,-1000) with zero radius.
		if (screenCenter.z < 1) {
			screenCenter = new Vector3(-1000f, -1000f, 0);
			screenRadius = 0f;
		}
		else {
			// The screen radius is the pixel distance to the projection of the point that lies
			// radius units above the centre.
			Vector3 edge = Camera.main.WorldToScreenPoint(
				transform.position + Vector3.up*radius);
			screenRadius = (edge - screenCenter).magnitude;
		}
	}
	
	public bool CheckPoint(Vector3 pt, float extraDistance) //direct from touch. have to normalize screen # later
	{	
		GetScreenLoc();
		// Copying the centre's depth makes the distance purely two-dimensional, in pixels.
		pt.z = screenCenter.z;
		
		GunThrower.instance.positionOfShot = Util.ScreenSpaceToUI(pt);
		GunThrower.instance.positionOfShot.z = 1f;
		// Also records the shot for GunThrower; a margin of 50 becomes a radiusOfShot of 0.5.
		GunThrower.instance.radiusOfShot = extraDistance / 100;
		
		float dist = (pt - screenCenter).magnitude;
		if (dist <= screenRadius + extraDistance)
			return true;
		return false;
	}
	
	//http://mathworld.wolfram.com/Point-LineDistance3-Dimensional.html
	public static float PointLineDistance(Vector3 point, Vector3 line1, Vector3 line2)
	{
		// The cross product's length is the parallelogram's area, and dividing by the base length
		// leaves its height, the distance to the infinite line.
		return Vector3.Cross(point-line1, point-line2).magnitude/(line1-line2).magnitude;
	}
	
	public static float PointSegmentDistance(Vector3 point, Vector3 line1, Vector3 line2)
	{
		Vector3 seg = line2 - line1;
		Vector3 rel = (point - line1);
		float seglen = seg.magnitude;
		// relpoint is the projection along the segment: below zero the nearest point is line1,
		// past seglen it is line2, and otherwise the perpendicular distance applies.
		float relpoint = Vector3.Dot(rel, seg.normalized);
		if (relpoint < 0)
			return rel.magnitude;
		if (relpoint > seglen)
			return (point - line2).magnitude;
		
		return Vector3.Cross(rel, point-line2).magnitude/seglen;
	}
	
	public bool CheckSegment(Vector3 p0, Vector3 p1, float extraDistance) //direct from touch. have to normalize screen # later
	{
		GetScreenLoc();
		p0.z = screenCenter.z;
		p1.z = screenCenter.z;
		float dist = PointSegmentDistance(screenCenter, p0, p1);
		if (dist <= screenRadius + extraDistance)
			return true;
		return false;
	}
	
	public static void CheckPointAllTargets(Vector3 pt, float size, Action<Target> fn)
	{
		hits.Clear();
		for (int i = 0; i < allTargets.Count; i++) {
			if (allTargets[i].CheckPoint(pt, size)) 
				hits.Add(allTargets[i]);
		}
		for (int i = 0; i < hits.Count; i++) {
			fn(hits[i]);
		}
	}
	public static void CheckSegmentAllTargets(Vector3 start, Vector3 end, float size, Action<Target> fn)
	{
		hits.Clear();
		for (int i = 0; i < allTargets.Count; i++) {
			if (allTargets[i].CheckSegment(start, end, size)) 
				hits.Add(allTargets[i]);
		}
		Vector3 swipe = end - start;
		// Orders hits along the swipe direction: for a swipe from (0,0) to (100,0), a target at
		// x=20 scores 2000 and comes before one at x=80, which scores 8000.
		hits.Sort(delegate (Target a, Target b) {
			return Vector3.Dot(swipe, a.screenCenter - start).CompareTo(
				Vector3.Dot(swipe, b.screenCenter - start));
		});
		for (int i = 0; i < hits.Count; i++) {
			fn(hits[i]);
		}
	}
	
	public static bool CheckSegmentFirstTarget(Vector3 start, Vector3 end, float size, Action<Target> fn)
	{
		float min = float.MaxValue;
		Target best = null;
		for (int i = 0; i < allTargets.Count; i++) {
			if (allTargets[i].CheckSegment(start, end, size)) {
				// Picks the hit whose centre is nearest the segment start by straight distance.
				float dist = (start - allTargets[i].screenCenter).magnitude;
				if (dist < min) {
					min = dist;
					best = allTargets[i];
				}
			}
		}
		if (best != null) {
			fn(best);
			return true;
		}
		return false;
	}

	internal static Target GetTargetAt(Vector3 pt, float size)
	{
		// Returns the first match in registration order, not the nearest.
		for (int i = 0; i < allTargets.Count; i++) {
			if (allTargets[i].CheckPoint(pt, size)) 
				return allTargets[i];
		}		
		return null;
	}
}
