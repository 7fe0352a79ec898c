using UnityEngine;

/// <summary>
/// Created as bandaid class to allow compilation of base plugin dependencies.
/// </summary>
public class PersistentData
{
	public static PersistentData instance = new PersistentData();

	/// <summary>
	/// Always NotPaused, so IsGameStatePaused always returns false.
	/// </summary>
	public static GameState gameState { get { return GameState.NotPaused; } }


	public static bool IsGameStatePaused()
	{
		return (gameState == GameState.Paused) ? true : false;
	}

	public float GetDeltaVisualTime()
	{
		return Time.deltaTime;
	}
}
