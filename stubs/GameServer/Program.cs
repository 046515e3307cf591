// Stand-in for the game, chat and raid servers (a game's server is not rebuilt): GameServer [gamePort chatPort raidPort [tableDir [stateFile [saleBanners]]]]; each line read is a notice to every player.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int gamePort = args.Length > 0 ? int.Parse(args[0]) : 20100;
			int chatPort = args.Length > 1 ? int.Parse(args[1]) : 20500;
			int raidPort = args.Length > 2 ? int.Parse(args[2]) : 20600;
			string tableDir = args.Length > 3 ? args[3] : Path.Combine("data", "patch", "Android1", "TABLE.bin");
			string stateFile = args.Length > 4 ? args[4] : "players.json";

			using (var server = new Server(gamePort, chatPort, raidPort, tableDir, stateFile))
			{
				server.SaleBanners = args.Length > 5 ? int.Parse(args[5]) : 0;
				Console.WriteLine("game {0}, chat {1}, raid {2} on 127.0.0.1; tables {3}; players {4}", server.GamePort, server.ChatPort, server.RaidPort, tableDir, stateFile);
				for (string line; (line = Console.ReadLine()) != null;)
					server.Broadcast(new DS_ServerClient.SCPacket.NotifyMessage { Message = line });
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
