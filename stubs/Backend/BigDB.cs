// Stand-in for the game's backend server: its object database (BigDB). Tables of objects with
// versions, kept in memory, and the indexes that the game queries.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;
using SharedGameData;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>
		/// A stored object: its key, version and properties (in the client's wire form).
		/// </summary>
		internal class StoredObject
		{
			public string Key;
			public int Version;
			public List<Ch.PropertyUpdate> Properties = new List<Ch.PropertyUpdate>();
		}

		/// <summary>
		/// An index: the properties it orders by, and which of them run from high to low.
		/// </summary>
		class IndexDefinition
		{
			public string[] Properties;
			public bool[] Descending;
		}

		readonly Dictionary<string, Dictionary<string, StoredObject>> tables = new Dictionary<string, Dictionary<string, StoredObject>>();
		int nextKey;

		/// <summary>
		/// The indexes the game queries (SharedGameData's Constants): the day's best scores of a
		/// level, and the newest percentile ranges of a level.
		/// </summary>
		static readonly Dictionary<string, IndexDefinition> indexes = new Dictionary<string, IndexDefinition> {
			{ Constants.TABLE_NAME_PERCENTILE_LEADERBOARD + "/" + Constants.INDEX_NAME_PERCENTILE_LEADERBOARD_LEVEL_HIGH_SCORES, new IndexDefinition { Properties = new[] { "level", "date", "score" }, Descending = new[] { false, true, true } } },
			{ Constants.TABLE_NAME_PERCENTILE_RANGES + "/" + Constants.INDEX_NAME_PERCENTILE_RANGE_LOOKUP, new IndexDefinition { Properties = new[] { "level", "date" }, Descending = new[] { false, true } } },
		};

		internal Dictionary<string, StoredObject> Table(string name)
		{
			Dictionary<string, StoredObject> table;
			if (!tables.TryGetValue(name, out table))
				tables[name] = table = new Dictionary<string, StoredObject>();
			return table;
		}

		internal StoredObject Find(string table, string key)
		{
			StoredObject obj;
			return key != null && Table(table).TryGetValue(key, out obj) ? obj : null;
		}

		/// <summary>
		/// Stores a new object (a null key gets a fresh one).
		/// </summary>
		internal StoredObject Create(string table, string key, List<Ch.PropertyUpdate> properties)
		{
			var obj = new StoredObject { Key = key ?? "obj" + (++nextKey), Version = 1, Properties = properties ?? new List<Ch.PropertyUpdate>() };
			Table(table)[obj.Key] = obj;
			return obj;
		}

		/// <summary>
		/// Stores an object made with the client library's DatabaseObject (converted by the
		/// library's own code) under table and key, replacing what was there.
		/// </summary>
		internal void Put(string table, string key, DatabaseObject obj)
		{
			var properties = BigDBImpl.GetProperties(new BuyItemInfo(key) { Core = obj.Core });
			var stored = Find(table, key);
			if (stored == null) {
				Create(table, key, properties);
			} else {
				stored.Version++;
				stored.Properties = properties;
			}
		}

		/// <summary>
		/// A record of SharedGameData as a DatabaseObject (its Save).
		/// </summary>
		internal static DatabaseObject Saved(BaseData record)
		{
			var obj = new DatabaseObject();
			record.SaveToDatabaseObject(obj);
			return obj;
		}

		/// <summary>
		/// The stored object under table and key as a DatabaseObject, or null.
		/// </summary>
		internal DatabaseObject Get(string table, string key)
		{
			var stored = Find(table, key);
			return stored == null ? null : new LoadedDatabaseObject(new ObjectPropertyProvider(stored.Properties));
		}

		/// <summary>
		/// A stored record of SharedGameData (its Load), or null.
		/// </summary>
		internal T Get<T>(string table, string key) where T : BaseData, new()
		{
			var obj = Get(table, key);
			if (obj == null)
				return null;
			var record = new T();
			record.LoadFromDatabaseObject(obj);
			return record;
		}

		/// <summary>
		/// The game's tuning objects, read at login (EVTALIALogin): "GameSettings" holds the
		/// settings (GameSettingsServerData's defaults) in its first child; no sales and no events.
		/// </summary>
		void TuningData()
		{
			Put(Constants.TABLE_NAME_TUNING_DATA, Constants.TABLE_KEY_GAMESETTINGS_DATA, new DatabaseObject().Set("Default", Saved(new GameSettingsServerData())));
			Put(Constants.TABLE_NAME_TUNING_DATA, "AllSales", new DatabaseObject());
			Put(Constants.TABLE_NAME_TUNING_DATA, "AllEvents", new DatabaseObject());
		}

		/// <summary>
		/// The game settings as the game reads them: the first child of TuningData/GameSettings.
		/// </summary>
		GameSettingsServerData GameSettings()
		{
			var settings = new GameSettingsServerData();
			var obj = Get(Constants.TABLE_NAME_TUNING_DATA, Constants.TABLE_KEY_GAMESETTINGS_DATA);
			foreach (var child in obj ?? new DatabaseObject()) {
				settings.LoadFromDatabaseObject((DatabaseObject)child.Value);
				break;
			}
			return settings;
		}

		static Ch.ObjectItem Item(StoredObject obj)
		{
			return new Ch.ObjectItem { Key = obj.Key, Version = obj.Version.ToString(), Properties = obj.Properties };
		}

		/// <summary>
		/// BigDB: create (82), load (85), save changes (88), delete (91), load matching (94), load
		/// range (97), delete range (100), the player object (103).
		/// </summary>
		void BigDBMethods()
		{
			TuningData();
			On<Ch.ObjectWriteRequest>(82, (call, a) => {
				var created = new List<Ch.ObjectItem>();
				foreach (var o in a.Objects ?? new List<Ch.ObjectNew>()) {
					var obj = Find(o.Table, o.Key);
					if (obj != null && !a.LoadExisting)
						throw Refused.With(ErrorCode.InvalidArgument, "An object with the key " + o.Key + " already exists in " + o.Table);
					created.Add(Item(obj ?? Create(o.Table, o.Key, o.Properties)));
				}
				return new Ch.ObjectWriteResponse { Objects = created };
			});
			On<Ch.ObjectGetRequest>(85, (call, a) => {
				var found = new List<Ch.ObjectItem>();
				foreach (var id in a.ObjectIds ?? new List<Ch.ObjectId>())
					foreach (string key in id.Keys ?? new List<string>()) {
						var obj = Find(id.Table, key);
						if (obj != null)
							found.Add(Item(obj));
					}
				return new Ch.ObjectGetResponse { Objects = found };
			});
			On<Ch.ObjectBulkRequest>(88, (call, a) => {
				var changesets = a.Changesets ?? new List<Ch.ObjectChanges>();
				foreach (var change in changesets) {
					var obj = Find(change.Table, change.Key);
					if (obj == null && !a.CreateIfMissing)
						throw Refused.With(ErrorCode.InvalidArgument, "No object with the key " + change.Key + " in " + change.Table);
					if (obj != null && change.OnlyIfVersion != null && change.OnlyIfVersion != obj.Version.ToString())
						throw Refused.With(ErrorCode.StaleVersion, "The object " + change.Key + " in " + change.Table + " has changed since it was loaded");
				}
				var versions = new List<string>();
				foreach (var change in changesets) {
					var obj = Find(change.Table, change.Key);
					if (obj == null) {
						obj = Create(change.Table, change.Key, null);
					} else {
						obj.Version++;
						if (change.FullOverwrite)
							obj.Properties = new List<Ch.PropertyUpdate>();
					}
					obj.Properties = Apply(obj.Properties, change.Changes, p => p.Name, p => p.Value, (n, v) => new Ch.PropertyUpdate { Name = n, Value = v });
					versions.Add(obj.Version.ToString());
				}
				return new Ch.ObjectBulkResponse { Versions = versions };
			});
			On<Ch.DeleteObjectsArgs>(91, (call, a) => {
				foreach (var id in a.ObjectIds ?? new List<Ch.ObjectId>())
					foreach (string key in id.Keys ?? new List<string>())
						Table(id.Table).Remove(key);
				return new Ch.DeleteObjectsOutput();
			});
			On<Ch.LoadMatchingObjectsArgs>(94, (call, a) => new Ch.LoadMatchingObjectsOutput { Objects = Range(a.Table, a.Index, a.IndexValue, a.IndexValue, a.Limit).ConvertAll(Item) });
			On<Ch.LoadIndexRangeArgs>(97, (call, a) => new Ch.LoadIndexRangeOutput { Objects = Range(a.Table, a.Index, a.StartIndexValue, a.StopIndexValue, a.Limit).ConvertAll(Item) });
			On<Ch.DeleteIndexRangeArgs>(100, (call, a) => {
				foreach (var obj in Range(a.Table, a.Index, a.StartIndexValue, a.StopIndexValue, 0))
					Table(a.Table).Remove(obj.Key);
				return new Ch.DeleteIndexRangeOutput();
			});
			On<Ch.LoadMyPlayerObjectArgs>(103, (call, a) => {
				var user = call.User;
				return new Ch.LoadMyPlayerObjectOutput { PlayerObject = Item(Find("PlayerObjects", user.Id) ?? Create("PlayerObjects", user.Id, null)) };
			});
		}

		/// <summary>
		/// Applies a change list: a null value deletes, an object or array value merges into a
		/// stored one of the same type, any other value replaces.
		/// </summary>
		static List<T> Apply<T, K>(List<T> items, List<T> changes, Func<T, K> key, Func<T, Ch.Value> value, Func<K, Ch.Value, T> make)
		{
			items = items ?? new List<T>();
			foreach (T change in changes ?? new List<T>()) {
				int i = items.FindIndex(item => key(item).Equals(key(change)));
				Ch.Value old = i < 0 ? null : value(items[i]), now = value(change);
				if (now != null && old != null && old.ValueType == now.ValueType && now.ValueType == Ch.PropertyType.Obj)
					old.ObjectProperties = Apply(old.ObjectProperties, now.ObjectProperties, p => p.Name, p => p.Value, (n, v) => new Ch.PropertyUpdate { Name = n, Value = v });
				else if (now != null && old != null && old.ValueType == now.ValueType && now.ValueType == Ch.PropertyType.Array)
					old.ArrayProperties = Apply(old.ArrayProperties, now.ArrayProperties, p => p.Index, p => p.Value, (n, v) => new Ch.ArrayUpdate { Index = n, Value = v });
				else if (now == null && i >= 0)
					items.RemoveAt(i);
				else if (now != null && i >= 0)
					items[i] = make(key(change), now);
				else if (now != null)
					items.Add(make(key(change), now));
			}
			return items;
		}

		/// <summary>
		/// The objects of a table whose index values lie between start and stop (each a leading
		/// part of the index's values, in index order), sorted by the index; limit 0 takes all.
		/// </summary>
		List<StoredObject> Range(string table, string index, List<Ch.Value> start, List<Ch.Value> stop, int limit)
		{
			IndexDefinition definition;
			if (!indexes.TryGetValue(table + "/" + index, out definition))
				throw Refused.With(ErrorCode.InvalidArgument, "The table " + table + " has no index " + index);
			var found = new List<KeyValuePair<Ch.Value[], StoredObject>>();
			foreach (var obj in Table(table).Values) {
				var values = new Ch.Value[definition.Properties.Length];
				for (int i = 0; i < values.Length; i++)
					values[i] = Property(obj.Properties, definition.Properties[i]);
				if (Array.IndexOf(values, null) < 0 && Compare(values, start, definition) >= 0 && Compare(values, stop, definition) <= 0)
					found.Add(new KeyValuePair<Ch.Value[], StoredObject>(values, obj));
			}
			found.Sort((x, y) => Compare(x.Key, new List<Ch.Value>(y.Key), definition));
			var result = found.ConvertAll(f => f.Value);
			return limit > 0 && result.Count > limit ? result.GetRange(0, limit) : result;
		}

		internal static Ch.Value Property(List<Ch.PropertyUpdate> properties, string name)
		{
			var property = properties == null ? null : properties.Find(p => p.Name == name);
			return property == null ? null : property.Value;
		}

		/// <summary>
		/// Compares index values with a leading part of them, in index order.
		/// </summary>
		static int Compare(Ch.Value[] values, List<Ch.Value> part, IndexDefinition definition)
		{
			for (int i = 0; part != null && i < part.Count && i < values.Length; i++) {
				int c = Compare(values[i], part[i]);
				if (c != 0)
					return definition.Descending[i] ? -c : c;
			}
			return 0;
		}

		static int Compare(Ch.Value a, Ch.Value b)
		{
			if (a.ValueType == Ch.PropertyType.String || b.ValueType == Ch.PropertyType.String)
				return string.CompareOrdinal(a.ValueType == Ch.PropertyType.String ? a.String : "", b.ValueType == Ch.PropertyType.String ? b.String : "");
			return Number(a).CompareTo(Number(b));
		}

		static double Number(Ch.Value v)
		{
			switch (v.ValueType) {
				case Ch.PropertyType.Int: return v.Int;
				case Ch.PropertyType.UInt: return v.UInt;
				case Ch.PropertyType.Long: return v.Long;
				case Ch.PropertyType.Bool: return v.Bool ? 1 : 0;
				case Ch.PropertyType.Float: return v.Float;
				case Ch.PropertyType.Double: return v.Double;
				case Ch.PropertyType.DateTime: return v.DateTime;
				default: return 0;
			}
		}
	}
}
