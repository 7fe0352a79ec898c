/*
 * Exercises the binary room-message format and the room connection. One test serializes three
 * messages into one byte array and feeds it to a single Serializer in three slices, so a message
 * is cut at a slice edge. Another checks that reading a value as the wrong type, or adding an
 * unsupported type, throws PlayerIOError. The third starts a loopback TCP listener whose
 * pool-thread loop answers joins and echoes numbers. Connections to it are driven by EngineLoop
 * frames, and their callbacks are checked for the thread they run on.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using UnityEngine;
using Xunit;
using Serializer = PlayerIOClient.Internal.Binary.Serializer;

namespace Game.Tests
{
	/// <summary>
	/// Room messages in the binary socket format, read back from a stream that splits and joins
	/// them; typed reads; and the room connection's join, messages and end against the
	/// server-side socket code.
	/// </summary>
	[Collection("Engine")]
	public class MultiplayerTests
	{
		/// <summary>A socket end that hands each message it reads to Got.</summary>
		class End : Connection_optional
		{
			/// <summary>
			/// Starts as an empty delegate, so GotMessage can call it before a test sets its own
			/// handler.
			/// </summary>
			public Action<End, PlayerIOClient.Message> Got = delegate { };
			public override void GotMessage(PlayerIOClient.Message message) { Got(this, message); }
		}

		/// <summary>
		/// Every message is written into one shared StreamOutput, so the result is their bytes back
		/// to back, in argument order.
		/// </summary>
		static byte[] serialize(params PlayerIOClient.Message[] messages)
		{
			using (var output = new StreamOutput()) {
				foreach (var m in messages) new Serializer().Serialize(m, output);
				return output.GetBytes();
			}
		}

		[Fact]
		public void MessagesOfEveryValueTypeSurviveSplitAndJoinedReads()
		{
			// The nine values cover string (non-ASCII), int, uint, long, ulong, bool, float,
			// double and byte array, read back below at indexes 0 to 8.
			var all = PlayerIOClient.Message.Create("all", "héllo", -5, 7u, -1L << 40, ulong.MaxValue, true, 1.5f, -0.25, new byte[] { 0, 255 });
			// A message with no values and one holding an empty string cover the zero-length cases
			// at the stream's end.
			byte[] bytes = serialize(all, new PlayerIOClient.Message("empty"), PlayerIOClient.Message.Create("last", ""));
			var got = new List<PlayerIOClient.Message>();
			var reader = new End { Got = (e, m) => got.Add(m) };
			// The same Serializer takes all three slices, so bytes of a message cut at a slice's
			// end must carry over into the next call for the test to pass.
			var serializer = new Serializer();
			// Each pair is a start and an end, so the calls get 1 byte, then 5, then bytes.Length
			// − 6; a single byte is too little for even a whole message header.
			foreach (int[] cut in new[] { new[] { 0, 1 }, new[] { 1, 6 }, new[] { 6, bytes.Length } })
				serializer.Deserialize(bytes, cut[0], cut[1] - cut[0], reader);

			Assert.Equal(new[] { "all", "empty", "last" }, got.ConvertAll(m => m.Type));
			PlayerIOClient.Message a = got[0];
			// Count is unsigned, hence 9u.
			Assert.Equal(9u, a.Count);
			Assert.Equal("héllo", a.GetString(0));
			Assert.Equal(-5, a.GetInt(1));
			Assert.Equal(7u, a.GetUInt(2));
			Assert.Equal(-1L << 40, a.GetLong(3));
			Assert.Equal(ulong.MaxValue, a.GetULong(4));
			Assert.True(a.GetBoolean(5));
			Assert.Equal(1.5f, a.GetFloat(6));
			Assert.Equal(-0.25, a.GetDouble(7));
			Assert.Equal(new byte[] { 0, 255 }, a.GetByteArray(8));
			Assert.Equal(0u, got[1].Count);
			Assert.Equal("", got[2].GetString(0));
		}

		[Fact]
		public void ReadingAValueAsAnotherTypeRaisesAPlayerIOError()
		{
			// Value 0 is an int, value 1 is the string "x", and there is no value 2.
			var m = PlayerIOClient.Message.Create("t", 1, "x");
			Assert.Throws<PlayerIOError>(() => m.GetString(0));
			// Reading the int as a long also throws; there is no widening between types.
			Assert.Throws<PlayerIOError>(() => m.GetLong(0));
			Assert.Throws<PlayerIOError>(() => m.GetInt(2));
			// DateTime is not among the types a message can hold.
			Assert.Throws<PlayerIOError>(() => m.Add(new object[] { DateTime.Now }));
		}

		[Fact]
		public void AConnectionJoinsTalksAndEndsOnTheUnityThread()
		{
			// Reset here and again in finally, so the engine loop starts and ends in a known state
			// for the other Engine-collection tests.
			EngineLoop.Reset();
			// The pump runs on the main thread, as it does after the HTTP call that finds the room.
			Unity3dMessagePump.Enqueue(new object[0].GetEnumerator());
			// Port 0 lets the system pick a free port, read back from LocalEndpoint.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			End server = null;
			ThreadPool.QueueUserWorkItem(delegate {
				// Exactly two sockets are accepted, one for each Connection below. AcceptSocket
				// blocks, so the refused join has to come first.
				for (int i = 0; i != 2; i++) {
					var end = new End { Got = (e, m) => {
						if (m.Type == "join") {
							// A join carries the key, then the join data as name and value
							// strings; "wrong" with no data fails.
							bool ok = m.GetString(0) == "key" && m.GetString(1) == "a" && m.GetString(2) == "b";
							e.Send(ok ? PlayerIOClient.Message.Create("playerio.joinresult", true) : PlayerIOClient.Message.Create("playerio.joinresult", false, (int)ErrorCode.AccessDenied, "bad join"));
						} else e.Send(PlayerIOClient.Message.Create("echo", m.GetInt(0) + 1));
					} };
					// By the time Disconnect is called, this holds the second, accepted
					// connection.
					server = end;
					end.Start(listener.AcceptSocket());
				}
			});
			try {
				PlayerIOError refused = null;
				new Connection(new ServerEndpoint("127.0.0.1", port), "wrong", null, c => { }, e => refused = e);
				// RunUntil pumps frames, so callbacks passed through the main-thread pump can
				// fire.
				Assert.True(EngineLoop.RunUntil(() => refused != null, 10));
				Assert.Equal(ErrorCode.AccessDenied, refused.ErrorCode);

				Connection connection = null;
				new Connection(new ServerEndpoint("127.0.0.1", port), "key", new Dictionary<string, string> { { "a", "b" } }, c => connection = c, e => { });
				Assert.True(EngineLoop.RunUntil(() => connection != null, 10));
				Assert.True(connection.Connected);
				// The thread ids show whether OnMessage runs on the thread that runs the engine
				// loop rather than on a socket thread.
				int mainThread = Environment.CurrentManagedThreadId, echoed = 0, echoThread = 0;
				string reason = null;
				connection.OnMessage += (s, m) => { echoed = m.GetInt(0); echoThread = Environment.CurrentManagedThreadId; };
				connection.OnDisconnect += (s, r) => reason = r;
				connection.Send("ping", 41);
				Assert.True(EngineLoop.RunUntil(() => echoed != 0, 10));
				// The server replies with the sent int plus one: 41 becomes 42.
				Assert.Equal(42, echoed);
				Assert.Equal(mainThread, echoThread);

				// Closing from the server side must reach OnDisconnect with a reason and clear
				// Connected.
				server.Disconnect();
				Assert.True(EngineLoop.RunUntil(() => reason != null, 10));
				Assert.False(connection.Connected);
			} finally {
				// Stopped in finally, so the port is freed even when an assert fails.
				listener.Stop();
				EngineLoop.Reset();
			}
		}
	}
}
