// Does Unity's part of the start: places the landing scene's LandingSceneController,
// runs frames until the game has loaded its next scene, then prints the log and the scene's name.
using System;
using UnityEngine;

class Program
{
	static int Main()
	{
		EngineHost.EchoLog = false;
		// The server stand-in may still be starting: wait up to a minute for it to listen.
		Uri server = new Uri(ST_WebServer.ServerUrl);
		for (int i = 0; i < 120; i++)
		{
			try
			{
				new System.Net.Sockets.TcpClient(server.Host, server.Port).Close();
				break;
			}
			catch (System.Net.Sockets.SocketException)
			{
				System.Threading.Thread.Sleep(500);
			}
		}
		EngineHost.Place<LandingSceneController>();
		for (int frame = 0; frame < 3000 && EngineHost.LoadedLevels.Count == 0; frame++)
		{
			EngineHost.Frame();
			System.Threading.Thread.Sleep(2);
		}
		EngineHost.Frames(200);
		Console.WriteLine("--- log ---");
		foreach (string line in EngineHost.Log)
			Console.WriteLine(line);
		Console.WriteLine("--- scene: " + Application.loadedLevelName);
		Console.WriteLine("bikes: " + BikesConfig.Instance.Bikes.Count + ", tracks: " + TracksConfig.Instance.Tracks.Count
			+ ", notification_title: " + LocalizationController.instance.GetLocalizedString("notification_title"));
		return EngineHost.LoadedLevels.Count > 0 ? 0 : 1;
	}
}
