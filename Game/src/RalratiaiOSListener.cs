/*
 * Survives scene loads and exposes single-string callbacks for purchase results, exit and banner
 * close. Purchase completion and banner close only log, and the exit callback quits the
 * application.
 */
using UnityEngine;

public class RalratiaiOSListener : MonoBehaviour{
   void Start()
	{       
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		
	}
	
	//RequestPurchases 콜백함수 ------------------------------------------------------------------
	public void OnPurchasesComplete(string strItemID)
	{
		Debug.Log("[Unity3D] Alex - Call OnPurchasesComplete() strItemID="+strItemID);        
	}
	
	public void OnPurchasesError(string strError)
	{
		if (int.Parse(strError) == 2) {
		}
	}

	//종료 버튼 콜백함수 --------------------------------------------------------------------------        
	public void GoExitRalratia(string strError)
	{
		Application.Quit();
	}											

	void OnApllicationQuit ()
	{
		Debug.Log("[Unity] OnApllicationQuit");
	}
	public void FullBanner1_Close(string CloseID) {

		Debug.Log("RalratiaOSListener:FullBanner1_Close");
	}
	
}
