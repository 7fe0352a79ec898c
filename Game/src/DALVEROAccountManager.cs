/*
 * Signs the client in to PlayerIO with a shared anonymous account, with generated-credential
 * ("simple") accounts, or through Facebook, and also attaches Facebook to an existing connection
 * and redeems share codes. The static operationIdentity token marks the one operation in flight.
 * Each start stores a fresh object, and every asynchronous callback compares that token with its
 * captured copy, returning silently if it has changed or was cleared by CancelLogin. Facebook
 * sign-in is a chain: it logs into Facebook if needed, connects with the anonymous account, asks
 * the registration server through RegistrationManager to look up the token, then logs into or
 * registers a simple account. Final outcomes reach callers through the LoginSuccess and
 * LoginFailed events, and simple credentials persist in PlayerPrefs.
 */
using PlayerIOClient;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class DALVEROAccountManager
{
    /// <summary>
    /// Receives a classified error code and a readable message; GenericAccountFailure may have
    /// appended the PlayerIO error text to that message.
    /// </summary>
    public delegate void FailureCallback(LoginErrorCode errorCode, string errorMessage);
    /// <summary>
    /// loginType is the account kind as the caller sees it, so Facebook flows report Facebook even
    /// though the connection underneath is a simple account.
    /// </summary>
    public delegate void SuccessCallback(Client client, LoginType loginType);

    /// <summary>
    /// Raised only by the public entry points. The private overloads take explicit callbacks, so
    /// intermediate steps of a chain, such as the anonymous connection before a Facebook lookup, do
    /// not raise these events.
    /// </summary>
    public static event SuccessCallback LoginSuccess;
    public static event FailureCallback LoginFailed;

    /// <summary>
    /// A password is 32 characters drawn from the 64 symbols of passwordChars, which gives 32 × 6 =
    /// 192 random bits.
    /// </summary>
    private const int passwordLength = 32;
    private const string passwordChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_-";
    /// <summary>
    /// At most 17 display-name characters go into a username. With the '-' separator, that leaves
    /// at least 8 random characters within the 26-character total.
    /// </summary>
    private const int displayNamePartMaxLength = 17;
    private const int usernameLength = 26;
    private const int debugUsernameSuffixLength = 3;
    /// <summary>
    /// These are 62 letters and digits; display-name characters outside this set are dropped from
    /// generated usernames.
    /// </summary>
    private const string usernameChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    /// <summary>
    /// Non-null while an operation is waiting on a callback. Each start assigns a new object, so a
    /// reference comparison tells a callback whether it still belongs to the current operation.
    /// </summary>
    private static object operationIdentity = null;

    /// <summary>
    /// This cryptographic generator is shared by password and username generation, which reach it
    /// through RandomIndex.
    /// </summary>
    private static readonly RNGCryptoServiceProvider randomSource = new RNGCryptoServiceProvider();

    /// <summary>
    /// Set by RegisterFacebook or LogInFacebook and read when the LookupFacebook reply arrives. It
    /// decides whether a missing link creates an account and whether an existing one may be logged
    /// into.
    /// </summary>
    private static bool facebookIsRegister;
    private static string facebookDisplayName = string.Empty;
    /// <summary>
    /// These are held until the RedeemShareCode reply arrives, so the fields hold the callbacks of
    /// only one redemption at a time.
    /// </summary>
    private static System.Action<string, string> redemptionSuccessCallback;
    private static System.Action<string> redemptionFailureCallback;

    /// <summary>
    /// Credentials from the latest successful simple registration. Each login or registration
    /// attempt clears them to empty, so they are non-empty only after RegisterSimple succeeds.
    /// </summary>
    public static string LastSimpleAccountName = string.Empty;
    public static string LastSimpleAccountPassword = string.Empty;

    #region Last Login Information

    /// <summary>
    /// Persisted under the "last-account-name" PlayerPrefs key. The getter returns an empty string
    /// when nothing was saved, and LoginSimple() reports that as a failure.
    /// </summary>
    public static string SavedSimpleAccountName
    {
        get { return PlayerPrefs.GetString("last-account-name", string.Empty); }
        set { PlayerPrefs.SetString("last-account-name", value); }
    }
    public static string SavedSimpleAccountPassword
    {
        get { return PlayerPrefs.GetString("last-account-password", string.Empty); }
        set { PlayerPrefs.SetString("last-account-password", value); }
    }

    public static void SaveNewCredentials()
    {
        // Nothing is written when no name is held, so an earlier saved account is not overwritten
        // with empty values.
        if (!string.IsNullOrEmpty(DALVEROAccountManager.LastSimpleAccountName))
        {
            DALVEROAccountManager.SavedSimpleAccountName = DALVEROAccountManager.LastSimpleAccountName;
            DALVEROAccountManager.SavedSimpleAccountPassword = DALVEROAccountManager.LastSimpleAccountPassword;
        }
    }

    #endregion

    #region Basic Operations

    /// <summary>
    /// True from the start of a tracked operation until one of its callbacks clears the token or
    /// CancelLogin runs.
    /// </summary>
    public static bool IsActive()
    {
        return (operationIdentity != null);
    }

    public static void CancelLogin()
    {
        // Every pending callback then sees a mismatch and returns, so neither success nor failure
        // is reported for the abandoned attempt.
        operationIdentity = null;
    }

    #endregion

    #region Anonymous Handling

    public static void LoginAnonymous()
    {
        Debug.LogWarning("frgaccount anonymous");
        // Passes the event delegates as they stand now, so handlers subscribed after this call are
        // not invoked for this attempt.
        LoginAnonymous(LoginSuccess, LoginFailed);
    }
    private static void LoginAnonymous(SuccessCallback successCallback, FailureCallback failureCallback)
    {
        // A request made while any operation is pending is dropped, and neither callback is
        // invoked.
        if (operationIdentity != null)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to login anonymously while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        // The anonymous credentials come from EVTALIALogin.instance. If they are missing, the call
        // fails at once without setting the token.
        if (string.IsNullOrEmpty(EVTALIALogin.instance.anonymousAccountName) || string.IsNullOrEmpty(EVTALIALogin.instance.anonymousAccountPassword))
        {
            GeneratedPlugin.DebugLogError("Anonymous account not set in GlobalOptions.");
            // No PlayerIO error is passed, so the message carries no appended suffix.
            GenericAccountFailure(failureCallback, "Anonymous account not set.", null, LoginErrorCode.AccountFailure);
            return;
        }

        object currentOperationIdentity = new object();
        operationIdentity = currentOperationIdentity;

        // After an anonymous login, SaveNewCredentials has nothing to persist.
        DALVEROAccountManager.LastSimpleAccountName = string.Empty;
        DALVEROAccountManager.LastSimpleAccountPassword = string.Empty;

        PlayerIO.QuickConnect.SimpleConnect(
            EVTALIALogin.GameID,
            EVTALIALogin.instance.anonymousAccountName,
            EVTALIALogin.instance.anonymousAccountPassword,
            null,
            delegate(Client client)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                // The token is cleared before notifying so that a success callback can start a
                // chained operation, as DoFacebookRegistration and RedeemShareCode do, without
                // being rejected as a duplicate.
                operationIdentity = null;
                GenericAccountSuccess(successCallback, client, LoginType.Anonymous);
            },
            delegate(PlayerIOError error)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                // Both branches report AccountFailure and differ only in the message, unlike
                // LoginSimple, which maps credential errors to BadCredentials.
                switch (error.ErrorCode)
                {
                    case ErrorCode.UnknownUser:
                    case ErrorCode.InvalidPassword:
                    case ErrorCode.InvalidRegistrationData:
                    case ErrorCode.InvalidAuth:
                    case ErrorCode.InvalidArgument:
                        GenericAccountFailure(failureCallback, "Anonymous credentials are wrong", error, LoginErrorCode.AccountFailure);
                        break;

                    default:
                        GenericAccountFailure(failureCallback, "Anonymous login failed", error, LoginErrorCode.AccountFailure);
                        break;
                }
            }
        );
    }

    #endregion

    #region Simple Account Handling

    public static void RegisterSimple(string displayName)
    {
        RegisterSimple(displayName, LoginSuccess, LoginFailed);
    }
    private static void RegisterSimple(string displayName, SuccessCallback successCallback, FailureCallback failureCallback)
    {
        if (operationIdentity != null)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to use simple register while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        Debug.LogWarning("register simple for " + displayName);

        object currentOperationIdentity = new object();
        operationIdentity = currentOperationIdentity;

        DALVEROAccountManager.LastSimpleAccountName = string.Empty;
        DALVEROAccountManager.LastSimpleAccountPassword = string.Empty;

        // Example: the display name "Ann Lee" gives "AnnLee-" plus 19 random characters, and the
        // password is generated independently.
        string username = GenerateRandomUsername(displayName);
        string password = GenerateRandomPassword();

        // The unfiltered display name goes into the registration data under "name", while the
        // username keeps only the filtered characters.
        Dictionary<string, string> infoFields = new Dictionary<string, string>
        {
            { "name", displayName },
        };

        PlayerIO.QuickConnect.SimpleRegister(
            EVTALIALogin.GameID,
            username,
            password,
            null,
            null,
            null,
            infoFields,
            null,
            null,
            delegate(Client client)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                // On success the random credentials are kept in memory and persisted at once,
                // because the client holds them nowhere else.
                DALVEROAccountManager.LastSimpleAccountName = username;
                DALVEROAccountManager.LastSimpleAccountPassword = password;

                DALVEROAccountManager.SavedSimpleAccountName = username;
                DALVEROAccountManager.SavedSimpleAccountPassword = password;
                GenericAccountSuccess(successCallback, client, LoginType.Simple);
            },
            delegate(PlayerIORegistrationError error)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                // Bad registration data is told apart from other errors only by the message; every
                // branch reports AccountFailure.
                switch (error.ErrorCode)
                {
                    case ErrorCode.InvalidAuth:
                    case ErrorCode.InvalidRegistrationData:
                    case ErrorCode.InvalidArgument:
                        GenericAccountFailure(failureCallback, "Simple register username bad", error, LoginErrorCode.AccountFailure);
                        break;

                    default:
                        GenericAccountFailure(failureCallback, "Simple registration failed", error, LoginErrorCode.AccountFailure);
                        break;
                }
            }
        );
    }

    public static void LoginSimple()
    {
        // Uses the credentials saved in PlayerPrefs; an empty saved name or password fails
        // immediately.
        LoginSimple(SavedSimpleAccountName, SavedSimpleAccountPassword, LoginSuccess, LoginFailed);
    }
    public static void LoginSimple(string username, string password)
    {
        LoginSimple(username, password, LoginSuccess, LoginFailed);
    }
    private static void LoginSimple(string username, string password, SuccessCallback successCallback, FailureCallback failureCallback)
    {
        if (operationIdentity != null)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to use simple login while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        // Validation runs before the token is set, so these failures leave no operation pending.
        if (string.IsNullOrEmpty(username))
        {
            GenericAccountFailure(failureCallback, "No simple username saved locally.", null, LoginErrorCode.AccountFailure);
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            GenericAccountFailure(failureCallback, "No simple password saved locally.", null, LoginErrorCode.AccountFailure);
            return;
        }

        object currentOperationIdentity = new object();
        operationIdentity = currentOperationIdentity;

        // These stay empty after a simple login succeeds, so SaveNewCredentials does nothing
        // afterwards. Credentials returned by a Facebook lookup are persisted in
        // ReceiveFacebookMessage instead.
        DALVEROAccountManager.LastSimpleAccountName = string.Empty;
        DALVEROAccountManager.LastSimpleAccountPassword = string.Empty;

        PlayerIO.QuickConnect.SimpleConnect(
            EVTALIALogin.GameID,
            username,
            password,
            null,
            delegate(Client client)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                GenericAccountSuccess(successCallback, client, LoginType.Simple);
            },
            delegate(PlayerIOError error)
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                // Credential errors become BadCredentials so that callers, including the Facebook
                // flow, can tell a wrong name or password from other failures.
                switch (error.ErrorCode)
                {
                    case ErrorCode.UnknownUser:
                    case ErrorCode.InvalidPassword:
                    case ErrorCode.InvalidRegistrationData:
                    case ErrorCode.InvalidAuth:
                    case ErrorCode.InvalidArgument:
                        GenericAccountFailure(failureCallback, "Simple login credentials are wrong", error, LoginErrorCode.BadCredentials);
                        break;

                    default:
                        GenericAccountFailure(failureCallback, "Simple login failed", error, LoginErrorCode.AccountFailure);
                        break;
                }
            }
        );
    }

    private static string GenerateRandomPassword()
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < passwordLength; i++)
        {
            // Each character is picked uniformly from the 64 symbols through RandomIndex.
            stringBuilder.Append(passwordChars[RandomIndex(passwordChars.Length)]);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns a uniform index in [0, count) by rejection sampling, and count must be positive.
    /// limit is the largest multiple of count that does not exceed uint.MaxValue; draws at or above
    /// it are retried, so the modulo has no bias. Example: for count 62, uint.MaxValue % 62 = 3 and
    /// limit is 4294967292, so only the top four values are redrawn; for count 64, the top 64
    /// values are redrawn.
    /// </summary>
    private static int RandomIndex(int count)
    {
        byte[] buffer = new byte[4];
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)count);
        uint value;
        do
        {
            randomSource.GetBytes(buffer);
            value = BitConverter.ToUInt32(buffer, 0);
        }
        while (value >= limit);
        return (int)(value % (uint)count);
    }

    /// <summary>
    /// displayName must be non-null. The loop keeps allowed characters in order until 17 are kept,
    /// then appends '-' and fills with random usernameChars up to exactly 26 characters. Example:
    /// "Bob Smith!" keeps "BobSmith" (8 characters), the '-' makes 9, and 17 random characters
    /// follow. An empty or fully filtered name gives "-" plus 25 random characters.
    /// </summary>
    private static string GenerateRandomUsername(string displayName)
    {
        StringBuilder stringBuilder = new StringBuilder();

        int usernameLengthLeft = 0;
        for (int i = 0; i < displayName.Length && usernameLengthLeft < displayNamePartMaxLength; i++)
        {
            if (usernameChars.IndexOf(displayName[i]) >= 0)
            {
                stringBuilder.Append(displayName[i]);
                usernameLengthLeft++;
            }
        }
        
        stringBuilder.Append('-');
        usernameLengthLeft++;

        for (int i = usernameLengthLeft; i < usernameLength; i++)
        {
            stringBuilder.Append(usernameChars[RandomIndex(usernameChars.Length)]);
        }
        return stringBuilder.ToString();
    }

    #endregion

    #region Facebook Handling

    /// <summary>
    /// Marks the shared flow to create an account when no account is linked to the Facebook token,
    /// using displayName for that new account.
    /// </summary>
    public static void RegisterFacebook(string displayName, string scope)
    {
        if (operationIdentity != null)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to use facebook login while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        facebookIsRegister = true;
        facebookDisplayName = displayName;

        FacebookCommonAuthentication(scope);
    }
    /// <summary>
    /// Marks the shared flow to log into an already linked account only; a missing link ends in
    /// BadCredentials.
    /// </summary>
    public static void LogInFacebook(string scope)
    {
        if (operationIdentity != null)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to use facebook login while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        facebookIsRegister = false;
        facebookDisplayName = null;

        FacebookCommonAuthentication(scope);
    }

    /// <summary>
    /// This links the Facebook token to the player already connected through EVTALIALogin.MyClient.
    /// Failure strings passed out are "UserCanceled", "CancelFacebook" or the server message type.
    /// </summary>
    public static void AttachFacebook(string scope, System.Action success, System.Action<string> failure)
    {
        // Logs into Facebook first when needed. The token guards only this Facebook step; the
        // server exchange in DoAttachFacebook is not tracked by it.
        if (!DALVEROFacebookBinding.IsLoggedIn())
        {
            object currentOperationIdentity = new object();
            operationIdentity = currentOperationIdentity;

            DALVEROFacebookBinding.LogIn(scope,
            delegate
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    return;
                }
                operationIdentity = null;
                DoAttachFacebook(success, failure);
            },
            delegate
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    return;
                }
                operationIdentity = null;
                // Also raises LoginFailed with UserCanceled before invoking the caller's own
                // failure callback.
                GenericAccountFailure("Failed to log in to facebook.", null, LoginErrorCode.UserCanceled);
                failure("UserCanceled");
            });
        }
        else
        {
            // With a Facebook session already active, the attach request goes out at once and the
            // token is not set.
            DoAttachFacebook(success, failure);
        }
    }

    private static System.Action fbAddSuccess;
    private static System.Action<string> fbAddFailure;

    /// <summary>
    /// The callbacks sit in single static fields read by the handlers, so only one attach can be
    /// awaiting a reply at a time. Handlers are subscribed before sending so the reply cannot
    /// arrive unhandled.
    /// </summary>
    private static void DoAttachFacebook(System.Action success, System.Action<string> failure)
    {
        fbAddSuccess = success;
        fbAddFailure = failure;

        RegistrationManager.ReceiveResponse += ReceiveFacebookAttachMessage;
        RegistrationManager.ResponseFailure += CancelFacebookAttachMessage;
        // Sends the current Facebook access token over the already-connected client.
        RegistrationManager.Send(EVTALIALogin.MyClient, "SetFacebookId", DALVEROFacebookBinding.AccessToken);
    }

    private static void CancelFacebookAttachMessage()
    {
        // Both handlers are removed on either outcome, so a later registration reply is not routed
        // here.
        RegistrationManager.ReceiveResponse -= ReceiveFacebookAttachMessage;
        RegistrationManager.ResponseFailure -= CancelFacebookAttachMessage;
        Debug.LogWarning("facebook attach failed!");
        fbAddFailure("CancelFacebook");
    }

    private static void ReceiveFacebookAttachMessage(Message message)
    {
        RegistrationManager.ReceiveResponse -= ReceiveFacebookAttachMessage;
        RegistrationManager.ResponseFailure -= CancelFacebookAttachMessage;
        switch (message.Type)
        {
            case "FacebookIdUpdated":
                // Facebook is recorded as the account type only when the server confirms the link.
                LoginManager.LastAccountType = LoginType.Facebook;
                Debug.LogWarning("facebook id successfully attached?");
                fbAddSuccess();
                break;

            // FacebookIdAlreadySet and any unrecognized reply both hand the message type to the
            // failure callback.
            case "FacebookIdAlreadySet":
                Debug.LogWarning("facebook id already set!");
                fbAddFailure(message.Type);
                break;

            default:
                fbAddFailure(message.Type);
                break;
        }
    }

    /// <summary>
    /// Shared by RegisterFacebook and LogInFacebook after they set facebookIsRegister. It skips the
    /// Facebook login when a session already exists.
    /// </summary>
    private static void FacebookCommonAuthentication(string scope)
    {
        if (!DALVEROFacebookBinding.IsLoggedIn())
        {
            object currentOperationIdentity = new object();
            operationIdentity = currentOperationIdentity;

            DALVEROAccountManager.LastSimpleAccountName = string.Empty;
            DALVEROAccountManager.LastSimpleAccountPassword = string.Empty;

            DALVEROFacebookBinding.LogIn(scope,
            delegate
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                // The token is cleared before chaining, because LoginAnonymous rejects any call
                // while one is set.
                operationIdentity = null;
                DoFacebookRegistration();
            },
            delegate
            {
                if (operationIdentity != currentOperationIdentity)
                {
                    // Ignore callback because new operation has started
                    return;
                }
                operationIdentity = null;
                // Reports through the LoginFailed event, since the public Facebook entry points
                // take no callbacks.
                GenericAccountFailure("Failed to log in to facebook.", null, LoginErrorCode.UserCanceled);
            });
        }
        else
        {
            DoFacebookRegistration();
        }
    }
    private static void DoFacebookRegistration()
    {
        // The anonymous connection only serves as a channel to the registration server. Its
        // success goes to this delegate rather than LoginSuccess, and its failure is reported as
        // AccountFailure with the anonymous message.
        LoginAnonymous(
            delegate(Client client, LoginType loginType)
            {
                RegistrationManager.ReceiveResponse += ReceiveFacebookMessage;
                RegistrationManager.ResponseFailure += CancelFacebookMessage;
                // The reply arrives at ReceiveFacebookMessage or at CancelFacebookMessage.
                RegistrationManager.Send(client, "LookupFacebook", DALVEROFacebookBinding.AccessToken);
            },
            delegate(LoginErrorCode errorCode, string errorMessage)
            {
                GenericAccountFailure(errorMessage, null, LoginErrorCode.AccountFailure);
            }
        );
    }
    private static void ReceiveFacebookMessage(Message message)
    {
        // Unsubscribes first, so each lookup reply is handled once whatever its type.
        CleanupFacebookMessage();
        switch (message.Type)
        {
            case "AccountAlreadyExists":
                if (facebookIsRegister)
                {
                    GenericAccountFailure("Facebook account already exists", null, LoginErrorCode.AccountAlreadyExists);
                }
                else
                {
                    // The linked account's simple username and password arrive as the first two
                    // message strings.
                    string username = message.GetString(0);
                    string password = message.GetString(1);
                    LoginSimple(username, password,
                        delegate(Client client, LoginType loginType)
                        {
                            // These are persisted only after the login succeeds, so rejected
                            // credentials never replace the saved ones.
                            DALVEROAccountManager.SavedSimpleAccountName = username;
                            DALVEROAccountManager.SavedSimpleAccountPassword = password;
                            GenericAccountSuccess(client, LoginType.Facebook);
                        },
                        delegate(LoginErrorCode errorCode, string errorMessage)
                        {
                            // BadCredentials passes through; every other code becomes
                            // AccountFailure.
                            if (errorCode != LoginErrorCode.BadCredentials) 
                                errorCode = LoginErrorCode.AccountFailure;

                            GenericAccountFailure(errorMessage, null, errorCode);
                        }
                    );
                }
                break;

            case "AccountDoesNotExist":
                if (facebookIsRegister)
                {
                    // Registers a new generated account named after the Facebook display name.
                    // RegisterSimple persists its credentials itself, and the result is reported
                    // as a Facebook login.
                    RegisterSimple(facebookDisplayName,
                        delegate(Client client, LoginType loginType)
                        {
                            GenericAccountSuccess(client, LoginType.Facebook);
                        },
                        delegate(LoginErrorCode errorCode, string errorMessage)
                        {
                            GenericAccountFailure(errorMessage, null, LoginErrorCode.AccountFailure);
                        }
                    );
                }
                else
                {
                    // In login-only mode, a token with no linked account reports BadCredentials.
                    GenericAccountFailure("Facebook account does not exist", null, LoginErrorCode.BadCredentials);
                }
                break;

            default:
                GenericAccountFailure("Unrecognized registration server message", null, LoginErrorCode.AccountFailure);
                break;
        }
    }
    private static void CancelFacebookMessage()
    {
        CleanupFacebookMessage();
        GenericAccountFailure("Failure returned from registration server while attempting to look up Facebook account", null, LoginErrorCode.AccountFailure);
    }
    private static void CleanupFacebookMessage()
    {
        RegistrationManager.ReceiveResponse -= ReceiveFacebookMessage;
        RegistrationManager.ResponseFailure -= CancelFacebookMessage;
    }

    #endregion

    #region Share Code Handling
    
    public static void RedeemShareCode(string shareCode, Action<string, string> successCallback, Action<string> failureCallback)
    {
        // Reaches the registration server through the anonymous account, without raising
        // LoginSuccess. If an operation is pending, LoginAnonymous drops the request and neither
        // callback runs.
        LoginAnonymous(
            delegate(Client client, LoginType loginType)
            {
                // Store callback to send response to when we get our RedeemShareCode response message.
                redemptionSuccessCallback = successCallback;
                redemptionFailureCallback = failureCallback;

                RegistrationManager.ReceiveResponse += ReceiveShareMessage;
                RegistrationManager.ResponseFailure += CancelShareMessage;
                RegistrationManager.Send(client, "RedeemShareCode", shareCode);
            },
            delegate(LoginErrorCode errorCode, string errorMessage)
            {
                if (failureCallback != null)
                {
                    // Prefixes the anonymous login message; a null failureCallback makes the
                    // failure silent.
                    failureCallback("Failed to log in to anonymous account: " + errorMessage);
                }
            }
        );
    }
    private static void ReceiveShareMessage(Message message)
    {
        // Unsubscribes before dispatching so a reply is consumed once. The stored callbacks stay
        // set until the next redemption replaces them.
        CleanupShareMessage();
        switch (message.Type)
        {
            case "ShareCodeValid":
                if (redemptionSuccessCallback != null)
                {
                    redemptionSuccessCallback(message.GetString(0), message.GetString(1));
                }
                break;

            case "ShareCodeInvalid":
                if (redemptionFailureCallback != null)
                {
                    redemptionFailureCallback("Share code invalid.");
                }
                break;

            default:
                if (redemptionFailureCallback != null)
                {
                    redemptionFailureCallback("Unrecognized registration share code reply message: " + message.Type);
                }
                break;
        }
    }
    private static void CancelShareMessage()
    {
        // On the server failure path, both handlers are also removed before reporting.
        CleanupShareMessage();
        if (redemptionFailureCallback != null)
        {
            redemptionFailureCallback("Failure returned from registration server while attempting to redeem share code.");
        }
    }
    private static void CleanupShareMessage()
    {
        RegistrationManager.ReceiveResponse -= ReceiveShareMessage;
        RegistrationManager.ResponseFailure -= CancelShareMessage;
    }

    #endregion

    #region Generic Account Handling

    private static void GenericAccountSuccess(Client client, LoginType loginType)
    {
        // Uses the LoginSuccess event as it stands at this moment, for flows started from public
        // entry points without explicit callbacks.
        GenericAccountSuccess(LoginSuccess, client, loginType);
    }
    private static void GenericAccountSuccess(SuccessCallback successCallback, Client client, LoginType loginType)
    {
        Debug.LogWarning("frgaccount anonymous: success");
        // A null callback, such as an event with no subscribers, makes the success silent.
        if (successCallback != null)
        {
            successCallback(client, loginType);
        }
    }
    private static void GenericAccountFailure(string message, PlayerIOError error, LoginErrorCode errorCode)
    {
        // Uses the LoginFailed event as it stands at this moment.
        GenericAccountFailure(LoginFailed, message, error, errorCode);
    }
    private static void GenericAccountFailure(FailureCallback failureCallback, string message, PlayerIOError error, LoginErrorCode errorCode)
    {
        // Appends the PlayerIO error's string form, giving for example "Simple login failed: "
        // followed by that text. A null error leaves the message unchanged.
        if (error != null)
        {
            message += ": " + error;
        }

        if (failureCallback != null)
        {
            failureCallback(errorCode, message);
        }
    }

    #endregion
}
