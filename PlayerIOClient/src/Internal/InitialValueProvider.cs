using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Fills a new DatabaseCore with its first values and turns the parts of a property path into
	/// keys (names for objects, indexes for arrays).
	/// </summary>
	internal abstract class InitialValueProvider<T>
	{
		/// <summary>
		/// True when the values come from an object graph received over the channel.
		/// </summary>
		public bool InObjectGraph { get; set; }

		public abstract void AddInitialValues(IDictionary<T, DbValue> dict);

		public abstract T MakeKey(string value);
	}
}
