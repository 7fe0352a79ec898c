/*
 * Builds a 512x512 Alpha8 texture whose mip levels each hold a constant value, so a trilinear
 * sample reveals which mip level is being used. It then publishes the texture globally for shaders
 * and keeps it across scene loads.
 */
using UnityEngine;

public class CreateFilterWidthTexture {
	
	public static Texture2D CreateTexture()
	{
		int mipmaps = 10;
		// With 10 mip levels, the width is 1<<9 = 512, so the chain runs 512, 256, down to 1.
		int width = 1<<(mipmaps-1);

		Texture2D texture = new Texture2D(width, width, TextureFormat.Alpha8, true);

		for(int level = 0; level < mipmaps; level++)
		{
			Color[] pixels = texture.GetPixels(level);
			
			int mipLevel = mipmaps-1-level;
			// The value falls as levels shrink: level 0 gets 16*9/255 (about 0.565) and level 9
			// gets 0.
			float val = (float)((16*mipLevel)/255f);
			GeneratedPlugin.DebugLog("setting level " + level + " " + val);

			for(int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = new Color(val, val, val, val);
			}
			
			texture.SetPixels(pixels, level);
		}
		
		texture.filterMode = FilterMode.Trilinear;
		// Apply(false) uploads the hand-written levels without regenerating mips, which would
		// overwrite them.
		texture.Apply(false);
		
		for(int level = 0; level < mipmaps; level++)
		{
			Color[] pixels = texture.GetPixels(level);
			GeneratedPlugin.DebugLog("level "+level + " " + pixels[0]);
		}
		
		GameObject.DontDestroyOnLoad(texture);
		
		Shader.SetGlobalTexture ("_FILTER_WIDTH_TEX", texture);

		return texture;
	}

}
