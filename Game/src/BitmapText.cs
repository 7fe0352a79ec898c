using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
[Serializable]
public class BitmapText
{
	
    public Color color = Color.white;
    public float scaleX = 1f;
    public float scaleY = 1f;
    public BitmapFont font;
    public TextAlignment align;
    public TextVAlignment vAlign;
    public TextStyle[] styles;
    public int textScrollStartIndex = -1;
    public float width;
    public float height;
    public int numPrefixChars;
    public bool scrollStartsFromRight;
    public float additionalLineLeading;
    public Vector2 fontScale = Vector2.one;
    public float actualWidth;
    public float actualHeight;
    public float minimalWidth;
    public float maxHeight;
    public float firstLineHeight;
    public Rect nonClippedBounds = default(Rect);


	//back compatibility fields
	internal bool preserveTinyPaddingError = true;
    internal bool preserveMaxHeightError = true;
    internal bool preserveFalseTextBounds = true;


    
    public Vector3[] vertices;
    public Vector2[] UVs;
    public Color[] colors;
    public int[][] trianglesPerSubmesh;
    
    
    private static LineDesc[] linePool;
    private static int currentLineIndex = 0;

	
	
	
	
	
	public const char cursorChar = '\u0006';

    public static string CantSplitCJ = "";
    public static string CantStartLineCJ = ")]｝〕〉》」』】〙〗〟’”｠»ヽヾーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇺㇻㇼㇽㇾㇿ々〻‐゠–〜?！!‼⁇⁈⁉・、:;,。.》!" + CantSplitCJ;
    public static string CantEndLineCJ = "$＄£¥￡￥([｛〔〈《「『【〘〖〝‘“｟«" + CantSplitCJ;
	
	
    public bool AllowWordWrap;
    private TextStyle _DefaultStyle;
    private static NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
    private static string hexColorTagPrefix = "<#";
    private static string hexColorTagSuffix = ">";
    public static void InitBuffers(int maxNumChars, int maxNumLines)
    {
        if (BitmapText.linePool == null || maxNumLines != BitmapText.linePool.Length || maxNumChars != BitmapText.LineDesc.GetCharPoolSize())
        {
            BitmapText.LineDesc.InitBuffers(maxNumChars);
            BitmapText.linePool = new BitmapText.LineDesc[maxNumLines];
            for (int i = 0; i < BitmapText.linePool.Length; i++)
            {
                BitmapText.linePool[i] = new BitmapText.LineDesc(0f);
            }
            BitmapText.currentLineIndex = 0;
        }
    }
    public void UpdateMeshBuffers(string text, float x, float y)
    {
        this.vertices = new Vector3[text.Length * 4];
        this.UVs = new Vector2[text.Length * 4];
        this.colors = new Color[text.Length * 4];
        this.UpdateMeshBuffers(text, x, y, this.vertices, this.UVs, this.colors, 0f);
    }
    public int UpdateMeshBuffers(string text, float x, float y, Vector3[] vertexBuffer, Vector2[] uvBuffer, Color[] colorBuffer, float lineHeight)
    {
        this.vertices = vertexBuffer;
        this.UVs = uvBuffer;
        this.colors = colorBuffer;
        this.firstLineHeight = 0f;
        List<int>[] array = new List<int>[this.font.textures.Length];
        for (int num = 0; num < array.Length; num++)
        {
            array[num] = new List<int>();
        }
        this.minimalWidth = 0f;
        float num2;
        int num3 = GetScaledLines(text, this.width * this.fontScale.x, this.height * this.fontScale.y, out num2, this.AllowWordWrap);
        if (this.width * this.fontScale.x > 0f)
        {
            for (int i = 0; i < num3; i++)
            {
                float lineWidth = BitmapText.linePool[i].GetLineWidth();
                if (lineWidth > this.minimalWidth)
                {
                    this.minimalWidth = lineWidth;
                }
                BitmapText.linePool[i].AdjustWidth(this.width * this.fontScale.x);
            }
        }
        this.minimalWidth /= this.fontScale.x;
        if (num3 == 0)
        {
            BitmapText.LineDesc.ClearMemoryPool();
            return num3;
        }
        int num4 = text.Length * 4;
        for (int j = 0; j < num4; j++)
        {
            this.vertices[j] = Vector3.zero;
        }
        this.maxHeight = 0f;
        for (int k = 0; k < num3; k++)
        {
            BitmapText.linePool[k].GenerateScreenCoordinates();
            int numCharacters = BitmapText.linePool[k].GetNumCharacters();
            for (int l = 0; l < numCharacters; l++)
            {
                int charId = BitmapText.linePool[k].GetCharId(l);
                int num5 = charId * 4;
                TextStyle textStyle = this.GetStyle(charId);
                char c = (!textStyle.allCaps) ? text[charId] : char.ToUpper(text[charId]);
                if (c == '\u0006')
                {
                    c = '|';
                }
                BitmapCharInfo charInfo = this.font.GetCharInfo(c);
                Rect uVRegion = default(Rect);
                int page = 0;
                if (charInfo != null)
                {
                    uVRegion = charInfo.UVRegion;
                    page = charInfo.Page;
                    if (text[charId] == '\u0006')
                    {
                        float num7 = 0.010f;
						float smaller = -0.3f;
                        uVRegion = new Rect(uVRegion.xMin, uVRegion.yMin + uVRegion.height * (0.5f - num7 + smaller), uVRegion.width, uVRegion.height * num7);
                    }
                }
                List<int> list = array[page];
                list.Add(num5);
                list.Add(num5 + 2);
                list.Add(num5 + 1);
                list.Add(num5 + 3);
                list.Add(num5 + 2);
                list.Add(num5);
                Rect screenCoord = BitmapText.linePool[k].GetScreenCoord(l);
                Vector3 vector = new Vector3(screenCoord.xMin, screenCoord.yMax, 0f);
                Vector3 vector2 = new Vector3(screenCoord.xMax, screenCoord.yMax, 0f);
                Vector3 vector3 = new Vector3(screenCoord.xMin, screenCoord.yMin, 0f);
                Vector3 vector4 = new Vector3(screenCoord.xMax, screenCoord.yMin, 0f);
                this.vertices[num5] = vector;
                this.vertices[num5 + 1] = vector3;
                this.vertices[num5 + 2] = vector4;
                this.vertices[num5 + 3] = vector2;
                this.UVs[num5] = new Vector2(uVRegion.xMin, 1f - uVRegion.yMin);
                this.UVs[num5 + 1] = new Vector2(uVRegion.xMin, 1f - uVRegion.yMax);
                this.UVs[num5 + 2] = new Vector2(uVRegion.xMax, 1f - uVRegion.yMax);
                this.UVs[num5 + 3] = new Vector2(uVRegion.xMax, 1f - uVRegion.yMin);
                Color color = new Color(textStyle.color[0] / 255f, textStyle.color[1] / 255f, textStyle.color[2] / 255f, this.color.a);
                this.colors[num5] = color;
                this.colors[num5 + 1] = color;
                this.colors[num5 + 2] = color;
                this.colors[num5 + 3] = color;
                this.maxHeight = Mathf.Max((!this.preserveMaxHeightError) ? BitmapText.linePool[k].maxHeight : BitmapText.linePool[k].FalseMaxHeight, this.maxHeight);
            }
        }
        this.actualHeight = BitmapText.linePool[num3 - 1].lineYStart;
        this.actualWidth = this.width * this.fontScale.x;
        if (this.actualWidth == 0f)
        {
            for (int m = 0; m < num3; m++)
            {
                float lineWidth2 = BitmapText.linePool[m].GetLineWidth();
                if (lineWidth2 > this.actualWidth)
                {
                    this.actualWidth = lineWidth2;
                }
            }
        }
        int num6 = text.Length * 4;
        int num8 = num6;
        if (this.align == TextAlignment.Right || this.align == TextAlignment.Center)
        {
            for (int n = 0; n < num3; n++)
            {
                float num9 = this.actualWidth - BitmapText.linePool[n].GetLineWidth();
                if (this.align == TextAlignment.Center)
                {
                    num9 = Mathf.Round(num9 / 2f);
                }
                int numCharacters2 = BitmapText.linePool[n].GetNumCharacters();
                for (int num10 = 0; num10 < numCharacters2; num10++)
                {
                    int num11 = BitmapText.linePool[n].GetCharId(num10);
                    this.vertices[num11 * 4].x += num9;
                    this.vertices[num11 * 4 + 1].x += num9;
                    this.vertices[num11 * 4 + 2].x += num9;
                    this.vertices[num11 * 4 + 3].x += num9;
                }
            }
        }
        float num12 = 1f / num2;
        float num13 = 1f / this.fontScale.x;
        float num14 = 1f / this.fontScale.y;
        for (int num15 = 0; num15 < num8; num15++)
        {
            this.vertices[num15].x = (this.vertices[num15].x * num13 - x) * this.scaleX * num12 + x;
            this.vertices[num15].y = (this.vertices[num15].y * num14 - y) * this.scaleY * num12 + y;
        }
        float num16 = float.MaxValue;
        float num17 = float.MinValue;
        float num18 = float.MaxValue;
        float num19 = float.MinValue;
        for (int num20 = 0; num20 < num8; num20++)
        {
            num16 = Mathf.Min(num16, this.vertices[num20].x);
            num18 = Mathf.Min(num18, this.vertices[num20].y);
            num17 = Mathf.Max(num17, this.vertices[num20].x);
            num19 = Mathf.Max(num19, this.vertices[num20].y);
        }
        if (num8 == 0)
        {
            num16 = 0f;
            num17 = 0f;
            num18 = 0f;
            num19 = 0f;
        }
        this.actualWidth *= num12 * num13;
        this.actualHeight *= num12 * num14;
        this.maxHeight *= num12 * num14;
        float num21 = this.height;
        float num22 = this.actualHeight;
        if (lineHeight > 0f)
        {
            num21 = this.font.lineSpacing * num14;
            num22 = num21 * (float)num3;
        }
        float num23 = 0f;
        if (!this.preserveFalseTextBounds)
        {
            num23 = this.additionalLineLeading * (float)Mathf.Max(0, num3 - 1) * num14;
        }
        float num24 = this.actualWidth / 2f;
        float num25 = this.maxHeight / 2f + this.actualHeight / 2f;
        if (!this.preserveTinyPaddingError && this.font.padding != null && this.font.padding.Length > 1)
        {
			num25 -= (float)this.font.padding[1] * num14;
        }
        for (int num26 = 0; num26 < num8; num26++)
        {
            this.vertices[num26].x -= num24;
            this.vertices[num26].y -= num25;
        }
        num16 -= num24;
        num17 -= num24;
        num18 -= num25;
        num19 -= num25;
        float num27 = 0f;
		
        if (this.vAlign == TextVAlignment.Top)
        {
            num27 = -num21 * ((float)num3 * 0.5f - 0.5f);
        }
        else if (this.vAlign == TextVAlignment.Bottom)
        {
            num27 = num21 * ((float)num3 * 0.5f - 0.5f);
        }
		
        float num28 = 0f;
        float num29 = 0f;
        if (!this.preserveFalseTextBounds)
        {
            float num30 = ((float)this.font.lineSpacing - this.font.capToBaselineHeight) * num14;
            if (this.vAlign == TextVAlignment.Top)
            {
                num28 = -num23;
            }
            else if (this.vAlign == TextVAlignment.Center)
            {
                num28 = -num23 * 0.5f;
            }
            num29 = -num30 + num23;
        }
        this.nonClippedBounds = new Rect(-this.width * 0.5f, num27 - num22 * 0.5f + num28, this.width, num22 + num29);
        this.trianglesPerSubmesh = new int[array.Length][];
        for (int num31 = 0; num31 < array.Length; num31++)
        {
            this.trianglesPerSubmesh[num31] = array[num31].ToArray();
        }
        BitmapText.LineDesc.ClearMemoryPool();
        return num3;
    }
    /// <summary>
    /// Moves mesh by given offset.
    /// </summary>
    /// <param name='vertexBuffer'>
    /// Vertex buffer.
    /// </param>
    /// <param name='x'>
    /// X.
    /// </param>
    /// <param name='y'>
    /// Y.
    /// </param>
    public void OffsetMesh(Vector3[] vertexBuffer, float x, float y)
    {
        this.vertices = vertexBuffer;
        for (int i = 0; i < vertexBuffer.Length; i++)
        {
            this.vertices[i].x += x;
            this.vertices[i].y += y;
        }
        this.nonClippedBounds.x += x;
        this.nonClippedBounds.y += y;
    }
    public int[] GetNumTrianglesPerSubmesh(string text)
    {
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        for (int i = 0; i < text.Length; i++)
        {
            BitmapCharInfo charInfo = this.font.GetCharInfo(text[i]);
            int num = 0;
            if (charInfo != null)
            {
                num = charInfo.Page;
            }
            int num2 = list.IndexOf(num);
            if (num2 == -1)
            {
                list.Add(num);
                list2.Add(0);
                num2 = list2.Count - 1;
            }
            int num3 = num2;
            int num4 = list2[num3];
            list2[num3] = num4 + 2;
        }
        int count = list.Count;
        if (count > 0)
        {
            return list2.ToArray();
        }
        return new int[1];
    }
    private int GetScaledLines(string text, float width, float height, out float lineScale, bool wrapThenScaleInput = false)
    {
		height = 0f;
        lineScale = 1f;
        while (true)
        {
            float num = width * lineScale;
            float num2 = height * lineScale;
            int lines = this.GetLines(text, num, num2, wrapThenScaleInput);
            if (num2 != 0f && num != 0f && lines > 1)
            {
                float num3 = 0f;
                for (int i = 0; i < lines; i++)
                {
                    num3 += ((!this.preserveMaxHeightError) ? BitmapText.linePool[i].maxHeight : BitmapText.linePool[i].FalseMaxHeight);
                    if (num3 > num2)
                    {
                        lineScale += 0.05f;
                        BitmapText.LineDesc.ClearMemoryPool();
                        break;
                    }
                }
                if (num3 <= num2)
                {
                    return lines;
                }
            }
            else
            {
                return lines;
            }
        }
    }
    private int GetLines(string text, float width, float height, bool dontLimitHeight)
    {
        float fontSize = this.font.fontSize;
        float num = fontSize / 1000f;
        LineDesc lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
        lineDesc.Init(width, this.font.maxHeight);
        BitmapText.currentLineIndex++;
        char c = ' ';
        for (int i = 0; i < text.Length; i++)
        {
            TextStyle style = this.GetStyle(i);
            char c2 = (!style.allCaps) ? text[i] : char.ToUpper(text[i]);
            if (c2 == '\u0006')
            {
                c2 = '|';
            }
            Rect region = this.font.GetRegion(c2);
            int num2;
            int num3;
            int num5;
            this.font.GetOffsets(c2, out num3, out num2, out num5);
            int num4 = 0;
            float num6 = 1f;
            if (i + 1 < text.Length && (i + 2 < text.Length || text[i + 1] != '\u0006'))
            {
                int num7 = (text[i + 1] != '\u0006') ? (i + 1) : (i + 2);
                TextStyle style2 = this.GetStyle(num7);
                char c3 = (!style2.allCaps) ? text[num7] : char.ToUpper(text[num7]);
                num4 = this.font.GetKerningAmount(c2, c3);
                num6 = style2.scaleHorz / 100f;
                if (num6 == 0f)
                {
                    num6 = 1f;
                }
            }
            if (lineDesc.GetNumCharacters() == 0)
            {
                lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
            }
            float num8 = style.tracking * num;
            float baselineShift = style.baselineShift;
            if (c2 == '\n' || c2 == '\r')
            {
                lineDesc.AddCharToLine(c2, i, 0f, 0f, 0f, 0f, 0f, 0f, num6, true);
                BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
                lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
                BitmapText.currentLineIndex++;
                lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
            }
            else if (text[i] == '\u0006')
            {
                float num9 = 0.5f * region.width;
                lineDesc.AddCharToLine(BitmapText.cursorChar, i, num9, (float)this.font.lineSpacing, 0.5f * ((float)num3 - num9), (float)this.font.baseLine - (float)this.font.lineSpacing, 0f, 0f, num6, true);
            }
            else if (!lineDesc.AddCharToLine(c2, i, region.width, region.height, (float)num3, (float)num2, baselineShift, (float)num4 + num5 + num8, num6, !this.AllowWordWrap))
            {
                int numWords = lineDesc.GetNumWords();
                int numCharacters = lineDesc.GetNumCharacters();
                if (numWords <= 1 && (!BitmapText.WordBreak(c, c2) || numCharacters <= 2))
                {
					for (; i < text.Length; i++) {
						if (dontLimitHeight)
						{
							char c4 = '?';
							if (i < text.Length - 1) {
								c4 = text[i + 1];
								if (IsSpace(c4) || c4 == '\n' || c4 == '\r') {
									lineDesc.AddCharToLine(c2, i, region.width, region.height, (float)num3, (float)num2, baselineShift, (float)num4 + num5 + num8, num6, true);
									BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
									lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
									BitmapText.currentLineIndex++;
									i++;
									c = c2;
									c2 = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
									break;
								}
								if (BitmapText.WordBreak(c2, c4))
								{
									lineDesc.AddCharToLine(c2, i, region.width, region.height, (float)num3, (float)num2, baselineShift, (float)num4 + num5 + num8, num6, true);
									c = c2;
									c2 = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
									BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
									lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
									BitmapText.currentLineIndex++;
									break;
								}
							}
						}
						lineDesc.AddCharToLine(c2, i, region.width, region.height, (float)num3, (float)num2, baselineShift, (float)num4 + num5 + num8, num6, true);
						c = c2;
						c2 = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
					}
                }
                else
                {
                    BitmapText.LineDesc.CharDesc[] collection = lineDesc.RemoveLastWord();
					BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
                    lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];

                    BitmapText.currentLineIndex++;
                    lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
                    lineDesc.AddWordToLine(collection, true);
                    
					i--;
                }
            }
            c = c2;
        }
        for (int j = 0; j < BitmapText.currentLineIndex; j++)
        {
            for (int k = 1; k <= j; k++)
            {
                float num10 = BitmapText.linePool[k].leading;
                if (num10 == 0f)
                {
                    num10 = ((!this.preserveMaxHeightError) ? BitmapText.linePool[k - 1].maxHeight : BitmapText.linePool[k - 1].FalseMaxHeight);
                }
                BitmapText.linePool[j].lineYStart -= num10;
            }
        }
        if (BitmapText.currentLineIndex > 0)
        {
            float num11 = 0f;
            LineDesc lineDesc2 = BitmapText.linePool[BitmapText.currentLineIndex - 1];
            if (this.vAlign == TextVAlignment.Top)
            {
                num11 = lineDesc2.lineYStart;
            }
            else if (this.vAlign == TextVAlignment.Bottom)
            {
                num11 = -lineDesc2.lineYStart;
            }
			
            if (num11 != 0f)
            {
                for (int l = 0; l < BitmapText.currentLineIndex; l++)
                {
                    BitmapText.linePool[l].lineYStart += num11;
                }
            }
        }
        if (!dontLimitHeight && height != 0f && BitmapText.currentLineIndex > 1)
        {
            float num13 = 0f;
            for (int m = 0; m < BitmapText.currentLineIndex; m++)
            {
                num13 += ((!this.preserveMaxHeightError) ? BitmapText.linePool[m].maxHeight : BitmapText.linePool[m].FalseMaxHeight);
                if (num13 > height)
                {
                    int num14 = BitmapText.currentLineIndex - m;
                    if (m != 0)
                    {
                        BitmapText.currentLineIndex -= num14;
                    }
                    else if (num14 > 1)
                    {
                        BitmapText.currentLineIndex -= num14 + 1;
                    }
                    break;
                }
            }
        }
        int result = BitmapText.currentLineIndex;
        BitmapText.currentLineIndex = 0;
        return result;
    }
    public static int GetHeightOfFirstLine(string text, BitmapFont font)
    {
        int num = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n' || text[i] == '\r')
            {
                break;
            }
            Rect region = font.GetRegion(text[i]);
            int num2;
            int num3;
            int num4;
            font.GetOffsets(text[i], out num3, out num2, out num4);
            int num5 = (int)region.height + num2;
            if (num5 > num)
            {
                num = num5;
            }
        }
        return num;
    }
    public TextStyle DefaultStyle
    {
        get
        {
            if (this._DefaultStyle == null)
            {
                this._DefaultStyle = new TextStyle();
                this._DefaultStyle.color = new float[3];
                this._DefaultStyle.color[0] = this.color.r * 255f;
                this._DefaultStyle.color[1] = this.color.g * 255f;
                this._DefaultStyle.color[2] = this.color.b * 255f;
            }
            return this._DefaultStyle;
        }
    }
    private TextStyle GetStyle(int charIndex)
    {
        if (this.styles != null)
        {
            for (int i = 0; i < this.styles.Length; i++)
            {
                if (charIndex >= this.styles[i].from && charIndex < this.styles[i].to)
                {
                    return this.styles[i];
                }
            }
            if (this.styles.Length > 0)
            {
                return this.styles[this.styles.Length - 1];
            }
        }
        return this.DefaultStyle;
    }
    public static TextStyle[] ParseFormatting(string text, TextStyle defaultStyle)
    {
        int num = -1;
        int num2 = 0;
        int num3 = 0;
        int num4 = 0;
        List<TextStyle> list = null;
        for (int i = 0; i < text.Length; i++)
        {
            if (num != -1)
            {
                if (num2 == 0)
                {
                    if (text[i] == '#')
                    {
                        num2++;
                    }
                    else
                    {
                        num2 = 0;
                        num = -1;
                    }
                }
                else if (num2 == 1 && text[i] == '>')
                {
                    if (list != null)
                    {
                        int index = list.Count - 1;
                        list[index].from = num3 - num4;
                        list[index].to = num - num4;
                        TextStyle item = new TextStyle(defaultStyle);
                        item.color = defaultStyle.color;
                        list.Add(item);
                        num4 += 3;
                        num3 = num + 3;
                    }
                    num2 = 0;
                    num = -1;
                }
                else if (num2 == 7)
                {
                    if (text[i] == '>')
                    {
                        if (list == null)
                        {
                            list = new List<TextStyle>();
                            list.Add(defaultStyle);
                        }
                        int index2 = list.Count - 1;
                        list[index2].from = num3 - num4;
                        list[index2].to = num - num4;
                        TextStyle item2 = new TextStyle(defaultStyle);
                        item2.color = BitmapText.ColorFromHEX(text.Substring(num + 2, 6));
                        list.Add(item2);
                        num4 += 9;
                        num3 = num + 9;
                    }
                    num2 = 0;
                    num = -1;
                }
                else
                {
                    num2++;
                }
            }
            if (text[i] == '<')
            {
                num = i;
                num2 = 0;
            }
        }
        if (list != null)
        {
            list[list.Count - 1].from = num3 - (list.Count - 1) * 9;
            list[list.Count - 1].to = text.Length - (list.Count - 1) * 9;
            return list.ToArray();
        }
        defaultStyle.from = 0;
        defaultStyle.to = text.Length;
        return new TextStyle[1]
        {
            defaultStyle
        };
    }
    public static string RemoveFormatting(string text)
    {
        int num = -1;
        int num2 = 0;
        int num3 = 0;
        StringBuilder stringBuilder = null;
        for (int i = 0; i < text.Length; i++)
        {
            if (num != -1)
            {
                if (num2 == 0)
                {
                    if (text[i] == '#')
                    {
                        num2++;
                    }
                    else
                    {
                        num2 = 0;
                        num = -1;
                    }
                }
                else if (num2 == 1 && text[i] == '>')
                {
                    if (stringBuilder == null)
                    {
                        stringBuilder = new StringBuilder();
                    }
                    stringBuilder.Append(text, num3, num - num3);
                    num3 = num + 3;
                    num2 = 0;
                    num = -1;
                }
                else if (num2 == 7)
                {
                    if (text[i] == '>')
                    {
                        if (stringBuilder == null)
                        {
                            stringBuilder = new StringBuilder();
                        }
                        stringBuilder.Append(text, num3, num - num3);
                        num3 = num + 9;
                    }
                    num2 = 0;
                    num = -1;
                }
                else
                {
                    num2++;
                }
            }
            if (text[i] == '<')
            {
                num = i;
                num2 = 0;
            }
        }
        if (stringBuilder != null)
        {
            stringBuilder.Append(text, num3, text.Length - num3);
            return stringBuilder.ToString();
        }
        return text;
    }
    public static bool IsSpace(char c)
    {
        return c == ' ' || c == '\u200B';
    }
    public static bool IsCJK(char c)
    {
        return (c >= '\u3040' && c <= '\u30FF') || (c >= '\u4E00' && c <= '\u9FFF') || (c >= '\u3400' && c <= '\u4DBF');
    }
    public static bool WordBreak(char c1, char c2)
    {
        if (BitmapText.IsSpace(c1) && !BitmapText.IsSpace(c2))
        {
            return true;
        }
        if (MasterObject.GetLanguage() == SystemLanguage.Chinese || MasterObject.GetLanguage() == SystemLanguage.ChineseTraditional || MasterObject.GetLanguage() == SystemLanguage.Japanese)
        {
            if ((BitmapText.IsCJK(c1) || BitmapText.IsCJK(c2)) && BitmapText.CantStartLineCJ.IndexOf(c2) == -1 && BitmapText.CantEndLineCJ.IndexOf(c1) == -1)
            {
                return true;
            }
        }
        return false;
    }
    public static float[] ColorFromHEX(string hexColor)
    {
        float[] array = new float[3];
        for (int i = 0; i < 3; i++)
        {
            int result;
            if (!int.TryParse(hexColor.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, BitmapText.numberFormatInfo, out result))
            {
                result = 255;
            }
            array[i] = (float)result;
        }
        return array;
    }
    public static string HEXFromColor(float[] color)
    {
        if (color.Length < 3)
        {
            return string.Empty;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < 3; i++)
        {
            stringBuilder.Append(((int)Mathf.Clamp(color[i], 0f, 255f)).ToString("x2"));
        }
        return stringBuilder.ToString();
    }
    public static string HEXFromColor(Color color)
    {
        float[] color2 = new float[3]
        {
            color.r * 255f,
            color.g * 255f,
            color.b * 255f
        };
        return BitmapText.HEXFromColor(color2);
    }
    public static string HEXTagFromColor(Color color)
    {
        return BitmapText.hexColorTagPrefix + BitmapText.HEXFromColor(color) + BitmapText.hexColorTagSuffix;
    }
	
	
	
	
	
	
	private class LineDesc
    {
        private int numWords;
        private float maxWidth;
        public float lineYStart;
        public float leading;
        private static int charPoolSize;
        private static int[] characterIds;
        private static CharDesc[] characters;
        private static Rect[] screenCoords;
        private static int itemsInPool;
        private int firstCharPoolIndex;
        private int numChars;
        private float lineWidth;
        public float maxHeight;
        public LineDesc(float maxWidth)
        {
            this.maxWidth = maxWidth;
            this.firstCharPoolIndex = BitmapText.LineDesc.itemsInPool;
        }
        public float FalseMaxHeight
        {
            get
            {
                float num = 0f;
                int num2 = this.firstCharPoolIndex + this.numChars;
                for (int i = this.firstCharPoolIndex; i < num2; i++)
                {
                    if (BitmapText.LineDesc.characters[i].Height + BitmapText.LineDesc.characters[i].YOffset > num && BitmapText.LineDesc.characters[i].Character != '\u0006')
                    {
                        num = BitmapText.LineDesc.characters[i].Height + BitmapText.LineDesc.characters[i].YOffset;
                    }
                }
                return num = ((num == 0f) ? this.leading : num);
            }
        }
        public static void InitBuffers(int maxNumChars)
        {
            BitmapText.LineDesc.charPoolSize = maxNumChars;
            BitmapText.LineDesc.characterIds = new int[BitmapText.LineDesc.charPoolSize];
            BitmapText.LineDesc.characters = new CharDesc[BitmapText.LineDesc.charPoolSize];
            BitmapText.LineDesc.screenCoords = new Rect[BitmapText.LineDesc.charPoolSize];
            for (int i = 0; i < BitmapText.LineDesc.charPoolSize; i++)
            {
                BitmapText.LineDesc.characters[i] = new CharDesc();
                BitmapText.LineDesc.screenCoords[i] = default(Rect);
            }
        }
        public static int GetCharPoolSize()
        {
            return BitmapText.LineDesc.charPoolSize;
        }
        public void Init(float maxWidth, float maxHeight)
        {
            this.maxWidth = maxWidth;
            this.maxHeight = maxHeight;
            this.firstCharPoolIndex = BitmapText.LineDesc.itemsInPool;
            this.numChars = 0;
            this.lineWidth = 0f;
            this.lineYStart = 0f;
            this.leading = 0f;
            this.numWords = 0;
        }
        public static void ClearMemoryPool()
        {
            BitmapText.LineDesc.itemsInPool = 0;
        }
		
		
        public bool AddWordToLine(CharDesc[] word, bool force)
        {
            for (int i = 0; i < word.Length; i++)
            {
                if (!this.AddCharToLine(word[i].Character, word[i].ID, word[i].Width, word[i].Height, word[i].XOffset, word[i].YOffset, word[i].BaselineShift, word[i].XAdvance, word[i].HorzScale, force))
                {
                    return false;
                }
            }
            return true;
        }
        public bool AddCharToLine(char character, int charId, float charWidth, float charHeight, float xOffset, float yOffset, float baselineShift, float xAdvance, float horzScale, bool force)
        {
            float num = xAdvance * horzScale;
            if (!force && this.maxWidth != 0f && this.GetLineWidth() + num > this.maxWidth && !BitmapText.IsSpace(character))
            {
                return false;
            }
            this.lineWidth += num;
            int num2 = this.firstCharPoolIndex + this.numChars;
            this.numChars++;
            BitmapText.LineDesc.itemsInPool++;
            if (num2 >= BitmapText.LineDesc.charPoolSize)
            {
                this.numChars--;
                BitmapText.LineDesc.itemsInPool--;
                this.lineWidth -= num;
                GeneratedPlugin.DebugLogError("out of char buffer space - cutoff string: " + this.GetText());
                return true;
            }
            CharDesc charDesc = BitmapText.LineDesc.characters[num2];
            charDesc.ID = charId;
            charDesc.Character = character;
            charDesc.Width = charWidth;
            charDesc.Height = charHeight;
            charDesc.XOffset = xOffset;
            charDesc.YOffset = yOffset;
            charDesc.XAdvance = xAdvance;
            charDesc.BaselineShift = baselineShift;
            charDesc.HorzScale = horzScale;
            BitmapText.LineDesc.characterIds[num2] = charId;
            char c = ' ';
            if (this.numChars > 1)
            {
                c = BitmapText.LineDesc.characters[num2 - 1].Character;
            }
            if (BitmapText.WordBreak(c, character))
            {
                this.numWords++;
            }
            return true;
        }
        public void RemoveLastCharFromLine()
        {
            if (this.numChars <= 0)
            {
                return;
            }
            int num = this.firstCharPoolIndex + this.numChars - 1;
            CharDesc charDesc = BitmapText.LineDesc.characters[num];
            this.lineWidth -= charDesc.XAdvance * charDesc.HorzScale;
            this.numChars--;
            char c = ' ';
            if (num > 0)
            {
                c = BitmapText.LineDesc.characters[num - 1].Character;
            }
            if (BitmapText.WordBreak(c, BitmapText.LineDesc.characters[num].Character))
            {
                this.numWords--;
            }
        }
        public int GetCharacterIndex(int id)
        {
            if (this.numChars <= 0)
            {
                return -1;
            }
            int num = id - BitmapText.LineDesc.characterIds[this.firstCharPoolIndex];
            if (num < 0 || num >= this.numChars)
            {
                num = -1;
            }
            return num;
        }
        public bool IsCharOnLine(int index)
        {
            if (index >= 0 && index < this.numChars)
            {
                return true;
            }
            return false;
        }
        public int GetCharId(int index)
        {
            return BitmapText.LineDesc.characterIds[this.firstCharPoolIndex + index];
        }
        public int GetGlobalIndex(int localIndex)
        {
            return this.firstCharPoolIndex + localIndex;
        }
        public void GenerateScreenCoordinates()
        {
            this.GenerateScreenCoordinates(false);
        }
        public void GenerateScreenCoordinates(bool fixedHeight)
        {
            float num = 0f;
            int num2 = this.firstCharPoolIndex + this.numChars;
            for (int i = this.firstCharPoolIndex; i < num2; i++)
            {
                BitmapText.LineDesc.screenCoords[i] = new Rect(num + BitmapText.LineDesc.characters[i].XOffset * BitmapText.LineDesc.characters[i].HorzScale, this.lineYStart + BitmapText.LineDesc.characters[i].YOffset + BitmapText.LineDesc.characters[i].BaselineShift, BitmapText.LineDesc.characters[i].Width * BitmapText.LineDesc.characters[i].HorzScale, BitmapText.LineDesc.characters[i].Height);
                num += BitmapText.LineDesc.characters[i].XAdvance * BitmapText.LineDesc.characters[i].HorzScale;
            }
        }
        public Rect GetScreenCoord(int index)
        {
            return BitmapText.LineDesc.screenCoords[this.firstCharPoolIndex + index];
        }
        public CharDesc[] RemoveLastWord()
        {
            List<CharDesc> list = new List<CharDesc>();
            int num = this.firstCharPoolIndex + this.numChars - 1;
            for (int num2 = num; num2 >= this.firstCharPoolIndex; num2--)
            {
                char c = '?';
                if (num2 < num)
                {
                    c = BitmapText.LineDesc.characters[num2 + 1].Character;
                }
                if (BitmapText.WordBreak(BitmapText.LineDesc.characters[num2].Character, c))
                {
                    break;
                }
                list.Add(BitmapText.LineDesc.characters[num2]);
                this.RemoveLastCharFromLine();
            }
            BitmapText.LineDesc.CharDesc[] array = new BitmapText.LineDesc.CharDesc[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                array[i] = list[list.Count - 1 - i];
            }
            return array;
        }
        public float GetLineWidth(int limit)
        {
            limit = Mathf.Min(limit, this.numChars);
            float num = 0f;
            int num2 = this.firstCharPoolIndex + limit;
            for (int i = this.firstCharPoolIndex; i < num2; i++)
            {
                num += BitmapText.LineDesc.characters[i].XAdvance * BitmapText.LineDesc.characters[i].HorzScale;
            }
            return num;
        }
        public void AdjustWidth(float width)
        {
            if (this.GetLineWidth() <= width)
            {
                return;
            }
            int num = this.firstCharPoolIndex + this.numChars - 1;
            float num2 = width / this.GetLineWidth();
            this.lineWidth *= num2;
            for (int i = this.firstCharPoolIndex; i <= num; i++)
            {
                BitmapText.LineDesc.characters[i].HorzScale *= num2;
            }
        }
        public float GetLineWidth()
        {
            return this.GetLineWidth(true);
        }
        private float GetLineWidth(bool ignoreLastSpace)
        {
            float num = this.lineWidth;
            if (this.numChars > 0)
            {
                int num2 = this.firstCharPoolIndex + this.numChars - 1;
                if (BitmapText.IsSpace(BitmapText.LineDesc.characters[num2].Character) && ignoreLastSpace)
                {
                    num -= BitmapText.LineDesc.characters[num2].XAdvance * BitmapText.LineDesc.characters[num2].HorzScale;
                }
            }
            return num;
        }
        public bool IsCharSpace(int charIndex)
        {
            return BitmapText.IsSpace(BitmapText.LineDesc.characters[this.firstCharPoolIndex + charIndex].Character);
        }
        public int GetNumCharacters()
        {
            return this.numChars;
        }
        public int GetNumWords()
        {
            return this.numWords;
        }
        public string GetText()
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = this.firstCharPoolIndex + this.numChars;
            for (int i = this.firstCharPoolIndex; i < num; i++)
            {
                stringBuilder.Append(BitmapText.LineDesc.characters[i].Character);
            }
            return stringBuilder.ToString();
        }
        public class CharDesc
        {
            public int ID;
            public char Character;
            public float Width;
            public float Height;
            public float XOffset;
            public float YOffset;
            public float XAdvance;
            public float BaselineShift;
            public float HorzScale;
        }
    }
}
