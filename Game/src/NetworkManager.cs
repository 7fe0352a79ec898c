/*
 * Shows localized dialogs for an unreachable internet connection, and offers a check that runs a
 * success or failure callback straight away. The check is based on the device's reported
 * reachability state.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	public static NetworkManager instance
	{
		get { return Singleton<NetworkManager>.instance; }
	}

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef internetUnreachableMessage;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef internetUnreachableTitle;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef internetUnreachableQuery;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef internetUnreachableWaitMessage;

	public int DisplayInternetUnreachable(MUICallback doneCallback = null)
	{
            // The message is passed first and the title second. The int returned is whatever the
            // dialog manager returns.
            return DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(internetUnreachableMessage),
				Util.GetLocalizedString(internetUnreachableTitle),
				  doneCallback);
	}

	public int DisplayInternetUnreachableQuery(MUICallback yesCallback, MUICallback noCallback)
	{
		return GunfighterDialog.instance.DoYesNoDialog(Util.GetLocalizedString(internetUnreachableQuery),
            yesCallback, noCallback);
	}

	/// <summary>
	/// Only NotReachable counts as failure. Any other reachability value runs the success callback,
	/// even though the internet may still not actually be reachable. A null callback is skipped.
	/// </summary>
	public void CheckNetworkReachable(System.Action successCallback, System.Action failureCallback)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
        {
			if (failureCallback != null)
            {
				failureCallback();
            }
			return;
        }
		if (successCallback != null)
        {
			successCallback();
        }
	}

}
