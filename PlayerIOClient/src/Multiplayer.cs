/*
 * Declares the room operations a multiplayer client offers: creating, joining, listing, and
 * creating-or-joining rooms, each reporting results through callbacks. Every operation has an
 * abstract form for subclasses to implement, plus a non-abstract overload that forwards to it with
 * a null error callback. A development server endpoint is held as plain settable state.
 */
using System.Collections.Generic;

namespace PlayerIOClient {
    public abstract class Multiplayer {
        [System.Obsolete("Please use DevelopmentServer property instead")]
        public ServerEndpoint DevServer { get { return DevelopmentServer; } set { DevelopmentServer = value; } }
        public ServerEndpoint DevelopmentServer { get; set; }

        public abstract void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback);
        /// <summary>
        /// Passes null as the error callback; how failures are then reported depends on the
        /// subclass's implementation of the full form.
        /// </summary>
        public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback) {
            CreateRoom(roomId, roomType, visible, roomData, successCallback, null);
        }

        public abstract void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);
        public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback) {
            JoinRoom(roomId, joinData, successCallback, null);
        }

        /// <summary>
        /// resultLimit and resultOffset are forwarded unchanged; any paging rules belong to the
        /// implementing subclass.
        /// </summary>
        public abstract void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback);
        public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback) {
            ListRooms(roomType, searchCriteria, resultLimit, resultOffset, successCallback, null);
        }

        public abstract void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);
        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback) {
            CreateJoinRoom(roomId, roomType, visible, roomData, joinData, successCallback, null);
        }
    }
}
