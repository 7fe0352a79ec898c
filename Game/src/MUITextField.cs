using UnityEngine;

/// <summary>
/// A text entry field. Its text shows through textRenderer; while the field has the focus (after
/// Focus or a click) a cursor follows the text. Only one field has the focus at a time.
/// </summary>
public class MUITextField : MUIElement
{
	private static MUITextField focused;

	public BitmapTextRenderer textRenderer;

	private string text = string.Empty;

	public string GetText()
	{
		return text;
	}

	public void SetText(string newText)
	{
		text = newText ?? string.Empty;
		Show();
	}

	public void Focus()
	{
		MUITextField previous = focused;
		focused = this;
		if (previous != null && previous != this)
		{
			previous.Show();
		}
		Show();
	}

	public override bool DoEvent(MUIEvent ev)
	{
		if (ev == MUIEvent.Click)
		{
			Focus();
			return true;
		}
		return base.DoEvent(ev);
	}

	private void Show()
	{
		if (textRenderer != null)
		{
			textRenderer.SetText(focused == this ? text + BitmapText.cursorChar : text);
		}
	}
}
