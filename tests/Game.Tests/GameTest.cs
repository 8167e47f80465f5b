using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
					server.Start(FreePort());
					ST_WebServer.ServerUrl = server.Url;
				}
				return server;
			}
		}

		/// A port on this machine that nothing listens at.
		internal static int FreePort()
		{
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		protected GameTest()
		{
			EngineHost.Reset();
			EngineHost.EchoLog = false;
			PlayerPrefs.DeleteAll();
			FreshProcess();
			Server.ToString();
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
		}

		/// Sets a static field of the game back to its value at a process start (each test is a fresh start of the game).
		internal static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
		}

		/// Drops the handlers that earlier tests left on the game's static events and actions, keeping those that the fields' own initializers set.
		static void DropStaleHandlers()
		{
			foreach (Type type in typeof(PlayerData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				{
					Delegate handlers = field.IsInitOnly || field.IsLiteral || !typeof(Delegate).IsAssignableFrom(field.FieldType) ? null : field.GetValue(null) as Delegate;
					if (handlers != null)
						field.SetValue(null, Delegate.Combine(handlers.GetInvocationList().Where(h => h.Method.Name.StartsWith("<.cctor>")).ToArray()));
				}
		}

		/// The game's process-wide state as a fresh start of the game has it.
		internal static void FreshProcess()
		{
			DropStaleHandlers();
			SetStatic(typeof(GarageUIController), "IsFirstGarageSceneLaunch", true);
			SetStatic(typeof(ST_WebServerManager), "_IsInitialized", false);
			SetStatic(typeof(ST_WebServerManager), "InitializedServicesCount", 0);
			SetStatic(typeof(ST_WebServerManager), "_FacebookFriendsProgress", new List<ST_FriendProgress>());
			SetStatic(typeof(SessionManager), "_HasSessionId", false);
			SetStatic(typeof(ST_Facebook), "IsInitStarted", false);
			SetStatic(typeof(ST_Facebook), "StartLoginAfterInit", false);
			SetStatic(typeof(NonMonoSingleton<ST_Facebook>), "_instance", null);	// it listens to the Facebook plugin object, which a fresh start makes anew
			foreach (string field in new[] { "_pool", "_active", "_poolGameObject" })
				SetStatic(typeof(ESoundManager), field, null);	// the sound pool outlives the objects of an earlier test
			SetStatic(typeof(ESoundManager), "_masterVolume", -1f);
			SetStatic(typeof(Adunion4Unity), "mInstance", null);	// the ad and pay bridge lives for the whole app
			SetStatic(typeof(OffersController), "CurrentOffer", null);
			SetStatic(typeof(OffersController), "dof", null);
			SetStatic(typeof(TBM), "_Matchmaker", null);	// turn-based matches are kept while the process runs
		}

		/// Asks the server stand-in for the config sheets and logs in, and waits until the game has read both replies.
		internal static void LoadConfigs()
		{
			bool config = false, login = false;
			Action<string> handler = id => { config |= id == "GetConfig"; login |= id == "Login"; };
			ST_WebServerManager.PackageReceived += handler;
			new WS_GetConfig().Send();
			new WS_Login().Send();
			RunUntil(() => config && login);
			ST_WebServerManager.PackageReceived -= handler;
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
