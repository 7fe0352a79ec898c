using UnityEngine;

/// <summary>
/// A slider (or scrollbar) with a value from 0 to 1 along the longer side of its collider: left to
/// right, or bottom to top. Dragging it sets the value and reports it to the sliding callback; the
/// mouse wheel over it goes to the wheel callbacks.
/// </summary>
public class MUISlider : MUIElement
{
	private float value;
	private bool disabled;
	private bool sliding;
	private MUICallback slidingCallback;
	private MUICallback mouseWheelUpCallback;
	private MUICallback mouseWheelDownCallback;

	/// <summary>
	/// Sets the value, clamped to 0..1; callCallback reports it to the sliding callback.
	/// </summary>
	public void SetScrollValue(float newValue, bool callCallback)
	{
		value = Mathf.Clamp01(newValue);
		if (callCallback && slidingCallback != null)
		{
			slidingCallback(this);
		}
	}

	public float GetScrollValue()
	{
		return value;
	}

	public void SetSlidingCallback(MUICallback callback)
	{
		slidingCallback = callback;
	}

	public void SetMouseWheelUpCallback(MUICallback callback)
	{
		mouseWheelUpCallback = callback;
	}

	public void SetMouseWheelDownCallback(MUICallback callback)
	{
		mouseWheelDownCallback = callback;
	}

	public void SetDisabled(bool disable)
	{
		disabled = disable;
		if (disabled)
		{
			sliding = false;
		}
	}

	public override bool DoEvent(MUIEvent ev)
	{
		if (disabled)
		{
			return false;
		}
		switch (ev)
		{
			case MUIEvent.MouseDown:
				sliding = true;
				SlideTo(InputEx.mousePosition);
				return true;
			case MUIEvent.MouseUp:
				sliding = false;
				return true;
			case MUIEvent.ScrollUp:
				if (mouseWheelUpCallback != null)
				{
					mouseWheelUpCallback(this);
				}
				return true;
			case MUIEvent.ScrollDown:
				if (mouseWheelDownCallback != null)
				{
					mouseWheelDownCallback(this);
				}
				return true;
		}
		return base.DoEvent(ev);
	}

	void Update()
	{
		if (sliding)
		{
			SlideTo(InputEx.mousePosition);
		}
	}

	private void SlideTo(Vector3 screenPos)
	{
		if (collider == null || MUISystem.instance == null)
		{
			return;
		}
		Vector3 p = MUISystem.instance.camera.ScreenToWorldPoint(screenPos);
		Bounds b = collider.bounds;
		if (b.extents.y > b.extents.x)
		{
			SetScrollValue(Mathf.InverseLerp(b.center.y - b.extents.y, b.center.y + b.extents.y, p.y), true);
		}
		else
		{
			SetScrollValue(Mathf.InverseLerp(b.center.x - b.extents.x, b.center.x + b.extents.x, p.x), true);
		}
	}
}
