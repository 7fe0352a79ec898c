// The start: a console program that plays Unity's part (the scenes, the player loop, the touch).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the first scene and runs real-time frames, printing the game's log and each screen
	/// that opens. Enter on the console touches the screen (the Preloader's button); with --touch
	/// the host touches it itself once it shows; with --seconds N it stops after N seconds, and
	/// Ctrl+C stops it at once; either way the game quits (OnApplicationQuit, PlayerPrefs written).
	/// </summary>
	static class Program
	{
		static int enters;
		static volatile bool quit;

		static int Main(string[] args)
		{
			bool touch = Array.IndexOf(args, "--touch") >= 0;
			int at = Array.IndexOf(args, "--seconds");
			double seconds = at >= 0 && at + 1 < args.Length ? double.Parse(args[at + 1], CultureInfo.InvariantCulture) : double.PositiveInfinity;

			new Thread(() => { while (Console.ReadLine() != null) Interlocked.Increment(ref enters); }) { IsBackground = true }.Start();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit = true; };
			Scenes.BuildFirstScene();
			HashSet<GUIScreenBase> open = new HashSet<GUIScreenBase>();
			DateTime end = DateTime.UtcNow.AddSeconds(Math.Min(seconds, 1e9));
			while (DateTime.UtcNow < end && !quit)
			{
				EngineLoop.Frame();
				HashSet<GUIScreenBase> now = new HashSet<GUIScreenBase>((GUIScreenBase[])UnityEngine.Object.FindObjectsOfType(typeof(GUIScreenBase)));
				foreach (GUIScreenBase screen in now)
				{
					if (!open.Contains(screen) && screen.transform.parent == GUIManager.instance.transform)
					{
						Console.WriteLine("Host: screen " + screen.GetType().Name + " opens");
					}
				}
				open = now;
				if ((touch || Interlocked.Exchange(ref enters, 0) > 0) && Scenes.Touch())
				{
					Console.WriteLine("Host: touch");
					touch = false;
				}
				Thread.Sleep(15);
			}
			EngineLoop.Quit();
			return 0;
		}
	}
}
