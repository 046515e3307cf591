// The start: does Unity's host part for the client: data folders, Bypass.txt, the boot scene's objects, the frame loop and the tap script.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Host
{
	// The boot scene: one persistent object with the managers; BillingMgr hides its own object between purchases, so it has its own.
	static readonly Type[] BootComponents =
	{
		typeof(GameOption), typeof(SoundMgr), typeof(TableDataMgr), typeof(ServerMgr), typeof(ServerMgr_Chat), typeof(ServerMgr_Raid),
		typeof(IOS_InAppPurchaseManager), typeof(DungeonManager), typeof(FriendManager), typeof(MailManager), typeof(ItemShopManager),
		typeof(PlayerData), typeof(GameController)
	};

	public static int Main(string[] args)
	{
		string data = null, docs = Path.Combine(Path.GetTempPath(), "client-documents"), patch = null, script = null;
		string gameHost = "127.0.0.1", raidHost = "127.0.0.1";
		int gamePort = 20100, raidPort = 20600;
		// Each flag takes the next argument through ++i; any other argument becomes the script
		// path, the last one winning. With no script, commands come from standard input.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": data = args[++i]; break;
				case "--docs": docs = args[++i]; break;
				case "--patch": patch = args[++i]; break;
				case "--game": Address(args[++i], ref gameHost, ref gamePort); break;
				case "--raid": Address(args[++i], ref raidHost, ref raidPort); break;
				default: script = args[i]; break;
			}
		}
		EngineHost.RealTime = true;
		Boot(data ?? FindData(), docs, patch, gameHost, gamePort, raidHost, raidPort);

		// Lines are read on a background thread so the frame loop never blocks on input, and the
		// thread cannot keep the process alive; CompleteAdding marks the end of input.
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			using (TextReader reader = script != null ? new StreamReader(script) : Console.In)
				for (string line; (line = reader.ReadLine()) != null;) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		// IsCompleted is true only after adding is complete and every line is taken. Each pass
		// runs all queued commands, printing non-null output, then one Frame, so the last scripted
		// command still gets a frame.
		while (!EngineHost.QuitRequested && !lines.IsCompleted)
		{
			while (lines.TryTake(out string line))
			{
				string output = EngineHost.Command(line);
				if (output != null) Console.Write(output);
			}
			EngineHost.Frame();
		}
		EngineHost.Quit();
		return 0;
	}

	/// <summary>
	/// Splits at the last colon: "abc:4000" gives host "abc" and port 4000. With no colon the index
	/// is -1, so "4000" changes only the port.
	/// </summary>
	static void Address(string value, ref string host, ref int port)
	{
		int colon = value.LastIndexOf(':');
		if (colon >= 0) host = value.Substring(0, colon);
		port = int.Parse(value.Substring(colon + 1));
	}

	static string FindData()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "data", "Resources"))) return Path.Combine(dir.FullName, "data");
		throw new DirectoryNotFoundException("data/ not found; give --data DIR");
	}

	/// <summary>
	/// Points the engine at the data and documents folders, writes Bypass.txt as an operator would, and creates the boot scene.
	/// </summary>
	public static GameObject Boot(string data, string docs, string patch, string gameHost, int gamePort, string raidHost, int raidPort)
	{
		EngineHost.Init(data, docs);
		// Quotes are stripped and the text split on commas; the sum is the second field plus each
		// dot-separated part of the first, so 1.2.3,45 gives 45+1+2+3 = 51.
		string[] version = File.ReadAllText(Path.Combine(data, "Resources", "Version.txt")).Replace("\"", "").Trim().Split(',');
		int sum = int.Parse(version[1]);
		foreach (string part in version[0].Split('.')) sum += int.Parse(part);
		string patchUrl = new Uri(Path.GetFullPath(patch ?? Path.Combine(data, "patch"))).AbsoluteUri;
		// Written before any boot object exists, as one line: sum, patch file URI, game host, game
		// port, raid host, raid port.
		File.WriteAllText(Path.Combine(docs, "Bypass.txt"), string.Join(",", sum, patchUrl, gameHost, gamePort, raidHost, raidPort));

		GameObject boot = new GameObject("GameController");
		new GameObject("BillingMgr", typeof(BillingMgr)).transform.parent = boot.transform;
		foreach (Type type in BootComponents) boot.AddComponent(type);
		(boot.GetComponent<DungeonManager>().m_partylayer = new GameObject("PartyLayer")).transform.parent = boot.transform;
		return boot;
	}
}
