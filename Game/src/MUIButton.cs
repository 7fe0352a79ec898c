using UnityEngine;

/// <summary>
/// A button: a click calls its click callback, unless the button is disabled. A toggle button
/// also flips between on and off with each click, showing onObject or offObject.
/// </summary>
public class MUIButton : MUIElement
{
	/// <summary>
	/// A replacement value (Util.DoReplacements) that gives a button its click callback and custom
	/// data.
	/// </summary>
	public class ButtonReplacementData
	{
		public MUICallback callback;
		public object customData;

		public ButtonReplacementData(MUICallback callbackIn, object customDataIn = null)
		{
			callback = callbackIn;
			customData = customDataIn;
		}
	}

	public bool isToggle;
	public GameObject onObject;
	public GameObject offObject;

	private MUICallback clickCallback;
	private bool disabled;
	private bool on;

	public void SetClickCallback(MUICallback callback)
	{
		clickCallback = callback;
	}

	public void SetDisabled(bool disable)
	{
		disabled = disable;
	}

	public bool GetDisabled()
	{
		return disabled;
	}

	public void SetOn(bool isOn)
	{
		on = isOn;
		if (onObject != null)
		{
			onObject.SetActive(on);
		}
		if (offObject != null)
		{
			offObject.SetActive(!on);
		}
	}

	public override bool DoEvent(MUIEvent ev)
	{
		if (ev != MUIEvent.Click)
		{
			return base.DoEvent(ev);
		}
		if (disabled)
		{
			return false;
		}
		if (isToggle)
		{
			SetOn(!on);
		}
		if (clickCallback != null)
		{
			clickCallback(this);
		}
		return true;
	}
}
