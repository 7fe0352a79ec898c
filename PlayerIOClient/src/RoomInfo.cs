using System.Collections.Generic;

namespace PlayerIOClient {
	/// <summary>
	/// A room as ListRooms returns it: its id, its room type, how many users are in it and its
	/// room data.
	/// </summary>
	public class RoomInfo {
		public string Id { get; private set; }
		public string RoomType { get; private set; }
		public int OnlineUsers { get; private set; }
		public Dictionary<string, string> RoomData { get; private set; }

		public RoomInfo(string id, string roomType, int onlineUsers, Dictionary<string, string> roomData) {
			Id = id;
			RoomType = roomType;
			OnlineUsers = onlineUsers;
			RoomData = roomData;
		}
	}
}
