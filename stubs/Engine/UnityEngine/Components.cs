// Stands in for the Unity engine: built-in components without drawing (Renderer, Collider, Camera, ParticleSystem, Animator, audio), RenderSettings, GUI and the Android Java bridge.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_material;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public Material material
		{
			get
			{
				if (m_material == null) m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
				return m_material;
			}
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float depth { get; set; }
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get { return EngineCore.FindAll(typeof(Camera), false).FindAll(o => ((Camera)o).enabled).ConvertAll(o => (Camera)o).ToArray(); }
		}
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		float m_playedAt;
		[SerializeField] bool m_playOnAwake = true;
		[SerializeField] float m_duration = 5f;
		[SerializeField] bool m_loop = true;
		[SerializeField] float m_startLifetime = 5f;
		// played whenever its object becomes active (EngineCore.WakeTree)
		public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
		// read-only to scripts; a prefab sets it
		public float duration { get { return m_duration; } private set { m_duration = value; } }
		public bool loop { get { return m_loop; } set { m_loop = value; } }
		public float startLifetime { get { return m_startLifetime; } set { m_startLifetime = value; } }
		public float startDelay { get; set; }
		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; m_playedAt = Time.time; }
		public void Stop() { m_playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
		// a system that does not loop emits for its duration, and its last particles live their lifetime after that
		public bool IsAlive() { return m_playing && (m_loop || Time.time - m_playedAt < startDelay + m_duration + m_startLifetime); }
	}

	public class Animator : Behaviour
	{
		string m_state;
		public void Play(string stateName) { m_state = stateName; }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_startedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying
		{
			// Because AudioClip.length is always zero, a source that does not loop reports false
			// right after Play. In Unity it stays true until the clip ends.
			get { return m_playing && clip != null && (loop || Time.time - m_startedAt < clip.length); }
		}
		public void Play() { m_playing = true; m_startedAt = Time.time; }
		public void Stop() { m_playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static Material skybox { get; set; }
	}

	public class GUI
	{
		public static int depth { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_className;
		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Inert<T>(); }
		public T GetStatic<T>(string fieldName) { return Inert<T>(); }
		/// <summary>
		/// No Java is invoked: calls give the type's default value, or an inert AndroidJavaObject
		/// when that type is asked for, whereas Unity calls through JNI into the Java object.
		/// </summary>
		static T Inert<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
