// Stands in for the Unity engine's host side, not Unity API: the data folders, the frame loop and the tap script a host program or a test drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string DataRoot { get; private set; }
		public static float FrameStep { get; set; } = 1f / 60f;
		public static bool RealTime { get; set; }
		public static Func<Component, string> LabelText { get; set; }
		public static IList<string> OpenedUrls { get { return Application.s_openedUrls; } }
		public static bool QuitRequested { get { return Application.s_quit; } }
		const int SwipeFrames = 5;

		public static void Init(string dataRoot, string persistentDataPath)
		{
			foreach (GameObject go in EngineCore.AllObjects(true))
			{
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.m_destroyed = true;
			}
			EngineCore.Reset();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			DataRoot = dataRoot;
			s_pacedTime = Time.realtimeSinceStartup;
			Application.s_persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
		}

		public static void Frame()
		{
			EngineCore.Frame(FrameStep);
			if (RealTime)
			{
				float ahead = s_pacedTime - Time.realtimeSinceStartup;
				if (ahead > 0f) System.Threading.Thread.Sleep((int)(ahead * 1000f));
				s_pacedTime = Math.Max(s_pacedTime, Time.realtimeSinceStartup - FrameStep) + FrameStep;
			}
		}
		static float s_pacedTime;
		public static void RunFrames(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Frame(); }
		public static void RunFor(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameStep)); }
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (int i = Mathf.CeilToInt(maxSeconds / FrameStep); i > 0 && !QuitRequested; i--)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		public static void Pause(bool paused) { SendAll("OnApplicationPause", paused); }
		public static void Quit() { SendAll("OnApplicationQuit", null); }
		static void SendAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in EngineCore.live.ToArray())
				if (mb) EngineCore.Call(mb, message, arg, out _);
		}

		public static void RunScript(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				if (QuitRequested) return;
				string output = Command(line);
				if (output != null) Console.Write(output);
			}
		}

		public static string Command(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return null;
			switch (w[0])
			{
				case "tap":
				{
					GameObject go = Target(w, 1, w.Length, out _);
					if (go == null) return null;
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					Frame();
					return null;
				}
				case "send":
				{
					GameObject go = Target(w, 1, w.Length - 1, out int used);
					if (go == null) return null;
					string arg = used + 2 < w.Length ? string.Join(" ", w, used + 2, w.Length - used - 2) : null;
					GameObject argObject = arg != null && arg.Contains("/") ? Find(arg) : null;
					go.SendMessage(w[used + 1], argObject != null ? argObject : (object)arg, SendMessageOptions.RequireReceiver);
					Frame();
					return null;
				}
				case "type":
				{
					GameObject go = Target(w, 1, w.Length, out int used);
					if (go == null) return null;
					UIInput input = go.GetComponent<UIInput>();
					if (input == null) { Debug.LogWarning(line + ": no UIInput there"); return null; }
					input.value = string.Join(" ", w, used + 1, w.Length - used - 1);
					Frame();
					return null;
				}
				case "swipe":
				{
					GameObject go = Target(w, 1, w.Length - 4, out int used);
					if (go == null) return null;
					float[] p = new float[4];
					for (int i = 0; i < 4; i++) p[i] = float.Parse(w[used + 1 + i], System.Globalization.CultureInfo.InvariantCulture);
					Vector2 from = new Vector2(p[0], p[1]), to = new Vector2(p[2], p[3]);
					// the first finger, as NGUI gives a touch: pos in screen pixels, delta the move since the last frame
					UICamera.currentTouchID = 0;
					UICamera.currentTouch.pos = from;
					UICamera.currentTouch.delta = Vector2.zero;
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					Frame();
					for (int i = 1; i <= SwipeFrames; i++)
					{
						Vector2 pos = Vector2.Lerp(from, to, (float)i / SwipeFrames);
						UICamera.currentTouch.delta = pos - UICamera.currentTouch.pos;
						UICamera.currentTouch.pos = pos;
						go.SendMessage("OnDrag", UICamera.currentTouch.delta, SendMessageOptions.DontRequireReceiver);
						Frame();
					}
					UICamera.currentTouch.delta = Vector2.zero;
					go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					UICamera.currentTouchID = -1;
					Frame();
					return null;
				}
				case "pause":
				case "resume":
					Pause(w[0] == "pause");
					Frame();
					return null;
				case "key":
					Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					RunFrames(2);
					return null;
				case "wait":
					RunFor(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
					return null;
				case "screen":
					return ScreenText();
				default:
					Debug.LogWarning("Unknown command: " + line);
					return null;
			}
		}

		static GameObject Target(string[] w, int from, int to, out int last)
		{
			for (last = from; last < to; last++)
			{
				GameObject go = Find(string.Join(" ", w, from, last - from + 1));
				if (go != null) return go;
			}
			Debug.LogWarning(string.Join(" ", w) + ": no active object at that path");
			return null;
		}

		// a part NAME#N of a path is the Nth (from 1) of the shown children of that name, as rows made by code share one name
		static GameObject Find(string path)
		{
			int hash = path.LastIndexOf('#'), start = hash < 0 ? -1 : path.LastIndexOf('/', hash), end = hash < 0 ? -1 : path.IndexOf('/', hash);
			if (end < 0) end = path.Length;
			if (start < 0 || !int.TryParse(path.Substring(hash + 1, end - hash - 1), out int n)) return GameObject.Find(path);
			GameObject parent = Find(path.Substring(0, start));
			string name = path.Substring(start + 1, hash - start - 1);
			if (parent != null)
				foreach (Transform c in parent.transform.m_children)
					if (c.name == name && c.gameObject.activeInHierarchy && --n == 0)
					{
						Transform t = end < path.Length ? c.Find(path.Substring(end + 1)) : c;
						return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
					}
			return null;
		}

		public static string ScreenText()
		{
			StringBuilder sb = new StringBuilder();
			List<Object> uiRoots = EngineCore.FindAll(EngineCore.FindType("UIRoot") ?? typeof(Transform), false);
			foreach (Object o in uiRoots) Print(((Component)o).gameObject, 0, sb);
			return sb.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder sb)
		{
			// NGUI draws nothing of a widget or panel at alpha 0, nor of what it holds
			UIRect rect = go.GetComponent<UIRect>();
			if (!go.activeInHierarchy || rect != null && rect.alpha <= 0f) return;
			sb.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.m_components)
			{
				string text = LabelText != null ? LabelText(c) : ReadText(c);
				if (text != null) sb.Append(" : ").Append(text.Replace("\n", "\\n"));
			}
			sb.Append('\n');
			foreach (Transform t in go.transform.m_children.ToArray()) Print(t.gameObject, depth + 1, sb);
		}

		static string ReadText(Component c)
		{
			if (c is UniWebView web) return web.shown ? web.url : null;
			if (!c.GetType().Name.EndsWith("Label")) return null;
			return c.GetType().GetProperty("text")?.GetValue(c) as string ?? c.GetType().GetField("text")?.GetValue(c) as string;
		}
	}
}
