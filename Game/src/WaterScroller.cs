/*
 * Scrolls two normal-map textures at independent UV speeds on this object's own material instance.
 */
using UnityEngine;

public class WaterScroller : MonoBehaviour {

	public float scrollU1 = 0.1f;
	public float scrollV1 = 0.1f;
	
	public float scrollU2 = 0.1f;
	public float scrollV2 = 0.1f;

	void Update () 
	{
		// Modulo 1 keeps offsets below 1 so float precision holds over time: at time 25 with speed
		// 0.1, 2.5 becomes 0.5.
		float offsetU1 = (Time.time * scrollU1) % 1;
		float offsetV1 = (Time.time * scrollV1) % 1;
		
		gameObject.renderer.material.SetTextureOffset("_BumpMap", new Vector2(offsetU1, offsetV1));
		
		float offsetU2 = (Time.time * scrollU2) % 1;
		float offsetV2 = (Time.time * scrollV2) % 1;

		gameObject.renderer.material.SetTextureOffset("_BumpMap2", new Vector2(offsetU2, offsetV2));

	}
}
