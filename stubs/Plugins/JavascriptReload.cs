// Stand-in for the WebPlayer page-reload bridge (JavascriptReload), called only in WebPlayer
// builds: it prints the request.
using UnityEngine;

public class JavascriptReload
{
	public static readonly JavascriptReload Instance = new JavascriptReload();

	public void ReloadUnity3D(string gameName, bool clearCache)
	{
		Debug.Log("JavascriptReload: reload " + gameName);
	}
}
