// Stands in for the Unity 4 engine (UnityEngine): the player loop (EngineLoop, not a Unity API), Time, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>The stand-in's player loop (not a Unity API): the host and the tests drive frames with it.</summary>
	public static class EngineLoop
	{
		internal static readonly SortedDictionary<int, Object> objects = new SortedDictionary<int, Object>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Animation> animations = new List<Animation>();
		/// <summary>Objects to destroy and when (game time; -infinity = at the end of this frame).</summary>
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		/// <summary>Level loads waiting: sync ones run at the end of the frame, async ones at the start of the next.</summary>
		internal static readonly List<Action> syncLoads = new List<Action>(), asyncLoads = new List<Action>();
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		/// <summary>Counts frames, and the steps between them, for the coroutines' one-step-a-frame rule.</summary>
		static int step;
		static double lastFrameReal;
		static bool inFrame;

		/// <summary>Hook for Application.LoadLevel*: (sceneName, additive); the host builds that scene's objects in it.</summary>
		public static Action<string, bool> SceneLoader;
		/// <summary>Hook for Application.CanStreamedLevelBeLoaded: whether the scene ships in the build (null: every scene does).</summary>
		public static Func<string, bool> SceneInBuild;

		/// <summary>One frame; Time.deltaTime = real time since the last frame, clamped to [0.001, 1/3] s.</summary>
		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			Frame((float)Math.Min(Math.Max(now - lastFrameReal, 0.001), 1.0 / 3.0));
		}

		/// <summary>One frame with the given delta. Game time advances at the frame's start, so this frame's scripts
		/// see Time.deltaTime = deltaTime * Time.timeScale. Then: pending async level loads, Start of the scripts not
		/// started yet, FixedUpdate, Update, coroutines, animations, LateUpdate, pending Destroys, pending LoadLevel.</summary>
		public static void Frame(float deltaTime)
		{
			if (inFrame) throw new InvalidOperationException("EngineLoop.Frame called from inside a frame");
			inFrame = true;
			try {
				lastFrameReal = clock.Elapsed.TotalSeconds;
				step++;
				Time.Advance(deltaTime);
				Input.BeginFrame();
				RunLoads(asyncLoads);
				RunLoads(syncLoads);

				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (b.started || !b.isOn || b.destroyed) continue;
					b.started = true;
					Messages.Send(b, "Start");
				}
				MonoBehaviour[] running = behaviours.FindAll(b => b.started).ToArray();
				Each(running, "FixedUpdate");
				Each(running, "Update");
				foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.lastStep != step && Ready(c)) Step(c);
				coroutines.RemoveAll(c => c.done);
				foreach (Animation a in animations.ToArray()) if (a.isOn) a.Advance(Time.deltaTime);
				Each(running, "LateUpdate");

				var due = new List<Object>();
				for (int i = 0; i < pendingDestroys.Count; ) {
					if (pendingDestroys[i].Value <= Time.time) { due.Add(pendingDestroys[i].Key); pendingDestroys.RemoveAt(i); }
					else i++;
				}
				foreach (Object o in due) if (!o.destroyed) o.DestroyNow();
				RunLoads(syncLoads);
			} finally {
				inFrame = false;
				step++;
			}
		}
		static void Each(MonoBehaviour[] list, string message)
		{
			foreach (MonoBehaviour b in list) if (b.isOn && !b.destroyed) Messages.Send(b, message);
		}
		static void RunLoads(List<Action> loads)
		{
			while (loads.Count > 0) {
				Action a = loads[0];
				loads.RemoveAt(0);
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		/// <summary>Frames until done() or the real-time timeout; returns done(). deltaTime &lt; 0 = real time (with a 1 ms pause a frame).</summary>
		public static bool RunUntil(Func<bool> done, float realTimeoutSeconds = 30f, float deltaTime = -1f)
		{
			double end = clock.Elapsed.TotalSeconds + realTimeoutSeconds;
			while (!done()) {
				if (clock.Elapsed.TotalSeconds >= end) return done();
				if (deltaTime < 0f) { System.Threading.Thread.Sleep(1); Frame(); }
				else Frame(deltaTime);
			}
			return true;
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones and prefabs too, sending OnDisable/OnDestroy), clears
		/// coroutines, pending destroys and loads, PlayerPrefs, registered resources, the log callback, input, and sets Time to 0.
		/// The device is a fresh, empty one, or with sameDevice the same (a restart: PlayerPrefs are read again from its folder).</summary>
		public static void Reset(bool sameDevice = false)
		{
			coroutines.Clear();
			foreach (Object o in new List<Object>(objects.Values)) {
				GameObject go = o as GameObject;
				if (go != null && go.transform.parent == null && !go.destroyed) go.DestroyNow();
			}
			foreach (Object o in new List<Object>(objects.Values)) if (!o.destroyed) o.DestroyNow();
			objects.Clear();
			behaviours.Clear();
			animations.Clear();
			Camera.all.Clear();
			Collider.all.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			syncLoads.Clear();
			asyncLoads.Clear();
			PlayerPrefs.Forget();
			if (!sameDevice) Application.NewDevice();
			Resources.assets.Clear();
			Application.ResetState();
			Shader.ResetState();
			Input.ResetState();
			Time.ResetState();
			lastFrameReal = clock.Elapsed.TotalSeconds;
		}

		/// <summary>Marks go (and its children) as an asset: outside the scene (no messages, not found by Find*,
		/// survives loads); Instantiate of it makes a live scene object. Call it on the fresh GameObject before adding
		/// components, so that no message runs on the template; objects parented under it become assets too.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.transform.parent = null;
			go.assetRoot = true;
			foreach (GameObject g in go.Subtree())
				foreach (Component c in g.components) {
					Behaviour b = c as Behaviour;
					if (b != null) b.isOn = false;
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
				}
			return go;
		}

		/// <summary>What Resources.Load(path) returns.</summary>
		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>Sends OnApplicationPause(paused) to the behaviours of the active objects; a pause writes PlayerPrefs.</summary>
		public static void Pause(bool paused) { SendAll("OnApplicationPause", paused, true); if (paused) PlayerPrefs.Save(); }
		/// <summary>Sends OnApplicationQuit to the behaviours of the active objects, then writes PlayerPrefs.</summary>
		public static void Quit() { SendAll("OnApplicationQuit", null, false); PlayerPrefs.Save(); }
		static void SendAll(string message, object arg, bool hasArg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, message, arg, hasArg);
		}

		internal static void Forget(MonoBehaviour b)
		{
			int i = behaviours.FindIndex(x => ReferenceEquals(x, b));
			if (i >= 0) behaviours.RemoveAt(i);
		}

		/// <summary>Non-additive: destroys the scene's roots that are not DontDestroyOnLoad, then calls the SceneLoader hook.</summary>
		internal static void Load(string scene, bool additive, bool async, AsyncOperation op)
		{
			Action a = () => {
				if (!additive) {
					foreach (Object o in new List<Object>(objects.Values)) {
						GameObject go = o as GameObject;
						if (go != null && !go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.assetRoot) go.DestroyNow();
					}
				}
				Application.loadedLevelName = scene;
				if (SceneLoader != null) SceneLoader(scene, additive);
				else Debug.LogWarning("EngineLoop.SceneLoader is not set: level '" + scene + "' loads empty");
				if (op != null) op.Finish();
			};
			(async || !inFrame ? asyncLoads : syncLoads).Add(a);
		}
		internal static bool isLoading { get { return syncLoads.Count > 0 || asyncLoads.Count > 0; } }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)) c.done = true;
		}
		static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}
		/// <summary>Runs a coroutine to its next yield; when it ends, the coroutines waiting on it go on at once.</summary>
		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || c.owner.dying || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			c.lastStep = step;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.done) return;
			if (!more) {
				c.done = true;
				if (c.waiters != null) foreach (Coroutine w in c.waiters) if (ReferenceEquals(w.waitFor, c) && w.lastStep != step) Step(w);
				return;
			}
			object y = c.routine.Current;
			c.waitFor = y;
			if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			Coroutine nested = y as Coroutine;
			if (nested != null && !nested.done) (nested.waiters ?? (nested.waiters = new List<Coroutine>())).Add(c);
		}
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal float resumeAt;
		internal int lastStep;
		internal bool done;
		internal List<Coroutine> waiters;
		internal Coroutine() { }
	}

	/// <summary>Waits the given seconds of game time (scaled by Time.timeScale).</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		volatile bool finished;
		public bool isDone { get { return finished; } }
		public float progress { get { return finished ? 1f : 0f; } }
		internal AsyncOperation() { }
		internal void Finish() { finished = true; }
		internal static AsyncOperation Done() { var op = new AsyncOperation(); op.Finish(); return op; }
	}

	public static class Time
	{
		static float t, dt, scale = 1f;
		static int frames;
		static double realStart;
		public static float time { get { return t; } }
		public static float deltaTime { get { return dt; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float fixedDeltaTime { get; set; }
		public static int frameCount { get { return frames; } }
		/// <summary>The real clock, from the start of the run (or the last EngineLoop.Reset).</summary>
		public static float realtimeSinceStartup { get { return (float)(EngineLoop.clock.Elapsed.TotalSeconds - realStart); } }
		static Time() { fixedDeltaTime = 0.02f; }
		internal static void Advance(float delta)
		{
			dt = delta * scale;
			t += dt;
			frames++;
		}
		internal static void ResetState()
		{
			t = dt = 0f; scale = 1f; frames = 0;
			fixedDeltaTime = 0.02f;
			realStart = EngineLoop.clock.Elapsed.TotalSeconds;
		}
	}
}
