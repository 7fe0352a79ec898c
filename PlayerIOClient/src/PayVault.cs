/*
 * Declares the vault contract as abstract members. Coins and Items are read synchronously. Every
 * other operation is asynchronous and reports through a success callback or a PlayerIOError
 * callback.
 */
using System.Collections.Generic;

namespace PlayerIOClient {
	/// <summary>
	/// The user's vault: coins and items, and the calls that change them. Coins and Items can be
	/// read once Refresh (or any call that changes the vault) has loaded it.
	/// </summary>
	public abstract class PayVault {
		public abstract int Coins { get; }
		public abstract VaultItem[] Items { get; }
		public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// page and pageSize select a slice of the history, and the entries arrive as an array
		/// through successCallback.
		/// </summary>
		public abstract void ReadHistory(uint page, uint pageSize, Callback<PayVaultHistoryEntry[]> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// coinAmount is unsigned, so the direction of the change comes from calling Credit or
		/// Debit, not from a sign.
		/// </summary>
		public abstract void Credit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void Debit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Consume takes VaultItem instances, such as those in Items. Buy and Give take BuyItemInfo
		/// descriptions of the items instead.
		/// </summary>
		public abstract void Consume(VaultItem[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void Buy(bool storeItems, BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void Give(BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// The provider name and argument dictionaries are handed to the implementation, and the
		/// result comes back as a string dictionary.
		/// </summary>
		public abstract void GetBuyCoinsInfo(string provider, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void GetBuyDirectInfo(string provider, Dictionary<string, string> purchaseArguments, BuyItemInfo[] items, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void UseBuyInfo(string provider, Dictionary<string, string> providerArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);
	}
}
