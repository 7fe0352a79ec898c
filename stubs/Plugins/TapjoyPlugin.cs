// Stand-in for the Tapjoy plug-in (TapjoyPlugin): the connect call is recorded in a list and
// printed; nothing is sent and no offers are shown.
using System.Collections.Generic;
using UnityEngine;

public class TapjoyPlugin
{
	/// <summary>
	/// Calls made, in order.
	/// </summary>
	public static readonly List<string> events = new List<string>();

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		events.Add("RequestTapjoyConnect " + appId);
		Debug.Log("Tapjoy: RequestTapjoyConnect " + appId);
	}
}
