// Stand-in for the Prime31 Flurry analytics plug-in for Android (FlurryAndroid): events are
// recorded in a list and printed; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAndroid
{
	/// <summary>
	/// Sessions and events logged, in order.
	/// </summary>
	public static readonly List<string> events = new List<string>();

	public static void onStartSession(string apiKey, bool initializeAppCircle, bool enableAds)
	{
		Record("session " + apiKey);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Record(eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Record(eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
	}

	static void Record(string text)
	{
		events.Add(text);
		Debug.Log("Flurry: " + text);
	}
}
