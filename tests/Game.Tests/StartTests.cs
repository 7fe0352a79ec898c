using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The start (G1), from the host's scene build: MasterObject initializes, the anonymous login goes
/// through against the backend stand-in, and the touch leads to the main screen.
/// </summary>
[Collection("Engine")]
public class StartTests : IDisposable
{
	readonly Backend.BackendServer server;

	public StartTests()
	{
		EngineLoop.Reset();
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = new Backend.BackendServer(port).Start();
		Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, "http://127.0.0.1:" + port + "/api");
	}

	/// <summary>Also undoes the login's statics that other tests' saves depend on.</summary>
	public void Dispose()
	{
		MasterObject.initialized = false;
		EVTALIALogin.loggedIn = false;
		foreach (string name in new[] { "IsAnonymousUser", "MyClient" })
		{
			FieldInfo f = typeof(EVTALIALogin).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		server.Stop();
		Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, null);
		EngineLoop.Reset();
	}

	[Fact]
	public void G1_TheStartLogsInAndTheTouchOpensTheMainScreen()
	{
		MasterObject.initialized = false;
		EVTALIALogin.loggedIn = false;
		Host.Scenes.BuildFirstScene();

		Assert.True(EngineLoop.RunUntil(() => MasterObject.initialized, 10));
		Assert.False(Host.Scenes.Touch());   // the button shows only after the splash screen
		Assert.True(EngineLoop.RunUntil(() => EVTALIALogin.loggedIn, 20));
		Assert.True(EngineLoop.RunUntil(Host.Scenes.Touch, 20));
		Assert.True(EngineLoop.RunUntil(() => GUIMainScreen.instance != null && GUIMainScreen.instance.gameObject.activeSelf && !GUILoadingScreen.instance.gameObject.activeSelf, 20));
		Assert.Null(Preloader.instance);
		Assert.True(GUIBackground.instance.gameObject.activeSelf);
	}
}
