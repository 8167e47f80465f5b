using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// The start beyond StartTests: the returning player, the server-down path and the session queue.
	public class LandingStartTests : GameTest
	{
		public LandingStartTests()
		{
			FreshProcess();
		}

		public override void Dispose()
		{
			FreshProcess();
			base.Dispose();
		}

		/// Sets a static field of the game back to its value at a process start (each test is a fresh start of the game).
		internal static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
		}

		/// Drops the handlers that objects of earlier tests left on the static events of these types, keeping each event's initial empty handler.
		static void DropStaleHandlers(params Type[] types)
		{
			foreach (Type type in types)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				{
					Delegate handlers = field.GetValue(null) as Delegate;
					if (handlers != null)
						field.SetValue(null, handlers.GetInvocationList()[0]);
				}
		}

		internal static void FreshProcess()
		{
			DropStaleHandlers(typeof(ST_GameServiceManager), typeof(ST_Facebook), typeof(UM_GameServiceManager), typeof(LocalizationController), typeof(ST_WebServerManager));
			SetStatic(typeof(GarageUIController), "IsFirstGarageSceneLaunch", true);
			SetStatic(typeof(ST_WebServerManager), "_IsInitialized", false);
			SetStatic(typeof(ST_WebServerManager), "InitializedServicesCount", 0);
			SetStatic(typeof(SessionManager), "_HasSessionId", false);
			SetStatic(typeof(ST_Facebook), "IsInitStarted", false);
			SetStatic(typeof(ST_Facebook), "StartLoginAfterInit", false);
			SetStatic(typeof(NonMonoSingleton<ST_Facebook>), "_instance", null);	// it listens to the Facebook plugin object, which a fresh start makes anew
		}

		internal static string StartGame()
		{
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
			return Application.loadedLevelName;
		}

		static string ClosedPortUrl()
		{
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return "http://127.0.0.1:" + port + "/";
		}

		[Fact]
		public void PlayerWithTutorialEndedReachesGarage()
		{
			PlayerData.Instance.TutorialEnded = true;
			Assert.Equal("Garage", StartGame());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ServerDownUsesTheSavedConfig()
		{
			StartGame();
			string saved = PlayerData.Instance.LastReceivedConfig;
			Assert.Contains("Time to ride", saved);
			EngineHost.Reset();
			PlayerData.Instance.LastReceivedConfig = saved.Replace("Time to ride", "Saved ride");

			string url = ST_WebServer.ServerUrl;
			ST_WebServer.ServerUrl = ClosedPortUrl();
			try
			{
				Assert.Equal("Tutorial1", StartGame());
			}
			finally
			{
				ST_WebServer.ServerUrl = url;
			}
			Assert.True(ST_WebServer.IsOfflineMode);
			Assert.Equal("Saved ride", LocalizationController.instance.GetLocalizedString("notification_title"));
			Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Package GetConfig Failed"));
		}

		[Fact]
		public void ServerDownWithoutSavedConfigStillLoads()
		{
			string url = ST_WebServer.ServerUrl;
			ST_WebServer.ServerUrl = ClosedPortUrl();
			try
			{
				Assert.Equal("Tutorial1", StartGame());
			}
			finally
			{
				ST_WebServer.ServerUrl = url;
			}
			Assert.False(PlayerData.Instance.HasSavedConfig);
			Assert.Contains(EngineHost.Log, l => l.Contains("Package GetConfig Failed"));
		}

		[Fact]
		public void PackageNeedingASessionWaitsForLogin()
		{
			FreshProcess();
			int before = Server.Received.Length;
			EngineHost.Place<MultiplayerTutorialUI>();
			EngineHost.Place<GarageUIController>();
			Assert.True(RunUntil(() => Server.Received.Skip(before).Any(p => p.Id == "UserFriends"), 3000));
			Assert.Empty(EngineHost.Exceptions);

			var sent = Server.Received.Skip(before).ToList();
			int login = sent.FindIndex(p => p.Id == "Login");
			int friends = sent.FindIndex(p => p.Id == "UserFriends");
			Assert.True(login >= 0 && login < friends);
			Assert.Null(sent[login].SessionId);
			Assert.Equal(SessionManager.SessionId, sent[friends].SessionId);
			Assert.True(SessionManager.HasSessionId);
		}
	}
}
