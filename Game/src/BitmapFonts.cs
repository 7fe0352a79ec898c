using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's bitmap fonts; the Preloader makes its list the one in use. A text renderer with no
/// font of its own uses the first.
/// </summary>
public class BitmapFonts : ScriptableObject
{
	public static BitmapFonts instance { get; set; }

	public List<BitmapFont> fonts = new List<BitmapFont>();
}
