/*
 * Bootstraps a scene in stages from one coroutine. It makes sure a MainCamera-tagged camera and a
 * MasterObject exist, creating each from a prefab if it is missing. It then waits frame by frame
 * until MasterObject reports it is initialized, runs the overridable progression step, and finally
 * raises finishedSpawning. Subclasses change what gets spawned by overriding SpawnProgression, and
 * can reuse BaseSpawnProgression for the preseed wait.
 */
using System.Collections;
using UnityEngine;

public class ProgressionSpawner : MonoBehaviour
{
    public static ProgressionSpawner instance { get { return Singleton<ProgressionSpawner>.instance; } }

    /// <summary>
    /// Set only after the whole SpawnCore sequence has finished, so callers can poll it to know
    /// when spawning is done.
    /// </summary>
    protected bool _finishedSpawning;
    public bool finishedSpawning { get { return _finishedSpawning; } }

    void Start()
    {
        StartCoroutine(SpawnCore());
    }

    /// <summary>
    /// Clears the done flag and calls Start again, which launches a new SpawnCore coroutine from
    /// the beginning.
    /// </summary>
    public void Reset()
    {
        _finishedSpawning = false;
        Start();
    }
    protected virtual IEnumerator SpawnCore()
    {
        bool foundMainCamera = false;
        // Resources.FindObjectsOfTypeAll also returns inactive and non-scene cameras, so any
        // loaded camera carrying the MainCamera tag counts as found.
        Camera[] cameras = (Camera[])Resources.FindObjectsOfTypeAll(typeof(Camera));
        foreach (Camera c in cameras)
        {
            if (c.gameObject.tag == "MainCamera")
            {
                foundMainCamera = true;
                break;
            }
        }

        if (!foundMainCamera)
        {
            Object c = Instantiate(Resources.Load("Prefabs/Main Camera"));
            if (c == null)
            {
                Debug.LogError("Can't load Prefabs/Main Camera, it is required");
            }
        }

        MasterObject mo = (MasterObject)Util.FindExpensivelyObjectOfType(typeof(MasterObject));

        if (mo == null)
        {
            Object o = Instantiate(MasterObject.GetMasterObjectPrefab());
            o.name = "MasterObject";
            if (o == null)
            {
                Debug.LogError("Can't load Prefabs/MasterObject, it is required");
            }
        }

        Debug.Log("Loaded MasterObject");

        // Yielding 0 resumes on the next frame, so this polls once per frame until the
        // MasterObject has set its initialized flag.
        while (!MasterObject.initialized)
            yield return 0;
        Debug.Log("Initialized MasterObject");

        // Starting the coroutine by name resolves the method on the runtime type, so a subclass
        // override of SpawnProgression is the one that runs.
        yield return StartCoroutine("SpawnProgression");
        _finishedSpawning = true;
    }

    protected virtual IEnumerator SpawnProgression()
    {
        yield return StartCoroutine(BaseSpawnProgression());
    }

    protected IEnumerator BaseSpawnProgression()
    {
        // Preseeding is optional: it only runs when a PreseedManager sits on the same GameObject,
        // and the coroutine waits each frame until it reports completion.
        PreseedManager pm = GetComponent<PreseedManager>();
        if (pm != null)
        {
            pm.Preseed();
            while (!pm.IsPreseeded())
                yield return 0;
        }

        yield return 0;
    }
}
