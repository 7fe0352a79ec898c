/*
 * Runs a loading overlay as a frame-by-frame state machine. Show plays the entry animation and
 * stores a Load callback. Once the animation stops, ScreenUpdate shows a tip and spawns a loading
 * animation, then on a later pass calls the callback once. It then waits for Hide and at least
 * half a second before playing the animation backwards, and finally deactivates itself. The show,
 * loading, loaded and hide flags hold the phase between frames, and while game data is paused the
 * animations are stepped manually with real delta time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUILoadingScreen : GUIScreenBase
{
    public static GUILoadingScreen instance { get { return Singleton<GUILoadingScreen>.instance; } }
    
    public AudioClip enter;
    public AudioClip exit;
    public Transform loadAnimSpawnPrefab;
    public Transform attachLoadAnimPrefabToThis;
    protected Transform spawnedLoadAnimPrefab;

    private bool hide;
    private bool show;
    private bool loading;
    private bool loaded;
    private Load load;
    private float time;
    private string specifiedText;
    
    /// <summary>
    /// Cache for the localized tips; filled on first read from the first loading-screen data entry,
    /// then reused.
    /// </summary>
    private List<string> _text = new List<string>();
    
    private List<string> text
    {
        get
        {
            if (_text.Count == 0 && GameData.instance.loadingScreenData.entries.Length > 0)
            {
                foreach (ManagedEntryRef entry in GameData.instance.loadingScreenData.entries[0].text)
                {
                    _text.Add(Util.GetLocalizedString(entry));
                }
            }
            
            return _text;
        }
    }
    
    public void Awake()
    {
        time = RealTimeManager.Instance.realDeltaTime;
        
        // Above 1920 pixels wide, the screen is scaled up proportionally, e.g. 2560 wide gives a
        // factor of 1.333, with z kept at 1.
        if (Screen.width > 1920)
        {
            transform.localScale *= Screen.width/1920f;
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 1);
        }
    }

    public void Show(Load l, string text = null)
    {
        // Ignored while the screen is already active or animating, so a second Show during a load
        // is dropped along with its callback.
        if (!animation.isPlaying && !gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            // Forces every animation state to play forward, in case the last exit reversed it.
            foreach (AnimationState state in animation)
            {
                if (state.speed < 0)
                {
                    state.speed = -state.speed;
                }
            }
            
            animation.Stop();
            animation.Play();
            MUISounds.instance.PlayUISound(enter);
            show = true;
            loading = false;
            loaded = false;
            hide = false;
            time = 0;
            load = l;
            specifiedText = text;
            // The tip text stays hidden until the entry animation has finished.
            Util.DoReplacements(transform, "text_toggle", false);
        }
    }

    public void Hide()
    {
        hide = true;
    }

    public override void ScreenUpdate()
    {
        if (!animation.isPlaying)
        {
            if (show && !loading)
            {
                if (text.Count > 0)
                {
                    Dictionary<string, object> replacements = new Dictionary<string, object>();
                    replacements["text_toggle"] = true;

                    // Text passed to Show takes priority over a random tip.
                    if (!string.IsNullOrEmpty(specifiedText))
                    {
                        replacements["text"] = specifiedText;
                    }
                    else
                    {
                        replacements["text"] = text[Random.Range(0, text.Count)];
                    }
                    
                    Util.DoReplacements(transform, replacements);
                }

                // Start time for the half-second minimum before the exit may begin.
                time = Time.realtimeSinceStartup;
                loading = true;
                spawnedLoadAnimPrefab = Pool.Instantiate(loadAnimSpawnPrefab, loadAnimSpawnPrefab.position, loadAnimSpawnPrefab.rotation);

                if(attachLoadAnimPrefabToThis!=null)
                {
                    spawnedLoadAnimPrefab.parent = attachLoadAnimPrefabToThis;
                }
            }
            else if (show && loading && !loaded)
            {
                // The callback runs on a later frame than the one that showed the tip, so the
                // overlay is fully in place before the load work starts.
                if (load != null)
                {
                    load();
                }
                
                loaded = true;
            }
            else if (show && loading && loaded && hide && Time.realtimeSinceStartup >= time + .5f)
            {
                foreach (AnimationState state in animation)
                {
                    if (state.speed > 0)
                    {
                        state.speed = -state.speed;
                    }
                    
                    state.normalizedTime = 1;
                }

                animation.Play();
                MUISounds.instance.PlayUISound(exit);
                show = false;
                Util.DoReplacements(transform, "text_toggle", false);
                time = Time.time;

                if (spawnedLoadAnimPrefab != null)
                {
                    Pool.Destroy(spawnedLoadAnimPrefab);
                    spawnedLoadAnimPrefab = null;
                }
            }
            else if (!show && loaded && hide)
            {
                // Final phase: after the reversed animation stops, the overlay is turned off.
                gameObject.SetActive(false);
            }
        }
        else if (GameData.instance.paused)
        {
            foreach (AnimationState state in animation)
            {
                // Steps each state by real time, e.g. speed 1 and length 2 s with 0.1 s elapsed
                // adds 0.05 to normalized time.
                state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed/state.length;
            }
        }
    }
    
    /// <summary>
    /// Work to run while the overlay covers the screen.
    /// </summary>
    public delegate void Load();
}
