// Stand-in for the game's server, run as a program: serves on 127.0.0.1 until killed.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = GameServerStub.DEFAULT_PORT;
			string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(setting))
			{
				port = int.Parse(setting);
			}

			GameServerStub server = new GameServerStub();
			server.Verbose = true;
			server.Start(port);
			Console.WriteLine(server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
