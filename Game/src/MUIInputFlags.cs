/// <summary>
/// How an element takes pointer input. A Draggable element (a list) also gets the presses that
/// begin on the elements inside it, and a press that moves on it is a drag, not a click.
/// </summary>
[System.Flags]
public enum MUIInputFlags
{
	None = 0,
	Draggable = 1
}
