/*
 * Copies a signed-distance texture into the top mip of a mipped texture and pairs it with a
 * control texture that is 1 at the top level and 0 below. Both go to the renderer's material, so
 * the shader can tell full resolution from minified sampling.
 */
using UnityEngine;

public class CreateHybridSignedDistanceTexture : MonoBehaviour {

	public Texture2D signedDistanceTexture;
	public Texture2D normalMippedTexture;
	internal Texture2D controlTex;

	void Start () {
		
		// A size mismatch disables the component, which stops Update's rotation; the rest of Start
		// still runs.
		if(signedDistanceTexture.width != normalMippedTexture.width)
		{
			GeneratedPlugin.DebugLogError("width needs to be the same");
			this.enabled = false;
		}

		if(signedDistanceTexture.height != normalMippedTexture.height)
		{
			GeneratedPlugin.DebugLogError("height needs to be the same");
			this.enabled = false;
		}

		// Only level 0 is replaced, and Apply(false) keeps the texture's existing lower mips.
		normalMippedTexture.SetPixels(signedDistanceTexture.GetPixels(0),0);
		normalMippedTexture.Apply(false);

		controlTex = new Texture2D (signedDistanceTexture.width, signedDistanceTexture.height, TextureFormat.Alpha8, true);

		Color newValue = new Color(1, 1, 1, 1);
		Color oldValue = new Color(0, 0, 0, 0);

		Color[] pixels = null;
		// Every mip level of the control texture is written.
		for(int level = 0; level < controlTex.mipmapCount; level++)
		{
			pixels = controlTex.GetPixels(level);
			for(int i = 0; i < pixels.Length; i++)
			{
				if(level == 0)
				{
					pixels[i] = newValue;
				}
				else 
				{
					pixels[i] = oldValue;
				}
			}
			controlTex.SetPixels(pixels, level);
		}
		
		controlTex.Apply(false);

		controlTex.filterMode = FilterMode.Trilinear;

		// renderer.material gives this object its own material instance, so other objects sharing
		// the material are unaffected.
		renderer.material.SetTexture("_MainTex", normalMippedTexture);
		renderer.material.SetTexture("_ControlTex", controlTex);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns one degree around Y per frame, so speed depends on frame rate.
		transform.Rotate(new Vector3(0,1,0));
	}
}
