/*
 * Stores the light's starting shadow strength and switches between it and a forward-rendering
 * strength on request.
 */
using UnityEngine;

public class SunController : MonoBehaviour {

	float originalShadowStrength;
	public float forwardShadowStrength;

	// Use this for initialization
	void Start () 
	{
		originalShadowStrength = light.shadowStrength;
	}

	/// <summary>
	/// Called externally; deferred lighting restores the stored strength and any other path uses
	/// forwardShadowStrength.
	/// </summary>
	internal void UpdateShadowStrength()
	{
		if(Camera.main.renderingPath == RenderingPath.DeferredLighting)
		{
			light.shadowStrength = originalShadowStrength;
		}
		else
		{
			light.shadowStrength = forwardShadowStrength;
		}
	}
}
