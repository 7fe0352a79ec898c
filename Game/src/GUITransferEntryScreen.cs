/*
 * Moves the player onto another account, either by redeeming a transfer code or by switching to a
 * Facebook login. A code is redeemed through DALVEROAccountManager into a username and password.
 * It is refused if it names the account already saved on this device, and otherwise used to reset
 * EVTALIALogin to a simple login. On a successful switch the screen hides, reports the new user
 * name and refreshes the level select and main screen. Show, Hide and ScreenUpdate run the same
 * forward and reverse animation cycle as the transfer choice screen.
 */
using PlayerIOClient;
using UnityEngine;

public class GUITransferEntryScreen : GUIScreenBase
{
    public static GUITransferEntryScreen instance { get { return Singleton<GUITransferEntryScreen>.instance; } }

    public MUIButton useCodeButton;

    public MUIButton facebookButton;

    public MUITextField codeEntry;

    public MUIButton backButton;

    /// <summary>
    /// True from Hide until the screen is next enabled. While it is set, ScreenUpdate deactivates
    /// the object once no animation plays, or on the next update if there is no animation.
    /// </summary>
    private bool hide = false;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef enterCodeTextID = 4000007;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef sameDeviceTextID = 4000009;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loginFailedTextID = 4000012;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef errorTextID = 216966421;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef wrongCodeTextID = 4000010;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef transferSuccessTextID = 4000102;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef transferSuccessTitleID = 4000101;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef fbDuplicateTextID = 400001666;

    public void Awake()
    {
        useCodeButton.SetClickCallback(UseCodeButtonClicked);
        facebookButton.SetClickCallback(FacebookButtonClicked);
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
            // hide is cleared after Show, so ScreenUpdate stops deactivating the object once the
            // screen is enabled again.
            hide = false;
        }
    }

    private void UseCodeButtonClicked(MUIElement element)
    {
        // An empty field shows the enter-code error and never reaches the server.
        if (string.IsNullOrEmpty(codeEntry.GetText()))
        {
            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(enterCodeTextID), Util.GetLocalizedString(errorTextID), null);
        }
        else
        {
            DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(4000008));

            DALVEROAccountManager.RedeemShareCode(codeEntry.GetText(),
                (username, password) =>
                {
                    // A code that resolves to the account name already saved here is refused with
                    // the same-device error, and no login reset is attempted.
                    if (DALVEROAccountManager.SavedSimpleAccountName == username)
                    {
                        DialogManager.instance.CloseDialog(true);
                        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(sameDeviceTextID), Util.GetLocalizedString(errorTextID), null);
                    }
                    else
                    {
                        DialogManager.instance.CloseDialog(true);
                        // The status dialog is closed before the login reset starts, so the reset
                        // callback only has to open result dialogs.
                        EVTALIALogin.ResetToSimpleLogin(username, password, success =>
                        {
                            if (success)
                            {
                                Hide();
                                DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(transferSuccessTextID, new object[] { EVTALIALogin.MyUserName }), Util.GetLocalizedString(transferSuccessTitleID), null);
                                // The level select is refreshed only if it is active, while the
                                // main screen is refreshed whenever its instance exists.
                                if (GUILevelSelectScreen.instance != null && GUILevelSelectScreen.instance.gameObject.activeSelf)
                                {
                                    GUILevelSelectScreen.instance.Refresh(true);
                                }
                                if (GUIMainScreen.instance != null)
                                {
                                    GUIMainScreen.instance.RefreshLogin();
                                }
                            }
                            else
                            {
                                DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(loginFailedTextID), Util.GetLocalizedString(errorTextID), null);
                            }
                        });
                    }
                },
                (error) =>
                {
                    // Any redeem error is reported as a wrong code, whatever the error value
                    // holds.
                    DialogManager.instance.CloseDialog(true);
                    DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(wrongCodeTextID), Util.GetLocalizedString(errorTextID), null);
                });
        }
    }

    internal void FacebookButtonClicked(MUIElement element)
    {
        if (!DALVEROFacebookBinding.IsLoggedIn())
        {
            // Not yet logged in to Facebook: log in first, then reset the game login; a failed
            // Facebook login only closes the open dialog.
            DALVEROFacebookBinding.LogIn(string.Empty,
            () => 
            {
                EVTALIALogin.ResetToFacebookLogin(
                    success =>
                    {
                        DialogManager.instance.CloseDialog(true);
                        if (success)
                        {
                            Hide();
                            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(transferSuccessTextID, new object[] { EVTALIALogin.MyUserName }), Util.GetLocalizedString(transferSuccessTitleID), null);
                            if (GUILevelSelectScreen.instance != null && GUILevelSelectScreen.instance.gameObject.activeSelf)
                            {
                                GUILevelSelectScreen.instance.Refresh(true);
                            }
                            if (GUIMainScreen.instance != null)
                            {
                                GUIMainScreen.instance.RefreshLogin();
                            }
                        }
                        else
                        {
                            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(loginFailedTextID), Util.GetLocalizedString(errorTextID), null);
                        }
                    });
            },
            () =>
            {
                DialogManager.instance.CloseDialog(true);
            });
        }
        else
        {
            // Already logged in: the reset starts straight away. Unlike the first branch, a
            // failure is checked against duplicateFBAccount to show the duplicate-account text,
            // and on success the level select is not refreshed.
            EVTALIALogin.ResetToFacebookLogin(
            success =>
            {
                DialogManager.instance.CloseDialog(true);
                if (success)
                {
                    Hide();
                    DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(transferSuccessTextID, new object[] { EVTALIALogin.MyUserName }), Util.GetLocalizedString(transferSuccessTitleID), null);
                    if (GUIMainScreen.instance != null)
                    {
                        GUIMainScreen.instance.RefreshLogin();
                    }
                }
                else if (EVTALIALogin.instance.duplicateFBAccount)
                {
                    DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(fbDuplicateTextID), Util.GetLocalizedString(errorTextID), null);
                }
                else
                {
                    DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(loginFailedTextID), Util.GetLocalizedString(errorTextID), null);
                }
            });
        }
    }

    public override void ScreenStart()
    {
        // Each time the screen starts, the field is emptied and focused, so an earlier code is not
        // left in place.
        codeEntry.SetText(string.Empty);
        codeEntry.Focus();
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
                foreach (AnimationState state in animation)
                {
                    // Same manual stepping as the transfer choice screen: while the game is
                    // paused, normalizedTime advances by real delta times speed over length, so a
                    // reversing state counts down toward 0.
                    state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
                }
            }
        }
        else if (hide)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns any reversed state forward again and restarts from the beginning, undoing what Hide
    /// left behind.
    /// </summary>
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
        // Flips every state to negative speed from its end; the !hide guard stops a repeated back
        // press from restarting the reverse.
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
}
