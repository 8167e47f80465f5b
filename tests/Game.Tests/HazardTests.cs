using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HazardTests : GameTest
	{
		Player player;
		GamePlayController gamePlay;

		void Ride()
		{
			player = TestRace.Bike();
			gamePlay = TestRace.Scene(player);
		}

		Collider Head
		{
			get { return player.GetComponentInChildren<HeadController>().GetComponent<Collider>(); }
		}

		Collider BackWheel
		{
			get { return player.GetComponent<BikeParts>().backWheel.wheelCollider; }
		}

		[Fact]
		public void SpikesKillTheRiderEvenWithAHelmet()
		{
			Ride();
			player.rider.IsHelmetProtected = true;
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));

			EngineHost.Send(spikes, "OnTriggerEnter", Head);
			Assert.True(gamePlay.IsDead);
			Assert.Equal(0.3f, Time.timeScale, 4);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void LavaSlowsTheBikeAndKillsTheRiderAfterFourSeconds()
		{
			Ride();
			LavaTriger lava = EngineHost.Place("Lava", typeof(BoxCollider), typeof(LavaTriger)).GetComponent<LavaTriger>();
			lava.checkDist = 10f;
			lava.particles.gameObject.AddComponent<ParticleSystem>();
			EngineHost.Frame();

			EngineHost.Send(lava.gameObject, "OnTriggerEnter", BackWheel);
			EngineHost.Frames(100);
			Assert.False(gamePlay.IsDead);
			Assert.True(lava.lava.transform.position.y < 0f);
			Assert.Single(lava.emitors);
			EngineHost.Frames(110);

			Assert.True(gamePlay.IsDead);
			Assert.Equal(0.3f, Time.timeScale, 4);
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
			player.bike.physics.velocity = new Vector3(10f, 0f, 0f);
			EngineHost.Frame();

			EngineHost.Send(sand.gameObject, "OnTriggerEnter", BackWheel);
			EngineHost.Frame();
			Assert.Equal(9.7f, player.bike.maxSpeed, 3);
			EngineHost.Frames(200);
			Assert.Equal(1f, player.bike.maxSpeed);
			Assert.True(sand.DrawPlatform.transform.position.y < 0f);

			EngineHost.Send(sand.gameObject, "OnTriggerExit", BackWheel);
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
			Assert.True(barrel.GetComponent<Explosion>().IsExploded);
			Assert.False(barrel.GetComponent<MeshRenderer>().enabled);
			Assert.Equal(0.5f, Time.timeScale);
			EngineHost.Frames(210);
			Assert.Equal(1f, Time.timeScale);

			EngineHost.Send(trigger, "OnTriggerEnter", BackWheel);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	}
}
