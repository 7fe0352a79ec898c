/*
 * Supplies a frame delta measured in real time, so it ignores Time.timeScale. A single persistent
 * instance is created on first access, and its LateUpdate refreshes the value once per frame.
 */
using UnityEngine;

public class RealTimeManager : MonoBehaviour
{
    static RealTimeManager instance = null;

    internal static RealTimeManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The manager builds its own GameObject on first use, so it never has to be placed
                // in a scene.
                GameObject timeManager = new GameObject();
                instance = (RealTimeManager)timeManager.AddComponent<RealTimeManager>();
                timeManager.name = "TimeManager";

                // Seeds a plausible delta so reads made before the first LateUpdate don't return
                // zero.
                instance.realDeltaTime = 0.02f;

            }
            return instance;
        }
    }

	float lastTime;

	internal float realDeltaTime{get; private set;}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
	
	}

	void LateUpdate()
	{
		// Example: lastTime 10.00 and realtimeSinceStartup 10.05 give 0.05. Because lastTime
		// starts at 0, the first frame reports the full time since startup.
		realDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
	}
}
