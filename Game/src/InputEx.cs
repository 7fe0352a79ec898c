using UnityEngine;

/// <summary>
/// Pointer input for the game and the UI: Unity's Input, plus where the current (or last) press
/// of the first button began.
/// </summary>
public static class InputEx
{
	private static Vector3 _mouseDownPos;
	private static bool wasDown;

	public static Vector3 mousePosition
	{
		get
		{
			Track();
			return Input.mousePosition;
		}
	}

	/// <summary>
	/// The pointer position when the first button went down.
	/// </summary>
	public static Vector3 mouseDownPos
	{
		get
		{
			Track();
			return _mouseDownPos;
		}
	}

	/// <summary>
	/// The game runs on touch screens, which have no input axes (no mouse wheel): every axis reads 0.
	/// </summary>
	public static float GetAxis(string axisName)
	{
		return 0f;
	}

	public static bool GetMouseButton(int button)
	{
		Track();
		return Input.GetMouseButton(button);
	}

	/// <summary>
	/// Records the press position on the first look after the button went down. MUISystem looks
	/// every frame, so a press is seen in the frame it begins.
	/// </summary>
	internal static void Track()
	{
		bool down = Input.GetMouseButton(0);
		if (down && !wasDown)
		{
			_mouseDownPos = Input.mousePosition;
		}
		wasDown = down;
	}
}
