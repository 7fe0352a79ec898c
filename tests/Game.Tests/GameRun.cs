using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh run of the game for a job test: the backend stand-in on a free loopback port (the API
/// setting points at it), the game's and the plug-ins' statics back to their first values (in Unity
/// they live as long as the process), the host's first scene, and the loop run to the main screen.
/// Dispose stops it all and puts the statics back again for the tests that follow.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly Backend.BackendServer server;
	readonly bool ownServer;

	/// <summary>
	/// backend: a stand-in already running (another device, a restart), which Dispose leaves running;
	/// sameDevice: on the device of the run before (a restart), else on a fresh, empty one.
	/// </summary>
	public GameRun(bool toMainScreen = true, Backend.BackendServer backend = null, bool sameDevice = false)
	{
		EngineLoop.Reset(sameDevice);
		ResetStatics();
		ownServer = backend == null;
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = backend ?? new Backend.BackendServer(port).Start();
		Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, "http://127.0.0.1:" + server.Port + "/api");
		Host.Scenes.BuildFirstScene();
		if (toMainScreen)
		{
			ToMainScreen();
		}
	}

	/// <summary>A restart: the game quits, and a new run starts on the same device and backend (not run to the main screen).</summary>
	public GameRun Restart()
	{
		EngineLoop.Quit();
		return new GameRun(false, server, true);
	}

	/// <summary>Runs the loop from the start to the main screen (login, touch).</summary>
	public void ToMainScreen()
	{
		Wait(() => EVTALIALogin.loggedIn);
		Wait(Host.Scenes.Touch);
		Wait(() => Shows(GUIMainScreen.instance) && !Shows(GUILoadingScreen.instance));
	}

	/// <summary>Runs frames until done, failing the test after 20 s.</summary>
	public static void Wait(Func<bool> done)
	{
		Assert.True(EngineLoop.RunUntil(done, 20));
	}

	public static bool Shows(Component screen)
	{
		return screen != null && screen.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Runs frames until a button node of that name below root shows and is enabled (frames of
	/// step game time if given, else real time; fails after 20 s), then clicks it.
	/// </summary>
	public static void Press(Component root, string name, float step = -1f)
	{
		Node<MUIButton>(root, name);   // none at all fails at once
		MUIButton button = null;
		Assert.True(EngineLoop.RunUntil(() => (button = Array.Find(root.GetComponentsInChildren<MUIButton>(), b => b.name == name && !b.GetDisabled())) != null, 20, step), name + " never showed enabled");
		Assert.True(button.DoEvent(MUIEvent.Click), name + " took no click");
	}

	/// <summary>The component T of the node of that name below root (shown or not).</summary>
	public static T Node<T>(Component root, string name) where T : Component
	{
		foreach (T c in root.GetComponentsInChildren<T>(true))
			if (c.name == name) return c;
		throw new Xunit.Sdk.XunitException("no " + typeof(T).Name + " " + name + " below " + root.name);
	}

	/// <summary>The text of the text node of that name below root (shown or not).</summary>
	public static string Text(Component root, string name)
	{
		return Node<BitmapTextRenderer>(root, name).text;
	}

	/// <summary>Runs frames until the screen shows and the loading screen is gone, and one more (a popup starts on the frame after it shows).</summary>
	public static void Opens(Component screen)
	{
		Wait(() => Shows(screen) && !Shows(GUILoadingScreen.instance));
		EngineLoop.Frame();
	}

	/// <summary>
	/// The first values of every static field of the game's and the plug-ins' non-generic types,
	/// taken when the tests load, before any test runs (collections with a copy of their items).
	/// </summary>
	static readonly Dictionary<FieldInfo, object> first = new Dictionary<FieldInfo, object>();

	[ModuleInitializer]
	internal static void TakeFirstValues()
	{
		foreach (Assembly assembly in new[] { typeof(MasterObject).Assembly, typeof(FB).Assembly })
			foreach (Type type in assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition || type.IsInterface) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral) continue;
					object value = f.GetValue(null);
					first[f] = value is IList || value is IDictionary ? Copy(value) : value;
				}
			}
	}

	static object Copy(object collection)
	{
		var items = new ArrayList();
		if (collection is IDictionary) foreach (DictionaryEntry e in (IDictionary)collection) items.Add(e);
		else items.AddRange((IList)collection);
		return new KeyValuePair<object, ArrayList>(collection, items);
	}

	/// <summary>Every static field back to its first value; a first collection gets its first items back.</summary>
	static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> f in first)
		{
			if (f.Value is KeyValuePair<object, ArrayList>)
			{
				var kept = (KeyValuePair<object, ArrayList>)f.Value;
				if (kept.Key is IDictionary) { var d = (IDictionary)kept.Key; d.Clear(); foreach (DictionaryEntry e in kept.Value) d[e.Key] = e.Value; }
				else if (!((IList)kept.Key).IsFixedSize) { var l = (IList)kept.Key; l.Clear(); foreach (object o in kept.Value) l.Add(o); }
				if (!f.Key.IsInitOnly) f.Key.SetValue(null, kept.Key);
			}
			else if (!f.Key.IsInitOnly) f.Key.SetValue(null, f.Value);
		}
	}

	public void Dispose()
	{
		if (ownServer) server.Stop();
		Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, null);
		EngineLoop.Reset();
		ResetStatics();
	}
}
