/*
 * Provides a UTC clock that, once set from an outside timestamp, advances that timestamp by the
 * real time elapsed since it was set; until then it returns the device clock.
 */
using UnityEngine;
using System;

public static class SyncTime
{
    private static DateTime currentTimestamp = DateTime.MinValue;
    private static float timestampRealTime = 0;
    
    public static DateTime UtcNow
    {
        get
        {
            if (!IsSynced)
            {
                return DateTime.UtcNow;
            }
            
            return currentTimestamp + TimeSpan.FromSeconds(Time.realtimeSinceStartup - timestampRealTime);
        }

        set
        {
            currentTimestamp = value;
            timestampRealTime = Time.realtimeSinceStartup;
        }
    }
    
    public static bool IsSynced
    {
        get { return currentTimestamp != DateTime.MinValue; }
    }
}
