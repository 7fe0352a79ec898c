/// <summary>
/// How a run of characters [from, to) of a BitmapText is drawn: colour as 0-255 RGB, capitals,
/// baseline shift, leading (0 = the font's line spacing), horizontal scale in percent, and
/// tracking in thousandths of the font size.
/// </summary>
[System.Serializable]
public class TextStyle
{
	public float[] color = new float[] { 255f, 255f, 255f };
	public int from;
	public int to;
	public bool allCaps;
	public float baselineShift;
	public float leading;
	public float scaleHorz = 100f;
	public float tracking;

	public TextStyle()
	{
	}

	public TextStyle(TextStyle other)
	{
		color = other.color != null ? (float[])other.color.Clone() : null;
		from = other.from;
		to = other.to;
		allCaps = other.allCaps;
		baselineShift = other.baselineShift;
		leading = other.leading;
		scaleHorz = other.scaleHorz;
		tracking = other.tracking;
	}
}
