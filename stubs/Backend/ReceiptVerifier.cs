// Stand-in for the game's backend server: its receipt verifier, the address that the build
// settings' receiptVerifierDev/Prod name (PurchaseManager posts each store purchase there before
// it grants it). No store can be asked here, so it checks what it can: a receipt must name its
// order and product, and an order is accepted once; it answers 200, or 403 to reject.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>The path of the receipt verifier on the server's address.</summary>
		public const string ReceiptPath = "/receipt";

		readonly HashSet<string> verifiedOrders = new HashSet<string>();

		/// <summary>
		/// A receipt as PurchaseManager posts it: JSON with orderId and productId (Google Play) or
		/// purchaseToken and sku (Amazon). 403 for a receipt without them or one already accepted.
		/// </summary>
		int VerifyReceipt(byte[] body)
		{
			string order = null, product = null;
			try {
				using (JsonDocument receipt = JsonDocument.Parse(Encoding.UTF8.GetString(body))) {
					order = Text(receipt.RootElement, "orderId") ?? Text(receipt.RootElement, "purchaseToken");
					product = Text(receipt.RootElement, "productId") ?? Text(receipt.RootElement, "sku");
				}
			} catch (JsonException) {
			}
			if (string.IsNullOrEmpty(order) || string.IsNullOrEmpty(product) || !verifiedOrders.Add(order)) {
				System.Console.WriteLine("backend: receipt rejected: order " + order + ", product " + product);
				return 403;
			}
			return 200;
		}

		static string Text(JsonElement o, string name)
		{
			JsonElement value;
			return o.ValueKind == JsonValueKind.Object && o.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
		}
	}
}
