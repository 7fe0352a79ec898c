/*
 * Sends one registration message at a time to a server room and reports its reply through static
 * events. Send replaces null arguments with empty strings, then SendMessage joins the room and
 * sends the message once connected. Each attempt gets a fresh identity object, so callbacks from a
 * cancelled or superseded attempt are ignored. The first reply on the active connection ends the
 * exchange: the connection is cleared and closed, then an Error reply raises ResponseFailure and
 * any other type raises ReceiveResponse. A disconnect before a reply also raises ResponseFailure.
 */
using UnityEngine;
using System;
using PlayerIOClient;

public class RegistrationManager : MonoBehaviour
{
    /// <summary>
    /// Set while a room join is pending and cleared once it succeeds or fails; each join callback
    /// compares it against the object it captured.
    /// </summary>
    private object connectionIdentity;
    private Connection currentConnection;
    
    public static event Action<Message> ReceiveResponse;
    public static event Action ResponseFailure;

    public static RegistrationManager instance
    {
        get { return SelfInstantiatingSingleton<RegistrationManager>.instance; }
    }
    
	private void Start()
    {
        DontDestroyOnLoad(gameObject);
	}
	
    public static void Send(Client client, string type, params object[] values)
    {
        if (instance != null)
        {
            for (int i = 0; i < values.Length; ++i)
            {
                if (values[i] == null)
                {
                    Debug.LogWarning("value " + i + " is null!");
                    // Null entries are overwritten in the caller's own array, so the message is
                    // built with empty strings in their place.
                    values[i] = string.Empty;
                }
            }

            instance.SendMessage(client, Message.Create(type, values));
        }
    }

    public static void CancelSend()
    {
        if (instance != null)
        {
            // Clearing both fields makes pending join callbacks fail their identity check and lets
            // a new send start; an already open connection is not closed here.
            instance.connectionIdentity = null;
            instance.currentConnection = null;
        }
    }
    
    private void SendMessage(Client client, Message message)
    {
        // Either field being set means a join is pending or a reply is still awaited, so the new
        // message is dropped without raising any failure event.
        if (connectionIdentity != null || currentConnection != null)
        {
            GeneratedPlugin.DebugLogError("Could not send registration message: message already active.");
            return;
        }
        
        object currentConnectionIdentity = new object();
        connectionIdentity = currentConnectionIdentity;
        
        //Hard-coded version number here! We need this, or else update scripts while the game is in review can break accounts (i.e. Wake Up update)
        string roomTypeWithVersion = "Registration13";

        Debug.LogWarning("client - createjoinroom: "+roomTypeWithVersion);

        client.Multiplayer.CreateJoinRoom(null, roomTypeWithVersion, false, null, null,
            (Connection connection) => //on success, send message
            {
                if (currentConnectionIdentity != connectionIdentity)
                {
                    return;
                }

                Debug.Log("connected, messaging: " + message);
                connectionIdentity = null;
                currentConnection = connection;
                connection.OnMessage += OnMessage;
                connection.OnDisconnect += OnDisconnect;
                connection.Send(message);
            },
            (PlayerIOError error) => //failed to join, fire failure response
            {
                if (currentConnectionIdentity != connectionIdentity)
                {
                    return;
                }

                connectionIdentity = null;
                GeneratedPlugin.DebugLogError("Unable to create room type " + roomTypeWithVersion + ": " + error);

                if (ResponseFailure != null)
                {
                    ResponseFailure();
                }
            }
        );
    }

    private void OnMessage(object sender, Message message)
    {
        if (message.Type == "groupdisallowedjoin")
        {
            Debug.Log("message disallowed");

            if (currentConnection != null)
            {
                currentConnection.Disconnect();
            }
            
            return;
        }
        
        Debug.Log("onmessage reg man: " + message);
        // Replies from any connection other than the current one, or arriving after a cancel, are
        // ignored.
        if (sender != currentConnection || currentConnection == null)
        {
            Debug.Log("onmessage reg man exit");
            return;
        }

        // The connection is kept in a local because CancelSend clears currentConnection before the
        // disconnect call.
        Connection connectionToDisco = currentConnection;
        
        CancelSend(); 
        Debug.Log("onmessage disconnect: " + currentConnection);
        connectionToDisco.Disconnect();

        switch (message.Type)
        {
            case "Error"://fail
                GeneratedPlugin.DebugLogError("Error message received in RegistrationManager: " + message.GetString(0));
                
                if (ResponseFailure != null)
                {
                    ResponseFailure();
                }
                break;
            default://success
                if (ReceiveResponse != null)
                {
                    ReceiveResponse(message);
                }
                break;
        }
    }

    private void OnDisconnect(object sender, string error)
    {
        // A disconnect caused by handling a reply arrives after currentConnection is already null,
        // so it fails this check and raises no failure.
        if (sender != currentConnection)
        {
            return;
        }

        //fail, since we disconnected before product response was received
        CancelSend();
        GeneratedPlugin.DebugLogWarning("Disconnected before message sent in RegistrationManager: " + error);
        
        if (ResponseFailure != null)
        {
            ResponseFailure();
        }
    }
}
