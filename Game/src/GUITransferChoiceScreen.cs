/*
 * Lets the player choose between entering a transfer code from another device and generating one
 * for this account. Showing plays the screen animation forwards; hiding plays it backwards, and
 * ScreenUpdate deactivates the object once it stops. Generating a code sends "CreateShareCode"
 * through RegistrationManager and waits for a single response or failure, then shows either the
 * returned code or an error in a dialog.
 */
using PlayerIOClient;
using UnityEngine;

public class GUITransferChoiceScreen : GUIScreenBase
{
    public static GUITransferChoiceScreen instance { get { return Singleton<GUITransferChoiceScreen>.instance; } }

    public MUIButton transferToButton;
    public MUIButton transferFromButton;
    public MUIButton backButton;

    /// <summary>
    /// Set by Hide and cleared when the screen is enabled; while it is true, ScreenUpdate
    /// deactivates the object as soon as no animation is playing.
    /// </summary>
    private bool hide = false;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef generatingTextID = 4000003;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef failedToGenerateTextID = 4000004;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef errorTextID = 216966421;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef transferCodeSuccessTextID = 4000005;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef syncCodeTextID = 4000006;

    public void Awake()
    {
        transferToButton.SetClickCallback(TransferToButtonClicked);
        transferFromButton.SetClickCallback(TransferFromButtonClicked);
        backButton.SetClickCallback(BackButtonClicked);
    }

    private void BackButtonClicked(MUIElement element)
    {
        Hide();
    }

    public override void OnScreenEnabled(bool on)
    {
        if (on)
        {
            Show();
            hide = false;
        }
    }

    public override void ScreenUpdate()
    {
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
                // While the game is paused, the animation is stepped by hand using real time:
                // normalizedTime grows by delta times speed over length. Example: length 0.5,
                // speed -1 and a 0.02 s frame move it back by 0.04, so the reverse takes about 25
                // frames.
                foreach (AnimationState state in animation)
                {
                    state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
                }
            }
        }
        else if (hide)
        {
            gameObject.SetActive(false);
        }
    }

    private void Show()
    {
        if (animation != null)
        {
            foreach (AnimationState state in animation)
            {
                if (state.speed < 0)
                {
                    state.speed *= -1;
                }
            }
            animation.Stop();
            animation.Play();
        }
    }

    private void Hide()
    {
        // The !hide check keeps a second Hide from restarting the reverse; every state is flipped
        // to negative speed and set to its end, so it plays back to the start.
        if (animation != null && !hide)
        {
            foreach (AnimationState state in animation)
            {
                if (state.speed > 0)
                {
                    state.speed *= -1;
                }

                state.normalizedTime = 1;
            }
            animation.Play();
        }
        hide = true;
    }

    private void TransferFromButtonClicked(MUIElement element)
    {
        Hide();
        DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(generatingTextID));
        // Both handlers are added per request and each handler removes both, so whichever fires
        // first detaches the pair and a later request starts clean.
        RegistrationManager.ReceiveResponse += RegistrationManager_ReceiveResponse;
        RegistrationManager.ResponseFailure += RegistrationManager_ResponseFailure;

        RegistrationManager.Send(EVTALIALogin.MyClient, "CreateShareCode");
    }

    private void RegistrationManager_ResponseFailure()
    {
        DialogManager.instance.CloseDialog(true);
        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(failedToGenerateTextID), Util.GetLocalizedString(errorTextID), null);
        RegistrationManager.ReceiveResponse -= RegistrationManager_ReceiveResponse;
        RegistrationManager.ResponseFailure -= RegistrationManager_ResponseFailure;
    }

    private void RegistrationManager_ReceiveResponse(Message message)
    {
        RegistrationManager.ReceiveResponse -= RegistrationManager_ReceiveResponse;
        RegistrationManager.ResponseFailure -= RegistrationManager_ResponseFailure;

        DialogManager.instance.CloseDialog(true);
        // The code is the first string of the reply, appended after two newlines to the success
        // text.
        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(transferCodeSuccessTextID) + "\n\n" + message.GetString(0), Util.GetLocalizedString(syncCodeTextID), null);
    }

    private void TransferToButtonClicked(MUIElement element)
    {
        gameObject.SetActive(false);
        GUITransferEntryScreen.instance.gameObject.SetActive(true);
    }
}
