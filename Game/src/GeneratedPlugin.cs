using UnityEngine;

/// <summary>
/// The game's logging calls; each one goes to Unity's log at the same level.
/// </summary>
public static class GeneratedPlugin
{
	public static void DebugLog(object message)
	{
		Debug.Log(message);
	}

	public static void DebugLogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void DebugLogError(object message)
	{
		Debug.LogError(message);
	}
}
