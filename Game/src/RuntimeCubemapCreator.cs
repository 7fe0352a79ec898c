/*
 * Writes each cubemap mip level's index into the alpha channel, then drives a test material's
 * _SpecPower with a one-second ramp.
 */
using UnityEngine;

public class RuntimeCubemapCreator : MonoBehaviour {
	public Cubemap cubeToConvert;

	public Material testMat;

	float time = 0;

	void Awake()
	{
		for(int face = 0; face < 6; face++)
		{
			for(int level = 0; level < 8; level++)
			{
				Color[] pixels = cubeToConvert.GetPixels((CubemapFace)face, level);
				for(int i = 0; i < pixels.Length; i++)
				{
					// Alpha is level*16/255, so level 0 gets 0 and level 7 gets 112/255, on all
					// six faces.
					pixels[i].a = ((float)level)*16f/255f;
				}

				cubeToConvert.SetPixels(pixels, (CubemapFace)face, level);
			}
		}

		cubeToConvert.Apply(false);
	}

	void Update()
	{
		time+=Time.deltaTime;
		// Resetting after 1 makes _SpecPower a sawtooth from 0 to 1 each second.
		if(time > 1)
		{
			time = 0;
		}

		testMat.SetFloat ("_SpecPower", time);
	}
}
