using UnityEngine;

// This script doesn't seem to do anything
// 
// iOS5 0ct 31 2012

public class SystemObject:MonoBehaviour {
	
	/// <summary>
	/// Both methods are empty, so calling them has no effect.
	/// </summary>
	public static void RefreshAssets()
	{
		
	}
	
	// This needs to be here because the interface for this was formerly different
	public static void SwitchToIphone()
	{
		
	}
}
