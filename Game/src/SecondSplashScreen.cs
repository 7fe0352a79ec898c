/*
 * Survives scene loads, then destroys itself once the main screen has been active for timer
 * seconds.
 */
using UnityEngine;

public class SecondSplashScreen : MonoBehaviour
{
    public static SecondSplashScreen instance
    {
        get { return Singleton<SecondSplashScreen>.instance; }
    }

    public float timer = 1.0f;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	void Update()
    {
        // The countdown pauses whenever the main screen is missing or inactive.
        if (GUIMainScreen.instance != null && GUIMainScreen.instance.gameObject.activeSelf)
        {
            if (timer > 0.0f)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

}
