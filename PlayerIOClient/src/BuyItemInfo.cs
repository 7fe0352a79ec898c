using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// An item to buy or give through PayVault: its key in the PayVaultItems table and the
	/// properties to store on the vault item.
	/// </summary>
	public class BuyItemInfo {
		internal DatabaseCore<string> Core = new DatabaseCore<string>(new KeyBuilderStr());

		public string ItemKey { get; private set; }

		public BuyItemInfo(string itemKey) {
			ItemKey = itemKey;
		}

		/// <summary>
		/// Sets a property of the item; the value is a string, int, uint, long, bool, float,
		/// double, byte[] or DateTime.
		/// </summary>
		public BuyItemInfo Set(string propertyExpression, object value) {
			DbValue v;
			if (value is string) v = new DbValue.StringValue((string)value);
			else if (value is int) v = new DbValue.IntValue((int)value);
			else if (value is uint) v = new DbValue.UIntValue((uint)value);
			else if (value is long) v = new DbValue.LongValue((long)value);
			else if (value is bool) v = new DbValue.BoolValue((bool)value);
			else if (value is float) v = new DbValue.FloatValue((float)value);
			else if (value is double) v = new DbValue.DoubleValue((double)value);
			else if (value is byte[]) v = new DbValue.BytesValue((byte[])value);
			else if (value is DateTime) v = new DbValue.DateTimeValue((DateTime)value);
			else throw new PlayerIOError(ErrorCode.InvalidArgument, "A vault item property can't hold " + (value == null ? "null" : value.GetType().Name));
			Core.PerformDeepAction(propertyExpression, DeepOperation.Set, v);
			return this;
		}
	}
}
