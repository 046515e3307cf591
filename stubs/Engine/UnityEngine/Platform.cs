// Stands in for the Unity engine: Time, Debug, Application (levels, paths, log callbacks), Input, Screen, SystemInfo, Handheld.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's global services, advanced by internal calls. Time.Advance counts a frame
	/// and moves both clocks, and Input.BeginFrame turns keys queued by Press into key-down and
	/// held for one frame, then key-up the next. Application.ProcessLevelLoad runs loads queued
	/// from JSON files in the Scenes folder under EngineHost.DataRoot. A non-additive load destroys
	/// every root not kept on load. Debug prints to the console and passes the text to the single
	/// registered log callback.
	/// </summary>
	public static class Time
	{
		static readonly Stopwatch s_watch = Stopwatch.StartNew();
		static float s_time, s_delta, s_unscaledTime, s_unscaledDelta, s_levelLoad;
		static int s_frame;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_delta; } }
		public static float unscaledTime { get { return s_unscaledTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDelta; } }
		public static float timeSinceLevelLoad { get { return s_time - s_levelLoad; } }
		public static float realtimeSinceStartup { get { return (float)s_watch.Elapsed.TotalSeconds; } }
		public static int frameCount { get { return s_frame; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			s_frame++;
			s_unscaledDelta = step;
			s_unscaledTime += step;
			s_delta = step * timeScale;
			s_time += s_delta;
		}
		internal static void LevelLoaded() { s_levelLoad = s_time; }
		internal static void Reset() { s_time = s_delta = s_unscaledTime = s_unscaledDelta = s_levelLoad = 0f; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, null); }
		/// <summary>
		/// The context is dropped here; in Unity it links the message to that object in the Editor
		/// console.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		static void Write(LogType type, object message, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (stack != null ? Environment.NewLine + stack : ""));
			Application.LogCallback cb = Application.s_logCallback;
			if (cb != null) cb(text, stack ?? "", type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback s_logCallback;
		internal static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-persistent");
		internal static readonly List<string> s_openedUrls = new List<string>();
		internal static bool s_quit;
		sealed class PendingLevel { public string name; public bool additive; public AsyncOperation op; }
		static readonly List<PendingLevel> s_pending = new List<PendingLevel>();
		static string s_loadedLevel = "";

		/// <summary>
		/// Fixed to Android; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; } }
		public static string dataPath { get { return EngineHost.DataRoot; } }
		public static string loadedLevelName { get { return s_loadedLevel; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
		public static void OpenURL(string url) { s_openedUrls.Add(url); Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag; Unity shuts the player down.
		/// </summary>
		public static void Quit() { s_quit = true; }

		public static void LoadLevel(string name) { Queue(name, false); }
		public static void LoadLevelAdditive(string name) { Queue(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true); }

		static AsyncOperation Queue(string name, bool additive)
		{
			if (!File.Exists(ScenePath(name)))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation { m_done = true };
			}
			PendingLevel p = new PendingLevel { name = name, additive = additive, op = new AsyncOperation() };
			s_pending.Add(p);
			return p.op;
		}

		static string ScenePath(string name) { return Path.Combine(EngineHost.DataRoot ?? "", "Scenes", name + ".json"); }

		internal static void ProcessLevelLoad()
		{
			foreach (PendingLevel p in s_pending.ToArray())
			{
				s_pending.Remove(p);
				if (!p.additive)
				{
					foreach (GameObject go in EngineCore.roots.ToArray())
						if (!go.m_keepOnLoad && go) EngineCore.DestroyNow(go);
					s_loadedLevel = p.name;
					Time.LevelLoaded();
				}
				Placeholder.LoadScene(File.ReadAllText(ScenePath(p.name)));
				p.op.m_done = true;
			}
		}

		internal static void Reset() { s_pending.Clear(); s_loadedLevel = ""; s_quit = false; s_openedUrls.Clear(); s_logCallback = null; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_release = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		internal static void Press(KeyCode key) { s_pending.Add(key); }
		internal static void BeginFrame()
		{
			s_up.Clear();
			foreach (KeyCode k in s_release) { s_held.Remove(k); s_up.Add(k); }
			s_release.Clear();
			s_down.Clear();
			foreach (KeyCode k in s_pending) { s_down.Add(k); s_held.Add(k); s_release.Add(k); }
			s_pending.Clear();
		}
		internal static void Reset() { s_held.Clear(); s_down.Clear(); s_up.Clear(); s_pending.Clear(); s_release.Clear(); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
					return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).Replace("-", "").ToLowerInvariant();
			}
		}
		public static string deviceModel { get { return "Engine stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static string graphicsDeviceVendor { get { return "None"; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "None"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
	}

	public static class Handheld
	{
		/// <summary>
		/// Does nothing, while Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}
}

namespace UnityEngine.iOS
{
	public static class Device { }
}
