/*
 * Carries out multiplayer room operations by forwarding them to an RPC channel, then opens a
 * connection to the game server endpoints that a join returns. Each channel call gets a flag
 * saying whether a development server is set, and join results have their endpoints swapped for
 * that server when one is. The connect method tries endpoints one at a time, dropping the first
 * after each failure, until one connects or none remain. Results reach callers by queueing
 * callback objects on ThreadSafeQueue instead of calling them directly, and syncConnect turns
 * connect into a blocking call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace PlayerIOClient
{
	using Internal;

	namespace Internal
	{
		internal class RPCMultiplayer : Multiplayer
		{
			private RPCChannel channel;
			private Action<string> debugChannel = null;

			public RPCMultiplayer(RPCChannel channel)
			{
				this.channel = channel;
			}

			public override void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback)
			{
				// The last flag is true only when a development server has been set.
				channel.CreateRoom(roomId, roomType, visible, roomData, DevelopmentServer != null, successCallback, errorCallback);
			}
			public override void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
			{
				channel.JoinRoom(roomId, joinData, DevelopmentServer != null, delegate(RPCChannel.JoinRoomOutput result) {
					// With no success callback the join still runs on the channel, but no
					// connection is opened.
					if (successCallback != null) {
						connect(filterEndpoints(result.Endpoints), result.JoinKey, joinData, successCallback, errorCallback);
					}
				}, errorCallback);
			}
			public override void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<PlayerIOClient.RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
			{
				channel.ListRooms(roomType, searchCriteria, resultLimit, resultOffset, DevelopmentServer != null, delegate(RoomInfo[] rooms) {
					if (successCallback != null) {
						// A null room list from the channel becomes an empty array, so the
						// callback never receives null.
						successCallback(rooms ?? new RoomInfo[0]);
					}
				}, errorCallback);
			}
			public override void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
			{
				channel.CreateJoinRoom(roomId, roomType, visible, roomData, joinData, DevelopmentServer != null, delegate(RPCChannel.CreateJoinRoomOutput result) {
					if (successCallback != null) {
						connect(filterEndpoints(result.Endpoints), result.JoinKey, joinData, successCallback, errorCallback);
					}
				}, errorCallback);
			}

			/// <summary>
			/// Blocks the calling thread until one of the two callbacks sets the event, then
			/// returns the connection or throws the error that was captured.
			/// </summary>
			private Connection syncConnect(List<RPCChannel.ServerEndpointMessage> endpoints, string joinKey, Dictionary<string, string> joinData)
			{
				ManualResetEvent evt = new ManualResetEvent(false);
				PlayerIOError resultError = null;
				Connection resultConnection = null;
				connect(endpoints, joinKey, joinData, delegate(Connection connection) {
					resultConnection = connection; evt.Set();
				}, delegate(PlayerIOError error) { 
					resultError = error; evt.Set(); 
				});
				evt.WaitOne();
				if (resultConnection != null) return resultConnection;
				else throw resultError;
			}
			/// <summary>
			/// Connects to the first endpoint in the list; on failure it removes that entry and
			/// calls itself again with the shorter list.
			/// </summary>
			private void connect(List<RPCChannel.ServerEndpointMessage> endpoints, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
			{
				if(debugChannel != null) debugChannel("Connecting to: " + endpoints[0].Address + ":" + endpoints[0].Port);
				if (endpoints == null) {
					if (errorCallback != null) { fireCallback(errorCallback, new PlayerIOError(ErrorCode.GeneralError, "No endpoints to multiplayer server given.")); return; }
					else throw new PlayerIOError(ErrorCode.GeneralError, "Zero endpoints to multiplayer server given.");
				}
				if (endpoints.Count == 0) {
					if (errorCallback != null) { fireCallback(errorCallback, new PlayerIOError(ErrorCode.GeneralError, "Zero endpoints to multiplayer server given.")); return; }
					else throw new PlayerIOError(ErrorCode.GeneralError, "Zero endpoints to multiplayer server given.");
				}

				new Connection(
					Converters.Convert(endpoints[0]),
					joinKey,
					joinData,
					delegate(Connection connection) {
						fireCallback(successCallback, connection);
					},
					delegate(PlayerIOError error) {
						if (debugChannel != null) debugChannel("Error connecting to: " + endpoints[0].Address + ":" + endpoints[0].Port);
						// With endpoints A, B and C, a failure on A removes A and retries with B
						// and C; if C also fails, only C's error reaches errorCallback. The
						// caller's list is changed in place.
						if (endpoints.Count > 1) {
							endpoints.RemoveAt(0);
							if (debugChannel != null) debugChannel("Trying to connect to next endpoint... ");
							connect(endpoints, joinKey, joinData, successCallback, errorCallback);
						}
						else
						{
							if(debugChannel != null) debugChannel("No more endpoints to try, failing completely and calling errorCallback.");
							if (errorCallback != null) {
							    fireCallback(errorCallback, error);
							}
						}
					}
				);
			}
			/// <summary>
			/// Wraps the callback and its value and queues them with the background flag, so the
			/// callback runs later when the queue executes it, not on this thread.
			/// </summary>
			private void fireCallback<T>(Callback<T> callback, T value) {
				const bool background = true;
				ThreadSafeQueue.Enqueue(new ThreadSafeCallback<T> {Callback = callback, Value = value}, background);
			}

			private List<RPCChannel.ServerEndpointMessage> filterEndpoints(List<RPCChannel.ServerEndpointMessage> endpoints)
			{
				// When a development server is set, the endpoints from the server are discarded
				// and replaced by a single entry holding the development server's address and
				// port.
				if(DevelopmentServer != null) {
					endpoints = new List<RPCChannel.ServerEndpointMessage>();
					endpoints.Add(new RPCChannel.ServerEndpointMessage() {Address = DevelopmentServer.Address, Port = DevelopmentServer.Port});
				}
				return endpoints;
			}

			/// <summary>
			/// Holds a callback together with its argument, so the queue can invoke it later
			/// through Execute without knowing T.
			/// </summary>
			private class ThreadSafeCallback<T> : ThreadSafeQueue.UnityEvent {
				public Callback<T> Callback;
				public T Value;
				public override void Execute()
				{
					Callback(Value);
				}
			}

		}
	}
}
