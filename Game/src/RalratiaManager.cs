/*
 * On Start, and only when the bundle identifier begins with the prefix checked below, creates a
 * news banner, registers three banner IDs with their numeric arguments, then calls
 * initBannerConnet.
 */
using UnityEngine;

public class RalratiaManager : MonoBehaviour
{
	public static RalratiaManager instance
	{
		get{ return Singleton<RalratiaManager>.instance; }
	}

	// Use this for initialization
	void Start () {
		if(DeviceInfo.GetBundleIdentifier().StartsWith("com.ralratia")){
			RalratiaBinding.createNewsBanner();
			RalratiaBinding.addBannerAddressID("2493", 1, -1);
			RalratiaBinding.addBannerAddressID("2494", 1, -1);
			RalratiaBinding.addBannerAddressID("2495", 2, 1);
			RalratiaBinding.initBannerConnet();
		}
	}
}
