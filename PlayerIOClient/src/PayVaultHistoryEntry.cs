using System;

namespace PlayerIOClient {
	/// <summary>
	/// One entry of the vault's history: a credit, debit, purchase or gift.
	/// </summary>
	public abstract class PayVaultHistoryEntry {
		public abstract string Type { get; }
		public abstract int Amount { get; }
		public abstract DateTime Timestamp { get; }
		public abstract string[] ItemKeys { get; }
		public abstract string Reason { get; }
		public abstract string ProviderTransactionId { get; }
		public abstract string ProviderPrice { get; }
	}
}
