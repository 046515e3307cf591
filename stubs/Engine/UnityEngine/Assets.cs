// Stands in for the Unity engine: Resources, AssetBundle (a folder), WWW, Caching and the asset types (textures, materials, shaders, audio clips).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string root = Path.Combine(EngineHost.DataRoot ?? "", "Resources");
			string file = Find(root, path.Replace('\\', '/'));
			if (file == null) return null;
			if (!s_cache.TryGetValue(file, out Object o) || !o)
			{
				o = AssetFile.Read(file);
				if (o == null) return null;
				s_cache[file] = o;
			}
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		static string Find(string dir, string path)
		{
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length && dir != null; i++)
			{
				if (!Directory.Exists(dir)) return null;
				if (i == parts.Length - 1)
				{
					foreach (string f in Directory.GetFiles(dir))
						if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta")) return f;
					return null;
				}
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				dir = next;
			}
			return null;
		}

		/// <summary>
		/// Finishes at once and unloads nothing, so cached Resources entries stay alive. Unity
		/// frees assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
		internal static void Reset() { s_cache.Clear(); }
	}

	internal static class AssetFile
	{
		internal static Object Read(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".bytes": case ".xml": case ".json": case ".csv":
					return new TextAsset(File.ReadAllBytes(file), name);
				case ".prefab":
					return Placeholder.LoadPrefab(File.ReadAllText(file), name);
				case ".asset":
					return Placeholder.LoadScriptable(File.ReadAllText(file), name);
				case ".png":
				{
					// as Unity does, the image's own size: big-endian width and height in the IHDR header
					byte[] png = File.ReadAllBytes(file);
					return png.Length < 24 ? new Texture2D(1, 1) { name = name }
						: new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = name };
				}
				default:
					return null;
			}
		}
	}

	public class AssetBundle : Object
	{
		readonly string m_folder;
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal AssetBundle(string folder) { m_folder = folder; name = Path.GetFileName(folder); }

		string FindFile(string assetName)
		{
			string n = Path.GetFileNameWithoutExtension(assetName);
			if (m_destroyed || !Directory.Exists(m_folder)) return null;
			foreach (string f in Directory.GetFiles(m_folder, "*", SearchOption.AllDirectories))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), n, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		public bool Contains(string name) { return FindFile(name) != null; }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			string f = FindFile(name);
			if (f == null) return null;
			if (!m_loaded.TryGetValue(f, out Object o) || !o)
			{
				o = AssetFile.Read(f);
				if (o == null) return null;
				m_loaded[f] = o;
			}
			return type.IsInstanceOfType(o) ? o : null;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_loaded.Values) o.m_destroyed = true;
			m_loaded.Clear();
			m_destroyed = true;
		}
	}

	public sealed class Caching
	{
		public static bool ready { get { return true; } }
		public static int expirationDelay { get; set; } = 150 * 24 * 60 * 60;
		static string Root { get { return Path.Combine(Application.persistentDataPath, "UnityCache"); } }

		internal static string Folder(string url, int version)
		{
			using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
			{
				string h = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", "");
				return Path.Combine(Root, h, version.ToString());
			}
		}
		public static bool IsVersionCached(string url, int version) { return Directory.Exists(Folder(url, version)); }
		public static bool CleanCache()
		{
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
			return true;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<HttpResponseMessage> m_task;
		readonly string m_cacheFolder;
		bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		AssetBundle m_bundle;
		Texture2D m_texture;

		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }

		WWW(string url, string cacheFolder)
		{
			this.url = url;
			m_cacheFolder = cacheFolder;
			if (cacheFolder != null && Directory.Exists(cacheFolder)) { m_done = true; return; }
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				m_task = s_http.GetAsync(url);
				return;
			}
			string path = Path.Combine(EngineHost.DataRoot ?? "", url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url);
			if (Directory.Exists(path))
			{
				if (cacheFolder != null) CopyFolder(path, cacheFolder);
				else m_bundle = new AssetBundle(path);
			}
			else if (File.Exists(path)) Received(File.ReadAllBytes(path));
			else m_error = "Couldn't open file " + path;
			m_done = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, Caching.Folder(url, version)); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }

		public bool isDone
		{
			get
			{
				// Unless EngineHost.RealTime is set, reading isDone waits for the HTTP request, up
				// to the 30-second client timeout, so a download is done at its first check.
				// Unity's isDone never blocks.
				if (!m_done && m_task != null && !EngineHost.RealTime) ((IAsyncResult)m_task).AsyncWaitHandle.WaitOne(s_http.Timeout);
				if (!m_done && m_task != null && m_task.IsCompleted)
				{
					if (m_task.IsFaulted || m_task.IsCanceled) m_error = m_task.Exception?.GetBaseException().Message ?? "Request timeout";
					else if (!m_task.Result.IsSuccessStatusCode) m_error = (int)m_task.Result.StatusCode + " " + m_task.Result.ReasonPhrase;
					else Received(m_task.Result.Content.ReadAsByteArrayAsync().Result);
					m_done = true;
				}
				return m_done;
			}
		}

		void Received(byte[] data)
		{
			if (m_cacheFolder == null) { m_bytes = data; return; }
			try
			{
				Directory.CreateDirectory(m_cacheFolder);
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data))) zip.ExtractToDirectory(m_cacheFolder, true);
			}
			catch (InvalidDataException)
			{
				Directory.Delete(m_cacheFolder, true);
				m_error = "Failed to decompress data for the AssetBundle '" + url + "'.";
			}
		}

		static void CopyFolder(string from, string to)
		{
			foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string dest = Path.Combine(to, Path.GetRelativePath(from, f));
				Directory.CreateDirectory(Path.GetDirectoryName(dest));
				File.Copy(f, dest, true);
			}
			Directory.CreateDirectory(to);
		}

		/// <summary>
		/// Only 0 or 1, never the fractional progress Unity reports during a download.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return EngineCore.DecodeText(bytes); } }
		/// <summary>
		/// Always a blank 8×8 texture, whatever was downloaded, whereas Unity decodes PNG or JPG
		/// data into the texture.
		/// </summary>
		public Texture2D texture { get { return m_texture ?? (m_texture = new Texture2D(8, 8)); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && isDone && m_error == null && m_cacheFolder != null) m_bundle = new AssetBundle(m_cacheFolder);
				return m_bundle;
			}
		}
		public void Dispose() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Always transparent black, unlike Unity, which returns the texture's actual pixel.
		/// </summary>
		public Color GetPixel(int x, int y) { return new Color(0f, 0f, 0f, 0f); }
		public void Apply() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Returns a new shader for any name, even one that no shader has, whereas Unity returns
		/// null when the name is not found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue; color = source.color; mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Vector2> p in source.m_offsets) m_offsets[p.Key] = p.Value;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 GetTextureOffset(string name) { return m_offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 offset) { m_offsets[name] = offset; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Always zero, where Unity gives the clip's duration in seconds. AudioSource.isPlaying
		/// depends on this value.
		/// </summary>
		public float length { get { return 0f; } }
	}
}
