// Stand-in for the SponsorPay SDK's Unity plug-in (SponsorPayPluginMonoBehaviour.PluginInstance and
// SponsorPay.RequestError). The plug-in implements the game's own ISponsorPayPlugin
// (Game/src/SponsorPay/SponsorPayTypes.cs), so this file is compiled into the game's
// assembly (Game/Game.csproj) rather than into Plugins. Calls are recorded in a list and
// printed; no offers exist, so nothing calls back.
using System.Collections.Generic;
using UnityEngine;

namespace SponsorPay
{
	/// <summary>
	/// What the SDK's ErrorHandler receives.
	/// </summary>
	public class RequestError
	{
		public string Type;
		public string Code;
		public string Message;
	}

	public class SponsorPayPlugin : ISponsorPayPlugin
	{
		/// <summary>
		/// Calls made, in order.
		/// </summary>
		public readonly List<string> calls = new List<string>();

		public void Start(string appId, string userId, string securityToken) { Record("Start " + appId + " " + userId); }
		public void ReportActionCompletion(string actionId) { Record("ReportActionCompletion " + actionId); }
		public void LaunchOfferWall(string currencyName) { Record("LaunchOfferWall " + currencyName); }
		public void RequestNewCoins() { Record("RequestNewCoins"); }
		public void RequestNewCoins(string currencyName) { Record("RequestNewCoins " + currencyName); }
		public void ShowVCSNotifications(bool showNotification) { Record("ShowVCSNotifications " + showNotification); }
		public void RequestBrandEngageOffers(string currencyName, bool queryVCS) { Record("RequestBrandEngageOffers " + currencyName); }
		public void StartBrandEngage() { Record("StartBrandEngage"); }
		public void ShowBrandEngageRewardNotification(bool showNotification) { Record("ShowBrandEngageRewardNotification " + showNotification); }

		void Record(string text)
		{
			calls.Add(text);
			Debug.Log("SponsorPay: " + text);
		}
	}
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	public static readonly SponsorPay.ISponsorPayPlugin PluginInstance = new SponsorPay.SponsorPayPlugin();
}
