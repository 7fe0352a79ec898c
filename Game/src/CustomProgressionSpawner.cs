/*
 * Before running the base progression coroutine, creates the GUI manager from resources and loads
 * the in-game UI when none exists.
 */
using UnityEngine;
using System.Collections;

public class CustomProgressionSpawner : ProgressionSpawner 
{
	protected override IEnumerator SpawnProgression()
	{
		if(GUIManager.instance == null)
		{
			Instantiate(Resources.Load("Prefabs/GUI Manager"));
			GUIManager.instance.LoadInGameUI();
		}

        yield return StartCoroutine(BaseSpawnProgression());
	}
}
