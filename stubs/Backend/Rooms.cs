// Stand-in for the game's backend server: multiplayer rooms. The HTTP calls create, join and list
// rooms and hand out the stand-in's own loopback endpoint with a join key; the room sockets
// speak the client library's binary message format.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Ch = PlayerIOClient.Internal.identifier103;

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
			public List<Ch.identifier119> Data = new List<Ch.identifier119>();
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

		Room CreateRoom(string id, string type, bool visible, List<Ch.identifier119> data)
		{
			if (id != null && rooms.ContainsKey(id))
				throw Refused.With(ErrorCode.InvalidArgument, "A room with the id " + id + " already exists");
			var room = new Room { Id = id ?? NewKey(12), Type = type, Visible = visible, Data = data ?? new List<Ch.identifier119>() };
			rooms[room.Id] = room;
			return room;
		}

		string JoinKey(Room room, Account user)
		{
			string key = NewKey(24);
			joinKeys[key] = new JoinTicket { Room = room, User = user };
			return key;
		}

		List<Ch.identifier183> Endpoints()
		{
			return new List<Ch.identifier183> { new Ch.identifier183 { identifier184 = IPAddress.Loopback.ToString(), identifier185 = RoomPort } };
		}

		/// <summary>
		/// Rooms: create (21), join (24), create or join (27), list (30); the game-server calls
		/// user left (40) and update room (53); the cluster calls of development servers (504-533).
		/// </summary>
		void RoomMethods()
		{
			On<Ch.identifier167>(21, (call, a) => {
				_ = call.User;
				return new Ch.identifier173 { identifier174 = CreateRoom(a.identifier168, a.identifier169, a.identifier170, a.identifier171).Id };
			});
			On<Ch.identifier176>(24, (call, a) => {
				Room room;
				if (a.identifier177 == null || !rooms.TryGetValue(a.identifier177, out room))
					throw Refused.With(ErrorCode.InvalidArgument, "No room with the id " + a.identifier177);
				return new Ch.identifier180 { identifier181 = JoinKey(room, call.User), identifier182 = Endpoints() };
			});
			On<Ch.identifier201>(27, (call, a) => {
				var user = call.User;
				Room room;
				if (a.identifier202 == null || !rooms.TryGetValue(a.identifier202, out room))
					room = CreateRoom(a.identifier202, a.identifier203, a.identifier204, a.identifier205);
				return new Ch.identifier208 { identifier209 = room.Id, identifier210 = JoinKey(room, user), identifier211 = Endpoints() };
			});
			On<Ch.identifier187>(30, (call, a) => {
				_ = call.User;
				var found = new List<Ch.identifier195>();
				foreach (var room in rooms.Values) {
					if (room.Type != a.identifier188 || !room.Visible)
						continue;
					bool matches = true;
					foreach (var criterion in a.identifier189 ?? new List<Ch.identifier119>())
						matches &= room.Data.Exists(d => d.Key == criterion.Key && d.Value == criterion.Value);
					if (matches)
						found.Add(new Ch.identifier195 { identifier196 = room.Id, identifier197 = room.Type, identifier198 = room.Users.Count, identifier199 = room.Data });
				}
				int offset = Math.Min(a.identifier191, found.Count);
				int count = a.identifier190 > 0 ? Math.Min(a.identifier190, found.Count - offset) : found.Count - offset;
				return new Ch.identifier193 { identifier194 = found.GetRange(offset, count) };
			});
			On<Ch.identifier161>(40, (call, a) => {
				if (a.identifier164)
					rooms.Remove(a.identifier162 ?? "");
				return new Ch.identifier165();
			});
			On<Ch.identifier155>(53, (call, a) => {
				Room room;
				if (a.identifier156 != null && rooms.TryGetValue(a.identifier156, out room)) {
					room.Visible = a.identifier157 != 0;
					room.Data = a.identifier158 ?? new List<Ch.identifier119>();
				}
				return new Ch.identifier159();
			});
			On<Ch.identifier302>(533, (call, a) => new Ch.identifier303 { identifier304 = "online" });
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
