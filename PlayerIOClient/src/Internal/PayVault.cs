/*
 * Client-side vault of coins and items, kept in line with the server through PlayerIOChannel.
 * Refresh, Credit, Debit, Consume, Buy, Give and UseBuyInfo pass the returned contents to
 * readContent before their success callback. readContent replaces the cached version, coin count
 * and item array. Coins and Items throw VaultNotLoaded until such a reply has set currentVersion.
 * The payment-info and history calls forward converted arguments and results and leave the cached
 * state untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PlayerIOClient;


namespace PlayerIOClient.Internal
{
    using helper = ConvertHelper;
    
    class PayVault_InternalImplementation : PayVault
    {
        internal PlayerIOChannel Channel;

        /// <summary>
        /// Non-null only after contents have arrived; it serves as the loaded flag and is sent with
        /// Refresh.
        /// </summary>
        private string currentVersion = null;
        private int coins = 0;
        private VaultItem[] items = null;

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public PayVault_InternalImplementation(PlayerIOChannel channel)
        {
            this.Channel = channel;
        }

        public override string ToString()
        {
            // Items is read without its own check because readContent sets it together with
            // currentVersion.
            return this.currentVersion == null ? "not loaded" : coins + " coins, " + items.Length + " items";
        }
        
        #region Properties
        public override int Coins{
            get
            {
                if (currentVersion == null)
                {
                    throw new PlayerIOError(ErrorCode.VaultNotLoaded, "Cannot access coins before vault has been loaded. Please refresh the vault first");
                }
                return coins;
            }
        }

        public override VaultItem[] Items{
            get
            {
                if (currentVersion == null)
                {
                    throw new PlayerIOError(ErrorCode.VaultNotLoaded, "Cannot access items before vault has been loaded. Please refresh the vault first");
                }
                return items;
            }
        }
        #endregion

        #region private helpers
        private void readContent(PlayerIOChannel.PayVaultContents payVaultContents)
        {
            // A null reply leaves all cached state as it was, including the not-loaded state.
            if (payVaultContents != null)
            {
                currentVersion = payVaultContents.Version;
                coins = payVaultContents.Coins;
                // Each server item becomes a VaultItem whose purchase date is converted from
                // milliseconds since the Unix epoch and whose properties are wrapped in CoreData;
                // a null Items list gives an empty array through ConvertToArray.
                items = ConvertHelper.ConvertToArray(payVaultContents.Items, (PlayerIOChannel.PayVaultItem i) => new VaultItem_InternalImplementation(i.Id, i.ItemKey, FromMilliUnixTime(i.PurchaseDate), new CoreData(i.Properties)));
            }
        }

        internal static DateTime FromMilliUnixTime(long unixtime)
        {
            // For example, 1500 gives 1.5 seconds after the Unix epoch, as a UTC DateTime.
            return epoch.AddMilliseconds(unixtime);
        }

        private static long toMilliUnixTime(DateTime date)
        {
            return (long)(date - epoch).TotalMilliseconds;
        }

        #endregion

        public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Passes the cached version, which is null before the first load.
            Channel.PayVaultRefresh(currentVersion, delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }
        
        public override void ReadHistory(uint page, uint pageSize, Callback<PayVaultHistoryEntry[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultReadHistory(page, pageSize, delegate(List<PlayerIOChannel.PayVaultHistoryEntryMessage> entries)
            {
                if (successCallback != null)
                {
                    // A null entries list yields an empty array, not null.
                    successCallback(ConvertHelper.ConvertToArray(entries, (PlayerIOChannel.PayVaultHistoryEntryMessage h) => new PayVaultHistoryEntry_InternalImplementation(h)));
                }
            }, errorCallback);
        }

        public override void Credit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultCredit(coinAmount, reason, delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        public override void Debit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultDebit(coinAmount, reason, delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        public override void Consume(VaultItem[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultConsume(convert(items), delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        private List<string> convert(VaultItem[] items)
        {
            // Only item ids are sent; a null items array yields an empty list.
            return helper.ConvertAll(items, (VaultItem i) => i.Id);
        }

        public override void Buy(bool storeItems, BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultBuy(convert(items), storeItems, delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        private List<PlayerIOChannel.PayVaultBuyItemInfo> convert(BuyItemInfo[] items)
        {
            // Each BuyItemInfo becomes its item key plus a payload taken from
            // Helpers.GetProperties.
            return ConvertHelper.ConvertAll(items, (BuyItemInfo i) => new PlayerIOChannel.PayVaultBuyItemInfo { ItemKey = i.ItemKey, Payload = Helpers.GetProperties(i)});
        }

        public override void Give(BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultGive(convert(items), delegate(PlayerIOChannel.PayVaultContents content)
            {
                readContent(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        public override void GetBuyCoinsInfo(string provider, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, PlayerIOClient.Callback<PlayerIOError> errorCallback)
        {
            // Passes no item list, unlike GetBuyDirectInfo; the result dictionary goes straight to
            // successCallback.
            Channel.PayVaultPaymentInfo(provider, purchaseArguments, null, successCallback, errorCallback);            
        }

        public override void GetBuyDirectInfo(string provider, Dictionary<string, string> purchaseArguments, BuyItemInfo[] items, Callback<Dictionary<string, string>> successCallback, PlayerIOClient.Callback<PlayerIOError> errorCallback)
        {
            Channel.PayVaultPaymentInfo(provider, purchaseArguments, convert(items), successCallback, errorCallback);            
        }

        public override void UseBuyInfo(string provider, Dictionary<string, string> providerArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Updates the local vault from output.VaultContents before the success callback, so the
            // callback sees the new balance.
            Channel.PayVaultUsePaymentInfo(provider, providerArguments, delegate(PlayerIOChannel.PayVaultUsePaymentInfoOutput output)
            {
                readContent(output.VaultContents);
                if (successCallback != null) {
                    successCallback(DictionaryConverter.Convert(output.ProviderResults));
                }
            }, errorCallback);
        }
    }

    /// <summary>
    /// Adds nothing to VaultItem beyond exposing its constructor.
    /// </summary>
    class VaultItem_InternalImplementation : VaultItem
    {
        public VaultItem_InternalImplementation(string id, string itemKey, DateTime purchaseDate, DatabaseCore<string> core) : 
            base(id, itemKey, purchaseDate, core)
        {}
    }

    class PayVaultHistoryEntry_InternalImplementation : PayVaultHistoryEntry
    {
		/// <summary>
		/// Every property reads through to this message when accessed, so the wrapper copies
		/// nothing at construction.
		/// </summary>
		PlayerIOChannel.PayVaultHistoryEntryMessage entry;
		
		public override string Type { 
			get { 
				return entry.Type; 
			}
		}
		public override int Amount { 
			get { 
				return entry.Amount; 
			}
		}
		public override DateTime Timestamp { 
			get { 
				return PayVault_InternalImplementation.FromMilliUnixTime(entry.Timestamp); 
			}
		}
		public override string[] ItemKeys { 
			get { 
				// Builds a new array on each access; a null key list becomes an empty array.
				return entry.ItemKeys == null ? new string[0] : entry.ItemKeys.ToArray(); 
			}
		}
		public override string Reason { 
			get { 
				return entry.Reason; 
			}
		}
		public override string ProviderTransactionId { 
			get { 
				return entry.ProviderTransactionId; 
			}
		}
		public override string ProviderPrice { 
			get { 
				return entry.ProviderPrice; 
			}
		}

        public PayVaultHistoryEntry_InternalImplementation(PlayerIOChannel.PayVaultHistoryEntryMessage entry)
        {
            this.entry = entry;
        }
        
    }
}
