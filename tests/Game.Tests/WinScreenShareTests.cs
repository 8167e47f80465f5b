/*
 * Xunit test that finishes a race on Track1, clicks the win screen's share button and waits for a
 * WS_SocialAction packet. The server's packet count is taken first, so only packets sent after
 * that point are searched.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WinScreenShareTests : GameTest
	{
		[Fact]
		public void WinScreenShareButtonSendsTheShareToTheServer()
		{
			int before = Server.Received.Length;
			LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			RaceTests.Reach(game, "Start");
			EngineHost.Frames(200, 0.1f);
			RaceTests.Reach(game, "Finish");

			Singletone<GameUIController>.Instance.ShareTwitterWinScreenButtonClick();
			EngineHost.Frames(10, 0.1f);

			Assert.True(RunUntil(() => Server.Received.Skip(before).Any(p => p.Id == WS_SocialAction.PackId)));
			var data = Server.Received.Skip(before).Last(p => p.Id == WS_SocialAction.PackId).Data;
			// The values are joined so that network and type are checked in a single comparison.
			Assert.Equal("3,1", data["network"] + "," + data["type"]);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("ScreenShotMaker") || e.StackTrace.Contains("WinScreenShotMaker"));
		}
	}
}
