using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the Pool before a level plays, so spawning later does not stall: instances from the
/// snapshot are made and returned to the pool, a few per frame. When the scene holds secondary
/// prebaked objects (PreseedPrebakeData), preseeding also waits until they are taken in.
/// </summary>
public class PreseedManager : MonoBehaviour
{
	private const int INSTANCES_PER_FRAME = 10;

	public static PreseedManager instance
	{
		get { return Singleton<PreseedManager>.instance; }
	}

	public PreseedSnapshotWrapper snapshot;

	private bool snapshotDone;
	private bool scenePreseeded;

	public void Preseed()
	{
		snapshotDone = false;
		StartCoroutine(FillFromSnapshot());
	}

	/// <summary>
	/// True once the snapshot is in the pool and the scene has no secondary prebake still to take
	/// in.
	/// </summary>
	public bool IsPreseeded()
	{
		if (!snapshotDone)
		{
			return false;
		}
		if (scenePreseeded)
		{
			return true;
		}
		foreach (PreseedPrebakeData data in Util.FindExpensivelyObjectsOfType(typeof(PreseedPrebakeData)))
		{
			if (data.isSecondaryPrebake)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Called by the scene's secondary PreseedPrebakeData once its objects are in the pool.
	/// </summary>
	public void ScenePreseeded()
	{
		scenePreseeded = true;
	}

	private IEnumerator FillFromSnapshot()
	{
		if (snapshot != null && snapshot.snapshot != null)
		{
			PreseedSnapshot s = snapshot.snapshot;
			List<Transform> made = new List<Transform>();
			for (int i = 0; i < s.prefabs.Length && i < s.counts.Length; i++)
			{
				if (s.prefabs[i] == null)
				{
					continue;
				}
				for (int n = 0; n < s.counts[i]; n++)
				{
					made.Add(Pool.Instantiate(s.prefabs[i]));
					if (made.Count % INSTANCES_PER_FRAME == 0)
					{
						yield return 0;
					}
				}
			}
			foreach (Transform t in made)
			{
				Pool.Destroy(t);
			}
		}
		snapshotDone = true;
	}
}
