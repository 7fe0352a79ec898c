/*
 * Moves this object's child screens under the GUIManager once it exists, then rebuilds the
 * manager's lists: permanent screens first, then these, with pop-ups moved out of screens into
 * popUps. Start waits one frame at a time for GUIManager.instance, and it sets
 * areScreensInitialized only after the lists are complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIInitializer : MonoBehaviour
{
	private List<Transform> screens = new List<Transform>();

	public void Awake()
	{
		// The children are collected in Awake because Start reparents them, which would change
		// base.transform during iteration.
		foreach (Transform transform2 in base.transform)
		{
			this.screens.Add(transform2);
		}
	}

	public virtual IEnumerator Start()
	{
		while (GUIManager.instance == null)
		{
			yield return 0;
		}
		foreach (Transform screen in this.screens)
		{
			screen.parent = GUIManager.instance.transform;
			GUIManager.instance.DisableShell();
			GUIManager.instance.DisableInGame();
		}
		GUIManager.instance.screens.Clear();
		GUIManager.instance.popUps.Clear();
		GUIManager.instance.screens.AddRange(GUIManager.instance.loadedPermanentScreens);
		GUIManager.instance.screens.AddRange(this.screens);
		GUIManager.instance.loadedScreens.AddRange(this.screens);
		for( int i = 0; i < GUIManager.instance.screens.Count; i++ )
		{
			GUIScreenBase screenScript = GUIManager.instance.screens[i].GetComponent<GUIScreenBase>();
			if( screenScript != null )
			{
				screenScript.back.Clear();
				if ( screenScript.popUp )
				{
					GUIManager.instance.popUps.Add(screenScript.transform);
					GUIManager.instance.screens.RemoveAt( i );
					// Stepping i back after RemoveAt keeps the element that shifted into slot i
					// from being skipped.
					i--;
				}
			}
		}
		GUIManager.areScreensInitialized = true;
	}
}
