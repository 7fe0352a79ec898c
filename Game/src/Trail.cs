/*
 * Records the path of its object in a LineRenderer each frame. A vertex is added only after the
 * newest segment grows past trailSpacing; otherwise the newest vertex slides along. The static
 * drawTrails switches every trail's renderer on or off, and PutInLineRenderer copies the recorded
 * path to another renderer.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class Trail : MonoBehaviour
{
    public static bool drawTrails = true;

    private List<Vector3> trailVerts = new List<Vector3>();
    LineRenderer trail;
    public float trailSpacing = 0.5f;
    public float maxLength = 15;
    float curLength = 0;
    bool drawing;
    
    // Use this for initialization
    public void Start()
    {
        trail = GetComponent<LineRenderer>();
        curLength = 0;
        drawing = true;
    }
    
    // Update is called once per frame
    public void Update()
    {
        // The renderer is toggled only when the shared flag changes; points are still recorded
        // while it is hidden.
        if (drawing != drawTrails)
        {
            drawing = drawTrails;
            trail.enabled = drawing;
        }
        AddPoint(transform.position);
    }
    
    public void ClearTrail()
    {
        // After clearing, the next AddPoint starts over with a doubled point.
        trail.SetVertexCount(0);
        trailVerts = new List<Vector3>();
    }
    
    public void AddPoint(Vector3 point)
    {
        // An empty trail starts with two copies of the point, so there is always a last segment to
        // measure.
        if (trailVerts.Count == 0)
        {
            trailVerts.Add(point);
            trailVerts.Add(point);
            trail.SetVertexCount(2);
            trail.SetPosition(0, trailVerts[0]);
            trail.SetPosition(1, trailVerts[1]);
        }
        else
        {
            Vector3 lastPoint = trailVerts[trailVerts.Count - 1];
            Vector3 firstPoint = trailVerts[trailVerts.Count - 2];
            float dist = (lastPoint - firstPoint).magnitude;
            // The last segment is measured before the new point is placed. Past trailSpacing its
            // end stays fixed and the point becomes a new vertex; otherwise the last vertex moves
            // to the point.
            if (dist > trailSpacing)
            {
                curLength += dist;
                trailVerts.Add(point);
                trail.SetVertexCount(trailVerts.Count);
                trail.SetPosition(trailVerts.Count - 1, point);
            }
            else
            {
                trailVerts[trailVerts.Count - 1] = point;
                trail.SetPosition(trailVerts.Count - 1, point);
            }
        }
    }
    public void PutInLineRenderer(LineRenderer lr)
    {
        lr.SetVertexCount(trailVerts.Count);
        for (int i = 0; i < trailVerts.Count; i++)
        {
            lr.SetPosition(i, trailVerts[i]);
        }
    }
}
