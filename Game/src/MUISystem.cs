using UnityEngine;

/// <summary>
/// The UI kit's root, on the UI camera. It keeps the UI's own frame time (real time, so the UI
/// moves while the game is paused) and hands pointer input to the element under the pointer: the
/// first MUIElement on the hit collider or above it. A press sends MouseDown, a release MouseUp,
/// and a release over the pressed element a Click. A draggable element above the pressed one (a
/// list) gets the MouseDown and MouseUp too, and a press moved by more than dragThreshold pixels
/// drags that element instead of clicking.
/// </summary>
public class MUISystem : MonoBehaviour
{
	public static MUISystem instance
	{
		get { return Singleton<MUISystem>.instance; }
	}

	/// <summary>
	/// Seconds of real time since the last frame.
	/// </summary>
	public static float UIDeltaTime;

	/// <summary>
	/// Layers that only the UI camera draws; game cameras leave them out.
	/// </summary>
	public int HudMask;

	public float dragThreshold = 10f;

	private float lastRealtime = -1f;
	private bool wasDown;
	private bool moved;
	private Vector3 downPos;
	private MUIElement pressed;
	private MUIElement dragTarget;

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		UIDeltaTime = (lastRealtime < 0f || now <= lastRealtime) ? Time.deltaTime : now - lastRealtime;
		lastRealtime = now;

		if (camera != null)
		{
			HandlePointer();
		}
	}

	private void HandlePointer()
	{
		bool down = InputEx.GetMouseButton(0);
		Vector3 pos = InputEx.mousePosition;
		if (down && !wasDown)
		{
			pressed = ElementAt(pos);
			dragTarget = Draggable(pressed);
			moved = false;
			downPos = pos;
			Send(MUIEvent.MouseDown);
		}
		else if (down && pressed != null && (pos - downPos).magnitude > dragThreshold)
		{
			moved = true;
		}
		else if (!down && wasDown)
		{
			MUIElement released = pressed;
			Send(MUIEvent.MouseUp);
			if (released != null && !(moved && dragTarget != null) && ElementAt(pos) == released)
			{
				released.DoEvent(MUIEvent.Click);
			}
			pressed = null;
			dragTarget = null;
		}
		wasDown = down;
	}

	private void Send(MUIEvent ev)
	{
		if (pressed != null)
		{
			pressed.DoEvent(ev);
		}
		if (dragTarget != null && dragTarget != pressed)
		{
			dragTarget.DoEvent(ev);
		}
	}

	private MUIElement ElementAt(Vector3 screenPos)
	{
		RaycastHit hit;
		if (!Physics.Raycast(camera.ScreenPointToRay(screenPos), out hit) || hit.collider == null)
		{
			return null;
		}
		for (Transform t = hit.collider.transform; t != null; t = t.parent)
		{
			MUIElement element = t.GetComponent<MUIElement>();
			if (element != null)
			{
				return element;
			}
		}
		return null;
	}

	/// <summary>
	/// The element itself or the nearest element above it that is Draggable.
	/// </summary>
	private static MUIElement Draggable(MUIElement element)
	{
		for (Transform t = element != null ? element.transform : null; t != null; t = t.parent)
		{
			MUIElement e = t.GetComponent<MUIElement>();
			if (e != null && (e.inputFlags & MUIInputFlags.Draggable) != 0)
			{
				return e;
			}
		}
		return null;
	}
}
