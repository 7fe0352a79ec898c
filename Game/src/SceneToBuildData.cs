using UnityEngine;
using System;

[System.Serializable]
public class SceneToBuildEntry : ManagedEntry {
	/// <summary>
	/// path doubles as the name shown for this entry.
	/// </summary>
	[DefaultNameField]
	public string path = null;
	public bool hasLowEnd = false;
	
	//decide whether to bundle or not - memory or loading speed
	public bool bundle = false;
	public bool bundleAndroid = false;
	public bool bundleLowEnd = false;
	
	//decide what devices this scene can be loaded on
	public bool disableLowEnd = false;
	public bool disableHighEnd = false;
}

[System.Serializable]
public class SceneToBuildData {
	public SceneToBuildEntry[] entries;
}
