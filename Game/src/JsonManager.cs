using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's data tables. Load reads every .json file under JsonFolder.JSON_ROOT_FOLDER (beside the
/// Assets folder of the running game) into the data classes that the wrappers in
/// GeneratedJsonTypes hold, and files each ManagedEntry by id under its own type and every base
/// type up to ManagedEntry. A file is named after its data class (NonSync/SceneToBuildData.json),
/// or lies in a folder named after it when a class has more than one data set
/// (RemoteSync/ListData/StoreList.json). The tables load on first use.
/// </summary>
public static class JsonManager
{
	private static Dictionary<Type, Dictionary<int, ManagedEntry>> managedEntries = new Dictionary<Type, Dictionary<int, ManagedEntry>>();
	private static Dictionary<string, object> jsonData = new Dictionary<string, object>();
	private static Dictionary<Type, object> dataByType = new Dictionary<Type, object>();
	private static bool loaded;

	/// <summary>
	/// Entries by type, then by id.
	/// </summary>
	public static Dictionary<Type, Dictionary<int, ManagedEntry>> ManagedEntriesDictionary
	{
		get
		{
			EnsureLoaded();
			return managedEntries;
		}
	}

	/// <summary>
	/// Data sets by the path of their file from the game's root, e.g.
	/// "Assets/Json/RemoteSync/ListData/StoreList.json".
	/// </summary>
	public static IDictionary<string, object> JsonData
	{
		get
		{
			EnsureLoaded();
			return jsonData;
		}
	}

	public static void Load()
	{
		Clear();
		loaded = true;

		// Every entry type of every data class gets a table, empty when no file has such entries.
		Dictionary<string, Type> dataTypes = new Dictionary<string, Type>();
		foreach (Type wrapper in GeneratedJsonTypes.types)
		{
			Type dataType = wrapper.GetField("data").FieldType;
			dataTypes[dataType.Name] = dataType;
			foreach (FieldInfo field in dataType.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type elementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : null;
				for (Type t = elementType; t != null && typeof(ManagedEntry).IsAssignableFrom(t); t = t.BaseType)
				{
					TableOf(t);
				}
			}
		}

		string root = Path.Combine(Path.GetDirectoryName(Application.dataPath), JsonFolder.JSON_ROOT_FOLDER);
		if (!Directory.Exists(root))
		{
			GeneratedPlugin.DebugLogError("no data folder " + root);
			return;
		}

		string[] files = Directory.GetFiles(root, "*.json", SearchOption.AllDirectories);
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			Type type;
			if (!dataTypes.TryGetValue(Path.GetFileNameWithoutExtension(file), out type) &&
				!dataTypes.TryGetValue(Path.GetFileName(Path.GetDirectoryName(file)), out type))
			{
				GeneratedPlugin.DebugLogWarning("no data class for " + file);
				continue;
			}

			object data;
			try
			{
				data = ToValue(JsonMapper.ToObject(File.ReadAllText(file)), type);
			}
			catch (Exception e)
			{
				throw new FormatException(file + ": " + e.Message, e);
			}

			jsonData[JsonFolder.JSON_ROOT_FOLDER + "/" + Path.GetRelativePath(root, file).Replace('\\', '/')] = data;
			if (!dataByType.ContainsKey(type))
			{
				dataByType[type] = data;
			}
			AddEntries(data);
		}
	}

	/// <summary>
	/// Drops the tables; the next use loads them again.
	/// </summary>
	public static void Clear()
	{
		managedEntries.Clear();
		jsonData.Clear();
		dataByType.Clear();
		loaded = false;
	}

	/// <summary>
	/// The (first) data set of this data class, or null.
	/// </summary>
	public static object GetJsonData(Type type)
	{
		EnsureLoaded();
		object data;
		dataByType.TryGetValue(type, out data);
		return data;
	}

	/// <summary>
	/// The entry with this id if it is a T; otherwise null, with a warning.
	/// </summary>
	public static T GetItem<T>(int id) where T : ManagedEntry
	{
		T item = GetItemNoWarn<T>(id);
		if (item == null)
		{
			GeneratedPlugin.DebugLogWarning("no " + typeof(T).Name + " with id " + id);
		}
		return item;
	}

	/// <summary>
	/// The entry with this id if it is a T; otherwise null.
	/// </summary>
	public static T GetItemNoWarn<T>(int id) where T : ManagedEntry
	{
		Dictionary<int, ManagedEntry> byId;
		ManagedEntry entry;
		if (ManagedEntriesDictionary.TryGetValue(typeof(T), out byId) && byId.TryGetValue(id, out entry))
		{
			return entry as T;
		}
		return null;
	}

	private static void EnsureLoaded()
	{
		if (!loaded)
		{
			Load();
		}
	}

	/// <summary>
	/// Files the entries held in the data set's lists (its "entries", for most classes).
	/// </summary>
	private static void AddEntries(object data)
	{
		foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			IEnumerable list = field.GetValue(data) as IEnumerable;
			if (list == null || list is string)
			{
				continue;
			}
			foreach (object o in list)
			{
				ManagedEntry entry = o as ManagedEntry;
				if (entry == null)
				{
					continue;
				}
				for (Type t = entry.GetType(); typeof(ManagedEntry).IsAssignableFrom(t); t = t.BaseType)
				{
					Dictionary<int, ManagedEntry> byId = TableOf(t);
					if (t == typeof(ManagedEntry) && byId.ContainsKey(entry.id))
					{
						GeneratedPlugin.DebugLogWarning("two entries with id " + entry.id + ": " + byId[entry.id].GetType().Name + " and " + entry.GetType().Name);
					}
					byId[entry.id] = entry;
				}
			}
		}
	}

	private static Dictionary<int, ManagedEntry> TableOf(Type type)
	{
		Dictionary<int, ManagedEntry> byId;
		if (!managedEntries.TryGetValue(type, out byId))
		{
			byId = new Dictionary<int, ManagedEntry>();
			managedEntries[type] = byId;
		}
		return byId;
	}

	/// <summary>
	/// Maps parsed JSON onto a value of the given type: objects by public field name, arrays and
	/// lists, enums by name or number, a ManagedEntryRef as its bare id, an AssetManagerRef or
	/// RemoteSyncFolderRef as its bare name or path.
	/// </summary>
	private static object ToValue(JsonData json, Type type)
	{
		if (json == null)
		{
			return null;
		}
		if (type == typeof(string))
		{
			return json.IsString ? (string)json : json.ToString();
		}
		if (type == typeof(ManagedEntryRef) && !json.IsObject)
		{
			return new ManagedEntryRef(Convert.ToInt32(Number(json), CultureInfo.InvariantCulture));
		}
		if (type == typeof(AssetManagerRef) && json.IsString)
		{
			return new AssetManagerRef((string)json);
		}
		if (type == typeof(RemoteSyncFolderRef) && json.IsString)
		{
			return new RemoteSyncFolderRef((string)json);
		}
		if (type.IsEnum)
		{
			return json.IsString ? Enum.Parse(type, (string)json) : Enum.ToObject(type, Convert.ToInt64(Number(json), CultureInfo.InvariantCulture));
		}
		if (type == typeof(bool))
		{
			return (bool)json;
		}
		if (type.IsPrimitive)
		{
			return Convert.ChangeType(Number(json), type, CultureInfo.InvariantCulture);
		}
		if (type.IsArray)
		{
			Type elementType = type.GetElementType();
			Array array = Array.CreateInstance(elementType, json.Count);
			for (int i = 0; i < json.Count; i++)
			{
				array.SetValue(ToValue(json[i], elementType), i);
			}
			return array;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			Type elementType = type.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(type);
			for (int i = 0; i < json.Count; i++)
			{
				list.Add(ToValue(json[i], elementType));
			}
			return list;
		}
		if (json.IsObject)
		{
			object o = Activator.CreateInstance(type);
			foreach (string key in json.Keys)
			{
				FieldInfo field = type.GetField(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (field == null || !field.IsPublic && !field.IsDefined(typeof(SerializeField), false) || field.IsDefined(typeof(NonSerializedAttribute), false))
				{
					throw new FormatException(type.Name + " has no field " + key);
				}
				field.SetValue(o, ToValue(json[key], field.FieldType));
			}
			Defaults(o, 0);
			return o;
		}
		throw new FormatException("can't read " + json.ToJson() + " as " + type.Name);
	}

	/// <summary>
	/// As Unity's serializer leaves no serialized field null: a field the file leaves out that is
	/// still null gets an empty array or list, or a new instance of its [Serializable] class (to
	/// Unity's depth of 7).
	/// </summary>
	private static void Defaults(object o, int depth)
	{
		foreach (FieldInfo field in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (field.GetValue(o) != null || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || depth >= 7)
			{
				continue;
			}
			if (type.IsArray)
			{
				field.SetValue(o, Array.CreateInstance(type.GetElementType(), 0));
			}
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				field.SetValue(o, Activator.CreateInstance(type));
			}
			else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object value = Activator.CreateInstance(type);
				field.SetValue(o, value);
				Defaults(value, depth + 1);
			}
		}
	}

	private static object Number(JsonData json)
	{
		if (json.IsInt)
		{
			return (int)json;
		}
		if (json.IsLong)
		{
			return (long)json;
		}
		if (json.IsDouble)
		{
			return (double)json;
		}
		return double.Parse((string)json, CultureInfo.InvariantCulture);
	}
}
