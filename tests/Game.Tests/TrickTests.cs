/*
 * Xunit tests of trick detection. Ride builds a bike and race scene through TestRace and lands it.
 * Turn lifts both wheels and rotates the bike frame by frame, and Land sets both wheels touching
 * again so the trick is counted. Checks read TrickController's count, the trick label's text and
 * the notification texts. The fields are shared within one test, and Ride must come before Turn or
 * Land.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class TrickTests : GameTest
	{
		Player player;
		GamePlayController gamePlay;
		TrickLabel label;
		/// <summary>
		/// The angle adds up across Turn calls and is never reset, so a turn of 360 followed by one
		/// of -180 ends at 180 degrees.
		/// </summary>
		float angle;

		void Ride()
		{
			player = TestRace.Bike();
			gamePlay = TestRace.Scene(player);
			label = UnityEngine.Object.FindObjectOfType<TrickLabel>();
			Land();
		}

		void Land()
		{
			BikeParts parts = player.GetComponent<BikeParts>();
			TestRace.Touch(parts.forwardWheel, true);
			TestRace.Touch(parts.backWheel, true);
			EngineHost.Frame();
		}

		/// Takes off and turns the bike about the track's z axis, 5 degrees a frame (positive: nose up, backwards).
		void Turn(float degrees)
		{
			BikeParts parts = player.GetComponent<BikeParts>();
			TestRace.Touch(parts.forwardWheel, false);
			TestRace.Touch(parts.backWheel, false);
			// One frame for each 5 degrees: 360 takes 72 frames, 200 takes 40, and 180 takes 36.
			// The z rotation is applied on top of a fixed 90-degree turn about y.
			for (float done = 0f; done < Mathf.Abs(degrees); done += 5f)
			{
				angle += degrees > 0f ? 5f : -5f;
				player.transform.rotation = Quaternion.Euler(0f, 0f, angle) * Quaternion.Euler(0f, 90f, 0f);
				EngineHost.Frame();
			}
		}

		string Localized(string token)
		{
			return LocalizationController.instance.GetLocalizedString(token);
		}

		TrickNotificationsUI Notification
		{
			get { return SingletonePrefab<TricksNotificationController>.Instance.TrickNotification; }
		}

		[Fact]
		public void FullBackRotationLandedCountsABackFlip()
		{
			Ride();
			// The race is on (the start line's job), so its clock runs.
			gamePlay.IsRaceStarted = true;
			RaceTimer timer = RaceTimer.Instance;
			Turn(360f);
			float raceTime = timer.GetCurrentGlobalTime();
			// The 72 frames of a full turn add up to more than one second of race time.
			Assert.True(raceTime > 1f);
			Land();

			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
			// The single frame that Land runs adds 0.02 s, and the backflip takes 0.2 s off the
			// clock, matching the "-0.20" at the start of the notification. The comparison uses 3
			// decimal places.
			Assert.Equal(raceTime + 0.02f - 0.2f, timer.GetCurrentGlobalTime(), 3);
			Assert.Equal(1, TrickController.instance.GetTricksAmount);
			Assert.Equal(Localized("backflip"), label.NameLabel.text);
			// A backflip pays $100, against $150 for a frontflip and $60 for a wheelie.
			Assert.EndsWith(" :x1 +$100", label.GetComponent<Text>().text);
			Assert.Equal(Localized("backflip"), Notification.NotificationText.text);
			Assert.StartsWith("-0.20 ", Notification.TrickParametersText.text);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void RotationTheOtherWayCountsAFrontFlip()
		{
			Ride();
			Turn(-360f);
			Land();

			Assert.Equal(1, TrickController.instance.GetTricksAmount);
			Assert.Equal(Localized("frontflip"), label.NameLabel.text);
			Assert.EndsWith(" :x1 +$150", label.GetComponent<Text>().text);
			Assert.StartsWith("-0.50 ", Notification.TrickParametersText.text);
		}

		[Fact]
		public void RidingOnTheBackWheelCountsAWheelie()
		{
			Ride();
			BikeParts parts = player.GetComponent<BikeParts>();
			TestRace.Touch(parts.forwardWheel, false);
			// The front wheel is off the ground while the back wheel stays down, and the bike
			// moves 60 frames of 0.1, which is 6 units.
			for (int i = 0; i < 60; i++)
			{
				player.transform.position += new Vector3(0.1f, 0f, 0f);
				EngineHost.Frame();
			}
			Land();

			Assert.Equal(1, TrickController.instance.GetTricksAmount);
			Assert.Equal(Localized("wheelie"), label.NameLabel.text);
			Assert.EndsWith(" +$60", label.GetComponent<Text>().text);
			Assert.Equal(Localized("wheelie"), Notification.NotificationText.text);
		}

		[Fact]
		public void AFrontHalfTurnAfterABackFlipCountsAFrontFlip()
		{
			Ride();
			Turn(360f);
			Land();
			// After the backflip's landing, half a turn forwards counts as a second trick, a
			// frontflip.
			Turn(-180f);
			Land();

			Assert.Equal(2, TrickController.instance.GetTricksAmount);
			Assert.Equal(Localized("frontflip"), label.NameLabel.text);
		}

		[Fact]
		public void AFlipSoonAfterLandingKeepsTheLabelShown()
		{
			Ride();
			Turn(360f);
			Land();
			Turn(180f);
			// A new flip starting within these 20 frames keeps the label's animation running at
			// speed 1.
			EngineHost.Frames(20);

			Assert.Equal(1f, label.animation[label.animation.name].speed);
		}

		[Fact]
		public void CrashDuringAFlipCountsNothing()
		{
			Ride();
			Turn(200f);
			// The head's collision kills the rider in the middle of the turn, and landing
			// afterwards counts no trick.
			EngineHost.Send(player.GetComponentInChildren<HeadController>().gameObject, "OnCollisionEnter", new Collision());
			Assert.True(gamePlay.IsDead);
			Land();

			Assert.Equal(0, TrickController.instance.GetTricksAmount);
		}
	}
}
