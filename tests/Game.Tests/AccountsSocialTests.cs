/*
 * These tests drive sign-in, the Facebook login, friends' progress, the follow button and rate-us
 * through the controllers' own handlers, then check game state and the packets in Server.Received.
 * Each test either places the screens it needs with EngineHost.Place or starts the game with
 * LandingStartTests.StartGame, and then calls the method a button would call. Packets go out over
 * several frames, so RunUntil polls for them. Only packets past a count taken just before the
 * action are inspected, which keeps setup traffic out of the checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// Accounts and social: the game-service sign-in, the Facebook login, friends' progress, rate us.
	public class AccountsSocialTests : GameTest
	{
		[Fact]
		public void SigningInThroughTheLoginPanelSendsLogin()
		{
			// Reading instance makes the manager exist. After one frame it is disconnected, so the
			// panel's button starts from a signed-out state.
			UM_GameServiceManager.instance.ToString();
			EngineHost.Frame();
			UM_GameServiceManager.instance.Disconnect();
			ST_WebServerManager.Instance.Init();
			ST_Facebook.Instance.Init();
			LoginPanel panel = EngineHost.Place<LoginPanel>();
			int before = Server.Received.Length;

			panel.LoginButtonClickHandler();

			Assert.True(ST_GameServiceManager.Instance.IsConnected);
			Assert.Equal(UM_GameServiceManager.LocalPlayerName, panel.ButtonText.text);
			Assert.True(RunUntil(() => Server.Received.Skip(before).Any(p => p.Id == "Login")));
			var login = Server.Received.Skip(before).First(p => p.Id == "Login").Data;
			// The packet data holds numbers as long, so the expected values are written or cast as
			// long. A boxed int 2 would not equal it.
			Assert.Equal(2L, login["device_os"]);
			Assert.Equal(UM_GameServiceManager.LocalPlayerId, login["social_id"]);
			Assert.Equal((long)Screen.width, login["device_width"]);
			// The device id's value is not fixed; it only has to be present and non-empty.
			Assert.False(string.IsNullOrEmpty(login["device_id"] as string));
		}

		[Fact]
		public void FacebookLoginUnlocksTheFbLoginBike()
		{
			LandingStartTests.StartGame();
			// The bike starts locked, so the later assert shows that the Facebook login is what
			// unlocked it.
			Assert.False(UnlockController.Instance.IsBikeUnlocked("burrito"));

			EngineHost.Place<FacebookSettingsController>().ButtonHandler();

			Assert.True(ST_Facebook.Instance.IsLoggedIn);
			Assert.True(UnlockController.Instance.IsBikeUnlocked("burrito"));
			Assert.True(PlayerData.Instance.FacebookWasLogined);
		}

		[Fact]
		public void FriendsReplyFillsTheFriendsProgressOnATrack()
		{
			LandingStartTests.StartGame();
			SPFacebook.instance.friendsList.Add(new FacebookUserInfo("fb_friend", "Friend"));
			// Both results are on track 2, but only fb_friend is in the Facebook friends list. The
			// reply must keep that one and drop stranger.
			Server.AddFriendResult("fb_friend", 2, 31000);
			Server.AddFriendResult("stranger", 2, 29000);
			EngineHost.Place<MultiplayerTutorialUI>();
			EngineHost.Place<GarageUIController>();
			// The login waits until a session id exists, with a larger limit than the default.
			Assert.True(RunUntil(() => SessionManager.HasSessionId, 3000));

			ST_Facebook.Instance.LogIn();

			Assert.True(RunUntil(() => ST_WebServerManager.GetFirendsProgressOnTrack(2).Count > 0));
			ST_FriendProgress friend = ST_WebServerManager.GetFirendsProgressOnTrack(2).Single();
			Assert.Equal("fb_friend", friend.PlayerId);
			Assert.Equal(31000L, friend.TrackTime);
			// Track 3 had no results, and Assert.Empty throws on null. So the lookup must give an
			// empty list, not null.
			Assert.Empty(ST_WebServerManager.GetFirendsProgressOnTrack(3));
		}

		[Fact]
		public void FollowButtonReportsTheSocialActionAfterLogin()
		{
			EngineHost.Place<MultiplayerTutorialUI>();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			int before = Server.Received.Length;

			garage.ButtonTwitterClick();

			Assert.True(RunUntil(() => Server.Received.Skip(before).Any(p => p.Id == "SocialAction"), 3000));
			var sent = Server.Received.Skip(before).ToList();
			var action = sent.First(p => p.Id == "SocialAction");
			// A Login packet must lie between the count and the SocialAction. The follow is
			// reported only after signing in.
			int login = sent.FindIndex(p => p.Id == "Login");
			Assert.True(login >= 0 && login < sent.IndexOf(action));
			Assert.Equal((long)WS_SocialAction.N_TWITTER, action.Data["network"]);
			Assert.Equal((long)WS_SocialAction.ACTION_VIEW, action.Data["type"]);
		}

		[Fact]
		public void RateUsOpensOnANewBlocksFirstTrackAndANoAnswerAsksForMail()
		{
			LandingStartTests.StartGame();
			Application.LoadLevel("Track4");
			RateUsPanel[] panels = RateUsController.Instance.RateUsList.Select(p => p.GetComponent<RateUsPanel>()).ToArray();
			NewWinScreen win = EngineHost.Place<NewWinScreen>();

			win.RateIt();

			// onBlock and onNumberTrack are indexes into RateUsList. On Track4 after a fresh
			// start, only the block panel opens.
			Assert.True(panels[RateUsPanel.onBlock].gameObject.activeSelf);
			Assert.False(panels[RateUsPanel.onNumberTrack].gameObject.activeSelf);
			// A "no" answer turns the panel into a mail request with new texts. Its Send button
			// does not mark the game rated, and its left button closes the panel.
			panels[RateUsPanel.onBlock].ButoonAnswerAction(false);
			Assert.Equal("Support the developers", panels[RateUsPanel.onBlock].AnswerPanelText.text);
			Assert.Equal("Send", panels[RateUsPanel.onBlock].AnswerPanelRightButtonText.text);
			panels[RateUsPanel.onBlock].RightButtonClick();
			Assert.False(PlayerData.Instance.IsAlreadyRated);
			panels[RateUsPanel.onBlock].LeftButtonClick();
			Assert.False(panels[RateUsPanel.onBlock].gameObject.activeSelf);

			// A second RateIt on the same track opens nothing.
			win.RateIt();
			Assert.False(panels[RateUsPanel.onBlock].gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
