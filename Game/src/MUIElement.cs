using UnityEngine;

/// <summary>
/// Base of the UI kit's elements. MUISystem hands pointer input to an element as MUIEvents through
/// DoEvent; callbacks (MUICallback) get the element, whose customData tells them what it shows.
/// </summary>
public class MUIElement : MonoBehaviour
{
	public MUIInputFlags inputFlags = MUIInputFlags.None;

	/// <summary>
	/// Whatever the code that filled the element wants its callbacks to see.
	/// </summary>
	public object customData;

	public virtual void Start()
	{
	}

	public void SetCustomData(object data)
	{
		customData = data;
	}

	/// <summary>
	/// Returns true if this element has processed the event, false to let others have it.
	/// </summary>
	public virtual bool DoEvent(MUIEvent ev)
	{
		return false;
	}
}
