/*
 * Runs one player-record operation at a time: GetMyPlayerObject loads the record, merges pending
 * key/value pairs into it, saves only if a value changed, then raises LoadSuccess or LoadFailed.
 * Every network call captures a new operationIdentity object and its callbacks return early unless
 * it is still current, so CancelOperation or a retry turns late callbacks into no-ops. isActive
 * blocks overlapping requests, and isLoading marks a save as part of a load so its outcome goes to
 * the load events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using SharedGameData;


/// <summary>
/// Static manager that loads the player's cloud record, merges pending key/value updates into it
/// and saves it, retrying network failures up to EVTALIALogin.NetworkRetryAttempts times.
/// </summary>
public static class MyPlayerObjectManager
{

    public static event Action LoadSuccess;
    public static event Action<string> LoadFailed;
    public static event Action SaveSuccess;
    public static event Action<string> SaveFailed;

    /// <summary>
    /// True from GetMyPlayerObject until the operation finishes or is cancelled; requests made
    /// meanwhile are dropped.
    /// </summary>
    private static bool isActive = false;
    private static bool isLoading = false;
    /// <summary>
    /// Pending values from the caller; when null, nothing is merged and a load never triggers a
    /// save.
    /// </summary>
    private static Dictionary<string,string> playerData;

    /// <summary>
    /// Reset to 0 for a new request, before a merge-save and after a stale-version error.
    /// </summary>
    private static int networkAttempts = 0;

    public static bool IsActive()
    {
        return isActive;
    }

    /// <summary>
    /// A call while another is active is ignored and its updatedPlayerData is dropped, not queued.
    /// </summary>
    public static void GetMyPlayerObject(Dictionary<string, string> updatedPlayerData = null)
    {
        if (isActive)
        {
            GeneratedPlugin.DebugLogWarning("Attempted to GetMyPlayerObject() while previous attempt was in progress, ignoring duplicate request.");
            return;
        }

        isLoading = true;
        isActive = true;
        playerData = updatedPlayerData;
        networkAttempts = 0;

        StartLoad();

    }

    static object operationIdentity = null; // An object used to identify the current operation, to prevent other operations from conflicting.
    /// <summary>
    /// Clearing operationIdentity makes every pending callback return early, and no event is raised
    /// for the cancelled work.
    /// </summary>
    public static void CancelOperation()
    {
        isLoading = false;
        isActive = false;
        operationIdentity = null;
    }

    /// <summary>
    /// Runs before every save attempt through DoSave's retryCallback, copying differing pending
    /// values onto the current MyPlayerObject, which must be set whenever playerData is not null.
    /// </summary>
    private static void SavePlayerData()
    {
        DatabaseObject playerObject = EVTALIALogin.MyPlayerObject;

        if (playerData != null)
        {
            foreach (var kvp in playerData)
            {
                if (!(playerObject.Contains(kvp.Key) && playerObject[kvp.Key].Equals(kvp.Value)))
                {
                    playerObject.Set(kvp.Key, kvp.Value);
                }
            }
        }
    }

    /// <summary>
    /// Each call counts one attempt and tags it with a new identity, so a retry makes the previous
    /// attempt's callbacks stale.
    /// </summary>
    private static void StartLoad()
    {
        object currentOperationIdentity = new object();
        operationIdentity = currentOperationIdentity;
        networkAttempts += 1;
        EVTALIALogin.MyClient.BigDB.LoadMyPlayerObject((DatabaseObject dbObj) =>
        {
            LoadSuccessful(currentOperationIdentity, dbObj);
        },
        (PlayerIOError error) =>
        {
            LoadFail(currentOperationIdentity, error);
        });
    }

    /// <summary>
    /// A key counts as changed when missing or when its stored value does not Equals the pending
    /// string. Example: pending displayName "A" on a record holding "B" sets it and triggers a
    /// save, and MyUserName below already reads "A".
    /// </summary>
    static void LoadSuccessful(object currentOperationIdentity, DatabaseObject dbObj)
    {
        if (currentOperationIdentity != operationIdentity)
        {
            return;
        }
        operationIdentity = null;

        EVTALIALogin.MyPlayerObject = dbObj;

        bool dataUpdated = false;
        if (playerData != null)
        {
            foreach (var kvp in playerData)
            {
                if (!dbObj.Contains(kvp.Key) || !dbObj[kvp.Key].Equals(kvp.Value))
                {
                    dbObj.Set(kvp.Key, kvp.Value);
                    dataUpdated = true;
                }
            }
        }

        if (dbObj.Contains("displayName"))
        {
            EVTALIALogin.MyUserName = dbObj.GetString("displayName");
        }

        if (dataUpdated)
        {
            GeneratedPlugin.DebugLog("Updated data, saving data to DB...");
            // The save gets its own attempt budget instead of sharing the load's count.
            networkAttempts = 0;
            DoSave(SavePlayerData);
        }
        else
        {
            LoadSuccessful();
        }
    }

    /// <summary>
    /// Clears both flags before raising LoadSuccess, so handlers may start a new request.
    /// </summary>
    static void LoadSuccessful()
    {
        Debug.LogWarning("player obj success");
        isActive = false;
        isLoading = false;

        if (LoadSuccess != null)
        {
            LoadSuccess();
        }
    }

    static void LoadFail(object currentOperationIdentity, PlayerIOError error)
    {
        Debug.LogWarning("player obj fail");

        if (operationIdentity != currentOperationIdentity)
        {
            return;
        }
        operationIdentity = null;


        // The final failure clears both flags and reports only the last error.
        if (networkAttempts < EVTALIALogin.NetworkRetryAttempts)
        {
            GeneratedPlugin.DebugLog("Failed to load MyPlayerObject on attempt #" + networkAttempts + ", retrying...");
            StartLoad();
        }
        else
        {
            isActive = false;
            isLoading = false;

            if (LoadFailed != null)
            {
                LoadFailed("Failed to load player object with error: " + error);
            }
        }
    }

    /// <summary>
    /// Counts an attempt and reapplies pending values through retryCallback before each save, then
    /// tags the save with a new identity.
    /// </summary>
    static void DoSave(Action retryCallback)
    {
        networkAttempts += 1;

        retryCallback();
       

        object currentOperationIdentity = new object();
        operationIdentity = currentOperationIdentity;
        EVTALIALogin.MyPlayerObject.Save(true, false, () => 
        {
            if (operationIdentity != currentOperationIdentity)
            {
                return;
            }
            operationIdentity = null;

            // Only isActive is cleared here; on the load path LoadSuccessful clears isLoading.
            isActive = false;

            if (isLoading)
            {
                LoadSuccessful();
            }
            else if (SaveSuccess != null)
            {
                SaveSuccess();
            }
        },
        (PlayerIOError error) => 
        {
            if (operationIdentity != currentOperationIdentity)
            {
                return;
            }
            operationIdentity = null;

            // A stale version means the record changed on the server, so it is reloaded and the
            // pending values merged again before saving, while other errors use the normal budget.
            if (error.ErrorCode == ErrorCode.StaleVersion) // This is the error code that indicates a failed optimistic update.
            {
                networkAttempts = 0;
                StartLoad();
            }
            else if (networkAttempts < EVTALIALogin.NetworkRetryAttempts)
            {
                GeneratedPlugin.DebugLog("Failed to save MyPlayerObject on attempt #"+networkAttempts+", retrying...");
                DoSave(retryCallback);
            }
            else
            {
                // After the last try, a save started by a load is reported as a load failure,
                // otherwise as a save failure.
                GeneratedPlugin.DebugLog("Save MyPlayerObject failed to save after "+networkAttempts+" attempts. Error: "+error);
                isActive = false;

                if (isLoading)
                {
                    isLoading = false;
                    if (LoadFailed != null)
                    {
                        LoadFailed("Failed to load MyPlayerObject with error: " + error);
                    }
                }
                else if (SaveFailed != null)
                {
                    SaveFailed("Failed to save MyPlayerObject with error: " + error);
                }
            }
        });
    }

}
