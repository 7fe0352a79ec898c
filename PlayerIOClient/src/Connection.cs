using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// A connection to a room, made by Multiplayer.CreateJoinRoom or JoinRoom. It connects by TCP
	/// on a background thread, selects the binary protocol (byte 0), sends a "join" message (the
	/// join key, then the join data as key, value, ...) and waits for "playerio.joinresult":
	/// true joins; false, error code, message fails the join with that PlayerIOError. After the
	/// join, OnMessage and OnDisconnect are raised on the Unity thread, through the message pump.
	/// </summary>
	public class Connection {
		private readonly Link link;
		private Callback<Connection> successCallback;
		private Callback<PlayerIOError> errorCallback;
		private PlayerIOError joinError;
		private volatile bool joined;

		/// <summary>
		/// Raised for each message the room sends.
		/// </summary>
		public event MessageReceivedEventHandler OnMessage;
		/// <summary>
		/// Raised once when the connection ends, with the reason.
		/// </summary>
		public event DisconnectEventHandler OnDisconnect;

		/// <summary>
		/// True from the join until the connection ends.
		/// </summary>
		public bool Connected { get { return joined && link.IsConnected; } }

		/// <summary>
		/// Starts connecting; exactly one of the callbacks is called later, on the connecting or
		/// the reading thread.
		/// </summary>
		internal Connection(ServerEndpoint endpoint, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback) {
			link = new Link(this);
			this.successCallback = successCallback;
			this.errorCallback = errorCallback;
			ThreadPool.QueueUserWorkItem(delegate { connect(endpoint, joinKey, joinData); });
		}

		private void connect(ServerEndpoint endpoint, string joinKey, Dictionary<string, string> joinData) {
			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			try {
				socket.NoDelay = true;
				PlayerIONet.SetKeepAlive(socket);
				socket.Connect(endpoint.Address, endpoint.Port);
			} catch (Exception e) {
				socket.Close();
				failJoin(new PlayerIOError(ErrorCode.GeneralError, "Unable to connect to the room at " + endpoint.Address + ":" + endpoint.Port + ": " + e.Message));
				return;
			}
			link.Start(socket);
			link.SendProtocolSelection(Protocol.Binary);
			Message join = new Message("join", joinKey ?? "");
			if (joinData != null) {
				foreach (KeyValuePair<string, string> pair in joinData) join.Add(pair.Key, pair.Value ?? "");
			}
			link.Send(join);
		}

		public void Send(Message message) {
			link.Send(message);
		}

		public void Send(string type, params object[] parameters) {
			Send(Message.Create(type, parameters));
		}

		public void Disconnect() {
			link.Disconnect("Disconnected by the client");
		}

		private void gotMessage(Message message) {
			if (joined) {
				raise(delegate { if (OnMessage != null) OnMessage(this, message); });
			} else if (message.Type == "playerio.joinresult") {
				if (message.GetBoolean(0)) {
					joined = true;
					Callback<Connection> callback = Interlocked.Exchange(ref successCallback, null);
					errorCallback = null;
					if (callback != null) callback(this);
				} else {
					joinError = new PlayerIOError((ErrorCode)message.GetInt(1), message.GetString(2));
					link.Disconnect(joinError.Message);
				}
			}
		}

		private void disconnected(string reason) {
			if (joined) {
				raise(delegate { if (OnDisconnect != null) OnDisconnect(this, reason); });
			} else {
				failJoin(joinError ?? new PlayerIOError(ErrorCode.GeneralError, "The room connection ended before the join: " + reason));
			}
		}

		private void failJoin(PlayerIOError error) {
			Callback<PlayerIOError> callback = Interlocked.Exchange(ref errorCallback, null);
			successCallback = null;
			if (callback != null) callback(error);
		}

		private static void raise(Action action) {
			ThreadSafeQueue.Enqueue(new Event { Action = action });
		}

		private class Event : ThreadSafeQueue.UnityEvent {
			public Action Action;
			public override void Execute() {
				Action();
			}
		}

		/// <summary>
		/// The socket end of the connection: the server-side socket code, used from the client.
		/// </summary>
		private class Link : Connection_optional {
			private readonly Connection owner;

			public Link(Connection owner) {
				this.owner = owner;
			}

			public override void GotMessage(Message message) {
				owner.gotMessage(message);
			}

			protected override void OnDisconnected(string reason) {
				owner.disconnected(reason);
			}
		}
	}
}
