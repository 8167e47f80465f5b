/*
 * Drives the game's start from LandingSceneController to the first loaded level. It covers a
 * returning player, a start with the server unreachable, and the order in which packages bound to
 * a session reach the server.
 */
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
		/// <summary>
		/// Places the landing scene, waits up to 3000 frames for a level to load, and returns that
		/// level's name.
		/// </summary>
		internal static string StartGame()
		{
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
			return Application.loadedLevelName;
		}

		/// The start while nothing listens at the server's address.
		static string StartWithServerDown()
		{
			string url = ST_WebServer.ServerUrl;
			// A free local port stands for a server that does not answer. The finally block
			// restores the real URL even if the start throws.
			ST_WebServer.ServerUrl = "http://127.0.0.1:" + FreePort() + "/";
			try
			{
				return StartGame();
			}
			finally
			{
				ST_WebServer.ServerUrl = url;
			}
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
			// A first, online start saves the received config. The test then edits that config so
			// the offline start can be seen using the saved copy.
			string saved = PlayerData.Instance.LastReceivedConfig;
			Assert.Contains("Time to ride", saved);
			EngineHost.Reset();
			PlayerData.Instance.LastReceivedConfig = saved.Replace("Time to ride", "Saved ride");

			Assert.Equal("Tutorial1", StartWithServerDown());
			Assert.True(ST_WebServer.IsOfflineMode);
			Assert.Equal("Saved ride", LocalizationController.instance.GetLocalizedString("notification_title"));
			Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Package GetConfig Failed"));
		}

		[Fact]
		public void ServerDownWithoutSavedConfigStillLoads()
		{
			Assert.Equal("Tutorial1", StartWithServerDown());
			Assert.False(PlayerData.Instance.HasSavedConfig);
			Assert.Contains(EngineHost.Log, l => l.Contains("Package GetConfig Failed"));
		}

		[Fact]
		public void PackageNeedingASessionWaitsForLogin()
		{
			// Packages already received are skipped, so only this test's packages are checked.
			// Login must come first with no session, and UserFriends must carry the session the
			// login gave.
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
