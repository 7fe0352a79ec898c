// Stand-in for the game's backend server: multiplayer rooms. The HTTP calls create, join and list
// rooms and hand out the stand-in's own loopback endpoint with a join key; the room sockets
// speak the client library's binary message format.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;

namespace Backend
{
	public partial class BackendServer
	{
		/// <summary>
		/// The loopback port of the room sockets (a free one, chosen at Start).
		/// </summary>
		public int RoomPort { get; private set; }

		/// <summary>
		/// A room: its type, visibility, data and the users connected to it.
		/// </summary>
		internal class Room
		{
			public string Id;
			public string Type;
			public bool Visible;
			public List<Ch.KeyValueItem> Data = new List<Ch.KeyValueItem>();
			public List<RoomUser> Users = new List<RoomUser>();
		}

		/// <summary>
		/// What a join key lets its holder into: a room, as a user.
		/// </summary>
		internal class JoinTicket
		{
			public Room Room;
			public Account User;
		}

		/// <summary>
		/// The server end of a room socket (the client library's own server-side socket code):
		/// a user in a room once its join message has been accepted.
		/// </summary>
		internal class RoomUser : Connection_optional
		{
			readonly BackendServer server;
			public Account User;
			public Room Room;

			public RoomUser(BackendServer server)
			{
				this.server = server;
			}

			public override void GotMessage(Message message)
			{
				server.Received(this, message);
			}

			protected override void OnDisconnected(string reason)
			{
				server.Left(this);
			}
		}

		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		readonly Dictionary<string, JoinTicket> joinKeys = new Dictionary<string, JoinTicket>();
		TcpListener roomListener;

		int PlayersOnline()
		{
			int online = 0;
			foreach (var room in rooms.Values)
				online += room.Users.Count;
			return online;
		}

		Room CreateRoom(string id, string type, bool visible, List<Ch.KeyValueItem> data)
		{
			if (id != null && rooms.ContainsKey(id))
				throw Refused.With(ErrorCode.InvalidArgument, "A room with the id " + id + " already exists");
			var room = new Room { Id = id ?? NewKey(12), Type = type, Visible = visible, Data = data ?? new List<Ch.KeyValueItem>() };
			rooms[room.Id] = room;
			return room;
		}

		string JoinKey(Room room, Account user)
		{
			string key = NewKey(24);
			joinKeys[key] = new JoinTicket { Room = room, User = user };
			return key;
		}

		List<Ch.ServerEndpointMessage> Endpoints()
		{
			return new List<Ch.ServerEndpointMessage> { new Ch.ServerEndpointMessage { Address = IPAddress.Loopback.ToString(), Port = RoomPort } };
		}

		/// <summary>
		/// Rooms: create (21), join (24), create or join (27), list (30); the game-server calls
		/// user left (40) and update room (53); the cluster calls of development servers (504-533).
		/// </summary>
		void RoomMethods()
		{
			On<Ch.CreateRoomArgs>(21, (call, a) => {
				_ = call.User;
				return new Ch.CreateRoomOutput { RoomId = CreateRoom(a.RoomId, a.RoomType, a.Visible, a.RoomData).Id };
			});
			On<Ch.JoinRoomArgs>(24, (call, a) => {
				Room room;
				if (a.RoomId == null || !rooms.TryGetValue(a.RoomId, out room))
					throw Refused.With(ErrorCode.InvalidArgument, "No room with the id " + a.RoomId);
				return new Ch.JoinRoomOutput { JoinKey = JoinKey(room, call.User), Endpoints = Endpoints() };
			});
			On<Ch.CreateJoinRoomArgs>(27, (call, a) => {
				var user = call.User;
				Room room;
				if (a.RoomId == null || !rooms.TryGetValue(a.RoomId, out room))
					room = CreateRoom(a.RoomId, a.RoomType, a.Visible, a.RoomData);
				return new Ch.CreateJoinRoomOutput { RoomId = room.Id, JoinKey = JoinKey(room, user), Endpoints = Endpoints() };
			});
			On<Ch.ListRoomsArgs>(30, (call, a) => {
				_ = call.User;
				var found = new List<Ch.RoomInfoMessage>();
				foreach (var room in rooms.Values) {
					if (room.Type != a.RoomType || !room.Visible)
						continue;
					bool matches = true;
					foreach (var criterion in a.SearchCriteria ?? new List<Ch.KeyValueItem>())
						matches &= room.Data.Exists(d => d.Key == criterion.Key && d.Value == criterion.Value);
					if (matches)
						found.Add(new Ch.RoomInfoMessage { Id = room.Id, RoomType = room.Type, OnlineUsers = room.Users.Count, RoomData = room.Data });
				}
				int offset = Math.Min(a.ResultOffset, found.Count);
				int count = a.ResultLimit > 0 ? Math.Min(a.ResultLimit, found.Count - offset) : found.Count - offset;
				return new Ch.ListRoomsOutput { Rooms = found.GetRange(offset, count) };
			});
			On<Ch.UserLeftRoomArgs>(40, (call, a) => {
				if (a.Closed)
					rooms.Remove(a.ExtendedRoomId ?? "");
				return new Ch.UserLeftRoomOutput();
			});
			On<Ch.UpdateRoomArgs>(53, (call, a) => {
				Room room;
				if (a.ExtendedRoomId != null && rooms.TryGetValue(a.ExtendedRoomId, out room)) {
					room.Visible = a.Visible != 0;
					room.Data = a.RoomData ?? new List<Ch.KeyValueItem>();
				}
				return new Ch.UpdateRoomOutput();
			});
			On<Ch.WebserviceOnlineTestArgs>(533, (call, a) => new Ch.WebserviceOnlineTestOutput { Message = "online" });
			foreach (int id in new[] { 504, 510, 513, 524 })
				methods[id] = call => throw Refused.With(ErrorCode.AccessDenied, "No development servers join this stand-in");
		}

		/// <summary>
		/// A message on a room socket: first the join ("join", join key, join data...), answered
		/// with "playerio.joinresult"; then, in the registration room, the reply to each message;
		/// in any other room, each message goes to everyone in it.
		/// </summary>
		void Received(RoomUser user, Message message)
		{
			lock (gate) {
				if (user.Room == null) {
					JoinTicket ticket;
					string key = message.Type == "join" && message.Count > 0 ? message[0] as string : null;
					if (key == null || !joinKeys.TryGetValue(key, out ticket)) {
						user.Send(Message.Create("playerio.joinresult", false, (int)ErrorCode.AccessDenied, "Unknown join key"));
						return;
					}
					joinKeys.Remove(key);
					user.Room = ticket.Room;
					user.User = ticket.User;
					rooms[ticket.Room.Id] = ticket.Room;
					ticket.Room.Users.Add(user);
					user.Send(Message.Create("playerio.joinresult", true));
				} else if (user.Room.Type.StartsWith("Registration")) {
					var values = new object[message.Count];
					for (uint i = 0; i < message.Count; i++)
						values[i] = message[i];
					object[] reply = Registration(user.User, message.Type, values);
					user.Send(Message.Create((string)reply[0], reply.AsSpan(1).ToArray()));
				} else {
					foreach (var other in user.Room.Users.ToArray())
						other.Send(message);
				}
			}
		}

		/// <summary>
		/// A room socket has closed: its user leaves the room, and an empty room closes.
		/// </summary>
		void Left(RoomUser user)
		{
			lock (gate) {
				if (user.Room == null)
					return;
				user.Room.Users.Remove(user);
				user.User.LastOnline = UnixMillis(DateTime.UtcNow);
				if (user.Room.Users.Count == 0)
					rooms.Remove(user.Room.Id);
			}
		}

		void StartRooms()
		{
			roomListener = new TcpListener(IPAddress.Loopback, 0);
			roomListener.Start();
			RoomPort = ((IPEndPoint)roomListener.LocalEndpoint).Port;
			roomListener.BeginAcceptSocket(AcceptRoomUser, null);
		}

		void AcceptRoomUser(IAsyncResult result)
		{
			Socket socket;
			try {
				socket = roomListener.EndAcceptSocket(result);
				roomListener.BeginAcceptSocket(AcceptRoomUser, null);
			} catch (Exception) {
				return; // stopped
			}
			new RoomUser(this).Start(socket);
		}

		void StopRooms()
		{
			roomListener.Stop();
			var users = new List<RoomUser>();
			lock (gate)
				foreach (var room in rooms.Values)
					users.AddRange(room.Users);
			foreach (var user in users)
				user.Disconnect("The server stopped");
		}
	}
}
