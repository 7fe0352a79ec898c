namespace PlayerIOClient {
	/// <summary>
	/// The address and port of a game server (a room's server, or the development server).
	/// </summary>
	public class ServerEndpoint {
		public string Address { get; set; }
		public int Port { get; set; }

		public ServerEndpoint(string address, int port) {
			Address = address;
			Port = port;
		}
	}
}
