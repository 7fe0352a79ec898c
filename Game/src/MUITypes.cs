/// <summary>
/// Delegate shapes for UI element events, each receiving the element concerned, plus enums for
/// event kinds, list layout direction and sound choice. The callback delegates share one signature,
/// but as distinct types they cannot be assigned to one another without wrapping.
/// </summary>
public delegate void MUICallback(MUIElement element);

public delegate void MUIDragBeginCallback(MUIElement element);

public delegate void MUIDragEndCallback(MUIElement element);

public delegate void MUIMouseDownCallback(MUIElement element);

public delegate void MUIMouseHoldCallback(MUIElement element);

public delegate void MUIMouseLeaveCallback(MUIElement element);

public delegate void MUIMouseOverCallback(MUIElement element);

public delegate void MUIMouseUpCallback(MUIElement element);

public enum MUIEvent
{
	Click,
	DoubleClick,
	MouseDown,
	MouseUp,
	MouseOver,
	NewMouseOver,
	MouseLeave,
	ScrollDown,
	ScrollUp,
	DragBegin,
	DragEnd,
	PressAndHold
}

public enum MUIListDirection
{
	Vertical,
	Horizontal
}

public enum MUISoundType
{
	Default,
	Quiet,
	Custom,
	SoundEvent
}
