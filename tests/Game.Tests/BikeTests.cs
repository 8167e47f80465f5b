/*
 * These tests spawn the player's bike through BikeFactory and build a minimal race scene around
 * it. They drive the bike with the game UI's control calls and with collision messages, then check
 * torque, wheel speed, engine sound, lean and the rider's death. TestRace holds the shared steps.
 * Track waits for the configs and loads Track1, Bike catches the spawned bike from BikeFactory's
 * event, Scene adds the camera, start and finish, and Touch fakes wheel contact. Two tests build a
 * Vehicle2D from the V2D/moto schema instead, to check its gears. Errors joins the recorded
 * exceptions, so a failing assert shows them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// A spawned bike (the shipped prefab, through BikeFactory) and the race scene around it.
	static class TestRace
	{
		/// The configs from the server, and the track's scene loaded.
		static void Track()
		{
			// This polls for up to 2000 frames, sleeping at least 1 ms each, until the config
			// packet arrives. If it never arrives, the track still loads.
			bool loaded = false;
			Action<string> received = id => loaded |= id == WS_GetConfig.PackId;
			ST_WebServerManager.PackageReceived += received;
			new WS_GetConfig().Send();
			for (int i = 0; i < 2000 && !loaded; i++)
			{
				EngineHost.Frame();
				System.Threading.Thread.Sleep(1);
			}
			// The handler is removed so it does not fire in later tests.
			ST_WebServerManager.PackageReceived -= received;
			Application.LoadLevel("Track1");
			EngineHost.Frame();
		}

		/// The player's current bike, spawned for a race the way the race controller spawns it.
		public static Player Bike()
		{
			Track();
			Player player = null;
			// The bike arrives through ActionBikeLoaded within two frames. If the event never
			// fires, null is returned.
			Action<Player> loaded = p => player = p;
			BikeFactory.ActionBikeLoaded += loaded;
			BikeFactory.CreateBike(Singletone<PlayerData>.Instance.CurrentBikeId, BikeCreationMode.Gameplay);
			EngineHost.Frames(2);
			BikeFactory.ActionBikeLoaded -= loaded;
			return player;
		}

		/// The race scene around a spawned bike: the race controller finds the bike and wires its controls, and loads the race UI from its prefab.
		/// It is disabled, so its own spawn does not replace this bike.
		/// What the scene's other parts (other jobs) leave unfinished on their start is cleared from the log.
		public static GamePlayController Scene(Player bike)
		{
			// The tag makes Camera.main find this camera.
			EngineHost.Place<Camera>().tag = "MainCamera";
			// The track's start and finish, which the race UI's track bar measures.
			EngineHost.Place("Start", typeof(BoxCollider), typeof(StartPointTriger));
			// Start sits at the origin and finish 100 units along x, so the track is 100 long.
			EngineHost.Place("Finish", typeof(BoxCollider), typeof(FinishPointTriger)).transform.position = new Vector3(100f, 0f, 0f);
			GamePlayController gamePlay = Singletone<GamePlayController>.Instance;
			gamePlay.enabled = false;
			// The pre-race bike check closes itself before the ride.
			UnityEngine.Object.DestroyImmediate(Singletone<BikeCheckUIController>.Instance.gameObject);
			SAC_Singleton<TrickController>.instance.InitBike(bike.bike);
			EngineHost.Exceptions.Clear();
			return gamePlay;
		}

		public static void Touch(Wheel2D wheel, bool grounded)
		{
			// A grounded wheel gets OnCollisionEnter and a lifted one gets OnCollisionExit, each
			// with an empty Collision.
			EngineHost.Send(wheel.gameObject, grounded ? "OnCollisionEnter" : "OnCollisionExit", new Collision());
		}

		public static string Errors()
		{
			// Each exception's text is joined with a newline and "####", for use as the assert
			// message.
			return string.Join("\n####", EngineHost.Exceptions.Select(e => e.ToString()));
		}
	}

	public class BikeTests : GameTest
	{
		[Fact]
		public void GasAndBrakeButtonsDriveTheRearWheel()
		{
			Player player = TestRace.Bike();
			TestRace.Scene(player);
			BikeParts parts = player.GetComponent<BikeParts>();
			GameUIController ui = Singletone<GameUIController>.Instance;
			// Only the rear wheel is grounded. The front wheel stays free and keeps a speed of 0.
			TestRace.Touch(parts.backWheel, true);

			ui.Gas();
			EngineHost.Frame();
			// Gas sets the torque to 40. After one 0.02 step the rear wheel spins at -40 × 0.02 =
			// -0.8.
			Assert.Equal(40f, player.bike.currentTorgue);
			Assert.Equal(-40f * 0.02f, parts.backWheel.angularSpeed, 4);
			Assert.Equal(0f, parts.forwardWheel.angularSpeed);

			EngineHost.Frames(15);
			float volume = Singletone<PlayerData>.Instance.SoundVolume;
			Assert.True(volume > 0f);
			// After 15 frames the engine-run sound plays at the player's sound volume.
			Assert.Equal(volume, player.transform.Find("ERun").GetComponent<AudioSource>().volume, 4);

			ui.Break();
			EngineHost.Frame();
			Assert.Equal(0f, player.bike.currentTorgue);
			Assert.True(parts.backWheel.IsOnBreak);
			// Braking drops the torque to 0 and freezes the front wheel's z position and all its
			// rotation.
			Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, parts.forwardWheel.physics.constraints);

			ui.ReelaseBreak();
			Assert.False(parts.backWheel.IsOnBreak);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void AdvancedEngineTakesTorqueAndWheelSpeedFromTheTemplate()
		{
			// The moto schema's vehicle made by the constructor, with two wheels added.
			Vehicle2DConctructor.CreateVehicle2DFromPrefab("V2D/moto");
			Vehicle2D vehicle = GameObject.Find("New Vehicle").GetComponent<Vehicle2D>();
			Vehicle2DConctructor.AddWheel(vehicle);
			Vehicle2DConctructor.AddWheel(vehicle);
			Assert.Equal(new[] { "Wheel", "Wheel 1" }, vehicle.parts.wheels.Select(w => w.name));
			EngineHost.Frame();

			vehicle.SetTorque(1f);
			// The gears are 3, 2 and 1.5, and first gear is chosen from rest. The torque is the
			// template's drive at 1000 rpm in gear 1, divided by 300.
			Assert.Equal(new[] { 3f, 2f, 1.5f }, vehicle.template.gears);
			Assert.Equal(1, vehicle.currentGear);
			Assert.Equal(vehicle.template.GetDriveForGear(1000, 1) / 300f, vehicle.currentTorgue, 4);
			// For example, 9000 × 2π / (3 × 3 × 60) ≈ 104.72, and 104.72 / 1.5 ≈ 69.81 is each
			// wheel's speed cap.
			float maxWheelSpeed = 9000 * 2 * Mathf.PI / (3f * 3f * 60f) / 1.5f;
			Assert.All(vehicle.parts.wheels, w => Assert.Equal(maxWheelSpeed, w.physics.maxAngularVelocity, 3));
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void AdvancedEngineDrivesWithTheGearItShiftedTo()
		{
			Vehicle2DConctructor.CreateVehicle2DFromPrefab("V2D/moto");
			Vehicle2D vehicle = GameObject.Find("New Vehicle").GetComponent<Vehicle2D>();
			Vehicle2DConctructor.AddWheel(vehicle);
			Wheel2D wheel = vehicle.parts.wheels[0];
			EngineHost.Frame();
			EngineHost.Send(wheel.gameObject, "OnCollisionEnter", new Collision());
			// The wheel is grounded and spinning at 65 about z. The first SetTorque shifts to gear
			// 2, and the second drives in gear 2 at the rpm read between the two calls.
			wheel.physics.angularVelocity = new Vector3(0f, 0f, 65f);

			vehicle.SetTorque(1f);
			Assert.Equal(2, vehicle.currentGear);
			int rpm = vehicle.currentRMP;
			vehicle.SetTorque(1f);
			Assert.Equal(vehicle.template.GetDriveForGear(rpm, 2) / 300f, vehicle.currentTorgue, 4);
		}

		[Fact]
		public void WheelsTakeTheirGripAndSuspensionTravelFromThePrefabData()
		{
			Wheel wheel = TestRace.Bike().GetComponent<BikeParts>().backWheel;

			// The prefab gives a 0.6 stroke, and the limit renderer sits at 0.3, half of it.
			Assert.Equal(0.6f, wheel.suspension.Stroke, 4);
			Assert.Equal(0.3f, wheel.suspension.limitRenderer.position.y, 4);
			Assert.Equal(50, wheel.suspensionCompressionPercentage);
			Assert.Equal(0.7f, wheel.wheelCollider.material.dynamicFriction);
			Assert.Equal(PhysicMaterialCombine.Maximum, wheel.wheelCollider.material.frictionCombine);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void TiltButtonsAndGyroLeanTheBike()
		{
			Player player = TestRace.Bike();
			TestRace.Scene(player);
			Rigidbody body = player.bike.physics;

			Singletone<GameUIController>.Instance.TitlLeft();
			EngineHost.Frame();
			// Tilting left for one frame gives an angular z of 30 × 0.02 = 0.6.
			Assert.Equal(30f * 0.02f, body.angularVelocity.z, 4);
			Singletone<GameUIController>.Instance.TitlLeftReleace();

			body.angularVelocity = Vector3.zero;
			Singletone<PlayerData>.Instance.ControlType = ControlType.gyro;
			// In gyro mode an acceleration y of 0.25 gives 15 × 0.02 = 0.3.
			Input.acceleration = new Vector3(0f, 0.25f, 0f);
			EngineHost.Frame();
			Assert.Equal(15f * 0.02f, body.angularVelocity.z, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void HeadHittingTheGroundKillsTheRider()
		{
			Player player = TestRace.Bike();
			GamePlayController gamePlay = TestRace.Scene(player);

			EngineHost.Send(player.GetComponentInChildren<HeadController>().gameObject, "OnCollisionEnter", new Collision());
			Assert.True(gamePlay.IsDead);
			// The rider's death also slows time to 0.3.
			Assert.Equal(0.3f, Time.timeScale, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void TheSpawnedRiderWearsThePlayersOutfit()
		{
			// The outfit is set before the spawn, so the bike must pick it up as it is built.
			PlayerData.Instance.SetCurrentCustomization(CustomizationPart.head, "Cap");
			Player player = TestRace.Bike();

			Assert.Equal("Cap(Clone)", player.transform.Find("rider/Head/Helmet").GetChild(0).name);
			Assert.Contains(player.CurrentCustomization, c => c.Id == "Cap");
		}

		[Fact]
		public void HelmetAbsorbsTheHeadHit()
		{
			Player player = TestRace.Bike();
			GamePlayController gamePlay = TestRace.Scene(player);
			player.rider.IsHelmetProtected = true;

			EngineHost.Send(player.GetComponentInChildren<HeadController>().gameObject, "OnCollisionEnter", new Collision());
			Assert.False(gamePlay.IsDead);
		}

		/// The speedometer's needle sweeps forward over its 190 degrees.
		[Fact]
		public void SpeedometerNeedleSweepsForwardWithTheSpeed()
		{
			SpeedometerController speedometer = EngineHost.Place<SpeedometerController>();
			speedometer.SetAngleArrow(0.5f);
			// Half speed gives 0.5 × 190 = 95 degrees.
			Assert.Equal(95f, speedometer.Arrow.transform.eulerAngles.z, 2);
		}
	}
}
