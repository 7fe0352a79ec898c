using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// An array of BigDB values, kept in a DatabaseObject. Indexes may have gaps; Count is the
	/// highest index set plus one.
	/// </summary>
	public class DatabaseArray : IEnumerable<object> {
		internal DatabaseCore<int> Core;

		public DatabaseArray() : this(new KeyBuilderInt()) { }

		internal DatabaseArray(InitialValueProvider<int> provider) {
			Core = new DatabaseCore<int>(provider);
		}

		public int Count {
			get {
				int count = 0;
				foreach (int index in Core.Properties.Keys) count = Math.Max(count, index + 1);
				return count;
			}
		}

		/// <summary>
		/// The value at the index, boxed, or null when there is none.
		/// </summary>
		public object this[int index] { get { DbValue v = get(index, false); return v == null ? null : v.GetAsObject(); } }

		public bool Contains(int index) { return get(index, false) != null; }

		// As DatabaseObject's getters: without a default a missing value throws a PlayerIOError,
		// with one the default is returned; GetBytes, GetObject and GetArray give null.
		public string GetString(int index) { return get(index, true).GetString(); }
		public string GetString(int index, string defaultValue) { DbValue v = get(index, false); return v != null ? v.GetString() : defaultValue; }
		public int GetInt(int index) { return get(index, true).GetInt(); }
		public int GetInt(int index, int defaultValue) { DbValue v = get(index, false); return v != null ? v.GetInt() : defaultValue; }
		public uint GetUInt(int index) { return get(index, true).GetUInt(); }
		public uint GetUInt(int index, uint defaultValue) { DbValue v = get(index, false); return v != null ? v.GetUInt() : defaultValue; }
		public long GetLong(int index) { return get(index, true).GetLong(); }
		public long GetLong(int index, long defaultValue) { DbValue v = get(index, false); return v != null ? v.GetLong() : defaultValue; }
		public bool GetBool(int index) { return get(index, true).GetBool(); }
		public bool GetBool(int index, bool defaultValue) { DbValue v = get(index, false); return v != null ? v.GetBool() : defaultValue; }
		public float GetFloat(int index) { return get(index, true).GetFloat(); }
		public float GetFloat(int index, float defaultValue) { DbValue v = get(index, false); return v != null ? v.GetFloat() : defaultValue; }
		public double GetDouble(int index) { return get(index, true).GetDouble(); }
		public double GetDouble(int index, double defaultValue) { DbValue v = get(index, false); return v != null ? v.GetDouble() : defaultValue; }
		public DateTime GetDateTime(int index) { return get(index, true).GetDateTime(); }
		public DateTime GetDateTime(int index, DateTime defaultValue) { DbValue v = get(index, false); return v != null ? v.GetDateTime() : defaultValue; }
		public byte[] GetBytes(int index) { DbValue v = get(index, false); return v == null ? null : v.GetBytes(); }
		public DatabaseObject GetObject(int index) { DbValue v = get(index, false); return v == null ? null : v.GetObject(); }
		public DatabaseArray GetArray(int index) { DbValue v = get(index, false); return v == null ? null : v.GetArray(); }

		// Each setter stores the value at the index and returns this array; a null string, byte[],
		// object or array removes it.
		public DatabaseArray Set(int index, string value) { return set(index, value == null ? null : new DbValue.StringValue(value)); }
		public DatabaseArray Set(int index, int value) { return set(index, new DbValue.IntValue(value)); }
		public DatabaseArray Set(int index, uint value) { return set(index, new DbValue.UIntValue(value)); }
		public DatabaseArray Set(int index, long value) { return set(index, new DbValue.LongValue(value)); }
		public DatabaseArray Set(int index, bool value) { return set(index, new DbValue.BoolValue(value)); }
		public DatabaseArray Set(int index, float value) { return set(index, new DbValue.FloatValue(value)); }
		public DatabaseArray Set(int index, double value) { return set(index, new DbValue.DoubleValue(value)); }
		public DatabaseArray Set(int index, DateTime value) { return set(index, new DbValue.DateTimeValue(value)); }
		public DatabaseArray Set(int index, byte[] value) { return set(index, value == null ? null : new DbValue.BytesValue(value)); }
		public DatabaseArray Set(int index, DatabaseObject value) { return set(index, value == null ? null : new DbValue.ObjectValue(value)); }
		public DatabaseArray Set(int index, DatabaseArray value) { return set(index, value == null ? null : new DbValue.ArrayValue(value)); }

		public DatabaseArray Remove(int index) { return set(index, null); }

		private DbValue get(int index, bool mustExist) {
			return Core.DeepGet(index.ToString(), mustExist);
		}

		private DatabaseArray set(int index, DbValue value) {
			Core.PerformDeepAction(index.ToString(), value == null ? DeepOperation.Remove : DeepOperation.Set, value);
			return this;
		}

		/// <summary>
		/// The values from index 0 to Count - 1, boxed; null where an index has no value.
		/// </summary>
		public IEnumerator<object> GetEnumerator() {
			int count = Count;
			for (int i = 0; i != count; i++) yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public override string ToString() {
			return Core.ToString();
		}
	}
}
