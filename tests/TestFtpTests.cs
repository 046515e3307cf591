/*
 * Tests TestFTP.Program.FTPTest against a local FTP server run with python3 and pyftpdlib. Serve
 * writes a site with folders A and B of two files each plus one file at the top, starts the server
 * and returns its URI. Run points the engine's persistent folder at a fresh docs folder, passes
 * the URI in FTP_URI and runs the download. Dispose stops the server and deletes the temporary
 * tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// src/TestFTP against Debian's pyftpdlib on 127.0.0.1
public class TestFtpTests : IDisposable
{
	/// <summary>
	/// The script gives the user named by its second argument an empty password and the pyftpdlib
	/// read-only permissions on the folder given first. It binds port 0 so the system picks a free
	/// port, and prints that port before serving.
	/// </summary>
	const string ServerScript =
		"import sys\n" +
		"from pyftpdlib.authorizers import DummyAuthorizer\n" +
		"from pyftpdlib.handlers import FTPHandler\n" +
		"from pyftpdlib.servers import FTPServer\n" +
		"a = DummyAuthorizer()\n" +
		"a.add_user(sys.argv[2], '', sys.argv[1], perm='elr')\n" +
		"FTPHandler.authorizer = a\n" +
		"s = FTPServer(('127.0.0.1', 0), FTPHandler)\n" +
		"print(s.address[1], flush=True)\n" +
		"s.serve_forever()\n";

	readonly string root = Path.Combine(Path.GetTempPath(), "ftptest-" + Guid.NewGuid().ToString("N"));
	Process server;

	string Serve(string user)
	{
		Directory.CreateDirectory(Path.Combine(root, "site/A"));
		Directory.CreateDirectory(Path.Combine(root, "site/B"));
		File.WriteAllText(Path.Combine(root, "site/A/a1.txt"), "a1");
		File.WriteAllText(Path.Combine(root, "site/A/a2.txt"), "a2");
		File.WriteAllText(Path.Combine(root, "site/B/b1.txt"), "b1");
		File.WriteAllText(Path.Combine(root, "site/B/b2.txt"), "b2");
		File.WriteAllText(Path.Combine(root, "site/plain.txt"), "plain");
		ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3") { RedirectStandardOutput = true };
		psi.ArgumentList.Add("-c");
		psi.ArgumentList.Add(ServerScript);
		psi.ArgumentList.Add(Path.Combine(root, "site"));
		psi.ArgumentList.Add(user);
		server = Process.Start(psi);
		// The first output line is the port, flushed by the script, so reading it also waits until
		// the server has bound its socket.
		return "ftp://127.0.0.1:" + server.StandardOutput.ReadLine().Trim() + "/";
	}

	string Run(string uri)
	{
		string docs = Path.Combine(root, "docs");
		Directory.CreateDirectory(docs);
		// Downloads land in the persistent folder given here; no data root is passed.
		UnityEngine.EngineHost.Init(null, docs);
		Environment.SetEnvironmentVariable("FTP_URI", uri);
		TestFTP.Program.FTPTest();
		return docs;
	}

	[Fact]
	public void DownloadsEachFolderFilesAndSkipsRootFile()
	{
		string docs = Run(Serve("ftpuser"));
		string[] names = Array.ConvertAll(Directory.GetFiles(docs), Path.GetFileName);
		Array.Sort(names, StringComparer.Ordinal);
		Assert.Equal(new[] { "a1.txt", "a2.txt", "b1.txt", "b2.txt" }, names);
		Assert.Equal("b2", File.ReadAllText(Path.Combine(docs, "b2.txt")));
	}

	[Fact]
	public void RefusedLoginGivesNoFiles()
	{
		// The server knows only this user name, so the client's login is refused and docs stays
		// empty.
		string docs = Run(Serve("someoneelse"));
		Assert.Empty(Directory.GetFiles(docs));
	}

	public void Dispose()
	{
		// A server that has already exited is not killed; either way the temporary tree is removed
		// afterwards.
		if (server != null && !server.HasExited)
		{
			server.Kill();
		}
		Directory.Delete(root, true);
	}
}
