using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// An object of BigDB: named values (string, int, uint, long, bool, float, double, byte[],
	/// DateTime) and nested objects and arrays. A property expression is a path of names and
	/// array indexes joined by dots, like "stats.best.3". A new DatabaseObject exists only here
	/// until BigDB.CreateObject stores it; objects that BigDB loads or creates can Save.
	/// </summary>
	public class DatabaseObject : IEnumerable<KeyValuePair<string, object>> {
		internal DatabaseCore<string> Core;
		internal BigDB owner;
		internal string table;
		internal string key;
		internal bool createIfMissing;

		public DatabaseObject() : this(new KeyBuilderStr()) { }

		internal DatabaseObject(InitialValueProvider<string> provider) {
			Core = new DatabaseCore<string>(provider);
		}

		/// <summary>
		/// The table the object is stored in; null for an object not in the database.
		/// </summary>
		public string Table { get { return table; } }
		/// <summary>
		/// The object's key in its table; null for an object not in the database.
		/// </summary>
		public string Key { get { return key; } }
		public bool ExistsInDatabase { get { return owner != null; } }

		#region Save

		/// <summary>
		/// Saves the changes made since the object was loaded or last saved, without optimistic
		/// locks.
		/// </summary>
		public void Save(Callback successCallback, Callback<PlayerIOError> errorCallback) {
			Save(false, false, successCallback, errorCallback);
		}

		/// <summary>
		/// Queues the save on the object's BigDB. With useOptimisticLocks the save fails with
		/// StaleVersion when the stored object changed since it was loaded; with fullOverwrite
		/// the stored object is replaced by this one instead of getting only the changes.
		/// </summary>
		public void Save(bool useOptimisticLocks, bool fullOverwrite, Callback successCallback, Callback<PlayerIOError> errorCallback) {
			if (owner == null) throw new PlayerIOError(ErrorCode.GeneralError, "You can only save database objects that exists in the database");
			owner.InternalDoSaveChanges(useOptimisticLocks, fullOverwrite, createIfMissing, new DatabaseObject[] { this }, successCallback, errorCallback);
		}

		#endregion

		#region Get

		/// <summary>
		/// The number of top-level properties.
		/// </summary>
		public int Count { get { return Core.Properties.Count; } }

		/// <summary>
		/// The names of the top-level properties.
		/// </summary>
		public ICollection<string> Properties { get { return Core.Properties.Keys; } }

		/// <summary>
		/// The value at the path, boxed, or null when it is missing.
		/// </summary>
		public object this[string propertyExpression] { get { return GetValue(propertyExpression); } }

		public bool Contains(string propertyExpression) {
			return Core.PerformDeepAction(propertyExpression, DeepOperation.Get, null) != null;
		}

		public object GetValue(string propertyExpression) {
			DbValue val = Core.DeepGet(propertyExpression, false);
			return val == null ? null : val.GetAsObject();
		}

		// The getters without a default throw a PlayerIOError when the property is missing or of
		// another type; those with a default return it when the property is missing (and still
		// throw for another type). GetBytes, GetObject and GetArray give null when it is missing.
		public string GetString(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetString(); }
		public string GetString(string propertyExpression, string defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetString() : defaultValue; }
		public int GetInt(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetInt(); }
		public int GetInt(string propertyExpression, int defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetInt() : defaultValue; }
		public uint GetUInt(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetUInt(); }
		public uint GetUInt(string propertyExpression, uint defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetUInt() : defaultValue; }
		public long GetLong(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetLong(); }
		public long GetLong(string propertyExpression, long defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetLong() : defaultValue; }
		public bool GetBool(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetBool(); }
		public bool GetBool(string propertyExpression, bool defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetBool() : defaultValue; }
		public float GetFloat(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetFloat(); }
		public float GetFloat(string propertyExpression, float defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetFloat() : defaultValue; }
		public double GetDouble(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetDouble(); }
		public double GetDouble(string propertyExpression, double defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetDouble() : defaultValue; }
		public DateTime GetDateTime(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetDateTime(); }
		public DateTime GetDateTime(string propertyExpression, DateTime defaultValue) { DbValue v = Core.DeepGet(propertyExpression, false); return v != null ? v.GetDateTime() : defaultValue; }
		public byte[] GetBytes(string propertyExpression) { DbValue v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetBytes(); }
		public DatabaseObject GetObject(string propertyExpression) { DbValue v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetObject(); }
		public DatabaseArray GetArray(string propertyExpression) { DbValue v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetArray(); }

		#endregion

		#region Set

		// Each setter stores the value at the path, creating the objects missing on the way, and
		// returns this object. A null string, byte[], object or array removes the property.
		public DatabaseObject Set(string propertyExpression, string value) { return set(propertyExpression, value == null ? null : new DbValue.StringValue(value)); }
		public DatabaseObject Set(string propertyExpression, int value) { return set(propertyExpression, new DbValue.IntValue(value)); }
		public DatabaseObject Set(string propertyExpression, uint value) { return set(propertyExpression, new DbValue.UIntValue(value)); }
		public DatabaseObject Set(string propertyExpression, long value) { return set(propertyExpression, new DbValue.LongValue(value)); }
		public DatabaseObject Set(string propertyExpression, bool value) { return set(propertyExpression, new DbValue.BoolValue(value)); }
		public DatabaseObject Set(string propertyExpression, float value) { return set(propertyExpression, new DbValue.FloatValue(value)); }
		public DatabaseObject Set(string propertyExpression, double value) { return set(propertyExpression, new DbValue.DoubleValue(value)); }
		public DatabaseObject Set(string propertyExpression, DateTime value) { return set(propertyExpression, new DbValue.DateTimeValue(value)); }
		public DatabaseObject Set(string propertyExpression, byte[] value) { return set(propertyExpression, value == null ? null : new DbValue.BytesValue(value)); }
		public DatabaseObject Set(string propertyExpression, DatabaseObject value) { return set(propertyExpression, value == null ? null : new DbValue.ObjectValue(value)); }
		public DatabaseObject Set(string propertyExpression, DatabaseArray value) { return set(propertyExpression, value == null ? null : new DbValue.ArrayValue(value)); }

		private DatabaseObject set(string propertyExpression, DbValue value) {
			Core.PerformDeepAction(propertyExpression, value == null ? DeepOperation.Remove : DeepOperation.Set, value);
			return this;
		}

		/// <summary>
		/// Removes the value at the path; a missing one is left as it is.
		/// </summary>
		public DatabaseObject Remove(string propertyExpression) {
			return set(propertyExpression, null);
		}

		#endregion

		/// <summary>
		/// The top-level properties with their values boxed (nested objects and arrays as
		/// DatabaseObject and DatabaseArray), in the order they were added.
		/// </summary>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() {
			foreach (KeyValuePair<string, DbValue> pair in Core.Properties) {
				yield return new KeyValuePair<string, object>(pair.Key, pair.Value.GetAsObject());
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public override string ToString() {
			return (key != null ? table + "/" + key + " " : "") + Core.ToString();
		}
	}
}
