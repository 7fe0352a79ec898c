// Stand-in for the game's backend server: PayVault (coins, items, history per user), ErrorLog,
// PlayerInsight, GameRequests, social profiles and PartnerPay, kept in memory. No payment
// provider is served: payment calls are refused, so nothing is ever paid.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>
		/// The errors the client has written (ErrorLog), one line each, as printed.
		/// </summary>
		public List<string> ErrorLog { get; } = new List<string>();

		int nextItem, nextRequest;

		static Ch.PayVaultContents Vault(Account user)
		{
			return new Ch.PayVaultContents { Version = user.VaultVersion.ToString(), Coins = user.Coins, Items = user.Items };
		}

		/// <summary>
		/// Records a change of the vault in its history and gives the new contents.
		/// </summary>
		static Ch.PayVaultContents Changed(Account user, string type, int amount, List<string> itemKeys, string reason)
		{
			user.VaultVersion++;
			user.History.Insert(0, new Ch.PayVaultHistoryEntryMessage { Amount = amount, Type = type, Timestamp = UnixMillis(DateTime.UtcNow), ItemKeys = itemKeys, Reason = reason });
			return Vault(user);
		}

		List<string> AddItems(Account user, List<Ch.PayVaultBuyItemInfo> items)
		{
			var keys = new List<string>();
			foreach (var item in items ?? new List<Ch.PayVaultBuyItemInfo>()) {
				user.Items.Add(new Ch.PayVaultItem { Id = "item" + (++nextItem), ItemKey = item.ItemKey, PurchaseDate = UnixMillis(DateTime.UtcNow), Properties = item.Payload });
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

		static Ch.Profile Profile(Account user)
		{
			// The avatar URL and country code are always empty strings in this stub, whereas
			// Player.IO fills a profile's avatar and country from the user's account.
			return new Ch.Profile { UserId = user.Id, DisplayName = user.Name, AvatarUrl = "", LastOnline = user.LastOnline, CountryCode = "" };
		}

		/// <summary>
		/// PayVault (160-184), ErrorLog (50), PlayerInsight (301-314), GameRequests (241-247),
		/// social profiles (601, 604), PartnerPay (200, 203).
		/// </summary>
		void VaultMethods()
		{
			On<Ch.PayVaultReadHistoryArgs>(160, (call, a) => {
				var history = call.User.History;
				int from = (int)Math.Min((long)a.Page * a.PageSize, history.Count);
				return new Ch.PayVaultReadHistoryOutput { Entries = history.GetRange(from, (int)Math.Min(a.PageSize, history.Count - from)) };
			});
			On<Ch.PayVaultRefreshArgs>(163, (call, a) => new Ch.PayVaultRefreshOutput { VaultContents = Vault(call.User) });
			On<Ch.IdsArgs>(166, (call, a) => {
				var user = call.User;
				var keys = new List<string>();
				foreach (string id in a.Ids ?? new List<string>()) {
					var item = user.Items.Find(i => i.Id == id);
					if (item == null)
						throw Refused.With(ErrorCode.InvalidArgument, "No item " + id + " in the vault");
					user.Items.Remove(item);
					keys.Add(item.ItemKey);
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
			On<Ch.PayVaultUsePaymentInfoArgs>(184, (call, a) => throw Refused.With(ErrorCode.GeneralError, "No payment provider is served here: " + a.Provider));

			On<Ch.WriteErrorArgs>(50, (call, a) => {
				string line = "error log: " + a.Source + ": " + a.Error + (string.IsNullOrEmpty(a.Details) ? "" : " (" + a.Details + ")");
				ErrorLog.Add(line);
				Console.WriteLine("backend: " + line + (string.IsNullOrEmpty(a.Stacktrace) ? "" : "\n" + a.Stacktrace));
				return new Ch.WriteErrorOutput();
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

			On<Ch.GameRequestsSendArgs>(241, (call, a) => {
				var sender = call.User;
				foreach (string recipient in a.RequestRecipients ?? new List<string>()) {
					Account to;
					if (!accounts.TryGetValue(recipient, out to))
						throw Refused.With(ErrorCode.UnknownUser, "Unknown recipient " + recipient);
					to.Requests.Add(new Ch.WaitingGameRequest { Id = "request" + (++nextRequest), Type = a.RequestType, SenderUserId = sender.Id, Created = UnixMillis(DateTime.UtcNow), Data = a.RequestData });
				}
				return new Ch.GameRequestsSendOutput();
			});
			On<Ch.GameRequestsRefreshArgs>(244, (call, a) => {
				var requests = call.User.Requests;
				return new Ch.GameRequestsRefreshOutput { Requests = requests.GetRange(0, Math.Min(100, requests.Count)), MoreRequestsWaiting = requests.Count > 100 };
			});
			On<Ch.GameRequestsDeleteArgs>(247, (call, a) => {
				var requests = call.User.Requests;
				requests.RemoveAll(r => (a.RequestIds ?? new List<string>()).Contains(r.Id));
				return new Ch.GameRequestsDeleteOutput { Requests = requests.GetRange(0, Math.Min(100, requests.Count)), MoreRequestsWaiting = requests.Count > 100 };
			});

			// Friends and ignored users always come back empty here, unlike Player.IO's social
			// refresh, which returns the user's actual friends and ignore list; only the caller's
			// own profile is built from the account.
			On<Ch.SocialRefreshArgs>(601, (call, a) => new Ch.SocialRefreshOutput { MyProfile = Profile(call.User), Friends = new List<Ch.Profile>(), Ignored = new List<string>() });
			On<Ch.SocialLoadProfilesArgs>(604, (call, a) => {
				var profiles = new List<Ch.Profile>();
				foreach (string id in a.UserIds ?? new List<string>()) {
					Account user;
					if (accounts.TryGetValue(id, out user))
						profiles.Add(Profile(user));
				}
				return new Ch.SocialLoadProfilesOutput { Profiles = profiles };
			});

			On<Ch.PartnerPayTriggerArgs>(200, (call, a) => {
				call.User.Events.Add("partner pay " + a.Key + " x" + a.Count);
				return new Ch.PartnerPayTriggerOutput();
			});
			On<Ch.PartnerPaySetTagArgs>(203, (call, a) => {
				call.User.PartnerId = a.PartnerId;
				return new Ch.PartnerPaySetTagOutput();
			});
		}
	}
}
