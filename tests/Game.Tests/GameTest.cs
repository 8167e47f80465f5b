using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// The host's part for a test: a fresh engine, empty PlayerPrefs, the server stand-in up.
	public abstract class GameTest : IDisposable
	{
		static GameServerStub server;
		protected static GameServerStub Server
		{
			get
			{
				if (server == null)
				{
					server = new GameServerStub();
					var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
					probe.Start();
					int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
					server.Start(port);
					ST_WebServer.ServerUrl = server.Url;
				}
				return server;
			}
		}

		protected GameTest()
		{
			EngineHost.Reset();
			EngineHost.EchoLog = false;
			PlayerPrefs.DeleteAll();
			LandingStartTests.FreshProcess();
			ESoundManager.clear();	// the sound pool is static: a fresh start has none of the last test's sounds
			Server.ToString();
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
		}

		/// Runs frames until the condition holds (the server answers on another thread).
		protected static bool RunUntil(Func<bool> done, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done())
					return true;
				EngineHost.Frame();
				System.Threading.Thread.Sleep(1);
			}
			return done();
		}

		protected static bool Received(string id)
		{
			return Server.Received.Any(p => p.Id == id);
		}
	}
}
