/*
 * Drives one level button on the level-select map. Refresh chooses between a playable look and a
 * locked or disabled look from the Level's unlocked, played and completed flags, and lights one
 * star per completed goal challenge. ScreenStart wires the button callbacks and calls Refresh,
 * which also caches the global star total that CallOnceAfterLoadingScreen later compares against
 * the requirement. CallOnceAfterLoadingScreen plays the one-time reveals: the new-level effect on
 * first unlock, and the unlock effect once enough stars are earned. It sets played and
 * explosionPlayed so that later Refresh calls take the settled branches.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUILevel : GUIScreenBase
{
    public Transform image;
    public Transform icon;
    public Transform particles;
    public Transform newLevelEffect;
    public Transform locked;
    public Transform unlocked;
    public List<Transform> stars = new List<Transform>();
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef lockedHeaderTextID;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef lockedBodyTextID;
    public MeshRenderer meshRenderer;
    
    /// <summary>
    /// Must be set before ScreenStart runs, because ScreenStart uses it without a null check;
    /// Refresh returns early when it is null.
    /// </summary>
    internal Level level;
    /// <summary>
    /// Snapshot of Level.totalStars taken in Refresh, only for levels that need stars; for other
    /// levels it stays 0.
    /// </summary>
    private int totalStars;

	public override void ScreenStart()
	{
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["levelbutton"] = new MUIButton.ButtonReplacementData(new MUICallback(level.ClickCallback), null);
        replacements["locked"] = new MUIButton.ButtonReplacementData(new MUICallback(LockedClicked), null);
        Util.DoReplacements(transform, replacements);
        Refresh();
	}

    private void LockedClicked(MUIElement element)
    {
        // Stars still missing, e.g. 30 required with 12 earned gives 18, formatted with group
        // separators into the body text.
        int remaining = level.starsRequired - Level.totalStars;
        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(lockedBodyTextID, new object[] { remaining.ToString("N0", GameData.instance.nfi) }), Util.GetLocalizedString(lockedHeaderTextID), null);
    }
    
    internal void Refresh()
    {
        if (level == null)
        {
            return;
        }
        if (level.starsRequired > 0)
        {
			totalStars = Level.totalStars;
        }

        Dictionary<string, object> replacements = new Dictionary<string, object>();
        meshRenderer.material = AssetManager.GetAsset<Material>(level.material);

        // Playable only when the level is both unlocked and played; an unlocked level that has not
        // been played stays disabled here until CallOnceAfterLoadingScreen reveals it.
        if (level.unlocked && level.played)
        {
            replacements["levelbutton_set_disabled"] = false;
            // Stop before Play restarts the icon animation from its beginning.
            icon.animation.Stop();
            icon.animation.Play();
            newLevelEffect.gameObject.SetActive(false);
            image.gameObject.SetActive(true);
            unlocked.gameObject.SetActive(false);
            locked.gameObject.SetActive(false);
         
            if (level.completed)
            {
                particles.gameObject.SetActive(false);
                
                if (level.hintTiming == HintTiming.afterCompletion)
                {
                    GUIHintManager.instance.Show(AssetManager.GetAsset<Transform>(level.hint));
                }
            }
            else
            {
                particles.gameObject.SetActive(true);
            }
        }
        else
        {
            replacements["levelbutton_set_disabled"] = true;
            particles.gameObject.SetActive(false);
            newLevelEffect.gameObject.SetActive(false);
			// The lock icon appears only for star-gated levels whose unlock effect has not played
			// yet, unless the debug unlock-all setting is on.
			locked.gameObject.SetActive(level.starsRequired>0 && !level.explosionPlayed && !DebugSettings.UnlockAllLevels);
            unlocked.gameObject.SetActive(false);
            icon.animation.Stop();
            image.gameObject.SetActive(false);
            // Progress text built from the slash entry, e.g. 12 earned of 30 required fills its
            // arguments with "12" and "30".
            replacements["star_count"] = Util.GetLocalizedString(ChallengeEntry.slashEntry, new string[] { totalStars.ToString("N0", GameData.instance.nfi), level.starsRequired.ToString("N0", GameData.instance.nfi) });
        }

        Util.DoReplacements(transform, replacements);
        
        for (int i = 0; i < stars.Count; ++i)
        {
            if (stars[i] != null)
            {
                // Star i shows only if the level is unlocked, goal i exists and its challenge is
                // complete; star slots beyond the goal count stay hidden.
                stars[i].gameObject.SetActive(level.unlocked && i < level.goals.Length && ChallengeManager.instance.ChallengeIsComplete(level.goals[i].id));
            }
        }
    }

    public override void CallOnceAfterLoadingScreen()
    {
        if (level.unlocked && !level.completed && !level.played)
        {
            if (level.hintTiming == HintTiming.afterUnlock)
            {
                GUIHintManager.instance.Show(AssetManager.GetAsset<Transform>(level.hint));
            }

            image.gameObject.SetActive(true);
            particles.gameObject.SetActive(true);
            newLevelEffect.gameObject.SetActive(true);
            
            icon.animation.Stop();
            icon.animation.Play();
            
            Util.DoReplacements(transform, "levelbutton_set_disabled", false);
            // Marks the reveal as done, so the next Refresh takes the playable branch and this
            // block does not run again.
            level.played = true;
        }

        if (!level.explosionPlayed && level.starsRequired > 0)
        {
			// Uses the total cached by the last Refresh, so Refresh must have run first; otherwise
			// the cached value is still 0.
			if(totalStars >= level.starsRequired || DebugSettings.UnlockAllLevels)
            {
                unlocked.gameObject.SetActive(true);
                locked.gameObject.SetActive(false);
                // Keeps the lock from reappearing in Refresh and the unlock effect from replaying.
                level.explosionPlayed = true;
            }
        }
    }
}
