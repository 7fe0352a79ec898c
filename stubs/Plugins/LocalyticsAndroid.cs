// Stand-in for the Localytics analytics plug-in for Android (LocalyticsAndroid): sessions, events
// and screens are recorded in a list and printed; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalyticsAndroid
{
	/// <summary>
	/// Sessions, events and screens tagged, in order.
	/// </summary>
	public static readonly List<string> events = new List<string>();

	public static void startSession(string appKey)
	{
		Record("startSession " + appKey);
	}

	public static void endSession()
	{
		Record("endSession");
	}

	public static void tagEvent(string eventName)
	{
		Record(eventName);
	}

	public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes)
	{
		Record(eventName + " {" + string.Join(", ", attributes.Select(p => p.Key + "=" + p.Value)) + "}");
	}

	public static void tagScreen(string screenName)
	{
		Record("screen " + screenName);
	}

	static void Record(string text)
	{
		events.Add(text);
		Debug.Log("Localytics: " + text);
	}
}
