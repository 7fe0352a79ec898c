/*
 * Delegate shapes for offer-wall and video-offer results, coin-balance changes and errors, plus
 * the plugin interface. Through that interface the service is started with app, user and
 * security-token identifiers, and it launches offers and requests coin updates.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestErrorReceivedHandler(string message);

	public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);

	public delegate void BrandEngageResultHandler(string message);

	public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);

	public delegate void ErrorHandler(RequestError error);

	public interface ISponsorPayPlugin
	{
		void Start(string appId, string userId, string securityToken);

		void ReportActionCompletion(string actionId);

		void LaunchOfferWall(string currencyName);

		void RequestNewCoins();

		/// <summary>
		/// An overload that names the currency; the parameterless form leaves the currency
		/// unspecified.
		/// </summary>
		void RequestNewCoins(string currencyName);

		void ShowVCSNotifications(bool showNotification);

		void RequestBrandEngageOffers(string currencyName, bool queryVCS);

		void StartBrandEngage();

		void ShowBrandEngageRewardNotification(bool showNotification);
	}

	public delegate void NativeExceptionHandler(string message);

	public delegate void OfferWallResultHandler(string message);
}
