// Stands in for the Unity 4 engine (UnityEngine): Application, Debug, PlayerPrefs, Screen, Input, SystemInfo, the Android Java bridge and the runtime enums.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15
	}
	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		/// <summary>Unity 4's spelling of Hungarian.</summary>
		Hugarian = Hungarian
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback logCallback;
		/// <summary>The device's folder, where PlayerPrefs and the persistent data lie: the setting UNITY_DEVICE_FOLDER, else the same
		/// folder every run (unity-standin in the user's local application data). EngineLoop.Reset gives a fresh, empty one (NewDevice).</summary>
		internal static string device = Environment.GetEnvironmentVariable("UNITY_DEVICE_FOLDER") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
		Application() { }

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		/// <summary>Android, the game's platform: its Android paths run against the stand-ins.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>The language of the machine's user interface culture (LANG on Linux), by its English name; English when the culture names none.</summary>
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo ui = CultureInfo.CurrentUICulture;
				if (ui.Name.Length == 0) return SystemLanguage.English;
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.GetCultureInfo(ui.TwoLetterISOLanguageName).EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; }
		/// <summary>The game's Assets folder is the one copied beside the program (its data files lie under it); the other folders are in the device's folder.</summary>
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
		public static string persistentDataPath { get { return Folder("persistent"); } }
		static string Folder(string sub) { string p = Path.Combine(device, sub); Directory.CreateDirectory(p); return p; }
		/// <summary>A fresh, empty device: a folder of this process under the temp folder, emptied.</summary>
		internal static void NewDevice()
		{
			device = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
			if (Directory.Exists(device)) Directory.Delete(device, true);
		}

		public static bool isLoadingLevel { get { return EngineLoop.isLoading; } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Done at the end of the current frame (or at the next frame when called between frames).</summary>
		public static void LoadLevel(string name) { EngineLoop.Load(name, false, false, null); }
		public static void LoadLevelAdditive(string name) { EngineLoop.Load(name, true, false, null); }
		/// <summary>The load happens at the next frame; the operation is then done.</summary>
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); EngineLoop.Load(name, false, true, op); return op; }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation(); EngineLoop.Load(name, true, true, op); return op; }
		/// <summary>A scene in the build can be loaded (EngineLoop.SceneInBuild says which are).</summary>
		public static bool CanStreamedLevelBeLoaded(string name) { return EngineLoop.SceneInBuild == null || EngineLoop.SceneInBuild(name); }
		public static float GetStreamProgressForLevel(string name) { return 1f; }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
		/// <summary>Prints; the process goes on.</summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logCallback;
			if (cb == null) return;
			try { cb(condition, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("Exception in the log callback: " + e); }
		}
		internal static bool hasLogCallback { get { return logCallback != null; } }
		internal static void ResetState() { logCallback = null; loadedLevelName = ""; targetFrameRate = 0; }
	}

	public sealed class Debug
	{
		Debug() { }
		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, "Warning: "); }
		public static void LogError(object message) { Write(message, LogType.Error, "Error: "); }
		/// <summary>As Unity logs a script's uncaught exception: "Type: message" with the exception's stack, LogType.Exception.</summary>
		public static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
			Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}
		static void Write(object message, LogType type, string prefix)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(prefix + text);
			if (Application.hasLogCallback) Application.Log(text, new StackTrace(2, false).ToString(), type);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>Kept in the device's folder (PlayerPrefs.xml, in the form of Android's shared preferences): read on first use,
	/// written on Save and, as Unity does, when the application pauses or quits (EngineLoop.Pause, EngineLoop.Quit).</summary>
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;
		PlayerPrefs() { }
		static string file { get { return Path.Combine(Application.device, "PlayerPrefs.xml"); } }
		static Dictionary<string, object> Values()
		{
			if (!loaded && File.Exists(file))
				foreach (XElement e in XElement.Load(file).Elements())
					values[(string)e.Attribute("name")] = e.Name == "int" ? (object)(int)e.Attribute("value") : e.Name == "float" ? (object)(float)e.Attribute("value") : e.Value;
			loaded = true;
			return values;
		}
		static T Get<T>(string key, T defaultValue)
		{
			lock (values) { object v; return Values().TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		}
		static void Set(string key, object value) { lock (values) Values()[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { lock (values) return Values().ContainsKey(key); }
		public static void Save()
		{
			lock (values) {
				Directory.CreateDirectory(Application.device);
				new XElement("map", Values().Select(p => p.Value is string ? new XElement("string", new XAttribute("name", p.Key), p.Value)
					: new XElement(p.Value is int ? "int" : "float", new XAttribute("name", p.Key), new XAttribute("value", p.Value)))).Save(file);
			}
		}
		/// <summary>Forgets the values read, as a new process would (the next use reads the device's file).</summary>
		internal static void Forget() { lock (values) { values.Clear(); loaded = false; } }
	}

	public sealed class Screen
	{
		Screen() { }
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	/// <summary>A finger on the screen (the stand-in has no touch screen: no frame has touches).</summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the frame sees it. The host and tests drive it with the Simulate* methods (not Unity API):
	/// what they set is what the next frame sees.</summary>
	public sealed class Input
	{
		static Vector3 mouse, pendingMouse;
		static bool down, prevDown, pendingDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		static readonly Touch[] frameTouches = new Touch[0];
		Input() { }

		/// <summary>Mouse button 0 at position, held down or not, from the next frame on until called again
		/// (GetMouseButtonUp is true in the frame where it is let go).</summary>
		public static void SimulateMouse(Vector3 position, bool isDown) { pendingMouse = position; pendingDown = isDown; }
		/// <summary>The key reads as pressed (GetKeyDown) in the next frame only.</summary>
		public static void SimulateKeyDown(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			mouse = pendingMouse;
			prevDown = down; down = pendingDown;
			keys.Clear(); keys.UnionWith(pendingKeys); pendingKeys.Clear();
		}
		internal static void ResetState()
		{
			mouse = pendingMouse = Vector3.zero;
			down = prevDown = pendingDown = false;
			keys.Clear(); pendingKeys.Clear();
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && prevDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		static Input() { multiTouchEnabled = true; }
	}

	/// <summary>Values read from the machine the run is on; there is no graphics device.</summary>
	public sealed class SystemInfo
	{
		SystemInfo() { }
		/// <summary>Stable per machine: a SHA-1 of the machine name, as 40 hex digits like Unity's.</summary>
		public static string deviceUniqueIdentifier {
			get {
				using (SHA1 sha = SHA1.Create()) {
					var sb = new StringBuilder();
					foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))) sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
		}
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return ReadLine("/sys/devices/virtual/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture + " PC"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType {
			get {
				try {
					foreach (string l in File.ReadLines("/proc/cpuinfo"))
						if (l.StartsWith("model name")) return l.Substring(l.IndexOf(':') + 1).Trim();
				} catch (Exception) { }
				return RuntimeInformation.ProcessArchitecture.ToString();
			}
		}
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "Unknown"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsVertexPrograms { get { return false; } }
		static string ReadLine(string path)
		{
			try { string s = File.ReadAllText(path).Trim(); return s.Length > 0 ? s : null; } catch (Exception) { return null; }
		}
	}

	/// <summary>The Android Java bridge. There is no Java VM: calls and fields give default values, except that
	/// strings come back empty and Java objects come back as usable (empty) objects.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		static T Answer<T>()
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("java.lang.Object");
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
		public T Get<T>(string fieldName) { return Answer<T>(); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
