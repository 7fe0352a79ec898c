/*
 * On-screen buttons for comparing per-renderer material instances against one shared material
 * across every renderer found.
 */
using UnityEngine;

public class materialInstanceTest : MonoBehaviour {

	public Material mat;
	Renderer[] renderers;

	void Start () 
	{
		// FindObjectsOfTypeAll also returns inactive and non-scene renderers, and the list is only
		// captured once, at Start.
		renderers = (Renderer[])Resources.FindObjectsOfTypeAll(typeof(Renderer));
		GeneratedPlugin.DebugLog("renderers "+ renderers.Length);
	}

	void OnGUI()
	{
		if(GUILayout.Button ("set all to separate material"))
		{
			GeneratedPlugin.DebugLog("set all to material");
			foreach(Renderer r in renderers)
			{
				// Reading r.material makes each renderer its own instance before setting the
				// color.
				r.material.SetColor("_Color", Color.white);
			}
		}

		if(GUILayout.Button ("set all to same material"))
		{
			GeneratedPlugin.DebugLog("set all to same material");
			foreach(Renderer r in renderers)
			{
				// Replaces every renderer's shared material with the single assigned one.
				r.sharedMaterial = mat;
			}
		}
	}
}
