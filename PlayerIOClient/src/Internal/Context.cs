using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// One end of a room socket, on the client or on a server: Start takes over a connected
	/// socket and reads from it on a background thread, handing the bytes to ReceivedBytes;
	/// SendBytes writes to it; Disconnect closes it once and calls OnDisconnected with the reason.
	/// Counters keeps the traffic, LogWarn the problems.
	/// </summary>
	internal abstract class Context
	{
		public readonly TrafficCounters Counters = new TrafficCounters();
		private readonly object sendLock = new object();
		private Socket socket;
		private int closed;

		/// <summary>
		/// The address of the other end, once started.
		/// </summary>
		public EndPoint EndPoint { get; private set; }

		public bool IsConnected { get { return socket != null && closed == 0; } }

		/// <summary>
		/// Takes over a connected socket and starts reading from it.
		/// </summary>
		public void Start(Socket socket)
		{
			this.socket = socket;
			EndPoint = socket.RemoteEndPoint;
			new Thread(receive) { IsBackground = true, Name = "Room socket " + EndPoint }.Start();
		}

		private void receive()
		{
			byte[] buffer = new byte[8192];
			try {
				while (true) {
					int count = socket.Receive(buffer);
					if (count == 0) {
						Disconnect("The connection was closed by the other end");
						return;
					}
					Counters.Received(count, 0);
					ReceivedBytes(buffer, 0, count);
				}
			} catch (Exception e) {
				Disconnect(e.Message);
			}
		}

		/// <summary>
		/// Called on the reading thread with each piece of received data, in order.
		/// </summary>
		public abstract void ReceivedBytes(byte[] buffer, int start, int count);

		public void SendBytes(byte[] bytes)
		{
			SendBytes(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Sends the bytes whole (sends from several threads don't interleave); on a closed
		/// connection nothing is sent, and a failing send closes it.
		/// </summary>
		public void SendBytes(byte[] bytes, int start, int count)
		{
			if (!IsConnected) return;
			try {
				lock (sendLock) {
					while (count > 0) {
						int sent = socket.Send(bytes, start, count, SocketFlags.None);
						start += sent;
						count -= sent;
						Counters.Sent(sent, 0);
					}
				}
			} catch (Exception e) {
				Disconnect(e.Message);
			}
		}

		public void Disconnect()
		{
			Disconnect("Disconnected");
		}

		/// <summary>
		/// Closes the socket; only the first call (from either thread) does anything.
		/// </summary>
		public void Disconnect(string reason)
		{
			if (socket == null || Interlocked.Exchange(ref closed, 1) != 0) return;
			try {
				socket.Shutdown(SocketShutdown.Both);
			} catch (Exception) {
			}
			socket.Close();
			OnDisconnected(reason);
		}

		/// <summary>
		/// Called once when the connection has closed, with the reason.
		/// </summary>
		protected virtual void OnDisconnected(string reason)
		{
		}

		public virtual void LogWarn(string message, Exception e)
		{
			UnityEngine.Debug.LogWarning(message + " " + e);
		}

		/// <summary>
		/// Bytes and messages sent and received on a connection.
		/// </summary>
		internal class TrafficCounters
		{
			private long bytesSent, messagesSent, bytesReceived, messagesReceived;

			public void Sent(int bytes, int messages)
			{
				Interlocked.Add(ref bytesSent, bytes);
				Interlocked.Add(ref messagesSent, messages);
			}

			public void Received(int bytes, int messages)
			{
				Interlocked.Add(ref bytesReceived, bytes);
				Interlocked.Add(ref messagesReceived, messages);
			}
		}
	}
}
