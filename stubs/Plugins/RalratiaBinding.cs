// Stand-in for the publisher's native SDK (RalratiaBinding): banners, the offer wall and gifts.
// Ads show nothing, so no banner exists and the offer wall is off; no gift ever arrives. Calls
// are recorded in a list and printed.
using System.Collections.Generic;
using UnityEngine;

public class RalratiaBinding
{
	public enum GVCHostType
	{
		Live
	}

	/// <summary>
	/// Calls made, in order.
	/// </summary>
	public static readonly List<string> calls = new List<string>();

	/// <summary>
	/// The last value given to setNotification.
	/// </summary>
	public static bool notificationsOn;

	public static void createNewsBanner()
	{
		Record("createNewsBanner");
	}

	public static void addBannerAddressID(string bannerId, int kind, int position)
	{
		Record("addBannerAddressID " + bannerId);
	}

	public static void initBannerConnet()
	{
		Record("initBannerConnet");
	}

	public static void showBannerID(string bannerId)
	{
		Record("showBannerID " + bannerId);
	}

	public static bool existBannerID(string bannerId)
	{
		return false;
	}

	public static void freeBannerID(string bannerId)
	{
		Record("freeBannerID " + bannerId);
	}

	public static void showOfferScreen()
	{
		Record("showOfferScreen");
	}

	public static bool GetOfferwallEnabled()
	{
		return false;
	}

	public static void requestRalratiaGift()
	{
		Record("requestRalratiaGift");
	}

	/// <summary>
	/// False: no gift is waiting.
	/// </summary>
	public static bool getRalratiaGiftResult(out string result)
	{
		result = null;
		return false;
	}

	public static void setNotification(bool on)
	{
		notificationsOn = on;
		Record("setNotification " + on);
	}

	public static void sendProfileData(GVCHostType hostType)
	{
		Record("sendProfileData " + hostType);
	}

	static void Record(string text)
	{
		calls.Add(text);
		Debug.Log("RalratiaBinding: " + text);
	}
}
