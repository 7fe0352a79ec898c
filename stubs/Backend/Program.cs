// Stand-in for the game's backend server: the console program. It serves the HTTP API on
// 127.0.0.1 at the port of the client's API address setting, and room sockets on a free loopback
// port, until it is killed.
using System;
using System.Threading;
using PlayerIOClient;

namespace Backend
{
	static class Program
	{
		static void Main()
		{
			var server = new BackendServer(BackendServer.PortFromSetting()).Start();
			Console.WriteLine("Backend stand-in: HTTP API on http://127.0.0.1:" + server.Port + "/ (POST <api>/<method id>), room sockets on 127.0.0.1:" + server.RoomPort);
			Console.WriteLine("The setting " + PlayerIO.ApiUrlVariable + " (default " + PlayerIO.DefaultApiUrl + ") gives the port. Stop it with Ctrl+C.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
