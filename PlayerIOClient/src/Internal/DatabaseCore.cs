using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The values of a DatabaseObject (T = string, keyed by name) or a DatabaseArray (T = int,
	/// keyed by index), with the save state BigDBImpl keeps on it. A property path is the keys
	/// joined by dots, like "inventory.items.3.name"; each part is turned into a key by the
	/// provider of the object or array it indexes. Public only as the type of VaultItem's
	/// constructor parameter; its members are the library's own.
	/// </summary>
	public class DatabaseCore<T>
	{
		private readonly InitialValueProvider<T> provider;
		private readonly Dictionary<T, DbValue> properties = new Dictionary<T, DbValue>();

		/// <summary>
		/// Set while a save of this object is on its way; BigDBImpl holds back later saves until it
		/// clears.
		/// </summary>
		internal bool IsSaving;
		/// <summary>
		/// The properties as the server last accepted them (a List of PropertyUpdate), for diffing.
		/// </summary>
		internal object ServerState;
		/// <summary>
		/// The version the server gave the object on its last load or save.
		/// </summary>
		internal string Version;

		internal DatabaseCore(InitialValueProvider<T> provider)
		{
			this.provider = provider;
			provider.AddInitialValues(properties);
		}

		internal IDictionary<T, DbValue> Properties { get { return properties; } }

		internal static DatabaseCore<string> GetCore(DatabaseObject obj) { return obj.Core; }
		internal static DatabaseCore<int> GetCore(DatabaseArray arr) { return arr.Core; }
		internal static DatabaseCore<string> GetCore(BuyItemInfo item) { return item.Core; }
		internal static string GetVersion(DatabaseObject obj) { return obj.Core.Version; }
		internal static void SetVersion(DatabaseObject obj, string version) { obj.Core.Version = version; }

		/// <summary>
		/// The value at path, or null when it is missing; with mustExist a missing value throws a
		/// PlayerIOError instead.
		/// </summary>
		internal DbValue DeepGet(string path, bool mustExist)
		{
			DbValue value = PerformDeepAction(path, DeepOperation.Get, null);
			if (value == null && mustExist) throw new PlayerIOError(ErrorCode.GeneralError, "Property does not exist: " + path);
			return value;
		}

		/// <summary>
		/// Walks path through nested objects and arrays and gets, sets or removes the value at its
		/// last part. Get and Remove give null where the path ends early; Set creates the objects
		/// missing on the way and throws where a part of the path holds a plain value. Returns the
		/// value got, set or removed.
		/// </summary>
		internal DbValue PerformDeepAction(string path, DeepOperation operation, DbValue value)
		{
			string[] parts = path.Split('.');
			object core = this;
			for (int i = 0; i != parts.Length - 1; i++) {
				DbValue step = act(core, parts[i], DeepOperation.Get, null);
				if (step == null) {
					if (operation != DeepOperation.Set) return null;
					step = act(core, parts[i], DeepOperation.Set, new DbValue.ObjectValue(new DatabaseObject()));
				}
				if (step.Type == DbValueType.Obj) core = step.GetObject().Core;
				else if (step.Type == DbValueType.Array) core = step.GetArray().Core;
				else if (operation == DeepOperation.Get || operation == DeepOperation.Remove) return null;
				else throw new PlayerIOError(ErrorCode.GeneralError, "The property '" + parts[i] + "' in '" + path + "' is neither an object nor an array");
			}
			return act(core, parts[parts.Length - 1], operation, value);
		}

		private static DbValue act(object core, string part, DeepOperation operation, DbValue value)
		{
			DatabaseCore<string> obj = core as DatabaseCore<string>;
			return obj != null ? obj.act(part, operation, value) : ((DatabaseCore<int>)core).act(part, operation, value);
		}

		private DbValue act(string part, DeepOperation operation, DbValue value)
		{
			T key = provider.MakeKey(part);
			DbValue current;
			properties.TryGetValue(key, out current);
			switch (operation) {
				case DeepOperation.Set: properties[key] = value; return value;
				case DeepOperation.Remove: properties.Remove(key); return current;
				default: return current;
			}
		}

		/// <summary>
		/// Objects print as { name: value ... }, arrays as [ index: value ... ], one property a
		/// line, nested values one tab further in.
		/// </summary>
		internal void ToString(string indention, StringBuilder sb)
		{
			bool isArray = typeof(T) == typeof(int);
			sb.Append(isArray ? "[" : "{").AppendLine();
			foreach (KeyValuePair<T, DbValue> p in properties) {
				sb.Append(indention).Append('\t').Append(p.Key).Append(": ");
				p.Value.ToString(indention + "\t", sb);
				sb.AppendLine();
			}
			sb.Append(indention).Append(isArray ? "]" : "}");
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			ToString("", sb);
			return sb.ToString();
		}
	}
}
