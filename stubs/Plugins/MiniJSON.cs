// Stand-in for MiniJSON (the Prime31 variant): JSON text to and from Hashtable/ArrayList, with the
// parsing and writing handed to the LitJson package.
using System;
using System.Collections;
using LitJson;

/// <summary>
/// Objects decode to Hashtable, arrays to ArrayList, numbers to double; text that is not a JSON
/// object or array decodes to null.
/// </summary>
public class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			return ToPlain(JsonMapper.ToObject(json));
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object ToPlain(JsonData data)
	{
		if (data == null)
			return null;
		switch (data.GetJsonType())
		{
		case JsonType.Object:
			Hashtable table = new Hashtable();
			foreach (string key in data.Keys)
				table[key] = ToPlain(data[key]);
			return table;
		case JsonType.Array:
			ArrayList list = new ArrayList();
			for (int i = 0; i < data.Count; i++)
				list.Add(ToPlain(data[i]));
			return list;
		case JsonType.String:
			return (string)data;
		case JsonType.Boolean:
			return (bool)data;
		case JsonType.Int:
			return (double)(int)data;
		case JsonType.Long:
			return (double)(long)data;
		case JsonType.Double:
			return (double)data;
		}
		return null;
	}

	/// <summary>
	/// Takes dictionaries, lists, strings, numbers, bools and null; anything else is written as its
	/// ToString() text.
	/// </summary>
	public static string jsonEncode(object json)
	{
		JsonWriter writer = new JsonWriter();
		writer.Validate = false; // LitJson's check refuses a bare value outside an object or array
		Write(writer, json);
		return writer.ToString();
	}

	static void Write(JsonWriter writer, object value)
	{
		if (value == null)
			writer.Write((string)null);
		else if (value is string || value is char)
			writer.Write(value.ToString());
		else if (value is bool)
			writer.Write((bool)value);
		else if (value is IDictionary)
		{
			writer.WriteObjectStart();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(entry.Key.ToString());
				Write(writer, entry.Value);
			}
			writer.WriteObjectEnd();
		}
		else if (value is IList)
		{
			writer.WriteArrayStart();
			foreach (object item in (IList)value)
				Write(writer, item);
			writer.WriteArrayEnd();
		}
		else if (value is float || value is double)
			writer.Write(Convert.ToDouble(value));
		else if (value is decimal)
			writer.Write((decimal)value);
		else if (value is ulong)
			writer.Write((ulong)value);
		else if (value.GetType().IsPrimitive)
			writer.Write(Convert.ToInt64(value));
		else
			writer.Write(value.ToString());
	}
}

public static class MiniJsonExtensions
{
	/// <summary>
	/// Null when the text is not a JSON object.
	/// </summary>
	public static Hashtable hashtableFromJson(this string json)
	{
		return MiniJSON.jsonDecode(json) as Hashtable;
	}
}
