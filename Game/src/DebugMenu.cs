using UnityEngine;

/// <summary>
/// The developer menu that sits beside the MasterObject.
/// </summary>
public class DebugMenu : MonoBehaviour
{
	public static DebugMenu instance
	{
		get { return Singleton<DebugMenu>.instance; }
	}

	/// <summary>
	/// Called by MasterObject once start-up is done; the menu then lives through scene loads as the
	/// MasterObject does.
	/// </summary>
	public void Init()
	{
		DontDestroyOnLoad(gameObject);
	}
}
