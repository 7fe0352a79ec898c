using UnityEngine;

/// <summary>
/// An image for MUIImage, kept as an asset.
/// </summary>
public class MUITextureAsset : ScriptableObject
{
	public Texture2D texture;
}
