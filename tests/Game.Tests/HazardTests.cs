/*
 * Exercises track hazards and props. Each test places a hazard with EngineHost, delivers Unity
 * trigger or collision messages to it through EngineHost.Send, steps frames, and then checks the
 * rider, the bike, the time scale or the hazard itself. Tests that need a rider call Ride first,
 * which fills the player and gamePlay fields that the Head and BackWheel properties read, so those
 * properties must not be used before it. Build and Child assemble multi-part objects, and Hit
 * makes a two-contact Collision for hazards that react to OnCollisionEnter. Most tests finish by
 * requiring EngineHost.Exceptions to be empty, with TestRace.Errors() as the failure message.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HazardTests : GameTest
	{
		/// <summary>
		/// Set by Ride and null until then, like gamePlay below.
		/// </summary>
		Player player;
		GamePlayController gamePlay;

		/// <summary>
		/// Creates the test bike and the race scene around it; it must run before any use of
		/// player, gamePlay, Head or BackWheel.
		/// </summary>
		void Ride()
		{
			player = TestRace.Bike();
			gamePlay = TestRace.Scene(player);
		}

		/// <summary>
		/// The collider of the rider's head, found through the HeadController among the player's
		/// children; hits on it are the ones a worn helmet can affect.
		/// </summary>
		Collider Head
		{
			get { return player.GetComponentInChildren<HeadController>().GetComponent<Collider>(); }
		}

		/// <summary>
		/// The back wheel's collider from BikeParts; it is what most triggers here are told has
		/// entered them.
		/// </summary>
		Collider BackWheel
		{
			get { return player.GetComponent<BikeParts>().backWheel.wheelCollider; }
		}

		[Fact]
		public void SpikesKillTheRiderEvenWithAHelmet()
		{
			Ride();
			// The helmet is worn so the test shows that spikes kill regardless of it.
			player.rider.IsHelmetProtected = true;
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));

			EngineHost.Send(spikes, "OnTriggerEnter", Head);
			Assert.True(gamePlay.IsDead);
			// The death slows time to 0.3, checked to four decimals.
			Assert.Equal(0.3f, Time.timeScale, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void LavaSlowsTheBikeAndKillsTheRiderAfterFourSeconds()
		{
			Ride();
			LavaTriger lava = EngineHost.Place("Lava", typeof(BoxCollider), typeof(LavaTriger)).GetComponent<LavaTriger>();
			lava.checkDist = 10f;
			// A ParticleSystem is added to the lava's particles object before the first frame;
			// after entry the test expects exactly one emitter.
			lava.particles.gameObject.AddComponent<ParticleSystem>();
			EngineHost.Frame();

			EngineHost.Send(lava.gameObject, "OnTriggerEnter", BackWheel);
			// After 100 frames in the lava the rider is still alive and the lava has sunk below y
			// 0; after 110 more frames, 210 in all, the rider is dead.
			EngineHost.Frames(100);
			Assert.False(gamePlay.IsDead);
			Assert.True(lava.lava.transform.position.y < 0f);
			Assert.Single(lava.emitors);
			EngineHost.Frames(110);

			Assert.True(gamePlay.IsDead);
			Assert.Equal(0.3f, Time.timeScale, 4);
			// Once the rider is dead the lava component is disabled and the bike's speed limit is
			// back at StartMaxSpeed.
			Assert.False(lava.enabled);
			Assert.Equal(player.bike.StartMaxSpeed, player.bike.maxSpeed);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void SandLowersTheSpeedLimitAndRestoresItOnExit()
		{
			Ride();
			SandTriger sand = EngineHost.Place("Sand", typeof(BoxCollider), typeof(SandTriger)).GetComponent<SandTriger>();
			sand.checkDist = 10f;
			// The bike is given a speed of 10 along x before it enters the sand.
			player.bike.physics.velocity = new Vector3(10f, 0f, 0f);
			EngineHost.Frame();

			EngineHost.Send(sand.gameObject, "OnTriggerEnter", BackWheel);
			EngineHost.Frame();
			// One frame after entry the limit is 9.7. After 200 more frames it is 1, and the
			// sand's platform has sunk below y 0.
			Assert.Equal(9.7f, player.bike.maxSpeed, 3);
			EngineHost.Frames(200);
			Assert.Equal(1f, player.bike.maxSpeed);
			Assert.True(sand.DrawPlatform.transform.position.y < 0f);

			EngineHost.Send(sand.gameObject, "OnTriggerExit", BackWheel);
			// Leaving the sand sets the limit to 13 at once, with no frame run in between.
			Assert.Equal(13f, player.bike.maxSpeed);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void SlowMotionBoxSlowsTimeWhileTheBikeIsInside()
		{
			Ride();
			GameObject box = EngineHost.Place("SlowMotionBox", typeof(BoxCollider), typeof(SlowMotionBoxTriger), typeof(SlowMotionBox));
			EngineHost.Frame();

			EngineHost.Send(box, "OnTriggerEnter", BackWheel);
			EngineHost.Frame();
			Assert.Equal(0.5f, Time.timeScale);
			// fixedDeltaTime follows the time scale: it is 0.01 at a scale of 0.5 and 0.02 at a
			// scale of 1.
			Assert.Equal(0.01f, Time.fixedDeltaTime, 4);

			EngineHost.Send(box, "OnTriggerExit", BackWheel);
			EngineHost.Frame();
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0.02f, Time.fixedDeltaTime, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void ExplosionTriggerFiresOnce()
		{
			Ride();
			GameObject trigger = new GameObject("ExplosionTrigger");
			// The trigger is kept inactive while the barrel child is added, so its components get
			// Awake only on activation, when the barrel already exists; Build below works the same
			// way.
			trigger.SetActive(false);
			trigger.AddComponent<BoxCollider>();
			trigger.AddComponent<Explosion_Triger>().UseSlowMotion = true;
			GameObject barrel = new GameObject("Barrel");
			barrel.transform.parent = trigger.transform;
			barrel.AddComponent<MeshRenderer>();
			barrel.AddComponent<Explosion>();
			trigger.SetActive(true);
			EngineHost.Frame();

			EngineHost.Send(trigger, "OnTriggerEnter", BackWheel);
			// The first entry blows up the child barrel and hides its MeshRenderer. Because
			// UseSlowMotion is set, it also halves the time scale.
			Assert.True(barrel.GetComponent<Explosion>().IsExploded);
			Assert.False(barrel.GetComponent<MeshRenderer>().enabled);
			Assert.Equal(0.5f, Time.timeScale);
			// After 210 frames time is back to normal, and a second entry leaves it at 1, so the
			// trigger works only once.
			EngineHost.Frames(210);
			Assert.Equal(1f, Time.timeScale);

			EngineHost.Send(trigger, "OnTriggerEnter", BackWheel);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	
		/// Two hits of a barrel before its delay ends blow it up once: a crate beside it is pushed once.
		[Fact]
		public void ABarrelHitTwiceWithinItsDelayExplodesOnce()
		{
			Ride();
			Explosion barrel = EngineHost.Place<Explosion>();
			// The barrel is at x 500 and the crate at x 501, which puts the crate 1 unit away,
			// inside the 5-unit radius.
			barrel.transform.position = new Vector3(500f, 0f, 0f);
			barrel.hasExplosionPower = true;
			barrel.explosionRadius = 5f;
			barrel.explosionForce = 10f;
			barrel.explosionDelay = 0.5f;
			GameObject crate = EngineHost.Place("Crate", typeof(BoxCollider), typeof(Rigidbody));
			crate.layer = LayerMask.NameToLayer("Interactive");
			crate.transform.position = new Vector3(501f, 0f, 0f);
			// The same Collision, moving along +x, is sent twice with no frame between, so both
			// hits fall inside the 0.5 delay.
			Collision hit = new Collision { collider = EngineHost.Place<BoxCollider>(), relativeVelocity = Vector3.right };

			EngineHost.Send(barrel.gameObject, "OnCollisionEnter", hit);
			EngineHost.Send(barrel.gameObject, "OnCollisionEnter", hit);
			EngineHost.Frames(60);
			Assert.True(barrel.IsExploded);
			// The crate must end with an x velocity of 8/√5, about 3.578 to three decimals, which
			// is the value expected from a single push.
			Assert.Equal(8f / Math.Sqrt(5.0), crate.rigidbody.velocity.x, 3);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		/// A track object built as the scene holds it: inactive while its parts are put in, then started.
		static GameObject Build(string name, Action<GameObject> parts)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			// parts runs while the object is inactive, so components added there get Awake only at
			// SetActive(true), after all parts exist.
			parts(go);
			go.SetActive(true);
			return go;
		}

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			// Adds a named object with the given components under parent; inside a Build callback
			// it stays inactive in the hierarchy until the parent is activated.
			GameObject go = new GameObject(name, components);
			go.transform.parent = parent.transform;
			return go;
		}


		[Fact]
		public void RockFallsOnItsTriggerAndRestartPutsTheTracksBodiesBack()
		{
			GameTest.LoadConfigs();
			Rock rock = null;
			Rigidbody crate = null;
			// The handler runs when PlaceTrack loads the track, so the crate and the rock are
			// created as part of the level, and the lambda fills the captured locals read
			// afterwards.
			EngineHost.SceneLoaded += level =>
			{
				crate = new GameObject("Crate", typeof(BoxCollider), typeof(Rigidbody)).GetComponent<Rigidbody>();
				crate.transform.position = new Vector3(30f, 1f, 0f);
				Build("RockTrigger", go =>
				{
					go.AddComponent<BoxCollider>();
					go.AddComponent<MeshRenderer>();
					rock = go.AddComponent<Rock>();
					rock.rock = Child(go, "Stone", typeof(BoxCollider), typeof(MeshRenderer), typeof(Rigidbody)).GetComponent<Rigidbody>();
					rock.rock.transform.position = new Vector3(20f, 5f, 0f);
					// The stone starts at (20, 5, 0), turned 90° about y, and the restart must
					// bring it back there.
					rock.rock.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
				});
			};
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			Rigidbody stone = rock.rock;
			// Before its trigger fires, the stone is kinematic, has its collider off and is
			// invisible.
			Assert.True(stone.isKinematic);
			Assert.False(stone.collider.enabled);
			Assert.False(stone.GetComponent<MeshRenderer>().enabled);

			EngineHost.Send(rock.gameObject, "OnTriggerEnter", game.CurrentPlayer.bike.GetComponent<Collider>());
			Assert.False(stone.isKinematic);
			Assert.True(stone.collider.enabled);
			Assert.True(stone.GetComponent<MeshRenderer>().enabled);
			// On entry the stone becomes a live body moving along +x at 20 × fixedDeltaTime, which
			// is 0.4 with a 0.02 step.
			Assert.Equal(20f * Time.fixedDeltaTime, stone.velocity.x, 4);
			// Both bodies are moved and the crate is set moving, so the restart has changes to
			// undo.
			stone.transform.position = new Vector3(24f, 0f, 0f);
			crate.transform.position = new Vector3(33f, 0f, 0f);
			crate.velocity = Vector3.one;

			// RestartLevel returns the stone to its hidden, kinematic state and start position,
			// and puts the crate back at (30, 1, 0) at rest.
			game.RestartLevel();
			Assert.True(stone.isKinematic);
			Assert.False(stone.collider.enabled);
			Assert.Equal(new Vector3(20f, 5f, 0f), stone.transform.position);
			Assert.Equal(new Vector3(30f, 1f, 0f), crate.transform.position);
			Assert.Equal(Vector3.zero, crate.velocity);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		static Collision Hit(Collider collider)
		{
			// The Collision has two contacts, the first at (0, -1, 0) and the second at the
			// origin; CollisionEmitter is expected to spawn one particle for each.
			return new Collision { collider = collider, contacts = new[] { new ContactPoint { point = new Vector3(0f, -1f, 0f) }, new ContactPoint() } };
		}

		/// The bike's layers come from its prefab: the rock passes over the ground, a worn helmet absorbs its hit on the head, then a hit on the body kills.
		[Fact]
		public void DeadRockCrushesTheRiderAndBreaksHisChainWhereAHelmetAbsorbsOneHit()
		{
			Ride();
			JointBreakController chain = player.rider.GetComponentInChildren<JointBreakController>();
			GameObject boulder = EngineHost.Place("DeadRock", typeof(SphereCollider), typeof(Rigidbody), typeof(DeadRock));

			// A hit on an unrelated box leaves the bike enabled.
			EngineHost.Send(boulder, "OnCollisionEnter", Hit(EngineHost.Place<BoxCollider>()));
			Assert.True(player.bike.enabled);
			player.rider.IsHelmetProtected = true;
			// With the helmet on, a head hit disables the bike but does not kill. The test then
			// waits up to 200 frames for the helmet protection to wear off.
			EngineHost.Send(boulder, "OnCollisionEnter", Hit(Head));
			Assert.False(player.bike.enabled);
			Assert.False(gamePlay.IsDead);
			RunUntil(() => !player.rider.IsHelmetProtected, 200);

			// A body hit now kills. Every ConfigurableJoint and the chain's joint get a breakForce
			// of 0, and the back wheel is thrown upward.
			EngineHost.Send(boulder, "OnCollisionEnter", Hit(player.bike.GetComponent<Collider>()));
			Assert.True(gamePlay.IsDead);
			Assert.All(player.GetComponentsInChildren<ConfigurableJoint>(), j => Assert.Equal(0f, j.breakForce));
			Assert.Equal(0f, chain.GetComponent<Joint>().breakForce);
			Assert.True(BackWheel.attachedRigidbody.velocity.y > 0f);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		/// The pump passes over the bike's body and pumps once for a wheel (on the layer Wheels from the prefab).
		[Fact]
		public void PumpLiftsAWheelThatLandsOnIt()
		{
			Ride();
			GameObject pump = EngineHost.Place("Pump", typeof(BoxCollider), typeof(Rigidbody), typeof(PumpController));
			Rigidbody wheel = BackWheel.attachedRigidbody;

			EngineHost.Send(pump, "OnCollisionEnter", Hit(player.bike.GetComponent<Collider>()));
			// Three frames after a body hit the wheel has no vertical speed, so the bike's body
			// does not set off the pump.
			EngineHost.Frames(3);
			Assert.Equal(0f, wheel.velocity.y);
			EngineHost.Send(pump, "OnCollisionEnter", Hit(BackWheel));
			EngineHost.Frames(3);
			Assert.True(wheel.velocity.y > 0f);
			// While pumping, the pump's body may move only along y; X, Z and rotation stay frozen.
			Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, pump.rigidbody.constraints);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		/// Late in a race the pump is ready again its recharge time after a pump.
		[Fact]
		public void PumpRechargesInItsRechargeTimeLateInARace()
		{
			Ride();
			// 250 frames are run first so that the pump comes late in the race.
			EngineHost.Frames(250);
			GameObject pump = EngineHost.Place("Pump", typeof(BoxCollider), typeof(Rigidbody), typeof(PumpController));
			EngineHost.Send(pump, "OnCollisionEnter", Hit(BackWheel));
			// 275 frames after a pump the pump is frozen in all positions again. A new wheel hit
			// then frees y once more, which shows it has recharged.
			EngineHost.Frames(275);
			Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, pump.rigidbody.constraints);
			EngineHost.Send(pump, "OnCollisionEnter", Hit(BackWheel));
			EngineHost.Frames(3);
			Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, pump.rigidbody.constraints);
		}

		/// Particles at each contact of a hit of the bike (tagged Bike in its prefab), none for its wheel.
		[Fact]
		public void CollisionEmitterThrowsParticlesWhereTheBikeHitsIt()
		{
			Ride();
			CollisionEmitter emitter = EngineHost.Place<CollisionEmitter>();
			// Counts the scene Transforms named after the particle prefab with Unity's "(Clone)"
			// suffix, that is, the particles that have been spawned.
			Func<int> particles = () => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == emitter.Particles.name + "(Clone)");

			EngineHost.Send(emitter.gameObject, "OnCollisionEnter", Hit(BackWheel));
			Assert.Equal(0, particles());
			EngineHost.Send(emitter.gameObject, "OnCollisionEnter", Hit(player.bike.GetComponent<Collider>()));
			// The body hit gives two particles, one per contact of Hit.
			Assert.Equal(2, particles());
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void HangBridgeHangsItsPartsOnlyWhileTheBikeIsNear()
		{
			Ride();
			HangBridgeController bridge = Build("Bridge", go =>
			{
				HangBridgeController b = go.AddComponent<HangBridgeController>();
				b.Part = new GameObject("Plank");
				b.Part.transform.localScale = new Vector3(2f, 0.2f, 1f);
				b.Space = 0.5f;
				for (int i = 0; i < 3; i++)
					b.parts.Add(Child(go, i.ToString(), typeof(Rigidbody), typeof(BoxCollider)));
			}).GetComponent<HangBridgeController>();
			// The bridge is at x 20; its parts are inactive while the bike is at its start.
			bridge.transform.position = new Vector3(20f, 0f, 0f);
			EngineHost.Frame();
			Assert.All(bridge.parts, p => Assert.False(p.activeSelf));

			// At x 12 the bike is 8 units from the bridge and the parts are active; at x 40, 20
			// units away, they are inactive again.
			player.bike.transform.position = new Vector3(12f, 0f, 0f);
			EngineHost.Frame();
			Assert.All(bridge.parts, p => Assert.True(p.activeSelf));

			player.bike.transform.position = new Vector3(40f, 0f, 0f);
			EngineHost.Frame();
			Assert.All(bridge.parts, p => Assert.False(p.activeSelf));
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void HangBridgeShrinksToItsNewPartsQuantity()
		{
			HangBridgeController bridge = Build("Bridge", go =>
			{
				HangBridgeController b = go.AddComponent<HangBridgeController>();
				b.Part = new GameObject("Plank");
				for (int i = 0; i < 4; i++)
					b.parts.Add(Child(go, i.ToString(), typeof(Rigidbody)));
			}).GetComponent<HangBridgeController>();
			// The first two of the four parts are kept here to compare against after shrinking to
			// 2.
			GameObject[] kept = { bridge.parts[0], bridge.parts[1] };

			bridge.PartsQuantity = 2;
			bridge.UpdateBridge();

			// Only those two remain, in their original order.
			Assert.Equal(kept, bridge.parts);
		}
	
		[Fact]
		public void TubeTrackRespawnsTheBikeInsideItsTube()
		{
			GameTest.LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			// The settings are placed after the track, with UseTube on and TubeMass 25; the test
			// expects them to apply at the next spawn.
			ST_TrackSettings settings = EngineHost.Place<ST_TrackSettings>(s => { s.UseTube = true; s.TubeMass = 25f; });
			Player crashed = game.CurrentPlayer;

			game.RestartLevel();
			// The restart spawns a new Player, and the test waits up to 10 frames for it to
			// replace the crashed one.
			RunUntil(() => game.CurrentPlayer != crashed, 10);
			TrackTube tube = game.CurrentPlayer.GetComponentInChildren<TrackTube>();
			Assert.NotNull(tube);
			Assert.Equal(25f, tube.GetComponent<Rigidbody>().mass);
			Assert.Same(settings.TumeMaterial, tube.TubeCollider.material);
			// The new player has a TrackTube child with mass 25 and the settings' TumeMaterial on
			// its collider, and it sits at (0, 1.4, 0).
			Assert.Equal(new Vector3(0f, 1.4f, 0f), tube.transform.position);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void RollerCarriesWhatTouchesItAndScrollsItsBelt()
		{
			Ride();
			Roller roller = Build("Roller", go =>
			{
				go.AddComponent<BoxCollider>();
				go.AddComponent<Roller>();
				Child(go, "Belt", typeof(MeshRenderer), typeof(AnimateMaterial));
			}).GetComponent<Roller>();
			roller.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			// The belt's material is read before the first frame; its texture offset is compared
			// after the frames run.
			Material belt = roller.GetComponentInChildren<MeshRenderer>().material;
			EngineHost.Frame();

			EngineHost.Send(roller.gameObject, "OnCollisionStay", new Collision { collider = BackWheel });
			// A touch from the back wheel sets the wheel's x velocity to 10 × fixedDeltaTime,
			// which is 0.2 with a 0.02 step.
			Assert.Equal(10f * Time.fixedDeltaTime, BackWheel.attachedRigidbody.velocity.x, 4);
			float offset = belt.mainTextureOffset.y;
			EngineHost.Frames(10);
			// Over 10 frames the belt's y offset falls by 0.1 × 0.2 = 0.02.
			Assert.Equal(offset - 0.1f * 0.2f, belt.mainTextureOffset.y, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void ZeppelinSwaysAlongItsPathAndRestartBringsItBack()
		{
			GameTest.LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			Zeppelin zeppelin = EngineHost.Place<Zeppelin>();
			zeppelin.transform.position = new Vector3(10f, 20f, 0f);
			// Starting from (10, 20, 0), after 250 frames the zeppelin is at x 12.5 and above y
			// 20.5. After 250 more frames it is lower than that top, and the restart returns it to
			// its start.
			EngineHost.Frames(250);
			Assert.Equal(12.5f, zeppelin.transform.position.x, 2);
			float top = zeppelin.transform.position.y;
			Assert.True(top > 20.5f);
			EngineHost.Frames(250);
			Assert.True(zeppelin.transform.position.y < top);

			game.RestartLevel();
			Assert.Equal(new Vector3(10f, 20f, 0f), zeppelin.transform.position);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void BoosterPushesTheBikeWhileTheGasIsHeld()
		{
			Ride();
			SuperMegaBooster booster = player.gameObject.AddComponent<SuperMegaBooster>();
			// The booster gets a Flame child holding its particles.
			booster.BoosterParticles = Child(player.gameObject, "Flame", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			ConstantForce push = player.GetComponent<ConstantForce>();
			GameUIController ui = Singletone<GameUIController>.Instance;

			ui.Gas();
			EngineHost.Frame();
			// With the gas held, the player's ConstantForce pushes 100 along local z and the flame
			// plays; releasing the gas zeroes the force and stops the flame.
			Assert.Equal(new Vector3(0f, 0f, 100f), push.relativeForce);
			Assert.True(booster.BoosterParticles.isPlaying);

			ui.ReelaseGas();
			EngineHost.Frame();
			Assert.Equal(Vector3.zero, push.relativeForce);
			Assert.False(booster.BoosterParticles.isPlaying);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void GravityZonePullsTheBikeUpOnlyWhileItIsInside()
		{
			Ride();
			GameObject zone = Build("GravityZone", go =>
			{
				go.AddComponent<BoxCollider>();
				go.AddComponent<GravityBike>();
				Child(go, "arrows");
				Child(go, "arrows_down");
			});
			Rigidbody wheel = BackWheel.attachedRigidbody;
			// Before entry the up arrows are shown and the down arrows are hidden.
			Assert.True(zone.transform.Find("arrows").gameObject.activeSelf);
			Assert.False(zone.transform.Find("arrows_down").gameObject.activeSelf);

			EngineHost.Send(zone, "OnTriggerEnter", BackWheel);
			EngineHost.Frames(5);
			// Five frames inside give the wheel an upward speed of 10 × 5 × fixedDeltaTime, which
			// is 1.0 with a 0.02 step.
			Assert.Equal(10f * 5 * Time.fixedDeltaTime, wheel.velocity.y, 4);

			EngineHost.Send(zone, "OnTriggerExit", BackWheel);
			EngineHost.Frames(5);
			// Five frames after leaving, the speed is unchanged, so the pull stops at exit.
			Assert.Equal(10f * 5 * Time.fixedDeltaTime, wheel.velocity.y, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void ChristmasLightsRunOneByOneThenBlinkTogether()
		{
			GameObject tree = Build("ChristmasTree", go =>
			{
				ChristmasTreeLihts lights = go.AddComponent<ChristmasTreeLihts>();
				for (int i = 0; i < 3; i++)
					lights.LightsList.Add(Child(go, "Light" + i));
			});
			var lights = tree.GetComponent<ChristmasTreeLihts>().LightsList;
			// Encodes each light as 1 if active and 0 if not, in list order; "010" means only the
			// second light is on.
			Func<string> lit = () => string.Concat(lights.Select(l => l.activeSelf ? "1" : "0"));
			EngineHost.Frame();
			// One light runs along every 50 frames ("100", "010", "001"), then all light up
			// ("111"). They all go dark 15 frames later, and 75 frames after that the run starts
			// again at "100".
			Assert.Equal("100", lit());
			EngineHost.Frames(50);
			Assert.Equal("010", lit());
			EngineHost.Frames(50);
			Assert.Equal("001", lit());
			EngineHost.Frames(50);
			Assert.Equal("111", lit());
			EngineHost.Frames(15);
			Assert.Equal("000", lit());
			EngineHost.Frames(75);
			Assert.Equal("100", lit());
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	
		[Fact]
		public void ChasingSphereIsReleasedByTheFirstEntryOnly()
		{
			Ride();
			GameObject trigger = EngineHost.Place("SphereTrigger", typeof(BoxCollider), typeof(MeshRenderer), typeof(SpherChase));
			EngineHost.Frame();
			// The sphere is found after the first frame, through SpherChase.Sphere.
			Rigidbody sphere = trigger.GetComponent<SpherChase>().Sphere.GetComponent<Rigidbody>();
			Assert.True(sphere.isKinematic);
			Assert.False(trigger.GetComponent<MeshRenderer>().enabled);

			EngineHost.Send(trigger, "OnTriggerEnter", BackWheel);
			Assert.False(sphere.isKinematic);
			// The first entry frees the sphere with an x speed of 500 × fixedDeltaTime / 5, which
			// is 2 with a 0.02 step; a second entry leaves that speed unchanged.
			Assert.Equal(500f * Time.fixedDeltaTime / 5f, sphere.velocity.x, 4);
			EngineHost.Send(trigger, "OnTriggerEnter", BackWheel);
			Assert.Equal(500f * Time.fixedDeltaTime / 5f, sphere.velocity.x, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	}
}
