/*
 * Checks that the settings controllers save each choice to PlayerData and that the game reads it
 * back after EngineHost.Reset, which the persistence tests call between changing a setting and
 * checking it. Volumes are checked through ESoundManager and gyro sensitivity through a bike's
 * lean. Labels are built with PlaceLabel, a Text with a LabelLocalizator given a token, and the
 * language tests first run the game start through LandingStartTests.StartGame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The settings panel: volumes, language, control scheme; each saved and applied on the next start.
	public class SettingsTests : GameTest
	{
		[Fact]
		public void SoundVolumeIsSavedAndAppliedToTheSoundManager()
		{
			MusicSettingsController settings = EngineHost.Place<MusicSettingsController>();
			// Before any volume is saved, the master volume reads 0.7.
			Assert.Equal(0.7f, ESoundManager.masterVolume);

			settings.SoundSlider.SliderValue = 0.4f;
			// A music volume of 0.005 is stored as 0.
			settings.MusicSlider.SliderValue = 0.005f;

			Assert.Equal(0.4f, PlayerData.Instance.SoundVolume);
			Assert.Equal(0f, PlayerData.Instance.MusicVolume);
			// A sound played now gets the saved 0.4 as its volume.
			Assert.Equal(0.4f, ESoundManager.PlaySound(new AudioClip(), Vector3.zero).audio.volume);

			EngineHost.Reset();
			// Setting the cached master volume to -1 makes the next read come from the saved data,
			// which gives 0.4.
			SetStatic(typeof(ESoundManager), "_masterVolume", -1f);
			Assert.Equal(0.4f, ESoundManager.masterVolume);
			Assert.Equal(0.4f, EngineHost.Place<MusicSettingsController>().SoundSlider.SliderValue);
		}

		[Fact]
		public void SoundsPlayAtFullVolumeBeforeAnyVolumeIsSaved()
		{
			Assert.Equal(1f, ESoundManager.PlaySound(new AudioClip(), Vector3.zero).audio.volume);
		}

		static Text PlaceLabel(string token)
		{
			GameObject go = EngineHost.Place("Label", typeof(Text), typeof(LabelLocalizator));
			Text text = go.GetComponent<Text>();
			text.font = new Font { name = "AGENCYR" };
			// Callers run a frame after this before reading the label's text.
			go.GetComponent<LabelLocalizator>().token = token;
			return text;
		}

		[Fact]
		public void ALoopThatFollowsAnObjectSitsOnIt()
		{
			Transform bike = new GameObject("Bike").transform;
			bike.position = new Vector3(5f, 2f, 0f);
			EPooledSound sound = EPooledSound.Create();

			sound.LoopAndFollow(new AudioClip(), bike);
			// The looping sound is moved onto the followed transform at once, at (5, 2, 0).
			Assert.Equal(bike.position, sound.transform.position);
		}

		[Fact]
		public void SwitchingTheLanguageRelocalizesALabelAndIsKept()
		{
			LandingStartTests.StartGame();
			Text label = PlaceLabel("rate_send");
			LanguageController language = EngineHost.Place<LanguageController>();
			language.Text.font = new Font { name = "VERDANAB" };
			EngineHost.Frame();
			Assert.Equal("Send", label.text);

			// The right button switches to Russian, relabels the label at once and saves RU.
			language.ButtonRightClick();

			Assert.Equal("Отправить", label.text);
			Assert.Equal(LangCode.RU, PlayerData.Instance.SavedLangCode);
			language.ButtonLeftClick();
			Assert.Equal("Send", label.text);
			// Switching right again leaves RU saved, so the label placed after the reset starts in
			// Russian.
			language.ButtonRightClick();

			Object.Destroy(label.gameObject);
			EngineHost.Frame();
			EngineHost.Reset();
			label = PlaceLabel("rate_send");
			EngineHost.Frame();
			Assert.Equal("Отправить", label.text);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void SwitchingTheLanguageTakesThatLanguagesFont()
		{
			LandingStartTests.StartGame();
			LanguageController language = EngineHost.Place<LanguageController>();
			language.Text.font = new Font { name = "AGENCYR" };
			EngineHost.Frame();

			language.ButtonRightClick();

			// The new language's font is the very object loaded from Resources.
			Assert.Same(Resources.Load<Font>("Fonts/AGENCYCYR"), language.Text.font);
		}

		[Fact]
		public void AnUnknownKeyShowsTheKeyItself()
		{
			LandingStartTests.StartGame();
			Text label = PlaceLabel("no_such_token");
			EngineHost.Frame();
			Assert.Equal("no_such_token", label.text);
			// An unknown token falls back to itself, and a log line names it.
			Assert.Contains(EngineHost.Log, l => l.Contains("No Localization found for **no_such_token**"));
		}

		[Fact]
		public void GyroChoiceIsSavedAndReadByTheRaceUi()
		{
			ControlsButtonController controls = EngineHost.Place<ControlsButtonController>();
			// Image components are added to both choices before the first frame.
			controls.Gyro.gameObject.AddComponent<Image>();
			controls.Buttons.gameObject.AddComponent<Image>();
			EngineHost.Frame();
			controls.SetGyroControl();
			Assert.True(controls.GyroSensivity.activeSelf);

			EngineHost.Reset();
			// After the reset the gyro choice is still saved, and the race UI hides both tilt
			// buttons and the break button and shows the gyro brake.
			Assert.Equal(ControlType.gyro, PlayerData.Instance.ControlType);
			GameUIController ui = EngineHost.Place<GameUIController>();
			Assert.False(ui.LeftTilt.activeSelf);
			Assert.False(ui.RightTilt.activeSelf);
			Assert.True(ui.BreakGyro.activeSelf);
			Assert.False(ui.BreakButton.activeSelf);
		}

		[Fact]
		public void LowerGyroSensitivityLeansTheBikeLess()
		{
			EngineHost.Place<MusicSettingsController>().GyroSensivity.SliderValue = 0.5f;
			Player player = TestRace.Bike();
			TestRace.Scene(player);
			// Gyro control is chosen after the scene is built, and the next frame reads the 0.25
			// tilt.
			Singletone<PlayerData>.Instance.ControlType = ControlType.gyro;
			Input.acceleration = new Vector3(0f, 0.25f, 0f);
			EngineHost.Frame();
			// Half the full scale leans half as much as at full sensitivity (15 a step).
			Assert.Equal(7.5f * 0.02f, player.bike.physics.angularVelocity.z, 4);
		}

		[Fact]
		public void ACollisionVibratesOnlyWithVibrationOn()
		{
			LoadConfigs();
			// A loose crate of the track scene, which the race registers for vibration.
			EngineHost.SceneLoaded += scene => EngineHost.Place("Crate", typeof(BoxCollider), typeof(Rigidbody));
			RaceTests.PlaceTrack("Track1");
			GameObject crate = GameObject.Find("Crate");
			Collision hit = new Collision { collider = new GameObject("Rider").AddComponent<SphereCollider>() };

			EngineHost.Send(crate, "OnCollisionEnter", hit);
			// Vibration is off at first, so the first hit vibrates nothing, and one ChangeState
			// turns it on for the second hit.
			Assert.Equal(0, Handheld.vibrations);
			EngineHost.Place<VibrationController>().ChangeState();
			EngineHost.Send(crate, "OnCollisionEnter", hit);
			Assert.Equal(1, Handheld.vibrations);
		}

		[Fact]
		public void ReplayAndShadowTogglesAreSaved()
		{
			EngineHost.Place<EveryplaySettingsController>().ChangeState();
			EngineHost.Place<ShadowController>().ChangeState();

			EngineHost.Reset();
			// Each ChangeState flipped its saved state: after the reset, replays read on and
			// shadows read off.
			Assert.True(PlayerData.Instance.RePlayState);
			Assert.False(PlayerData.Instance.GameShadowsState);
		}

		/// The credits open at the top of their scroll, wherever the canvas holds the scroll.
		[Fact]
		public void CreditsOpenAtTheTopOfTheirScroll()
		{
			// The scroll is moved 300 up through Place's setup callback, and its content is
			// scrolled down to -50.
			SettingsPanelController settings = EngineHost.Place<SettingsPanelController>(s => s.CreditsScroll.transform.position = new Vector3(0f, 300f, 0f));
			settings.Credits.AddComponent<Animation>();
			Transform content = settings.CreditsScroll.content.transform;
			content.localPosition = new Vector3(0f, -50f, 0f);

			// ShowCredits brings the content back to 0 wherever the scroll stands.
			settings.ShowCredits();
			Assert.Equal(0f, content.localPosition.y);
		}
	}
}
