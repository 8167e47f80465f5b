/*
 * These tests check the daily bonus streak by writing the saved claim days and progress into
 * PlayerData, then placing and claiming the garage panel. Claim fills the panel's seven day labels
 * and points before its first frame, then presses its hide button. ClaimedBefore writes days as
 * whole-day counts since DateTime.MinValue. The constructor loads the configs and places
 * MultiplayerTutorialUI before every test.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class DailyBonusTests : GameTest
	{
		/// The garage's daily bonus panel as the scene holds it (seven day labels and points), shown on the
		/// sofa and claimed with its button. Returns null when the panel removed itself (already claimed).
		static DailyBonusController Claim()
		{
			DailyBonusController bonus = EngineHost.Place<DailyBonusController>();
			for (int i = 0; i < 7; i++)
			{
				bonus.CoinsQuanity.Add(new GameObject("Coins" + i).AddComponent<Text>());
				bonus.YellowPoints.Add(new GameObject("Yellow" + i));
				bonus.BluePoints.Add(new GameObject("Blue" + i));
			}
			EngineHost.Frame();
			// Unity's overloaded equality makes a destroyed component compare equal to null, which
			// is how a removed panel shows here.
			if (bonus == null) return null;
			PlayerData.Instance.GarageState = GarageStates.SofaScreen;
			Assert.True(bonus.DailyPanel.activeSelf);
			bonus.HideDailyBonus();
			return bonus;
		}

		/// The player's last claim was `daysAgo` days ago, at this point of the streak.
		static void ClaimedBefore(int daysAgo, int progress)
		{
			// With daysAgo 1, the last claim is yesterday's count and the next claim is today's,
			// so the streak goes on. With daysAgo 2, the next claim was yesterday, so a day was
			// missed.
			PlayerData.Instance.LastClaimDay = (DateTime.Now.Date.AddDays(-daysAgo) - DateTime.MinValue).Days;
			PlayerData.Instance.NextClaimDay = (DateTime.Now.Date.AddDays(1 - daysAgo) - DateTime.MinValue).Days;
			PlayerData.Instance.DailyBonusProgress = progress;
		}

		public DailyBonusTests()
		{
			LoadConfigs();
			EngineHost.Place<MultiplayerTutorialUI>();
		}

		[Fact]
		public void TheFirstClaimPaysDayOnesCoins()
		{
			DailyBonusController bonus = Claim();

			// Day one pays 100 coins. The seventh label still reads 1500.
			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, PlayerData.Instance.DailyBonusProgress);
			Assert.Equal(bonus.CurrentDayIndex, PlayerData.Instance.LastClaimDay);
			Assert.Equal("1500", bonus.CoinsQuanity[6].text);
			Assert.True(RunUntil(() => Received("MoneyReward")));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ASecondClaimTheSameDayIsRefused()
		{
			Claim();

			// The panel removes itself on the second claim, so Claim gives null and nothing more
			// is paid.
			Assert.Null(Claim());
			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, PlayerData.Instance.DailyBonusProgress);
		}

		[Fact]
		public void AClaimTheNextDayPaysDayTwo()
		{
			ClaimedBefore(1, 1);

			Claim();

			Assert.Equal(200, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(2, PlayerData.Instance.DailyBonusProgress);
			Assert.Equal(2, PlayerData.Instance.DailyBonusMaxStrick);
		}

		/// The last claim a month ago, on today's day of the month: today's bonus is still due, at day one.
		[Fact]
		public void AMonthAfterTheLastClaimOnTheSameDayOfTheMonthTheBonusIsPaid()
		{
			// Both days are stored as the bare day of the month, e.g. 15, which is far below
			// today's count. The claim is paid and the streak restarts at one.
			PlayerData.Instance.LastClaimDay = DateTime.Now.Day;
			PlayerData.Instance.NextClaimDay = DateTime.Now.Day;
			PlayerData.Instance.DailyBonusProgress = 3;

			Assert.NotNull(Claim());
			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, PlayerData.Instance.DailyBonusProgress);
		}

		[Fact]
		public void AfterAMissedDayTheStreakRestarts()
		{
			// The streak was at 3, but a missed day resets it, so day one's 100 is paid.
			ClaimedBefore(2, 3);

			Claim();

			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, PlayerData.Instance.DailyBonusProgress);
		}

		[Fact]
		public void DaySevenGivesTheNitrokingOnceInsteadOfCoins()
		{
			ClaimedBefore(1, 6);

			Claim();

			// Day 7 unlocks nitroking and pays no coins, so the balance stays 0.
			Assert.Equal(7, PlayerData.Instance.DailyBonusProgress);
			Assert.True(UnlockController.Instance.IsBikeUnlocked("nitroking"));
			Assert.True(PlayerData.Instance.DailyBonusBike);
			Assert.Equal(0, MoneyController.Instance.CurrentMoneyQuantity);
		}

		[Fact]
		public void TheDayAfterDaySevenStartsAgainAtDayOne()
		{
			// After day 7 the streak wraps to day one and its 100 coins.
			ClaimedBefore(1, 7);

			Claim();

			Assert.Equal(1, PlayerData.Instance.DailyBonusProgress);
			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
		}
	}
}
