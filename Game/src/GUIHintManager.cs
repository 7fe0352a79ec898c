using System.Collections.Generic;
using UnityEngine;

// Manages all the hints in the game, hints that have been seen before aren't shown again. (Except some situations)
public class GUIHintManager : GUIScreenBase {
    /// <summary>
    /// Names of hints already shown, matched by prefab name, so prefabs sharing a name share one
    /// record.
    /// </summary>
    internal static List<string> hintsViewed = new List<string>();
	
	public static GUIHintManager instance
	{
		get
		{
			return Singleton<GUIHintManager>.instance;
		}
	}	

    public delegate void Replace();

    internal GUIHint hint;

	private Transform backdrop;

	// Hide the current hint.
	internal bool hide;

	// The hints that are being shown.
	private List<Transform> prefabs = new List<Transform>();

    private List<Transform> backdrops = new List<Transform>();

	// The replace functions of the hints.
	private List<Replace> replaces = new List<Replace>();

    private bool ignoreViewOnce;

    // Show a hint.
    // 't' is the transform of the hint.
    // 'r' is the replace function, if used.
    // 'b' is the backdrop, if used.
    // 'i' shows the hint even if it has been viewed before.
	public void Show(Transform t, Replace r, Transform b, bool i) {
        if (DebugSettings.SkipHints)
        {
            return;
        }

        // Stored on the manager, so the latest Show call's flag applies to whichever hint is built
        // next.
        ignoreViewOnce = i;

        if (t == null) {
                return;
	}
		
        if (!prefabs.Contains(t))
        {
            if (ignoreViewOnce || !hintsViewed.Contains(t.name))
            {
                // showFirst hints jump the queue. The three lists stay parallel, with index 0
                // being the current hint.
                if (t.GetComponent<GUIHint>().showFirst)
                {
                    prefabs.Insert(0, t);
                    replaces.Insert(0, r);
                    backdrops.Insert(0, b);
                }
                else
                {
                    prefabs.Add(t);
                    replaces.Add(r);
                    backdrops.Add(b);
                }
                gameObject.SetActive(true);
            }
		}
	}

    public void ShowReward(Transform t)
    {
        ShowReward(t, null);
    }

    public void ShowReward(Transform t, GUIHintManager.Replace r)
    {
        if (t == null)
        {
            return;
        }
        
            // Reward hints skip both the viewed check and the duplicate check, so the same
            // transform can be queued more than once.
            prefabs.Add(t);
            replaces.Add(r);
            backdrops.Add(null);
            gameObject.SetActive(true);
    }

	public void Show(Transform t) {
		Show(t, null, null, false);
	}

	public void Show(Transform t, Transform b, bool ignoreViewOnce) {
        Show(t, null, b, ignoreViewOnce);
    }

	public void Show(Transform t, Replace r) {
		Show(t, r, null, false);
	}

    // Show the hint that's being displayed next.
	private void Show() {
        Transform pf = Pool.Instantiate(prefabs[0], prefabs[0].position, prefabs[0].rotation);

        if(backdrops[0] != null){
            backdrop = Pool.Instantiate(backdrops[0], backdrops[0].position, backdrops[0].rotation);
        }

        hint = pf.GetComponent<GUIHint>();
        
        // Recorded when the hint is built, not when it is dismissed, so a hint left partway
        // through still counts as viewed.
        if (hint.showOnce && !ignoreViewOnce) {
            hintsViewed.Add(prefabs[0].name);
		}

        hint.transform.parent = transform;

        if (replaces[0] == null) {
            hint.SetUp();
        } else {
            replaces[0]();
        }
	}

    // All updates go through this.
	public override void ScreenUpdate() {
		if (GUILoadingScreen.instance.gameObject.activeSelf || prefabs.Count == 0) {
			return;
		}
		
		// Builds the next hint when none is on screen, pausing gameplay first if the in-game HUD
		// is up.
		if (hint == null) {
			if (GunfightHud.instance != null && GunfightHud.instance.ingameHud.gameObject.activeSelf) {
				GameData.instance.paused = true;
			}
            Show();
		} else {
            if (replaces[0] != null && !hint.transforms[hint.index].gameObject.activeSelf) {
                hint.transforms[hint.index].gameObject.SetActive(true);
            }
			hint.PlayAnimation();
			
			if (hide) {
				Disable();
			}
		}
	}

    // Hide the whole hint.
	private void Disable() {
		if(backdrop != null){
			Pool.Destroy(backdrop.gameObject);
		}
		
        Pool.Destroy(hint.gameObject);
		
		backdrop = null;
		
		hint = null;
		
        // Removes index 0 from all three lists together to keep them aligned.
        prefabs.RemoveAt(0);
		
        replaces.RemoveAt(0);
		
        backdrops.RemoveAt(0);
		
		hide = false;
		
		// After the last hint, unpauses the game and gives the player a short post-hint
		// invulnerability.
		if (prefabs.Count == 0) {
            GameData.instance.paused = false;
            gameObject.SetActive(false);
            if (GunThrower.instance != null && GunThrower.instance.spawner.player != null && GameTuningParameters.instance != null) {
                GunThrower.instance.spawner.player.invulnTimer = GameTuningParameters.instance.postHintInvulnerabilityTime;
            }
		}
	}
}
