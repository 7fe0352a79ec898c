// Stand-in for the HasOffers install-tracking plug-in (HasOffersPlugin): calls are recorded in a
// list and printed; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class HasOffersPlugin
{
	/// <summary>
	/// Calls made, in order.
	/// </summary>
	public static readonly List<string> events = new List<string>();

	public static void Init(string advertiserId, string conversionKey)
	{
		Record("Init " + advertiserId);
	}

	public static void TrackInstall()
	{
		Record("TrackInstall");
	}

	public static void TrackOpen()
	{
		Record("TrackOpen");
	}

	static void Record(string text)
	{
		events.Add(text);
		Debug.Log("HasOffers: " + text);
	}
}
