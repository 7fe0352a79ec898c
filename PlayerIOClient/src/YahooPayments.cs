using System.Collections.Generic;

namespace PlayerIOClient {

	/// <summary>
	/// Purchase entry points that open dialogs. The shorter overloads forward null as
	/// errorCallback.
	/// </summary>
	public abstract class YahooPayments {

		/// <summary>
		/// Shows the Yahoo dialog box that the user can use to purchase coins.
		/// </summary>
		/// <param name="coinamount">The amount of coins to be purchased.</param>
		/// <param name="purchaseArguments">The argument key-values to send along. Used for your own purpose.</param>
		public abstract void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Forwards coinamount and purchaseArguments unchanged with no errorCallback.
		/// </summary>
		public void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback) { this.ShowBuyCoinsDialog(coinamount, purchaseArguments, successCallback, null); }

		/// <summary>
		/// Shows the Yahoo checkout box that the user can use to purchase the item(s).
		/// </summary>
		/// <param name="items">The items to be purchased.</param>
		/// <param name="purchaseArguments">The argument key-values to send along. Used for your own purpose.</param>
		public abstract void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Forwards items and purchaseArguments unchanged with no errorCallback.
		/// </summary>
		public void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback) { this.ShowBuyItemsDialog(items, purchaseArguments, successCallback, null); }
	}
}
