/*
 * Builds each purchase dialog's string input: the coin amount or the item keys, plus the purchase
 * arguments packed into one string by CrypterOutputStream. It passes that input with the channel
 * to Yahoo_optional.ShowDialog, and show routes the dialog's reply to one of the two callbacks.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Opens the Yahoo purchase dialogs through Yahoo_optional.ShowDialog. A result holding an
	/// "error" entry goes to errorCallback; any other result is handed to successCallback.
	/// </summary>
	internal class YahooPayments_Impl : YahooPayments
	{
		/// <summary>
		/// The channel handed to every dialog call.
		/// </summary>
		internal Channel Channel;

		public YahooPayments_Impl(Channel channel, Yahoo_optional yahoo)
		{
			Channel = channel;
		}

		public override void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			var input = new Dictionary<string, string>();
			// Every input value is a string, so the amount goes as decimal text.
			input["coinamount"] = coinamount.ToString();
			input["purchaseArguments"] = CrypterOutputStream.EncodeStringDictionary(purchaseArguments);
			show("buycoins", input, successCallback, errorCallback);
		}

		public override void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			var input = new Dictionary<string, string>();
			// Only each item's ItemKey goes into the input.
			input["items"] = CrypterOutputStream.EncodeStringArray(ConvertHelper.ConvertAll(items, (BuyItemInfo i) => i.ItemKey).ToArray());
			input["purchaseArguments"] = CrypterOutputStream.EncodeStringDictionary(purchaseArguments);
			show("buyitems", input, successCallback, errorCallback);
		}

		private void show(string dialog, Dictionary<string, string> input, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Yahoo_optional.ShowDialog(dialog, input, Channel, delegate(Dictionary<string, string> result) {
				if (result.ContainsKey("error")) {
					// The dialog's error text becomes a GeneralError. If the matching callback is
					// null, that outcome is dropped without notice.
					if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.GeneralError, result["error"]));
				} else if (successCallback != null) {
					successCallback(result);
				}
			});
		}
	}
}
