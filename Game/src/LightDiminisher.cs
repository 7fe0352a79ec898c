/*
 * Fades a light out linearly as the main camera moves away, and switches it off past the far
 * distance.
 */
using UnityEngine;

public class LightDiminisher : MonoBehaviour {

	float intensity;
	public float startFadeDistance = 10;
	public float endFadeDistance = 40;

	void Start()
	{
		// The starting intensity is the full value used within startFadeDistance.
		intensity = light.intensity;
	}

	void Update()
	{
		if(Camera.main == null)
		{
			return;
		}
		
		float magnitude = (Camera.main.transform.position - transform.position).magnitude;
		if(magnitude >= endFadeDistance)
		{
			light.enabled = false;
		}
		else if(magnitude <= startFadeDistance)
		{
			light.enabled = true;
			light.intensity = intensity;
		}
		else
		{
			light.enabled = true;
			// Linear fade: with defaults 10 and 40 and a distance of 25, intensity*(40-25)/(40-10)
			// gives half intensity.
			light.intensity = (intensity*(endFadeDistance-magnitude))/(endFadeDistance-startFadeDistance);
		}
	}
}
