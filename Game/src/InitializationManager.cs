/*
 * Sends an "Initialization" message through RegistrationManager and turns the one reply into an
 * InitializationSuccess or InitializationFailed event. Both handlers unsubscribe themselves before
 * doing anything, so each DoInitialization call gets exactly one outcome.
 */
using UnityEngine;
using System;
using PlayerIOClient;

public class InitializationManager
{
	public static event Action<string> InitializationSuccess;
	public static event Action<string> InitializationFailed;
	
	protected static void OnConnectFailed()
	{
		GeneratedPlugin.DebugLog("Failed to connect to initialization server");
		RegistrationManager.ReceiveResponse -= OnMessage;
		RegistrationManager.ResponseFailure -= OnConnectFailed;
		if(InitializationFailed != null)
		{
			InitializationFailed("Failed to connect to initialization server");
		}
	}
	
	protected static void OnMessage(Message message)
	{
		GeneratedPlugin.DebugLog("InitializationManager got message: " + message.Type);
		RegistrationManager.ReceiveResponse -= OnMessage;
		RegistrationManager.ResponseFailure -= OnConnectFailed;
		switch(message.Type)
		{
		case "Initialized":
			// An optional second value carries the server time as a DateTime binary value, which
			// is copied into SyncTime.UtcNow before success is raised.
			if(message.Count > 1)
			{
				DateTime serverTime = DateTime.FromBinary(message.GetLong(1));
				Debug.Log("syncing time: " + serverTime);
				SyncTime.UtcNow = serverTime;
			}
			if(InitializationSuccess != null)
			{
				InitializationSuccess(message.GetString(0));
			}
			break;
		case "Error":
			if(InitializationFailed != null)
			{
				InitializationFailed(message.GetString(0));
			}
			break;
		// Any other message type is treated as a failure.
		default:
			if(InitializationFailed != null)
			{
				InitializationFailed("unknown message");
			}
			Debug.Log("Unexpected message: " + message.Type);
			break;
		}
	}
	
	internal static void DoInitialization(string username, string password, string facebookToken, string displayName)
	{
		Debug.LogWarning("Attempting to initialize: " + username + " / " + displayName);
		RegistrationManager.ReceiveResponse += OnMessage;
		RegistrationManager.ResponseFailure += OnConnectFailed;
		RegistrationManager.Send(EVTALIALogin.MyClient, "Initialization", username, password, facebookToken, displayName); 
	}
}
