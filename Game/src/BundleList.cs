/*
 * Serializable list of named bundle items, each with a path and version, loaded once from JSON.
 */
using UnityEngine;

[System.Serializable]
public class BundleItem
{
	public string name;
	public string path;
	public int version;
}

[System.Serializable]
public class BundleList  
{
	private static BundleList _instance = null;
	/// <summary>
	/// Loaded lazily through JsonManager on first access; if that returns null, the next access
	/// tries again.
	/// </summary>
	public static BundleList instance
	{
		get 
		{
			if(_instance == null)
			{
				_instance = (BundleList) JsonManager.GetJsonData(typeof(BundleList));
			}
			return _instance;
		}
	}
	
	public BundleItem[] bundles;
	
}
