/*
 * Checks the engine layer the client runs on. Each test first points EngineHost at a fresh
 * temporary folder through NewTemp, then builds game objects and drives them with
 * EngineHost.Frame, RunFor or RunUntil, which advance frames and time. The tests fix four
 * behaviours: the order of MonoBehaviour callbacks, coroutine waits on scaled time, SendMessage
 * and BroadcastMessage delivery with their receiver checks, and loading a table asset out of a
 * folder that WWW and Caching treat as an asset bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
	/// <summary>
	/// Creates a uniquely named temporary folder and initialises EngineHost with it as the data
	/// root and its persistent subfolder as the persistent path, so no test sees another's files.
	/// The folder is returned for tests that write assets into it.
	/// </summary>
	static string NewTemp(string name)
	{
		string dir = Directory.CreateTempSubdirectory(name).FullName;
		EngineHost.Init(dir, Path.Combine(dir, "persistent"));
		return dir;
	}

	/// <summary>
	/// Logs every engine callback by name so tests can assert the exact order; OnValue is the
	/// target of the message tests.
	/// </summary>
	class Recorder : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void Awake() { calls.Add("Awake"); }
		void OnEnable() { calls.Add("OnEnable"); }
		void Start() { calls.Add("Start"); }
		void Update() { calls.Add("Update"); }
		void OnDisable() { calls.Add("OnDisable"); }
		void OnDestroy() { calls.Add("OnDestroy"); }
		void OnValue(int v) { calls.Add("OnValue " + v); }
	}

	[Fact]
	public void LifecycleRunsInUnityOrder()
	{
		NewTemp("engine-life");
		GameObject go = new GameObject("Actor");
		Recorder r = go.AddComponent<Recorder>();
		// Awake and OnEnable run inside AddComponent itself, before any frame has passed.
		Assert.Equal(new[] { "Awake", "OnEnable" }, r.calls);

		// Start is held back to the first frame and runs before that frame's Update.
		EngineHost.Frame();
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, r.calls);

		// Deactivating across a frame gives OnDisable and no Update, and reactivating gives
		// OnEnable but never a second Start.
		go.SetActive(false);
		EngineHost.Frame();
		go.SetActive(true);
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "OnDisable", "OnEnable" }, r.calls);

		// Destroy is deferred. The object still compares non-null until the next frame, when
		// OnDestroy runs and the overloaded equality and bool conversion both turn false.
		UnityEngine.Object.Destroy(go);
		Assert.True(go != null);
		EngineHost.Frame();
		Assert.Equal("OnDestroy", r.calls[r.calls.Count - 1]);
		Assert.True(go == null);
		Assert.False(r);
	}

	class Booter : MonoBehaviour
	{
		/// <summary>
		/// -1 marks a point not yet reached; each field is set from Time.time when its wait ends.
		/// </summary>
		public float firstWaitEnded = -1f, nestedEnded = -1f, resumedAt = -1f;
		IEnumerator Start()
		{
			yield return new WaitForSeconds(0.5f);
			firstWaitEnded = Time.time;
			// Yielding a started coroutine suspends Start until Nested finishes, so resumedAt is
			// set in the same frame as nestedEnded.
			yield return StartCoroutine(Nested());
			resumedAt = Time.time;
		}
		IEnumerator Nested()
		{
			yield return null;
			yield return new WaitForSeconds(1f);
			nestedEnded = Time.time;
		}
	}

	[Fact]
	public void CoroutineWaitsOnScaledTimeAndNestedCoroutine()
	{
		NewTemp("engine-co");
		Booter b = new GameObject("Boot").AddComponent<Booter>();
		// 0.4 seconds is short of the 0.5-second wait, so firstWaitEnded must still be -1.
		EngineHost.RunFor(0.4f);
		Assert.Equal(-1f, b.firstWaitEnded);

		Assert.True(EngineHost.RunUntil(() => b.resumedAt >= 0f, 5f));
		// The upper bounds allow for frame steps. The first wait ends on the first frame at or
		// after 0.5s, and Nested then adds one frame plus one second.
		Assert.InRange(b.firstWaitEnded, 0.5f, 0.55f);
		Assert.InRange(b.nestedEnded, b.firstWaitEnded + 1f, b.firstWaitEnded + 1.1f);
		Assert.Equal(b.nestedEnded, b.resumedAt);

		// With timeScale at zero, scaled time stops, so a WaitForSeconds never ends however long
		// RunFor runs.
		Time.timeScale = 0f;
		Booter paused = new GameObject("Paused").AddComponent<Booter>();
		EngineHost.RunFor(1f);
		Assert.Equal(-1f, paused.firstWaitEnded);
	}

	[Fact]
	public void SendMessageReachesReceiversAndReportsMissingOnes()
	{
		NewTemp("engine-send");
		List<string> errors = new List<string>();
		// Collects only Error-level messages; a missing receiver under RequireReceiver is expected
		// to log exactly one.
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Error) errors.Add(text); });
		GameObject parent = new GameObject("Parent");
		GameObject child = new GameObject("Child");
		child.transform.parent = parent.transform;
		Recorder r = child.AddComponent<Recorder>();

		// SendMessage reaches only the object's own components and BroadcastMessage also reaches
		// its children, so both calls land on the Recorder on the child.
		child.SendMessage("OnValue", 7, SendMessageOptions.RequireReceiver);
		parent.BroadcastMessage("OnValue", 8, SendMessageOptions.RequireReceiver);
		Assert.Contains("OnValue 7", r.calls);
		Assert.Contains("OnValue 8", r.calls);
		Assert.Empty(errors);

		child.SendMessage("NoSuchMethod", SendMessageOptions.DontRequireReceiver);
		Assert.Empty(errors);
		// The parent has no OnValue receiver of its own, so this logs one error and the child
		// never sees 9.
		parent.SendMessage("OnValue", 9, SendMessageOptions.RequireReceiver);
		Assert.Single(errors);
		Assert.DoesNotContain("OnValue 9", r.calls);
	}

	[Fact]
	public void AssetBundleFolderGivesTheClientsDSTable()
	{
		string dir = NewTemp("engine-bundle");
		string bundle = Path.Combine(dir, "TABLE.bin");
		// The bundle is a plain folder named like the bundle file. Its Url.asset is JSON whose
		// m_Script names DSTable, and data holds the cells row after row: four values over two
		// columns make two rows.
		Directory.CreateDirectory(bundle);
		File.WriteAllText(Path.Combine(bundle, "Url.asset"),
			"{\"m_Script\":\"DSTable\",\"keyName\":\"ID\",\"columns\":[{\"name\":\"ID\",\"type\":\"STRING\"},{\"name\":\"URL\",\"type\":\"STRING\"}]," +
			"\"data\":[\"login\",\"http://127.0.0.1/login\",\"HELP\",\"http://127.0.0.1/help\"],\"columnArrays\":[]}");
		string url = "file://" + bundle;
		// Nothing is cached beforehand; once the download completes, that url and version 3 count
		// as cached.
		Assert.False(Caching.IsVersionCached(url, 3));

		WWW www = WWW.LoadFromCacheOrDownload(url, 3);
		Assert.True(EngineHost.RunUntil(() => www.isDone, 5f));
		Assert.Null(www.error);
		Assert.True(Caching.IsVersionCached(url, 3));
		Assert.True(www.assetBundle.Contains("Url"));

		DSTable table = www.assetBundle.Load("Url") as DSTable;
		Assert.NotNull(table);
		Assert.Equal(2, table.GetNumRows());
		Assert.Equal("HELP", table.GetData(1, "ID"));
		Assert.Equal("http://127.0.0.1/login", table.GetData(0, "URL"));
		// An asset name that is not in the folder loads as null rather than throwing.
		Assert.Null(www.assetBundle.Load("Missing"));
	}
}
