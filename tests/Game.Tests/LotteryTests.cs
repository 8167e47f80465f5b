using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LotteryTests : GameTest
	{
		LotteryController lottery;

		/// The garage with its TV, and the lottery wheel from its prefab (eight sectors of 45 degrees) shown from the garage's lottery button.
		public LotteryTests()
		{
			LoadConfigs();
			EngineHost.Place<GarageTVController>();
			EngineHost.Place<MultiplayerTutorialUI>();
			EngineHost.Place("Main Camera", typeof(Camera), typeof(BlurEffect));
			lottery = LotteryController.Instance;
			EngineHost.Frame();
			EngineHost.Place<GarageUIController>().ButtonLotteryClick();
			EngineHost.Frame();
		}

		public override void Dispose()
		{
			CustomizationTests.LeaveScene();
			base.Dispose();
		}

		/// The player drags the wheel by some degrees in some frames and lets go; the wheel spins to a stop.
		/// The spin's length is 1.5 times the drag's speed: a drag of 120 degrees in half a second spins one turn.
		void Spin(float degrees = 120f, int frames = 25)
		{
			Vector3 centre = lottery.LotteryCamera.WorldToScreenPoint(lottery.Wheel.transform.position);
			Input.mousePosition = centre + new Vector3(100f, 0f, 0f);
			lottery.PointDown();
			Input.mousePosition = centre + Quaternion.Euler(0f, 0f, degrees) * new Vector3(100f, 0f, 0f);
			EngineHost.Frames(frames);
			lottery.PointUp();
			RunUntil(() => lottery.RewardPanel.activeSelf, 400);
		}

		[Fact]
		public void ASpinPaysTheCoinsOfTheSectorItStopsOn()
		{
			Spin();

			Assert.InRange(lottery.Wheel.transform.eulerAngles.z, 90f, 135f);
			Assert.Equal(1000, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.True(RunUntil(() => Received("LotteryReward")));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AnOutfitPrizeThePlayerAlreadyOwnsAllOfPaysCoinsInstead()
		{
			foreach (string id in CustomizationConfig.instance.Customizations.Keys)
				UnlockController.Instance.UnlockCustomizationtem(id);

			Spin(160f, 33);

			Assert.InRange(lottery.Wheel.transform.eulerAngles.z, 135f, 180f);
			Assert.Equal(500, MoneyController.Instance.CurrentMoneyQuantity);
		}

		[Fact]
		public void ASecondSpinTheSameDayIsRefused()
		{
			Spin();
			EngineHost.Frame();

			Assert.True(lottery.DarkBackground.activeSelf);
			Assert.True(lottery.AdButton.activeSelf);
			lottery.HideLottery();
			EngineHost.Frame();
			Assert.True(GarageTVController.Instance.Football.activeSelf);
			Assert.False(GarageTVController.Instance.Lottery.activeSelf);
		}
	}
}
