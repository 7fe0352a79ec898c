/*
 * Pairs prefabs with instances that were prepared in advance. A secondary prebake hands them to
 * the Pool a few per frame, reports to PreseedManager that the scene is preseeded, and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
[System.Serializable]
public class PreseedPrebakeInfo
{
    public Transform prefab;
    public Transform obj;

    public PreseedPrebakeInfo(Transform prefab, Transform obj)
    {
        this.prefab = prefab;
        this.obj = obj;
    }
}
public class PreseedPrebakeData : MonoBehaviour
{
    public List<PreseedPrebakeInfo> prebakeInfo = new List<PreseedPrebakeInfo>();
    public bool isSecondaryPrebake;

	void Start ()
	{
        // Only secondary prebakes register their pairs here; the others do nothing on Start.
        if (!isSecondaryPrebake)
            return;

        StartCoroutine(LoadPrebakedGoodness());
	}

    IEnumerator LoadPrebakedGoodness()
    {
        int counter = 0;

        for (int i = 0; i < prebakeInfo.Count; i++)
        {
            Pool.AddPrebakedObject(prebakeInfo[i].prefab, prebakeInfo[i].obj);
            counter++;
            // Yields one frame after every 10 registrations, so 25 pairs take 10, 10 and then 5
            // across three frames.
            if (counter == 10)
            {
                counter = 0;
                yield return 0;
            }
        }

        // Runs only after every pair is registered; the GameObject is destroyed afterwards because
        // its work is finished.
        PreseedManager.instance.ScenePreseeded();
        Destroy(gameObject);
    }
}
