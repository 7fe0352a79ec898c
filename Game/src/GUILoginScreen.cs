/*
 * Runs the login panel. The register and social buttons check that a name was entered, then show a
 * status dialog and start registration through EVTALIALogin, while the sync button swaps to the
 * transfer screen. Each update checks for a non-anonymous login, saves and closes the panel by
 * playing its animation in reverse; the object deactivates once that animation stops. The
 * background back button is hidden while the panel is enabled and restored when it is disabled.
 */
using UnityEngine;

public class GUILoginScreen : GUIScreenBase
{
    public static GUILoginScreen instance { get { return Singleton<GUILoginScreen>.instance; } }
    public MUIButton registerButton;
    public MUIButton facebookButton;
    public MUIButton syncButton;
    public MUITextField nameEntry;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef needToEnterNameTextID = (ManagedEntryRef)4000001;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef enterNameTextID = (ManagedEntryRef)4000002;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loggingInTextID = (ManagedEntryRef)4000011;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef wrongCodeTextID = (ManagedEntryRef)4000010;

    /// <summary>
    /// Set once closing has begun. ScreenUpdate deactivates the panel when no animation is playing,
    /// and Hide uses this flag to start the reverse animation only once.
    /// </summary>
    private bool hide;
    
    public void Awake()
    {
        registerButton.SetClickCallback(this.RegisterButtonClicked);
        facebookButton.SetClickCallback(this.FacebookButtonClicked);
        syncButton.SetClickCallback(this.SyncButtonClicked);
    }

    private void SyncButtonClicked(MUIElement element)
    {
        Hide();
        GUITransferEntryScreen.instance.gameObject.SetActive(true);
    }

    private void FacebookButtonClicked(MUIElement element)
    {
        // An empty name shows a prompt dialog instead of starting registration.
        if (string.IsNullOrEmpty(nameEntry.GetText()))
        {
            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(needToEnterNameTextID), Util.GetLocalizedString(enterNameTextID), null);
        }
        else
        {
            DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(loggingInTextID));
            EVTALIALogin.instance.RegisterFacebook(nameEntry.GetText(), string.Empty);
        }
    }

    private void RegisterButtonClicked(MUIElement element)
    {
        // Same name check as the social button; only a non-empty name starts the simple
        // registration.
        if (string.IsNullOrEmpty(nameEntry.GetText()))
        {
            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(needToEnterNameTextID), Util.GetLocalizedString(enterNameTextID), null);
        }
        else
        {
            DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(loggingInTextID));
            EVTALIALogin.instance.RegisterSimple(nameEntry.GetText());
        }
    }

    public override void ScreenStart()
    {
        nameEntry.SetText(string.Empty);
    }

    public override void OnScreenEnabled(bool on)
    {
        if (on)
        {
            if (GUIBackground.instance != null && GUIBackground.instance.backButton != null)
            {
                // Hides the back button while this panel is up, so the user cannot leave the login
                // flow through it.
                GUIBackground.instance.backButton.gameObject.SetActive(false);
            }

            // Re-enabling restarts the forward animation and clears any earlier close request.
            Show();
            hide = false;
        }
        else
        {
            if (GUIBackground.instance != null && GUIBackground.instance.backButton != null)
            {
                GUIBackground.instance.backButton.gameObject.SetActive(true);
            }
        }
    }

    public override void ScreenUpdate()
    {
        // Closes as soon as login succeeds with a non-anonymous user; GUILevelSelectScreen waits
        // for this panel to go inactive before showing its hint.
        if (EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser)
        {
            SaveDataInterface.Save();
            Hide();
        }

        if (animation != null)
        {
            if (!animation.isPlaying)
            {
                if (hide)
                {
                    gameObject.SetActive(false);
                }
            }
            else if (GameData.instance.paused)
            {
                // Steps animations by real time while game data is paused, using the same formula
                // as GUILoadingScreen.
                foreach (AnimationState state in animation)
                {
                    state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
                }
            }
        }
        else
        {
            // Without an animation, the panel turns off on the first update after Hide.
            if (hide)
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void Show()
    {
        if (animation != null)
        {
            // Flips any reversed state back to forward play before restarting.
            foreach (AnimationState state in animation)
            {
                if (state.speed < 0)
                {
                    state.speed *= -1f;
                }
            }

            animation.Stop();
            animation.Play();
        }
    }

    private void Hide()
    {
        if (animation != null && !hide)
        {
            foreach (AnimationState state in animation)
            {
                if (state.speed > 0)
                {
                    state.speed *= -1f;
                }

                // Starts each reversed state at its end so it plays back to the start.
                state.normalizedTime = 1;
            }

            animation.Play();
        }

        hide = true;
    }
}
