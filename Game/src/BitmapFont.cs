using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bitmap font: page textures, metrics in pixels, the characters, and kerning as triples of
/// (first character, second character, amount).
/// </summary>
public class BitmapFont : ScriptableObject
{
	/// <summary>
	/// One texture per page; a font has at least one page.
	/// </summary>
	public Texture2D[] textures = new Texture2D[1];
	public int lineSpacing;
	public float maxHeight;
	/// <summary>
	/// The size the font was made at; text tracking is in thousandths of it.
	/// </summary>
	public float fontSize;
	public int baseLine;
	public float capToBaselineHeight;
	/// <summary>
	/// Padding around each cell: up, right, down, left.
	/// </summary>
	public int[] padding = new int[4];
	public BitmapCharInfo[] chars = new BitmapCharInfo[0];
	public int[] kerning = new int[0];

	private Dictionary<char, BitmapCharInfo> charTable;
	private Dictionary<int, int> kerningTable;

	/// <summary>
	/// The character's info, or null when the font does not have it.
	/// </summary>
	public BitmapCharInfo GetCharInfo(char c)
	{
		if (charTable == null)
		{
			charTable = new Dictionary<char, BitmapCharInfo>();
			foreach (BitmapCharInfo info in chars)
			{
				charTable[info.character] = info;
			}
		}
		BitmapCharInfo found;
		charTable.TryGetValue(c, out found);
		return found;
	}

	public Rect GetRegion(char c)
	{
		BitmapCharInfo info = GetCharInfo(c);
		return info != null ? info.region : new Rect(0f, 0f, 0f, 0f);
	}

	public void GetOffsets(char c, out int xOffset, out int yOffset, out int xAdvance)
	{
		BitmapCharInfo info = GetCharInfo(c);
		xOffset = info != null ? info.xOffset : 0;
		yOffset = info != null ? info.yOffset : 0;
		xAdvance = info != null ? info.xAdvance : 0;
	}

	/// <summary>
	/// Extra advance in pixels after first when second follows it.
	/// </summary>
	public int GetKerningAmount(char first, char second)
	{
		if (kerningTable == null)
		{
			kerningTable = new Dictionary<int, int>();
			for (int i = 0; i + 2 < kerning.Length; i += 3)
			{
				kerningTable[(kerning[i] << 16) | kerning[i + 1]] = kerning[i + 2];
			}
		}
		int amount;
		kerningTable.TryGetValue((first << 16) | second, out amount);
		return amount;
	}
}
