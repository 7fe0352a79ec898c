using UnityEngine;

/// <summary>
/// Created as bandaid class to allow compilation of base plugin dependencies.
/// </summary>

public class FREEFALL
{

	/// <summary>
	/// Plain static flag, false by default.
	/// </summary>
	public static bool IsServerHost = false;
}
