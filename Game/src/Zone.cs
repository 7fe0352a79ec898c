/*
 * Defines a rectangle on the XZ plane and measures points against it, ignoring Y.
 */
using UnityEngine;
using System;

[Serializable]
public class Zone
{
    //references
    public Transform fromPlane;
    public Vector2 nearLeft;
    public Vector2 farRight;
    public float height;

    /// <summary>
    /// Bounds are inclusive, and each vector's y holds a z limit.
    /// </summary>
    internal bool Contains(Vector3 dest){
        if (dest.x < nearLeft.x || dest.x > farRight.x)
            return false;
        if (dest.z < nearLeft.y || dest.z > farRight.y)
            return false;
        return true;
    }

    /// <summary>
    /// Gives the gap on the first axis found outside, x before z: bounds (0,0)-(10,10) and point
    /// (-2,_,15) give 2.
    /// </summary>
    internal float DistanceOutside(Vector3 dest){
        if (dest.x < nearLeft.x)
            return nearLeft.x - dest.x;
        if (dest.x > farRight.x)
            return dest.x - farRight.x;
        if (dest.z < nearLeft.y)
            return nearLeft.y - dest.z;
        if (dest.z > farRight.y)
            return dest.z - farRight.y;
        return 0;
    }
}
