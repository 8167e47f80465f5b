using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// What a bike prefab holds (body, suspensions, wheels, rider with a head) and the race scene around it.
	static class TestRace
	{
		public static GameObject Vehicle<T>(Action<T> setUp) where T : Vehicle2D
		{
			GameObject root = new GameObject("Bike");
			root.SetActive(false);
			root.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			Rigidbody body = root.AddComponent<Rigidbody>();
			T vehicle = root.AddComponent<T>();
			Vehicle2DParts parts = root.GetComponent<Vehicle2DParts>() ?? root.AddComponent<BikeParts>();
			vehicle.COM = new GameObject("COM").transform;
			vehicle.COM.parent = root.transform;
			vehicle.torque = 40f;
			vehicle.tiltPower = 30f;
			Wheel(root, body, "ForwardWheel", SuspensionType.FORWARD, WheelType.FORWARD, false);
			Wheel(root, body, "BackWheel", SuspensionType.BACK, WheelType.BACK, true);
			setUp(vehicle);
			return root;
		}

		/// Puts the built vehicle in the scene; its wheel list is what the prefab holds.
		public static void Activate(GameObject root)
		{
			root.SetActive(true);
			root.GetComponent<Vehicle2DParts>().Refresh();
		}

		static void Wheel(GameObject root, Rigidbody body, string name, SuspensionType suspensionType, WheelType wheelType, bool driven)
		{
			GameObject s = new GameObject(name + " Suspension");
			s.transform.parent = root.transform;
			Rigidbody suspensionBody = s.AddComponent<Rigidbody>();
			s.AddComponent<ConfigurableJoint>().connectedBody = body;
			s.AddComponent<Suspension>().type = suspensionType;
			GameObject w = new GameObject(name);
			w.transform.parent = s.transform;
			w.AddComponent<Rigidbody>();
			w.AddComponent<ConfigurableJoint>().connectedBody = suspensionBody;
			w.AddComponent<SphereCollider>();
			Wheel wheel = w.AddComponent<Wheel>();
			wheel.type = wheelType;
			wheel.IsConnectedToEngine = driven;
		}

		/// The configs from the server, and the track's scene loaded.
		static void Track()
		{
			bool loaded = false;
			Action<string> received = id => loaded |= id == WS_GetConfig.PackId;
			ST_WebServerManager.PackageReceived += received;
			new WS_GetConfig().Send();
			for (int i = 0; i < 2000 && !loaded; i++)
			{
				EngineHost.Frame();
				System.Threading.Thread.Sleep(1);
			}
			ST_WebServerManager.PackageReceived -= received;
			Application.LoadLevel("Track1");
			EngineHost.Frame();
		}

		public static Player Bike()
		{
			Track();
			GameObject root = Vehicle<BikeControl>(b => { });
			Player player = root.AddComponent<Player>();
			MotoSoundManager sound = root.AddComponent<MotoSoundManager>();
			sound.dieSounds = new[] { Resources.Load<AudioClip>("Sound/Bike/Die") };
			sound.LadingSounds = new[] { Resources.Load<AudioClip>("Sound/Bike/Landing") };
			GameObject riderObject = new GameObject("Rider");
			riderObject.transform.parent = root.transform;
			Rider rider = riderObject.AddComponent<Rider>();
			rider.RigidBody = riderObject.AddComponent<Rigidbody>();
			GameObject head = new GameObject("Head");
			head.transform.parent = riderObject.transform;
			head.AddComponent<SphereCollider>();
			head.AddComponent<HeadController>();
			player.bike = root.GetComponent<BikeControl>();
			player.rider = rider;
			Activate(root);
			return player;
		}

		/// The race scene around a spawned bike: the race controller finds the bike and wires its controls, and loads the race UI from its prefab.
		/// It is disabled, so its own spawn (a bike prefab that is not written) does not replace this bike.
		/// What the scene's other parts (other jobs) leave unfinished on their start is cleared from the log.
		public static GamePlayController Scene(Player bike)
		{
			EngineHost.Place<Camera>().tag = "MainCamera";
			// The track's start and finish, which the race UI's track bar measures.
			EngineHost.Place("Start", typeof(BoxCollider), typeof(StartPointTriger));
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
			EngineHost.Send(wheel.gameObject, grounded ? "OnCollisionEnter" : "OnCollisionExit", new Collision());
		}

		public static string Errors()
		{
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

			ui.Gas();
			EngineHost.Frame();
			Assert.Equal(40f, player.bike.currentTorgue);
			Assert.Equal(-40f * 0.02f, parts.backWheel.angularSpeed, 4);
			Assert.Equal(0f, parts.forwardWheel.angularSpeed);

			EngineHost.Frames(15);
			float volume = Singletone<PlayerData>.Instance.SoundVolume;
			Assert.True(volume > 0f);
			Assert.Equal(volume, player.transform.Find("ERun").GetComponent<AudioSource>().volume, 4);

			ui.Break();
			EngineHost.Frame();
			Assert.Equal(0f, player.bike.currentTorgue);
			Assert.True(parts.backWheel.IsOnBreak);
			Assert.Equal(RigidbodyConstraints.FreezeRotationZ, parts.forwardWheel.physics.constraints);

			ui.ReelaseBreak();
			Assert.False(parts.backWheel.IsOnBreak);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void AdvancedEngineTakesTorqueAndWheelSpeedFromTheTemplate()
		{
			GameObject root = TestRace.Vehicle<Vehicle2D>(v =>
			{
				v.engineMode = V2DEngineMode.ADVANCED;
				v.template = new V2DTemplate();
				v.V2DTemplateData = Resources.Load<TextAsset>("V2D/moto");
			});
			TestRace.Activate(root);
			Vehicle2D vehicle = root.GetComponent<Vehicle2D>();
			EngineHost.Frame();

			vehicle.SetTorque(1f);
			Assert.Equal(new[] { 3f, 2f, 1.5f }, vehicle.template.gears);
			Assert.Equal(1, vehicle.currentGear);
			Assert.Equal(vehicle.template.GetDriveForGear(1000, 1) / 300f, vehicle.currentTorgue, 4);
			float maxWheelSpeed = 9000 * 2 * Mathf.PI / (3f * 3f * 60f) / 1.5f;
			Assert.All(vehicle.parts.wheels, w => Assert.Equal(maxWheelSpeed, w.physics.maxAngularVelocity, 3));
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void WheelsTakeTheirGripAndSuspensionTravelFromThePrefabData()
		{
			GameObject root = TestRace.Vehicle<BikeControl>(v =>
			{
				Transform suspension = v.transform.Find("BackWheel Suspension");
				suspension.GetComponent<ConfigurableJoint>().linearLimit = new SoftJointLimit { limit = 0.3f };
				suspension.Find("BackWheel").GetComponent<Wheel>().grip = 0.7f;
			});
			TestRace.Activate(root);
			Wheel wheel = root.GetComponent<BikeParts>().backWheel;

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
			Assert.Equal(30f * 0.02f, body.angularVelocity.z, 4);
			Singletone<GameUIController>.Instance.TitlLeftReleace();

			body.angularVelocity = Vector3.zero;
			Singletone<PlayerData>.Instance.ControlType = ControlType.gyro;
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
			Assert.Equal(0.3f, Time.timeScale, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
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
	}
}
