/*
 * Stores spline control nodes in the object's local space and returns them in world space. Callers
 * pass world positions, which are converted with InverseTransformPoint, so the nodes move with the
 * transform. Interpolated points are likewise kept local and converted on each read.
 */
using System.Collections.Generic;

using UnityEngine;

public class Spline : MonoBehaviour
{    
    public enum SplineType
    {
        Linear,
        CatmullRom,
        Bezier
    }
    
    public SplineType Type;
    public int NumSlices;
    public bool Loop;

    [SerializeField]
    private Vector3[] interpolatedPoints;
    public Vector3[] InterpolatedPoints
    {
        get 
        {
            // Each read builds a new world-space array, so changing it does not change the stored
            // points.
            if (interpolatedPoints != null)
            {
                Vector3[] pts = new Vector3[interpolatedPoints.Length];
                for (int i = 0; i < pts.Length; i++)
                {
                    pts[i] = transform.TransformPoint(interpolatedPoints[i]);
                }
                return pts;
            }
            return null;
        }

        // Stored without conversion, so the given points are treated as local space.
        set
        {
            interpolatedPoints = value;
        }
    }

    private Vector3[] _Nodes;
    public Vector3[] Nodes
    {
        get
        {
            // Outside play mode the world positions are rebuilt on every read. During play they
            // are built on first access and the same array is returned afterwards.
            if (_Nodes == null || !Application.isPlaying)
            {
                _Nodes = new Vector3[nodes.Count];
                for (int i = 0; i < _Nodes.Length; i++)
                {
                    _Nodes[i] = transform.TransformPoint(nodes[i]);
                }    
            }

            return _Nodes;
        }
    }

    [SerializeField]
    private List<Vector3> nodes = new List<Vector3>();

    public void AddNode(Vector3 node)
    {
        nodes.Add(transform.InverseTransformPoint(node));
    }

    public void ClearNodes()
    {
        nodes.Clear();
    }

    /// <summary>
    /// The index must be within the node list, or List raises ArgumentOutOfRangeException.
    /// </summary>
    public void UpdateNode(int index, Vector3 newPosition)
    {
        nodes[index] = transform.InverseTransformPoint(newPosition);
    }

    public void RemoveNodeAtIndex(int index)
    {
        nodes.RemoveAt(index);
    }
    
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "SplineIcon.tif");
    }
}
