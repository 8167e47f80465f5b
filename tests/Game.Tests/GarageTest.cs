using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The garage scene as the host holds it, and the server link the garage's jobs use.
	public abstract class GarageTest : GameTest
	{
		readonly int packagesBefore = Server.Received.Length;

		/// Whether the game sent, during this test, a coin transaction for the bike with this outcome.
		protected bool SentTransaction(string bikeId, bool succeeded)
		{
			return RunUntil(() => Server.Received.Skip(packagesBefore).Any(p => p.Id == "InGameTransaction"
				&& (long)p.Data["IsSucceed"] == (succeeded ? 1 : 0)
				&& ((System.Collections.Generic.Dictionary<string, object>)p.Data["params"]).TryGetValue("BikeId", out object id) && bikeId.Equals(id)));
		}

		/// Leaves the scene as a scene load does, so that its objects unsubscribe from the game's static events.
		public override void Dispose()
		{
			Application.LoadLevel("Empty");
			EngineHost.Frame();
			base.Dispose();
		}

		/// The popup view the popup controller loads from its prefab.
		internal static PopUpUI PopUpView;
		internal static PopUpUI PopUpFromPrefab()
		{
			PopUpController.Instance.ToString();
			return PopUpView = UnityEngine.Object.FindObjectOfType<PopUpUI>();
		}

		/// The garage's bike screen as the scene holds it, run until the menu bike has spawned.
		internal static ChooseBikeController PlaceBikeScreen()
		{
			LoadConfigs();
			EngineHost.Place("Main Camera", typeof(Camera), typeof(BlurEffect), typeof(Animation), typeof(AnimationEvent)).tag = "MainCamera";
			PopUpFromPrefab();
			EngineHost.Place<MultiplayerTutorialUI>();
			ChooseBikeController screen = EngineHost.Place<ChooseBikeController>();
			screen.LockText.AddComponent<Text>().font = Resources.Load<Font>("Fonts/Label");
			screen.LockText.AddComponent<LabelLocalizator>();
			ChooseBikeConfigsUI stats = screen.InfoPanel.BikeConfigsUI;
			stats.TopSpeed = StatBar();
			stats.Grip = StatBar();
			stats.Acceleration = StatBar();
			stats.Stability = StatBar();
			ChooseBikeInfoPanelUI info = screen.InfoPanel;
			Animated(info.ButtonPlay, info.StatsAnimaitonObject, info.AdButtonAnimaitonObject, info.SetBikeAnimaitonObject, info.AlternativeButtonsAnimaitonObject, info.CustomizationAnimaitonObject);
			RunUntil(() => screen.CurrentBike != null, 50);
			return screen;
		}

		/// The bike screen, and beside it the upgrade screen with its stat bars as the scene holds them.
		protected static UpgradesUIController PlaceUpgrades()
		{
			PlaceBikeScreen();
			UpgradesUIController upgrades = EngineHost.Place<UpgradesUIController>();
			Animated(upgrades.UpgradeStatsPanel, upgrades.UpgradeIndicatorPanel);
			upgrades.topSpeedBar = StatBar();
			upgrades.gripBar = StatBar();
			upgrades.accelerationBar = StatBar();
			upgrades.stabilityBar = StatBar();
			return upgrades;
		}

		/// No script failed on the way.
		internal static void NoScriptErrors()
		{
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		/// A stat bar as the scene holds it: two sliders from 0 to 100.
		protected static BikeStatsUIController StatBar()
		{
			BikeStatsUIController bar = EngineHost.Place<BikeStatsUIController>();
			bar.mainSlider.maxValue = 100;
			bar.upgradeSlider.maxValue = 100;
			return bar;
		}

		/// The scene's animated panels hold an Animation.
		protected static void Animated(params GameObject[] panels)
		{
			foreach (GameObject panel in panels)
				panel.AddComponent<Animation>();
		}

		/// The camera's clip has played to its end: its animation event, as Unity sends it.
		protected static void CameraMoveEnds()
		{
			EngineHost.Send(Camera.main.gameObject, "OnAnimationEnd");
		}

		/// A click on the screen's arrow (wired to a private handler), then the frames the new bike takes to spawn.
		protected static void Page(ChooseBikeController screen, string arrow)
		{
			EngineHost.Send(screen.gameObject, arrow);
			EngineHost.Frames(3);
		}
	}
}
