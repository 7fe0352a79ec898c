/// <summary>
/// Connects a Unity component to a PlayerIO multiplayer room and relays the room's events back to
/// it. A subclass of BaseManager names the room type and overrides the hook methods. DoConnect
/// lazily builds one ConnectionManager, subscribes its private forwarders once, and starts a
/// ten-second timeout coroutine. ConnectionManager runs the join and retries on errors. It tags
/// each attempt with a fresh identity object, so callbacks from a cancelled or superseded attempt
/// are discarded. Success and final failure stop the timeout, and each retry restarts it so every
/// attempt gets its own window.
/// </summary>
public abstract class BaseManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Created on the first DoConnect and reused afterwards; it is null until then, which is why
	/// the status helpers and DoDisconnect check it.
	/// </summary>
	protected ConnectionManager connectionManager;


	protected abstract SharedGameData.RoomType GetRoomType();


	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}


	protected virtual void OnMessage(object sender, PlayerIOClient.Message message)
	{
		GeneratedPlugin.DebugLogWarning("Unhandled Message: " + message.Type + ", did you forget to override OnMessage in a child class?");
	}


	protected virtual void OnDisconnected(object sender, string error)
	{
	}


	/// <summary>
	/// Subclasses return false to block DoConnect; the attempt is then only logged and no timeout
	/// starts.
	/// </summary>
	protected virtual bool CanConnect()
	{
		return true;
	}


	protected virtual void OnConnectSuccess()
	{
	}


	protected virtual void OnConnectFailed(string error)
	{
	}


	protected bool IsActive()
	{
		if (connectionManager == null)
		{
			return false;
		}
		return connectionManager.IsActive();
	}


	protected bool IsConnected()
	{
		if (connectionManager == null)
		{
			return false;
		}
		return connectionManager.IsConnected();
	}


	protected void DoConnect(string roomId = null, System.Collections.Generic.Dictionary<string, string> roomData = null, System.Collections.Generic.Dictionary<string, string> joinData = null)
	{
		if (connectionManager == null)
		{
			// Handlers are attached only here, once per ConnectionManager, so repeated DoConnect
			// calls never subscribe them twice.
			connectionManager = new ConnectionManager();
			connectionManager.OnMessage += GotMessage;
			connectionManager.OnDisconnected += Disconnected;
			connectionManager.ConnectSuccess += ConnectSuccess;
			connectionManager.ConnectFailed += ConnectFailed;
			connectionManager.ConnectSoftFailed += ConnectSoftFailed;
		}
		if (CanConnect())
		{
			connectionManager.Connect(roomId, GetRoomType(), roomData, joinData);
			// Started by name so the string-based StopCoroutine calls in the callbacks below can
			// find and stop it.
			StartCoroutine("TimeoutTimer");
		}
		else
		{
			GeneratedPlugin.DebugLog("Permission Denied.");
		}
	}


	private void ConnectSuccess()
	{
		OnConnectSuccess();
		StopCoroutine("TimeoutTimer");
	}


	private void ConnectFailed(string error)
	{
		OnConnectFailed(error);
		StopCoroutine("TimeoutTimer");
	}


	/// <summary>
	/// A soft failure means a retry is starting, so the timer is restarted to give the new attempt
	/// a full ten seconds rather than whatever was left.
	/// </summary>
	private void ConnectSoftFailed()
	{
		StopCoroutine("TimeoutTimer");
		StartCoroutine("TimeoutTimer");
	}


	protected void DoDisconnect()
	{
		if (connectionManager == null)
		{
			return;
		}
		connectionManager.Disconnect();
	}


	private System.Collections.IEnumerator TimeoutTimer()
	{
		yield return new UnityEngine.WaitForSeconds(10f);
		// No success or final failure stopped this coroutine in time. Disconnect clears the
		// attempt identity, so a join that completes later is closed at once, and the subclass
		// sees a failed connect.
		if (connectionManager != null)
		{
			connectionManager.Disconnect();
		}
		GeneratedPlugin.DebugLogWarning("Connection TimeoutTimer expired...");
		OnConnectFailed("Connection timed out passed Game.PLAYERIO_CONNECTION_TIMEOUT_TIME.");
	}


	protected void SendMessage(string message, params object[] parameters)
	{
		connectionManager.SendMessage(message, parameters);
	}


	private void GotMessage(object sender, PlayerIOClient.Message message)
	{
		OnMessage(sender, message);
	}


	private void Disconnected(object sender, string message)
	{
		OnDisconnected(sender, message);
	}
}


public class ConnectionManager
{
	public delegate bool CanConnect();

	public ConnectionManager.CanConnect CanConnectHandler;
	public event System.Action ConnectSuccess;
	public event System.Action<string> ConnectFailed;
	public event System.Action ConnectSoftFailed;
	public event System.Action<object, PlayerIOClient.Message> OnMessage;
	public event System.Action<object, string> OnDisconnected;
	/// <summary>
	/// True from Connect until a final failure, a Disconnect of an open connection, or a disconnect
	/// of the current connection; it stays true during retries while no connection exists yet.
	/// </summary>
	private bool isActive;
	/// <summary>
	/// Token for the join attempt in flight: a new object per attempt, cleared once the attempt
	/// resolves or Disconnect runs.
	/// </summary>
	private object connectionIdentity;
	private int networkAttempts;


	public bool IsActive()
	{
		return isActive;
	}


	public bool IsConnected()
	{
		return connection != null && connection.Connected;
	}


	public PlayerIOClient.Connection connection
	{
		get;
		private set;
	}


	public void Disconnect()
	{
		// Clearing the token alone cancels a pending join, because its success callback will see a
		// mismatch and close the new connection.
		connectionIdentity = null;
		if (isActive && connection != null)
		{
			connection.Disconnect();
			connection = null;
			isActive = false;
		}
	}


	public void SendMessage(string message, params object[] parameters)
	{
		// While a join is still pending, isActive is true but connection is null, so messages sent
		// then are logged and dropped.
		if (isActive && connection != null)
		{
			GeneratedPlugin.DebugLog("Sent message " + message);
			connection.Send(message, parameters);
		}
		else
		{
			GeneratedPlugin.DebugLogError("Failed to send message " + message + ", status: isActive = " + isActive + ", connection = " + connection);
		}
	}


	public void Connect(string roomId, SharedGameData.RoomType roomType, System.Collections.Generic.Dictionary<string, string> roomData, System.Collections.Generic.Dictionary<string, string> joinData)
	{
		isActive = true;
		networkAttempts = 0;
		DoConnect(roomId, roomType, roomData, joinData);
	}


	private void DoConnect(string roomId, SharedGameData.RoomType roomType, System.Collections.Generic.Dictionary<string, string> roomData, System.Collections.Generic.Dictionary<string, string> joinData)
	{
		networkAttempts++;
		// The literal "13" is appended to the RoomType name to form the server room type string.
		string roomTypeWithVersion = roomType + "13";
		GeneratedPlugin.DebugLog("Connecting to server of type \"" + roomTypeWithVersion + "\"...");
		if (EVTALIALogin.MyClient == null)
		{
			GeneratedPlugin.DebugLogError("Game.MyClient is null... did you forget to login before connecting to this server?");
			isActive = false;
			if (ConnectFailed != null)
			{
				ConnectFailed("Game.MyClient is null... did you forget to login before connecting to this server?");
			}
		}
		else
		{
			object currentConnectionIdentity = new object();
			connectionIdentity = currentConnectionIdentity;
			EVTALIALogin.MyClient.Multiplayer.CreateJoinRoom(roomId, roomTypeWithVersion, false, roomData, joinData, delegate(PlayerIOClient.Connection _connection)
			{
				// For a stale attempt, cancelled by Disconnect or replaced by a newer join, the
				// connection it produced is closed immediately and no event fires.
				if (connectionIdentity != currentConnectionIdentity)
				{
					_connection.Disconnect();
				}
				else
				{
					connectionIdentity = null;
					isActive = true;
					connection = _connection;
					connection.OnMessage += GotMessage;
					connection.OnDisconnect += Disconnected;
					if (ConnectSuccess != null)
					{
						ConnectSuccess();
					}
				}
			}, delegate(PlayerIOClient.PlayerIOError error)
			{
				// Errors from a superseded attempt are ignored. Example with NetworkRetryAttempts
				// 3: attempts 1 and 2 fail, raise ConnectSoftFailed and retry; attempt 3 fails and
				// raises ConnectFailed.
				if (connectionIdentity == currentConnectionIdentity)
				{
					connectionIdentity = null;
					// Retries run straight away, inside the error callback, until the attempt
					// count reaches EVTALIALogin.NetworkRetryAttempts.
					if (networkAttempts < EVTALIALogin.NetworkRetryAttempts)
					{
						if (ConnectSoftFailed != null)
						{
							ConnectSoftFailed();
						}
						GeneratedPlugin.DebugLog("Failed to connect to server \"" + roomTypeWithVersion + "\" on attempt #" + networkAttempts + ", retrying...");
						DoConnect(roomId, roomType, roomData, joinData);
					}
					else
					{
						GeneratedPlugin.DebugLog("Failed to connect to server \"" + roomTypeWithVersion + "\" after " + networkAttempts + " attempts, error: " + error);
						isActive = false;
						if (ConnectFailed != null)
						{
							ConnectFailed("Failed to connect to \"" + roomTypeWithVersion + "\" server with error: " + error);
						}
					}
				}
			});
		}
	}


	private void GotMessage(object sender, PlayerIOClient.Message message)
	{
		if (OnMessage != null)
		{
			OnMessage(sender, message);
		}
	}


	private void Disconnected(object sender, string message)
	{
		// State is cleared only for the current connection; a notification for a connection
		// already released by Disconnect is still passed on to listeners.
		if (sender == connection)
		{
			connectionIdentity = null;
			connection = null;
			isActive = false;
		}
		if (OnDisconnected != null)
		{
			OnDisconnected(sender, message);
		}
	}
}
