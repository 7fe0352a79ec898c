/*
 * Fades lens-flare lights by their distance from the main camera, and sets the scene's ambient
 * light. Nothing starts until MasterObject.initialized is true. On the first Update after that,
 * Init registers this instance, collects each non-directional light that has a flare and no
 * LightDiminisher, and records its starting intensity. Every frame afterwards, each collected
 * light is faded or switched off by camera distance.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneRenderingManager : MonoBehaviour
{
    public static SceneRenderingManager instance
    {
        get { return Singleton<SceneRenderingManager>.instanceNoFind; }
    }

    List<Light> flareLights = new List<Light>();
    /// <summary>
    /// Parallel to flareLights: entry i is the starting intensity of light i.
    /// </summary>
    List<float> flareIntensities;
    bool isInitialized = false;

    public float flareStartFadeDistance = 50.0f;
    public float flareEndFadeDistance = 100.0f;
    public Color ambientLight = Color.magenta;

    void Init()
    {
        // Only logs a second instance; the new one still replaces the registered one.
        if (Singleton<SceneRenderingManager>.instanceNoFind != null)
        { GeneratedPlugin.DebugLogError("Are there two Scene Rendering Managers?"); }

        Singleton<SceneRenderingManager>.instanceNoFind = this;

        flareLights = new List<Light>();
        flareIntensities = new List<float>();

        foreach (Light lightend in Util.FindExpensivelyObjectsOfType(typeof(Light)))
        {
            if (lightend.flare != null && lightend.type != LightType.Directional &&
                ((LightDiminisher)lightend.GetComponent(typeof(LightDiminisher))) == null)
            {
                flareLights.Add(lightend);
                flareIntensities.Add(lightend.intensity);
            }
        }

        RenderSettings.ambientLight = ambientLight;
    }

    /// <summary>
    /// Scales from the stored starting intensity, not the light's current value, so fading does not
    /// shrink it further each frame. Example with 50 and 100: at distance 75 the intensity is
    /// intensity×25/50, half of full; at 100 or more the light is switched off; at 50 or less it is
    /// on at full intensity.
    /// </summary>
    void ManageFlare(Light lightIn, float intensity)
    {
        if (Camera.main == null)
        {
            // With no main camera, lights keep their current state.
            return;
        }

        float distance = (Camera.main.transform.position -
            lightIn.transform.position).magnitude;

        if (distance >= flareEndFadeDistance)
        {
            lightIn.enabled = false;
        }
        else if (distance <= flareStartFadeDistance)
        {
            lightIn.enabled = true;
            lightIn.intensity = intensity;
        }
        else
        {
            lightIn.enabled = true;
            lightIn.intensity = intensity * (flareEndFadeDistance - distance) /
                (flareEndFadeDistance - flareStartFadeDistance);
        }


    }

	// Update is called once per frame
	void Update () {

        if (!MasterObject.initialized) { return; }

        if(!isInitialized)
        {
            Init();
            isInitialized = true;
        }

		for(int i = 0; i < flareLights.Count; i++)
		{
		    ManageFlare(flareLights[i], flareIntensities[i]);
        }

    }
}
