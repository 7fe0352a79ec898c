using System;
using System.Collections.Generic;

/// <summary>
/// Base of the run-time state kept beside a data entry (unlocks, scores, timers). It lives apart
/// from the loaded data, so it stays the same when the data is cleared and loaded again.
/// </summary>
public class NonStaticData
{
	private static Dictionary<Type, Dictionary<int, NonStaticData>> byTypeAndId = new Dictionary<Type, Dictionary<int, NonStaticData>>();

	/// <summary>
	/// The one T for this id, created on first use.
	/// </summary>
	public static T FindById<T>(int id) where T : NonStaticData, new()
	{
		Dictionary<int, NonStaticData> byId;
		if (!byTypeAndId.TryGetValue(typeof(T), out byId))
		{
			byId = new Dictionary<int, NonStaticData>();
			byTypeAndId[typeof(T)] = byId;
		}

		NonStaticData data;
		if (!byId.TryGetValue(id, out data))
		{
			data = new T();
			byId[id] = data;
		}
		return (T)data;
	}
}
