/*
 * Holds build metadata as a ScriptableObject asset that is loaded from Resources by name.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneratedBuildData : ScriptableObject
{
	public BuildMode type = BuildMode.release;
	public ManagedEntryRef build;
	public int svnRevision;
	public double oaDate;
	
	const string assetName = "GeneratedBuildData";
	const string path = "Assets/template/Resources/GeneratedBuildData.asset";
	
	private static GeneratedBuildData _instance = null;
	public static GeneratedBuildData instance
	{
		get
		{
			// The getter loads the asset again on every access. If loading fails, it returns a new
			// default instance, whose type is release, and logs an error.
			_instance = Util.ResourcesLoad(assetName, typeof(GeneratedBuildData)) as GeneratedBuildData;
			if (_instance == null)
			{
				_instance = ScriptableObject.CreateInstance(typeof(GeneratedBuildData)) as GeneratedBuildData;
				
				GeneratedPlugin.DebugLogError("No GeneratedBuildData!, are you using the build manager to make builds");
			}
			return _instance;
		}
	}
}
