// Stand-in for the game's backend server: PayVault (coins, items, history per user), ErrorLog,
// PlayerInsight, GameRequests, social profiles and PartnerPay, kept in memory. No payment
// provider is served: payment calls are refused, so nothing is ever paid.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Ch = PlayerIOClient.Internal.identifier103;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>
		/// The errors the client has written (ErrorLog), one line each, as printed.
		/// </summary>
		public List<string> ErrorLog { get; } = new List<string>();

		int nextItem, nextRequest;

		static Ch.identifier324 Vault(Account user)
		{
			return new Ch.identifier324 { identifier325 = user.VaultVersion.ToString(), identifier326 = user.Coins, identifier327 = user.Items };
		}

		/// <summary>
		/// Records a change of the vault in its history and gives the new contents.
		/// </summary>
		static Ch.identifier324 Changed(Account user, string type, int amount, List<string> itemKeys, string reason)
		{
			user.VaultVersion++;
			user.History.Insert(0, new Ch.identifier311 { identifier312 = amount, identifier313 = type, identifier314 = UnixMillis(DateTime.UtcNow), identifier315 = itemKeys, identifier316 = reason });
			return Vault(user);
		}

		List<string> AddItems(Account user, List<Ch.PayVaultBuyItemInfo> items)
		{
			var keys = new List<string>();
			foreach (var item in items ?? new List<Ch.PayVaultBuyItemInfo>()) {
				user.Items.Add(new Ch.identifier328 { identifier329 = "item" + (++nextItem), identifier330 = item.ItemKey, identifier331 = UnixMillis(DateTime.UtcNow), identifier332 = item.Payload });
				keys.Add(item.ItemKey);
			}
			return keys;
		}

		/// <summary>
		/// The price of an item: the "PriceCoins" property of its object in the "PayVaultItems" table.
		/// </summary>
		int Price(string itemKey)
		{
			var item = Find("PayVaultItems", itemKey);
			var price = item == null ? null : Property(item.Properties, "PriceCoins");
			if (price == null)
				throw Refused.With(ErrorCode.InvalidArgument, "No price for the item " + itemKey + " in PayVaultItems");
			return (int)Number(price);
		}

		static Ch.identifier453 Profile(Account user)
		{
			return new Ch.identifier453 { identifier454 = user.Id, identifier455 = user.Name, identifier456 = "", identifier457 = user.LastOnline, identifier458 = "" };
		}

		/// <summary>
		/// PayVault (160-184), ErrorLog (50), PlayerInsight (301-314), GameRequests (241-247),
		/// social profiles (601, 604), PartnerPay (200, 203).
		/// </summary>
		void VaultMethods()
		{
			On<Ch.identifier306>(160, (call, a) => {
				var history = call.User.History;
				int from = (int)Math.Min((long)a.identifier307 * a.identifier308, history.Count);
				return new Ch.identifier309 { identifier310 = history.GetRange(from, (int)Math.Min(a.identifier308, history.Count - from)) };
			});
			On<Ch.identifier320>(163, (call, a) => new Ch.identifier322 { identifier323 = Vault(call.User) });
			On<Ch.IdsArgs>(166, (call, a) => {
				var user = call.User;
				var keys = new List<string>();
				foreach (string id in a.Ids ?? new List<string>()) {
					var item = user.Items.Find(i => i.identifier329 == id);
					if (item == null)
						throw Refused.With(ErrorCode.InvalidArgument, "No item " + id + " in the vault");
					user.Items.Remove(item);
					keys.Add(item.identifier330);
				}
				return new Ch.IdsOutput { VaultContents = Changed(user, "consume", 0, keys, null) };
			});
			On<Ch.AmountReasonArgs>(169, (call, a) => {
				var user = call.User;
				user.Coins += (int)a.Amount;
				return new Ch.AmountReasonOutput { VaultContents = Changed(user, "credit", (int)a.Amount, null, a.Reason) };
			});
			On<Ch.PayVaultDebitArgs>(172, (call, a) => {
				var user = call.User;
				if (a.Amount > user.Coins)
					throw Refused.With(ErrorCode.InvalidArgument, "Not enough coins: " + user.Coins + " for a debit of " + a.Amount);
				user.Coins -= (int)a.Amount;
				return new Ch.PayVaultDebitOutput { VaultContents = Changed(user, "debit", (int)a.Amount, null, a.Reason) };
			});
			On<Ch.PayVaultBuyArgs>(175, (call, a) => {
				var user = call.User;
				int price = 0;
				foreach (var item in a.Items ?? new List<Ch.PayVaultBuyItemInfo>())
					price += Price(item.ItemKey);
				if (price > user.Coins)
					throw Refused.With(ErrorCode.InvalidArgument, "Not enough coins: " + user.Coins + " for items costing " + price);
				user.Coins -= price;
				var keys = a.StoreItems ? AddItems(user, a.Items) : (a.Items ?? new List<Ch.PayVaultBuyItemInfo>()).ConvertAll(i => i.ItemKey);
				return new Ch.PayVaultBuyOutput { VaultContents = Changed(user, "buy", price, keys, null) };
			});
			On<Ch.PayVaultGiveArgs>(178, (call, a) => new Ch.PayVaultGiveOutput { VaultContents = Changed(call.User, "give", 0, AddItems(call.User, a.Items), null) });
			On<Ch.PayVaultPaymentInfoArgs>(181, (call, a) => throw Refused.With(ErrorCode.GeneralError, "No payment provider is served here: " + a.Provider));
			On<Ch.identifier392>(184, (call, a) => throw Refused.With(ErrorCode.GeneralError, "No payment provider is served here: " + a.identifier393));

			On<Ch.identifier465>(50, (call, a) => {
				string line = "error log: " + a.identifier466 + ": " + a.identifier467 + (string.IsNullOrEmpty(a.identifier468) ? "" : " (" + a.identifier468 + ")");
				ErrorLog.Add(line);
				Console.WriteLine("backend: " + line + (string.IsNullOrEmpty(a.identifier469) ? "" : "\n" + a.identifier469));
				return new Ch.identifier471();
			});

			On<Ch.GetStateArgs>(301, (call, a) => new Ch.GetStateOutput { State = Insight(call.User) });
			On<Ch.SetSegmentsArgs>(304, (call, a) => {
				SetSegments(call.User, a.Segments ?? new List<string>());
				return new Ch.SetSegmentsOutput { State = Insight(call.User) };
			});
			On<Ch.AcceptInvitationArgs>(307, (call, a) => {
				call.User.Events.Add("invitation from " + a.InvitingUserId + " via " + a.InvitationChannel);
				return new Ch.AcceptInvitationOutput();
			});
			On<Ch.TrackEventsArgs>(311, (call, a) => {
				foreach (var e in a.Events ?? new List<Ch.IngestMetricEvent>())
					call.User.Events.Add(e.EventType + " " + e.Value);
				return new Ch.TrackEventsOutput();
			});
			On<Ch.CurrencyAmountArgs>(314, (call, a) => {
				call.User.Events.Add("payment " + a.Amount + " " + a.Currency);
				return new Ch.CurrencyAmountOutput();
			});

			On<Ch.identifier399>(241, (call, a) => {
				var sender = call.User;
				foreach (string recipient in a.identifier402 ?? new List<string>()) {
					Account to;
					if (!accounts.TryGetValue(recipient, out to))
						throw Refused.With(ErrorCode.UnknownUser, "Unknown recipient " + recipient);
					to.Requests.Add(new Ch.identifier409 { identifier410 = "request" + (++nextRequest), identifier411 = a.identifier400, identifier412 = sender.Id, identifier413 = UnixMillis(DateTime.UtcNow), identifier414 = a.identifier401 });
				}
				return new Ch.identifier403();
			});
			On<Ch.identifier405>(244, (call, a) => {
				var requests = call.User.Requests;
				return new Ch.identifier406 { identifier407 = requests.GetRange(0, Math.Min(100, requests.Count)), identifier408 = requests.Count > 100 };
			});
			On<Ch.identifier416>(247, (call, a) => {
				var requests = call.User.Requests;
				requests.RemoveAll(r => (a.identifier417 ?? new List<string>()).Contains(r.identifier410));
				return new Ch.identifier418 { identifier419 = requests.GetRange(0, Math.Min(100, requests.Count)), identifier420 = requests.Count > 100 };
			});

			On<Ch.identifier448>(601, (call, a) => new Ch.identifier449 { MyProfile = Profile(call.User), Friends = new List<Ch.identifier453>(), Ignored = new List<string>() });
			On<Ch.identifier460>(604, (call, a) => {
				var profiles = new List<Ch.identifier453>();
				foreach (string id in a.identifier461 ?? new List<string>()) {
					Account user;
					if (accounts.TryGetValue(id, out user))
						profiles.Add(Profile(user));
				}
				return new Ch.identifier462 { identifier463 = profiles };
			});

			On<Ch.identifier473>(200, (call, a) => {
				call.User.Events.Add("partner pay " + a.identifier474 + " x" + a.identifier475);
				return new Ch.identifier476();
			});
			On<Ch.identifier478>(203, (call, a) => {
				call.User.PartnerId = a.identifier479;
				return new Ch.identifier480();
			});
		}
	}
}
