using UnityEngine;

/// <summary>
/// An image of the given size in UI units, drawn with its renderer's material.
/// </summary>
public class MUIImage : MUIElement
{
	public float width = 1f;
	public MUITextureAsset textureAsset;
	public Texture2D texture;

	public void SetImageTexture(MUITextureAsset asset)
	{
		textureAsset = asset;
		SetImageTexture(asset != null ? asset.texture : null);
	}

	public void SetImageTexture(Texture2D newTexture)
	{
		texture = newTexture;
		if (renderer != null && renderer.material != null)
		{
			renderer.material.SetTexture("_MainTex", texture);
		}
	}
}
