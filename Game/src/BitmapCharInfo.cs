using UnityEngine;

/// <summary>
/// One character of a BitmapFont: its cell in the page texture in pixels (region) and as texture
/// coordinates from the top left (UVRegion), the page, and its offsets and advance in pixels.
/// </summary>
[System.Serializable]
public class BitmapCharInfo
{
	public char character;
	public Rect region;
	public Rect UVRegion;
	public int Page;
	public int xOffset;
	public int yOffset;
	public int xAdvance;
}
