using UnityEngine;

/// <summary>
/// Shows a string with a bitmap font: lays it out through its BitmapText (line breaks, word wrap
/// at bitmapText.width, kerning, alignment, &lt;#rrggbb&gt; colour tags) and keeps the result as
/// the BitmapText's mesh buffers, centred on this object.
/// </summary>
public class BitmapTextRenderer : MonoBehaviour
{
	private const int MAX_CHARS = 4096;
	private const int MAX_LINES = 256;

	public BitmapText bitmapText = new BitmapText();

	[SerializeField]
	private string _text = string.Empty;

	/// <summary>
	/// Number of lines in the last layout.
	/// </summary>
	public int lineCount;

	public string text
	{
		get { return _text; }
		set { SetText(value); }
	}

	void Start()
	{
		Layout();
	}

	public void SetText(string newText)
	{
		_text = newText ?? string.Empty;
		Layout();
	}

	private void Layout()
	{
		if (bitmapText.font == null && BitmapFonts.instance != null && BitmapFonts.instance.fonts.Count > 0)
		{
			bitmapText.font = BitmapFonts.instance.fonts[0];
		}
		if (bitmapText.font == null)
		{
			lineCount = 0;
			return;
		}

		string plain = BitmapText.RemoveFormatting(_text);
		BitmapText.InitBuffers(Mathf.Max(MAX_CHARS, plain.Length), MAX_LINES);
		bitmapText.styles = BitmapText.ParseFormatting(_text, new TextStyle(bitmapText.DefaultStyle));
		lineCount = bitmapText.UpdateMeshBuffers(plain, 0f, 0f, new Vector3[plain.Length * 4], new Vector2[plain.Length * 4], new Color[plain.Length * 4], 0f);
	}
}
