/*
 * Lays out a string in a bitmap font as a quad mesh, with room for one four-vertex quad per
 * character at index position × 4, and triangles grouped by font texture page. UpdateMeshBuffers
 * calls GetScaledLines, which calls GetLines to split the text into LineDesc lines by width,
 * newlines and word breaks. It then turns each line's characters into rectangles, applies
 * horizontal alignment, scales and centres the vertices, and fills the size and bounds fields. All
 * line and character records live in static pools shared by every instance, so
 * BitmapText.InitBuffers must run first, only one layout can be in progress at a time, and each
 * layout ends by clearing the character pool. Static helpers parse and strip inline colour tags
 * into TextStyle ranges and convert colours to and from hex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
[Serializable]
public class BitmapText
{
	
    /// <summary>
    /// Its RGB seeds DefaultStyle on first access only, while its alpha is applied to every vertex
    /// colour whatever the style.
    /// </summary>
    public Color color = Color.white;
    /// <summary>
    /// Multiplies each vertex's distance from the x origin passed to UpdateMeshBuffers; scaleY does
    /// the same for y.
    /// </summary>
    public float scaleX = 1f;
    public float scaleY = 1f;
    public BitmapFont font;
    public TextAlignment align;
    public TextVAlignment vAlign;
    /// <summary>
    /// Character ranges [from, to) into the laid-out text, searched by GetStyle; ParseFormatting
    /// produces them.
    /// </summary>
    public TextStyle[] styles;
    public int textScrollStartIndex = -1;
    /// <summary>
    /// Wrapping width before fontScale is applied; at 0, lines are never squeezed and actualWidth
    /// becomes the widest line.
    /// </summary>
    public float width;
    public float height;
    public int numPrefixChars;
    public bool scrollStartsFromRight;
    /// <summary>
    /// Added to the leading of every line GetLines starts, so it spaces lines and, with
    /// preserveFalseTextBounds off, grows nonClippedBounds.
    /// </summary>
    public float additionalLineLeading;
    /// <summary>
    /// Layout runs in width × fontScale units, and UpdateMeshBuffers divides vertex positions and
    /// measured sizes back by it.
    /// </summary>
    public Vector2 fontScale = Vector2.one;
    public float actualWidth;
    public float actualHeight;
    /// <summary>
    /// Widest line measured before AdjustWidth squeezes it, divided by fontScale.x; it stays 0 when
    /// width is 0.
    /// </summary>
    public float minimalWidth;
    /// <summary>
    /// Tallest line height found while emitting glyphs, using maxHeight or FalseMaxHeight depending
    /// on preserveMaxHeightError.
    /// </summary>
    public float maxHeight;
    public float firstLineHeight;
    /// <summary>
    /// Layout box centred horizontally on the origin with the full width, placed vertically by
    /// vAlign; OffsetMesh moves it with the vertices.
    /// </summary>
    public Rect nonClippedBounds = default(Rect);


	//back compatibility fields
	internal bool preserveTinyPaddingError = true;
    internal bool preserveMaxHeightError = true;
    internal bool preserveFalseTextBounds = true;


    
    /// <summary>
    /// Written at index charId × 4 to charId × 4 + 3, so buffers need at least four entries per
    /// character of the text.
    /// </summary>
    public Vector3[] vertices;
    public Vector2[] UVs;
    public Color[] colors;
    /// <summary>
    /// One triangle index array per font texture page, indexed by page number, for use as mesh
    /// submeshes.
    /// </summary>
    public int[][] trianglesPerSubmesh;
    
    
    /// <summary>
    /// Shared by every instance; lines are taken from index 0 on each GetLines call, and
    /// currentLineIndex counts how many are in use.
    /// </summary>
    private static LineDesc[] linePool;
    private static int currentLineIndex = 0;

	
	
	
	
	
	/// <summary>
	/// Caret marker inside the text: laid out with the '|' glyph's offsets at half its width and
	/// drawn from a thin horizontal slice of its texture.
	/// </summary>
	public const char cursorChar = '\u0006';

    public static string CantSplitCJ = "";
    /// <summary>
    /// WordBreak refuses a CJK break when the character after it is in this set; CantSplitCJ is
    /// appended to both sets.
    /// </summary>
    public static string CantStartLineCJ = ")]｝〕〉》」』】〙〗〟’”｠»ヽヾーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇺㇻㇼㇽㇾㇿ々〻‐゠–〜?！!‼⁇⁈⁉・、:;,。.》!" + CantSplitCJ;
    /// <summary>
    /// WordBreak refuses a CJK break when the character before it is in this set.
    /// </summary>
    public static string CantEndLineCJ = "$＄£¥￡￥([｛〔〈《「『【〘〖〝‘“｟«" + CantSplitCJ;
	
	
    /// <summary>
    /// When false, GetLines adds every character with force set, so lines break only at '\n' or
    /// '\r' and overlong lines are squeezed later by AdjustWidth.
    /// </summary>
    public bool AllowWordWrap;
    private TextStyle _DefaultStyle;
    /// <summary>
    /// Passed to int.TryParse in ColorFromHEX so hex parsing uses this one format object instead of
    /// the thread's culture.
    /// </summary>
    private static NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
    private static string hexColorTagPrefix = "<#";
    private static string hexColorTagSuffix = ">";
    /// <summary>
    /// Must run before any layout, as linePool is otherwise null. Reallocates only when the pool is
    /// absent or either size differs, so repeated calls with the same sizes keep the existing
    /// pools. A layout that needs more lines than maxNumLines overruns linePool.
    /// </summary>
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
    /// <summary>
    /// Allocates fresh buffers of four entries per character, then lays out with lineHeight 0, so
    /// lineStep and bounds height come from height and actualHeight.
    /// </summary>
    public void UpdateMeshBuffers(string text, float x, float y)
    {
        this.vertices = new Vector3[text.Length * 4];
        this.UVs = new Vector2[text.Length * 4];
        this.colors = new Color[text.Length * 4];
        this.UpdateMeshBuffers(text, x, y, this.vertices, this.UVs, this.colors, 0f);
    }
    /// <summary>
    /// Lines are laid out first, then each placed character writes its quad, UVs and colour at
    /// charId × 4, so slots for characters not on any line stay as degenerate quads at zero.
    /// Returns the line count, or 0 after clearing the pool when nothing was laid out.
    /// </summary>
    public int UpdateMeshBuffers(string text, float x, float y, Vector3[] vertexBuffer, Vector2[] uvBuffer, Color[] colorBuffer, float lineHeight)
    {
        this.vertices = vertexBuffer;
        this.UVs = uvBuffer;
        this.colors = colorBuffer;
        this.firstLineHeight = 0f;
        // One triangle list per texture page; a character whose glyph is missing falls back to
        // page 0.
        List<int>[] trianglesByPage = new List<int>[this.font.textures.Length];
        for (int pageIndex = 0; pageIndex < trianglesByPage.Length; pageIndex++)
        {
            trianglesByPage[pageIndex] = new List<int>();
        }
        this.minimalWidth = 0f;
        float lineScale;
        // Width and height are passed in font-scaled units; lineScale comes back for dividing
        // vertex positions afterwards.
        int lineCount = GetScaledLines(text, this.width * this.fontScale.x, this.height * this.fontScale.y, out lineScale, this.AllowWordWrap);
        if (this.width * this.fontScale.x > 0f)
        {
            for (int i = 0; i < lineCount; i++)
            {
                // GetLineWidth leaves out a trailing space, so minimalWidth records visible width
                // before AdjustWidth squeezes the line to fit.
                float lineWidth = BitmapText.linePool[i].GetLineWidth();
                if (lineWidth > this.minimalWidth)
                {
                    this.minimalWidth = lineWidth;
                }
                BitmapText.linePool[i].AdjustWidth(this.width * this.fontScale.x);
            }
        }
        this.minimalWidth /= this.fontScale.x;
        if (lineCount == 0)
        {
            BitmapText.LineDesc.ClearMemoryPool();
            return lineCount;
        }
        // Cleared up front because characters not placed on a line never get a quad written, and
        // stale positions from an earlier layout would otherwise remain.
        int vertexCount = text.Length * 4;
        for (int j = 0; j < vertexCount; j++)
        {
            this.vertices[j] = Vector3.zero;
        }
        this.maxHeight = 0f;
        for (int k = 0; k < lineCount; k++)
        {
            // Writes the pooled rectangles this line's characters read back through GetScreenCoord
            // below.
            BitmapText.linePool[k].GenerateScreenCoordinates();
            int numCharacters = BitmapText.linePool[k].GetNumCharacters();
            for (int l = 0; l < numCharacters; l++)
            {
                int charId = BitmapText.linePool[k].GetCharId(l);
                int firstVertex = charId * 4;
                TextStyle textStyle = this.GetStyle(charId);
                // Uses the same allCaps mapping as GetLines so the glyph drawn matches the one
                // measured.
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
                        // The slice starts at yMin + height × (0.5 − 0.01 − 0.3) = yMin + 0.19 ×
                        // height and is 0.01 × height tall, so the caret samples a narrow band of
                        // the '|' glyph.
                        float cursorHeightFraction = 0.010f;
						float smaller = -0.3f;
                        uVRegion = new Rect(uVRegion.xMin, uVRegion.yMin + uVRegion.height * (0.5f - cursorHeightFraction + smaller), uVRegion.width, uVRegion.height * cursorHeightFraction);
                    }
                }
                List<int> pageTriangles = trianglesByPage[page];
                // Vertices are 0 top-left, 1 bottom-left, 2 bottom-right, 3 top-right, so the
                // triangles are (0, 2, 1) and (3, 2, 0).
                pageTriangles.Add(firstVertex);
                pageTriangles.Add(firstVertex + 2);
                pageTriangles.Add(firstVertex + 1);
                pageTriangles.Add(firstVertex + 3);
                pageTriangles.Add(firstVertex + 2);
                pageTriangles.Add(firstVertex);
                Rect screenCoord = BitmapText.linePool[k].GetScreenCoord(l);
                Vector3 topLeft = new Vector3(screenCoord.xMin, screenCoord.yMax, 0f);
                Vector3 topRight = new Vector3(screenCoord.xMax, screenCoord.yMax, 0f);
                Vector3 bottomLeft = new Vector3(screenCoord.xMin, screenCoord.yMin, 0f);
                Vector3 bottomRight = new Vector3(screenCoord.xMax, screenCoord.yMin, 0f);
                this.vertices[firstVertex] = topLeft;
                this.vertices[firstVertex + 1] = bottomLeft;
                this.vertices[firstVertex + 2] = bottomRight;
                this.vertices[firstVertex + 3] = topRight;
                // V is flipped as 1 − y so the glyph region's top edge maps to the top vertices.
                this.UVs[firstVertex] = new Vector2(uVRegion.xMin, 1f - uVRegion.yMin);
                this.UVs[firstVertex + 1] = new Vector2(uVRegion.xMin, 1f - uVRegion.yMax);
                this.UVs[firstVertex + 2] = new Vector2(uVRegion.xMax, 1f - uVRegion.yMax);
                this.UVs[firstVertex + 3] = new Vector2(uVRegion.xMax, 1f - uVRegion.yMin);
                // Style colours are stored on a 0–255 scale and divided down here; alpha always
                // comes from this.color.
                Color color = new Color(textStyle.color[0] / 255f, textStyle.color[1] / 255f, textStyle.color[2] / 255f, this.color.a);
                this.colors[firstVertex] = color;
                this.colors[firstVertex + 1] = color;
                this.colors[firstVertex + 2] = color;
                this.colors[firstVertex + 3] = color;
                this.maxHeight = Mathf.Max((!this.preserveMaxHeightError) ? BitmapText.linePool[k].maxHeight : BitmapText.linePool[k].FalseMaxHeight, this.maxHeight);
            }
        }
        // The last line's start is taken as the text height; GetLines places later lines at lower,
        // usually negative, y.
        this.actualHeight = BitmapText.linePool[lineCount - 1].lineYStart;
        this.actualWidth = this.width * this.fontScale.x;
        if (this.actualWidth == 0f)
        {
            for (int m = 0; m < lineCount; m++)
            {
                float lineWidth = BitmapText.linePool[m].GetLineWidth();
                if (lineWidth > this.actualWidth)
                {
                    this.actualWidth = lineWidth;
                }
            }
        }
        int textVertexCount = text.Length * 4;
        int meshVertexCount = textVertexCount;
        // Shifts each line by the space it leaves; with actualWidth 100 and a 37-wide line, Right
        // adds 63 and Center adds Mathf.Round(31.5) = 32.
        if (this.align == TextAlignment.Right || this.align == TextAlignment.Center)
        {
            for (int n = 0; n < lineCount; n++)
            {
                float lineOffsetX = this.actualWidth - BitmapText.linePool[n].GetLineWidth();
                if (this.align == TextAlignment.Center)
                {
                    lineOffsetX = Mathf.Round(lineOffsetX / 2f);
                }
                int numCharacters = BitmapText.linePool[n].GetNumCharacters();
                for (int charIndex = 0; charIndex < numCharacters; charIndex++)
                {
                    int charId = BitmapText.linePool[n].GetCharId(charIndex);
                    this.vertices[charId * 4].x += lineOffsetX;
                    this.vertices[charId * 4 + 1].x += lineOffsetX;
                    this.vertices[charId * 4 + 2].x += lineOffsetX;
                    this.vertices[charId * 4 + 3].x += lineOffsetX;
                }
            }
        }
        float inverseLineScale = 1f / lineScale;
        float inverseFontScaleX = 1f / this.fontScale.x;
        float inverseFontScaleY = 1f / this.fontScale.y;
        // Maps x to (x / fontScale.x − originX) × scaleX / lineScale + originX; with x 20,
        // fontScale.x 2, originX 5, scaleX 1 and lineScale 1 that gives (10 − 5) + 5 = 10.
        for (int vertexIndex = 0; vertexIndex < meshVertexCount; vertexIndex++)
        {
            this.vertices[vertexIndex].x = (this.vertices[vertexIndex].x * inverseFontScaleX - x) * this.scaleX * inverseLineScale + x;
            this.vertices[vertexIndex].y = (this.vertices[vertexIndex].y * inverseFontScaleY - y) * this.scaleY * inverseLineScale + y;
        }
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;
        for (int vertexIndex = 0; vertexIndex < meshVertexCount; vertexIndex++)
        {
            minX = Mathf.Min(minX, this.vertices[vertexIndex].x);
            minY = Mathf.Min(minY, this.vertices[vertexIndex].y);
            maxX = Mathf.Max(maxX, this.vertices[vertexIndex].x);
            maxY = Mathf.Max(maxY, this.vertices[vertexIndex].y);
        }
        // With no characters the extreme values would stay at ±float.MaxValue, so they are zeroed.
        if (meshVertexCount == 0)
        {
            minX = 0f;
            maxX = 0f;
            minY = 0f;
            maxY = 0f;
        }
        // Brings measurements from layout units back to the same units as the rescaled vertices.
        this.actualWidth *= inverseLineScale * inverseFontScaleX;
        this.actualHeight *= inverseLineScale * inverseFontScaleY;
        this.maxHeight *= inverseLineScale * inverseFontScaleY;
        float lineStep = this.height;
        float boundsHeight = this.actualHeight;
        // A positive lineHeight switches line step and bounds height to the font's line spacing,
        // so with lineSpacing 20, fontScale.y 1 and 3 lines the bounds are 60 tall.
        if (lineHeight > 0f)
        {
            lineStep = this.font.lineSpacing * inverseFontScaleY;
            boundsHeight = lineStep * (float)lineCount;
        }
        float extraLeading = 0f;
        if (!this.preserveFalseTextBounds)
        {
            extraLeading = this.additionalLineLeading * (float)Mathf.Max(0, lineCount - 1) * inverseFontScaleY;
        }
        float centerOffsetX = this.actualWidth / 2f;
        // Subtracting half the width and half of maxHeight plus actualHeight moves the laid-out
        // block's centre to the origin.
        float centerOffsetY = this.maxHeight / 2f + this.actualHeight / 2f;
        if (!this.preserveTinyPaddingError && this.font.padding != null && this.font.padding.Length > 1)
        {
			centerOffsetY -= (float)this.font.padding[1] * inverseFontScaleY;
        }
        for (int vertexIndex = 0; vertexIndex < meshVertexCount; vertexIndex++)
        {
            this.vertices[vertexIndex].x -= centerOffsetX;
            this.vertices[vertexIndex].y -= centerOffsetY;
        }
        minX -= centerOffsetX;
        maxX -= centerOffsetX;
        minY -= centerOffsetY;
        maxY -= centerOffsetY;
        float vAlignOffset = 0f;
		
        // Top moves the bounds up by (lines / 2 − 0.5) line steps and Bottom down; with 3 lines
        // and a step of 10 Top gives −10, while one line gives 0 either way.
        if (this.vAlign == TextVAlignment.Top)
        {
            vAlignOffset = -lineStep * ((float)lineCount * 0.5f - 0.5f);
        }
        else if (this.vAlign == TextVAlignment.Bottom)
        {
            vAlignOffset = lineStep * ((float)lineCount * 0.5f - 0.5f);
        }
		
        float boundsYAdjust = 0f;
        float boundsHeightAdjust = 0f;
        if (!this.preserveFalseTextBounds)
        {
            // Line spacing above the cap height, removed from the bounds height when the newer
            // bounds are enabled.
            float nonCapSpacing = ((float)this.font.lineSpacing - this.font.capToBaselineHeight) * inverseFontScaleY;
            if (this.vAlign == TextVAlignment.Top)
            {
                boundsYAdjust = -extraLeading;
            }
            else if (this.vAlign == TextVAlignment.Center)
            {
                boundsYAdjust = -extraLeading * 0.5f;
            }
            boundsHeightAdjust = -nonCapSpacing + extraLeading;
        }
        this.nonClippedBounds = new Rect(-this.width * 0.5f, vAlignOffset - boundsHeight * 0.5f + boundsYAdjust, this.width, boundsHeight + boundsHeightAdjust);
        // Copies each page's list into the submesh array, so pages with no characters get empty
        // arrays.
        this.trianglesPerSubmesh = new int[trianglesByPage.Length][];
        for (int submeshIndex = 0; submeshIndex < trianglesByPage.Length; submeshIndex++)
        {
            this.trianglesPerSubmesh[submeshIndex] = trianglesByPage[submeshIndex].ToArray();
        }
        // Resets the shared character pool so the next layout, from any instance, starts at slot
        // 0.
        BitmapText.LineDesc.ClearMemoryPool();
        return lineCount;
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
        // Adds the offset to every entry in the buffer, including unused ones, and moves
        // nonClippedBounds by the same amount so both stay in step.
        this.vertices = vertexBuffer;
        for (int i = 0; i < vertexBuffer.Length; i++)
        {
            this.vertices[i].x += x;
            this.vertices[i].y += y;
        }
        this.nonClippedBounds.x += x;
        this.nonClippedBounds.y += y;
    }
    /// <summary>
    /// Counts two triangles per character for each glyph page, ordered by the first time each page
    /// appears rather than by page number; "ab" on page 0 gives [4]. Empty text returns a single 0.
    /// Characters are looked up as written, without the allCaps or caret mapping UpdateMeshBuffers
    /// applies.
    /// </summary>
    public int[] GetNumTrianglesPerSubmesh(string text)
    {
        List<int> pages = new List<int>();
        List<int> triangleCounts = new List<int>();
        for (int i = 0; i < text.Length; i++)
        {
            BitmapCharInfo charInfo = this.font.GetCharInfo(text[i]);
            int page = 0;
            if (charInfo != null)
            {
                page = charInfo.Page;
            }
            int pageIndex = pages.IndexOf(page);
            if (pageIndex == -1)
            {
                pages.Add(page);
                triangleCounts.Add(0);
                pageIndex = triangleCounts.Count - 1;
            }
            int countIndex = pageIndex;
            int triangleCount = triangleCounts[countIndex];
            triangleCounts[countIndex] = triangleCount + 2;
        }
        int count = pages.Count;
        if (count > 0)
        {
            return triangleCounts.ToArray();
        }
        return new int[1];
    }
    /// <summary>
    /// Runs GetLines with width and height multiplied by lineScale, which starts at 1 and is handed
    /// back to the caller. When the scaled width and height are both nonzero and more than one line
    /// results, it sums line heights and, if they exceed the scaled height, adds 0.05 to lineScale,
    /// clears the character pool and lays out again.
    /// </summary>
    private int GetScaledLines(string text, float width, float height, out float lineScale, bool wrapThenScaleInput = false)
    {
		height = 0f;
        lineScale = 1f;
        while (true)
        {
            float scaledWidth = width * lineScale;
            float scaledHeight = height * lineScale;
            int lines = this.GetLines(text, scaledWidth, scaledHeight, wrapThenScaleInput);
            if (scaledHeight != 0f && scaledWidth != 0f && lines > 1)
            {
                float totalHeight = 0f;
                for (int i = 0; i < lines; i++)
                {
                    totalHeight += ((!this.preserveMaxHeightError) ? BitmapText.linePool[i].maxHeight : BitmapText.linePool[i].FalseMaxHeight);
                    if (totalHeight > scaledHeight)
                    {
                        lineScale += 0.05f;
                        BitmapText.LineDesc.ClearMemoryPool();
                        break;
                    }
                }
                if (totalHeight <= scaledHeight)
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
    /// <summary>
    /// Fills linePool from index 0 and returns how many lines were used, resetting currentLineIndex
    /// to 0 for the next call. Characters are added in order; one that no longer fits starts a new
    /// line, either by moving the line's last word down and retrying the character, or by forcing
    /// characters onto the line when the line holds a single word. After that, lines get vertical
    /// positions from their leading and are shifted by vAlign.
    /// </summary>
    private int GetLines(string text, float width, float height, bool dontLimitHeight)
    {
        float fontSize = this.font.fontSize;
        // Style tracking is multiplied by fontSize / 1000; with fontSize 40 and tracking 50 each
        // character gets 2 extra units of advance.
        float trackingScale = fontSize / 1000f;
        LineDesc lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
        lineDesc.Init(width, this.font.maxHeight);
        BitmapText.currentLineIndex++;
        char prevChar = ' ';
        for (int i = 0; i < text.Length; i++)
        {
            TextStyle style = this.GetStyle(i);
            char currentChar = (!style.allCaps) ? text[i] : char.ToUpper(text[i]);
            if (currentChar == '\u0006')
            {
                currentChar = '|';
            }
            Rect region = this.font.GetRegion(currentChar);
            int yOffset;
            int xOffset;
            int xAdvance;
            this.font.GetOffsets(currentChar, out xOffset, out yOffset, out xAdvance);
            int kerning = 0;
            float horzScale = 1f;
            // Looks ahead for kerning and skips one caret so it does not split a kerning pair; a
            // caret as the last character gets no lookahead.
            if (i + 1 < text.Length && (i + 2 < text.Length || text[i + 1] != '\u0006'))
            {
                int nextIndex = (text[i + 1] != '\u0006') ? (i + 1) : (i + 2);
                TextStyle nextStyle = this.GetStyle(nextIndex);
                char nextChar = (!nextStyle.allCaps) ? text[nextIndex] : char.ToUpper(text[nextIndex]);
                kerning = this.font.GetKerningAmount(currentChar, nextChar);
                // scaleHorz is a percentage taken from the style at nextIndex, and 0 is read as
                // 100 so glyphs never collapse to zero width.
                horzScale = nextStyle.scaleHorz / 100f;
                if (horzScale == 0f)
                {
                    horzScale = 1f;
                }
            }
            if (lineDesc.GetNumCharacters() == 0)
            {
                // A style leading of 0 falls back to the font's line spacing; otherwise it is
                // scaled by fontScale.y. additionalLineLeading is added either way.
                lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
            }
            float tracking = style.tracking * trackingScale;
            float baselineShift = style.baselineShift;
            if (currentChar == '\n' || currentChar == '\r')
            {
                // The newline itself is forced onto the line it ends with zero size and advance,
                // then a fresh pooled line starts with the same leading rule.
                lineDesc.AddCharToLine(currentChar, i, 0f, 0f, 0f, 0f, 0f, 0f, horzScale, true);
                BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
                lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
                BitmapText.currentLineIndex++;
                lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
            }
            else if (text[i] == '\u0006')
            {
                float cursorWidth = 0.5f * region.width;
                // The caret is placed with zero advance so it never moves the following characters
                // and never triggers a width break.
                lineDesc.AddCharToLine(BitmapText.cursorChar, i, cursorWidth, (float)this.font.lineSpacing, 0.5f * ((float)xOffset - cursorWidth), (float)this.font.baseLine - (float)this.font.lineSpacing, 0f, 0f, horzScale, true);
            }
            else if (!lineDesc.AddCharToLine(currentChar, i, region.width, region.height, (float)xOffset, (float)yOffset, baselineShift, (float)kerning + xAdvance + tracking, horzScale, !this.AllowWordWrap))
            {
                int numWords = lineDesc.GetNumWords();
                int numCharacters = lineDesc.GetNumCharacters();
                // A line holding one word or less, where either no break falls between the
                // previous and current character or the line has at most two characters, has no
                // earlier word that can move down, so characters are forced on instead.
                if (numWords <= 1 && (!BitmapText.WordBreak(prevChar, currentChar) || numCharacters <= 2))
                {
					for (; i < text.Length; i++) {
						// With dontLimitHeight set, the forced run ends at the next space, newline
						// or word break, and a new line is started there.
						if (dontLimitHeight)
						{
							char upcomingChar = '?';
							if (i < text.Length - 1) {
								upcomingChar = text[i + 1];
								if (IsSpace(upcomingChar) || upcomingChar == '\n' || upcomingChar == '\r') {
									lineDesc.AddCharToLine(currentChar, i, region.width, region.height, (float)xOffset, (float)yOffset, baselineShift, (float)kerning + xAdvance + tracking, horzScale, true);
									BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
									lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
									BitmapText.currentLineIndex++;
									i++;
									prevChar = currentChar;
									currentChar = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
									break;
								}
								if (BitmapText.WordBreak(currentChar, upcomingChar))
								{
									lineDesc.AddCharToLine(currentChar, i, region.width, region.height, (float)xOffset, (float)yOffset, baselineShift, (float)kerning + xAdvance + tracking, horzScale, true);
									prevChar = currentChar;
									currentChar = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
									BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
									lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];
									BitmapText.currentLineIndex++;
									break;
								}
							}
						}
						lineDesc.AddCharToLine(currentChar, i, region.width, region.height, (float)xOffset, (float)yOffset, baselineShift, (float)kerning + xAdvance + tracking, horzScale, true);
						prevChar = currentChar;
						currentChar = ((!style.allCaps) ? text[i] : char.ToUpper(text[i]));
					}
                }
                else
                {
                    // Moving the partial word down: RemoveLastCharFromLine does not shrink the
                    // shared pool count, so the new line's characters go into fresh slots and the
                    // CharDesc objects being moved are not overwritten while they are copied.
                    BitmapText.LineDesc.CharDesc[] lastWord = lineDesc.RemoveLastWord();
					BitmapText.linePool[BitmapText.currentLineIndex].Init(width, this.font.maxHeight);
                    lineDesc = BitmapText.linePool[BitmapText.currentLineIndex];

                    BitmapText.currentLineIndex++;
                    lineDesc.leading = ((style.leading == 0f) ? ((float)this.font.lineSpacing) : (style.leading * this.fontScale.y)) + this.additionalLineLeading;
                    lineDesc.AddWordToLine(lastWord, true);
                    
					// Steps back so the character that did not fit is tried again on the new line
					// after its word.
					i--;
                }
            }
            prevChar = currentChar;
        }
        for (int j = 0; j < BitmapText.currentLineIndex; j++)
        {
            for (int k = 1; k <= j; k++)
            {
                float lineLeading = BitmapText.linePool[k].leading;
                if (lineLeading == 0f)
                {
                    lineLeading = ((!this.preserveMaxHeightError) ? BitmapText.linePool[k - 1].maxHeight : BitmapText.linePool[k - 1].FalseMaxHeight);
                }
                BitmapText.linePool[j].lineYStart -= lineLeading;
            }
        }
        if (BitmapText.currentLineIndex > 0)
        {
            float vAlignShift = 0f;
            LineDesc lastLine = BitmapText.linePool[BitmapText.currentLineIndex - 1];
            // Top adds the last line's start to every line and Bottom subtracts it, so lines at 0,
            // −20, −40 become −40, −60, −80 for Top and 40, 20, 0 for Bottom.
            if (this.vAlign == TextVAlignment.Top)
            {
                vAlignShift = lastLine.lineYStart;
            }
            else if (this.vAlign == TextVAlignment.Bottom)
            {
                vAlignShift = -lastLine.lineYStart;
            }
			
            if (vAlignShift != 0f)
            {
                for (int l = 0; l < BitmapText.currentLineIndex; l++)
                {
                    BitmapText.linePool[l].lineYStart += vAlignShift;
                }
            }
        }
        // Sums line heights and, at the first line whose running total exceeds height, drops that
        // line and all after it; four 20-high lines with height 50 keep two.
        if (!dontLimitHeight && height != 0f && BitmapText.currentLineIndex > 1)
        {
            float totalHeight = 0f;
            for (int m = 0; m < BitmapText.currentLineIndex; m++)
            {
                totalHeight += ((!this.preserveMaxHeightError) ? BitmapText.linePool[m].maxHeight : BitmapText.linePool[m].FalseMaxHeight);
                if (totalHeight > height)
                {
                    int overflowLines = BitmapText.currentLineIndex - m;
                    if (m != 0)
                    {
                        BitmapText.currentLineIndex -= overflowLines;
                    }
                    else if (overflowLines > 1)
                    {
                        BitmapText.currentLineIndex -= overflowLines + 1;
                    }
                    break;
                }
            }
        }
        int result = BitmapText.currentLineIndex;
        BitmapText.currentLineIndex = 0;
        return result;
    }
    /// <summary>
    /// Returns the tallest glyph height plus y offset among characters before the first newline,
    /// truncated to int; empty text or a leading newline gives 0.
    /// </summary>
    public static int GetHeightOfFirstLine(string text, BitmapFont font)
    {
        int maxCharHeight = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n' || text[i] == '\r')
            {
                break;
            }
            Rect region = font.GetRegion(text[i]);
            int yOffset;
            int xOffset;
            int xAdvance;
            font.GetOffsets(text[i], out xOffset, out yOffset, out xAdvance);
            int charHeight = (int)region.height + yOffset;
            if (charHeight > maxCharHeight)
            {
                maxCharHeight = charHeight;
            }
        }
        return maxCharHeight;
    }
    /// <summary>
    /// Built on first access from color's RGB on the 0–255 scale and then cached, so later changes
    /// to color do not reach it.
    /// </summary>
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
    /// <summary>
    /// Returns the first style whose [from, to) holds the index, else the last style, else
    /// DefaultStyle, so indices past every range take the last style's look.
    /// </summary>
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
    /// <summary>
    /// Scans for "&lt;#rrggbb&gt;" colour tags (9 characters) and "&lt;#&gt;" reset tags (3
    /// characters) and returns styles whose from and to refer to positions in the text once tags
    /// are removed. The passed defaultStyle is itself changed: it becomes the first entry, or the
    /// only entry spanning the whole text when no tag is found. For "ab&lt;#ff0000&gt;cd" the
    /// result is the default over [0, 2) and red over [2, 4).
    /// </summary>
    public static TextStyle[] ParseFormatting(string text, TextStyle defaultStyle)
    {
        int tagStart = -1;
        int tagCharsRead = 0;
        int segmentStart = 0;
        int removedChars = 0;
        List<TextStyle> parsedStyles = null;
        for (int i = 0; i < text.Length; i++)
        {
            if (tagStart != -1)
            {
                // The character after '<' must be '#', otherwise the candidate tag is dropped.
                if (tagCharsRead == 0)
                {
                    if (text[i] == '#')
                    {
                        tagCharsRead++;
                    }
                    else
                    {
                        tagCharsRead = 0;
                        tagStart = -1;
                    }
                }
                else if (tagCharsRead == 1 && text[i] == '>')
                {
                    if (parsedStyles != null)
                    {
                        int index = parsedStyles.Count - 1;
                        parsedStyles[index].from = segmentStart - removedChars;
                        parsedStyles[index].to = tagStart - removedChars;
                        TextStyle defaultColorStyle = new TextStyle(defaultStyle);
                        defaultColorStyle.color = defaultStyle.color;
                        parsedStyles.Add(defaultColorStyle);
                        removedChars += 3;
                        segmentStart = tagStart + 3;
                    }
                    tagCharsRead = 0;
                    tagStart = -1;
                }
                else if (tagCharsRead == 7)
                {
                    if (text[i] == '>')
                    {
                        if (parsedStyles == null)
                        {
                            parsedStyles = new List<TextStyle>();
                            parsedStyles.Add(defaultStyle);
                        }
                        int index = parsedStyles.Count - 1;
                        parsedStyles[index].from = segmentStart - removedChars;
                        parsedStyles[index].to = tagStart - removedChars;
                        TextStyle colorStyle = new TextStyle(defaultStyle);
                        colorStyle.color = BitmapText.ColorFromHEX(text.Substring(tagStart + 2, 6));
                        parsedStyles.Add(colorStyle);
                        removedChars += 9;
                        segmentStart = tagStart + 9;
                    }
                    tagCharsRead = 0;
                    tagStart = -1;
                }
                else
                {
                    tagCharsRead++;
                }
            }
            // Checked after the tag state, so a '<' inside a candidate tag restarts the scan at
            // that position.
            if (text[i] == '<')
            {
                tagStart = i;
                tagCharsRead = 0;
            }
        }
        if (parsedStyles != null)
        {
            parsedStyles[parsedStyles.Count - 1].from = segmentStart - (parsedStyles.Count - 1) * 9;
            parsedStyles[parsedStyles.Count - 1].to = text.Length - (parsedStyles.Count - 1) * 9;
            return parsedStyles.ToArray();
        }
        defaultStyle.from = 0;
        defaultStyle.to = text.Length;
        return new TextStyle[1]
        {
            defaultStyle
        };
    }
    /// <summary>
    /// Uses the same scanner as ParseFormatting and copies the text between recognised tags; text
    /// with no complete tag is returned as the same string instance.
    /// </summary>
    public static string RemoveFormatting(string text)
    {
        int tagStart = -1;
        int tagCharsRead = 0;
        int segmentStart = 0;
        StringBuilder stringBuilder = null;
        for (int i = 0; i < text.Length; i++)
        {
            if (tagStart != -1)
            {
                if (tagCharsRead == 0)
                {
                    if (text[i] == '#')
                    {
                        tagCharsRead++;
                    }
                    else
                    {
                        tagCharsRead = 0;
                        tagStart = -1;
                    }
                }
                else if (tagCharsRead == 1 && text[i] == '>')
                {
                    if (stringBuilder == null)
                    {
                        stringBuilder = new StringBuilder();
                    }
                    stringBuilder.Append(text, segmentStart, tagStart - segmentStart);
                    segmentStart = tagStart + 3;
                    tagCharsRead = 0;
                    tagStart = -1;
                }
                else if (tagCharsRead == 7)
                {
                    if (text[i] == '>')
                    {
                        if (stringBuilder == null)
                        {
                            stringBuilder = new StringBuilder();
                        }
                        stringBuilder.Append(text, segmentStart, tagStart - segmentStart);
                        segmentStart = tagStart + 9;
                    }
                    tagCharsRead = 0;
                    tagStart = -1;
                }
                else
                {
                    tagCharsRead++;
                }
            }
            if (text[i] == '<')
            {
                tagStart = i;
                tagCharsRead = 0;
            }
        }
        if (stringBuilder != null)
        {
            stringBuilder.Append(text, segmentStart, text.Length - segmentStart);
            return stringBuilder.ToString();
        }
        return text;
    }
    public static bool IsSpace(char c)
    {
        // Treats only the plain space and U+200B zero-width space as spaces, so tabs and other
        // whitespace never allow a break or trailing-space trimming.
        return c == ' ' || c == '\u200B';
    }
    public static bool IsCJK(char c)
    {
        // Covers the Hiragana and Katakana blocks, CJK Unified Ideographs and Extension A.
        return (c >= '\u3040' && c <= '\u30FF') || (c >= '\u4E00' && c <= '\u9FFF') || (c >= '\u3400' && c <= '\u4DBF');
    }
    /// <summary>
    /// A break falls between c1 and c2 when a space is followed by a non-space. When
    /// MasterObject.GetLanguage() reports Chinese, Traditional Chinese or Japanese, a break is also
    /// allowed where either character is CJK, unless c2 is in CantStartLineCJ or c1 is in
    /// CantEndLineCJ.
    /// </summary>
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
    /// <summary>
    /// Reads three two-digit hex pairs from the start of the string, which must hold at least six
    /// characters for Substring; a pair that fails to parse becomes 255, so "ff80zz" gives 255,
    /// 128, 255.
    /// </summary>
    public static float[] ColorFromHEX(string hexColor)
    {
        float[] rgb = new float[3];
        for (int i = 0; i < 3; i++)
        {
            int result;
            if (!int.TryParse(hexColor.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, BitmapText.numberFormatInfo, out result))
            {
                result = 255;
            }
            rgb[i] = (float)result;
        }
        return rgb;
    }
    /// <summary>
    /// Clamps each of the first three components to 0–255, truncates it and writes two lowercase
    /// hex digits, so 127.9 becomes "7f"; fewer than three components give an empty string.
    /// </summary>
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
        float[] rgb = new float[3]
        {
            color.r * 255f,
            color.g * 255f,
            color.b * 255f
        };
        return BitmapText.HEXFromColor(rgb);
    }
    public static string HEXTagFromColor(Color color)
    {
        // Produces a "<#rrggbb>" tag in the exact form ParseFormatting and RemoveFormatting
        // recognise.
        return BitmapText.hexColorTagPrefix + BitmapText.HEXFromColor(color) + BitmapText.hexColorTagSuffix;
    }
	
	
	
	
	
	
	/// <summary>
	/// One line's slice of the shared character pools: characters from firstCharPoolIndex onward
	/// for numChars entries. Init takes the slice start from the pool's current count, so
	/// characters should be added only to the line most recently initialised.
	/// </summary>
	private class LineDesc
    {
        private int numWords;
        /// <summary>
        /// Width at which non-forced characters are refused; 0 means no limit.
        /// </summary>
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
        /// <summary>
        /// Set to the font's maxHeight by Init; used instead of FalseMaxHeight when
        /// preserveMaxHeightError is off.
        /// </summary>
        public float maxHeight;
        public LineDesc(float maxWidth)
        {
            this.maxWidth = maxWidth;
            this.firstCharPoolIndex = BitmapText.LineDesc.itemsInPool;
        }
        /// <summary>
        /// Tallest glyph height plus y offset on the line, ignoring carets; a line with none, such
        /// as an empty or newline-only line, falls back to its leading.
        /// </summary>
        public float FalseMaxHeight
        {
            get
            {
                float maxCharHeight = 0f;
                int endIndex = this.firstCharPoolIndex + this.numChars;
                for (int i = this.firstCharPoolIndex; i < endIndex; i++)
                {
                    if (BitmapText.LineDesc.characters[i].Height + BitmapText.LineDesc.characters[i].YOffset > maxCharHeight && BitmapText.LineDesc.characters[i].Character != '\u0006')
                    {
                        maxCharHeight = BitmapText.LineDesc.characters[i].Height + BitmapText.LineDesc.characters[i].YOffset;
                    }
                }
                return maxCharHeight = ((maxCharHeight == 0f) ? this.leading : maxCharHeight);
            }
        }
        /// <summary>
        /// Allocates all three parallel per-character arrays at the same size and fills characters
        /// with objects that AddCharToLine later reuses.
        /// </summary>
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
        /// <summary>
        /// Only resets the slot count; the old CharDesc contents remain until overwritten.
        /// </summary>
        public static void ClearMemoryPool()
        {
            BitmapText.LineDesc.itemsInPool = 0;
        }
		
		
        /// <summary>
        /// Stops at the first character AddCharToLine refuses and returns false, leaving the
        /// characters before it on the line.
        /// </summary>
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
        /// <summary>
        /// Advance is scaled by horzScale for the width check and running width. When the pool is
        /// full the character is dropped, an error is logged and true is returned, so callers never
        /// try to wrap because of it. A new word is counted whenever WordBreak finds a break before
        /// the character, treating the line start as a space: "ab cd" counts 2.
        /// </summary>
        public bool AddCharToLine(char character, int charId, float charWidth, float charHeight, float xOffset, float yOffset, float baselineShift, float xAdvance, float horzScale, bool force)
        {
            float scaledAdvance = xAdvance * horzScale;
            if (!force && this.maxWidth != 0f && this.GetLineWidth() + scaledAdvance > this.maxWidth && !BitmapText.IsSpace(character))
            {
                return false;
            }
            this.lineWidth += scaledAdvance;
            int poolIndex = this.firstCharPoolIndex + this.numChars;
            this.numChars++;
            BitmapText.LineDesc.itemsInPool++;
            if (poolIndex >= BitmapText.LineDesc.charPoolSize)
            {
                this.numChars--;
                BitmapText.LineDesc.itemsInPool--;
                this.lineWidth -= scaledAdvance;
                GeneratedPlugin.DebugLogError("out of char buffer space - cutoff string: " + this.GetText());
                return true;
            }
            CharDesc charDesc = BitmapText.LineDesc.characters[poolIndex];
            charDesc.ID = charId;
            charDesc.Character = character;
            charDesc.Width = charWidth;
            charDesc.Height = charHeight;
            charDesc.XOffset = xOffset;
            charDesc.YOffset = yOffset;
            charDesc.XAdvance = xAdvance;
            charDesc.BaselineShift = baselineShift;
            charDesc.HorzScale = horzScale;
            BitmapText.LineDesc.characterIds[poolIndex] = charId;
            char prevChar = ' ';
            if (this.numChars > 1)
            {
                prevChar = BitmapText.LineDesc.characters[poolIndex - 1].Character;
            }
            if (BitmapText.WordBreak(prevChar, character))
            {
                this.numWords++;
            }
            return true;
        }
        /// <summary>
        /// Subtracts the last character's scaled advance and, when a break falls before it, one
        /// word; the shared pool count is left unchanged.
        /// </summary>
        public void RemoveLastCharFromLine()
        {
            if (this.numChars <= 0)
            {
                return;
            }
            int lastIndex = this.firstCharPoolIndex + this.numChars - 1;
            CharDesc charDesc = BitmapText.LineDesc.characters[lastIndex];
            this.lineWidth -= charDesc.XAdvance * charDesc.HorzScale;
            this.numChars--;
            char prevChar = ' ';
            if (lastIndex > 0)
            {
                prevChar = BitmapText.LineDesc.characters[lastIndex - 1].Character;
            }
            if (BitmapText.WordBreak(prevChar, BitmapText.LineDesc.characters[lastIndex].Character))
            {
                this.numWords--;
            }
        }
        /// <summary>
        /// Assumes the line's character ids are consecutive from its first one, giving id − first
        /// id, or −1 when outside the line.
        /// </summary>
        public int GetCharacterIndex(int id)
        {
            if (this.numChars <= 0)
            {
                return -1;
            }
            int localIndex = id - BitmapText.LineDesc.characterIds[this.firstCharPoolIndex];
            if (localIndex < 0 || localIndex >= this.numChars)
            {
                localIndex = -1;
            }
            return localIndex;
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
        /// <summary>
        /// Walks a pen along the line: each rectangle starts at pen + XOffset × HorzScale and
        /// lineYStart + YOffset + BaselineShift, is Width × HorzScale wide, and the pen moves by
        /// XAdvance × HorzScale.
        /// </summary>
        public void GenerateScreenCoordinates(bool fixedHeight)
        {
            float penX = 0f;
            int endIndex = this.firstCharPoolIndex + this.numChars;
            for (int i = this.firstCharPoolIndex; i < endIndex; i++)
            {
                BitmapText.LineDesc.screenCoords[i] = new Rect(penX + BitmapText.LineDesc.characters[i].XOffset * BitmapText.LineDesc.characters[i].HorzScale, this.lineYStart + BitmapText.LineDesc.characters[i].YOffset + BitmapText.LineDesc.characters[i].BaselineShift, BitmapText.LineDesc.characters[i].Width * BitmapText.LineDesc.characters[i].HorzScale, BitmapText.LineDesc.characters[i].Height);
                penX += BitmapText.LineDesc.characters[i].XAdvance * BitmapText.LineDesc.characters[i].HorzScale;
            }
        }
        public Rect GetScreenCoord(int index)
        {
            return BitmapText.LineDesc.screenCoords[this.firstCharPoolIndex + index];
        }
        public CharDesc[] RemoveLastWord()
        {
            List<CharDesc> removedChars = new List<CharDesc>();
            int lastIndex = this.firstCharPoolIndex + this.numChars - 1;
            for (int poolIndex = lastIndex; poolIndex >= this.firstCharPoolIndex; poolIndex--)
            {
                char nextChar = '?';
                if (poolIndex < lastIndex)
                {
                    nextChar = BitmapText.LineDesc.characters[poolIndex + 1].Character;
                }
                if (BitmapText.WordBreak(BitmapText.LineDesc.characters[poolIndex].Character, nextChar))
                {
                    break;
                }
                removedChars.Add(BitmapText.LineDesc.characters[poolIndex]);
                this.RemoveLastCharFromLine();
            }
            BitmapText.LineDesc.CharDesc[] word = new BitmapText.LineDesc.CharDesc[removedChars.Count];
            for (int i = 0; i < removedChars.Count; i++)
            {
                word[i] = removedChars[removedChars.Count - 1 - i];
            }
            return word;
        }
        /// <summary>
        /// Sums scaled advances of the first limit characters, capped at the line's length.
        /// </summary>
        public float GetLineWidth(int limit)
        {
            limit = Mathf.Min(limit, this.numChars);
            float totalWidth = 0f;
            int endIndex = this.firstCharPoolIndex + limit;
            for (int i = this.firstCharPoolIndex; i < endIndex; i++)
            {
                totalWidth += BitmapText.LineDesc.characters[i].XAdvance * BitmapText.LineDesc.characters[i].HorzScale;
            }
            return totalWidth;
        }
        /// <summary>
        /// When the visible width exceeds width, every character's HorzScale is multiplied by width
        /// / visible width: a 100-wide line squeezed to 80 gets 0.8.
        /// </summary>
        public void AdjustWidth(float width)
        {
            if (this.GetLineWidth() <= width)
            {
                return;
            }
            int lastIndex = this.firstCharPoolIndex + this.numChars - 1;
            float widthScale = width / this.GetLineWidth();
            this.lineWidth *= widthScale;
            for (int i = this.firstCharPoolIndex; i <= lastIndex; i++)
            {
                BitmapText.LineDesc.characters[i].HorzScale *= widthScale;
            }
        }
        public float GetLineWidth()
        {
            return this.GetLineWidth(true);
        }
        /// <summary>
        /// Drops the last character's scaled advance when it is a space, so a trailing space does
        /// not count toward alignment or minimalWidth.
        /// </summary>
        private float GetLineWidth(bool ignoreLastSpace)
        {
            float visibleWidth = this.lineWidth;
            if (this.numChars > 0)
            {
                int lastIndex = this.firstCharPoolIndex + this.numChars - 1;
                if (BitmapText.IsSpace(BitmapText.LineDesc.characters[lastIndex].Character) && ignoreLastSpace)
                {
                    visibleWidth -= BitmapText.LineDesc.characters[lastIndex].XAdvance * BitmapText.LineDesc.characters[lastIndex].HorzScale;
                }
            }
            return visibleWidth;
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
            int endIndex = this.firstCharPoolIndex + this.numChars;
            for (int i = this.firstCharPoolIndex; i < endIndex; i++)
            {
                stringBuilder.Append(BitmapText.LineDesc.characters[i].Character);
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Per-character layout record kept in the shared pool; objects are reused between layouts
        /// rather than recreated.
        /// </summary>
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
