/*
 * Binds three sliders to stored player settings. Sound and music volume go straight to the sound
 * manager and to the looping menu music, which starts in Awake and stops on destroy. Gyro
 * sensitivity is stored at five times the slider value.
 */
using UnityEngine;

public class MusicSettingsController : MonoBehaviour 
{
	public MyHorizontalSlider SoundSlider;
	public MyHorizontalSlider MusicSlider;
	public MyHorizontalSlider GyroSensivity;
	public AudioClip MainMenuMusic;

	private EPooledSound music;

	void Awake () 
	{
		SoundSlider.SliderValue = PlayerData.Instance.SoundVolume;
		MusicSlider.SliderValue = PlayerData.Instance.MusicVolume;
		
		// Divided by 5 to undo the multiply in SetGyroSensivity, so a stored 2.5 shows as 0.5.
		GyroSensivity.SliderValue = PlayerData.Instance.GyroSensivity/5f;
		
		SoundSlider.OnValueChanged += SetValueSound;
		MusicSlider.OnValueChanged += SetValueMusic;
		GyroSensivity.OnValueChanged += SetGyroSensivity;
		
		ESoundManager.masterVolume = PlayerData.Instance.SoundVolume;
		
		music = ESoundManager.LoopSound(MainMenuMusic);
		
		music.audio.volume = PlayerData.Instance.MusicVolume;
	}

	private void SetValueSound(float val)
	{
		// Values at or below 0.01 snap to zero, so the far end of the slider gives silence.
		if (val <= 0.01)
		{
			val = 0;
		}
		PlayerData.Instance.SoundVolume = val;
		ESoundManager.masterVolume = val;
	}
	
	private void SetValueMusic(float val)
	{
		if (val <= 0.01)
		{
			val = 0;
		}
		PlayerData.Instance.MusicVolume = val;
		music.audio.volume = val;
	}

	private void SetGyroSensivity(float val)
	{
		if (val <= 0)
		{
			val = 0;
		}
		val*=5;
		PlayerData.Instance.GyroSensivity = val;
	}

	private void OnDestroy()
	{
		ESoundManager.StopSound(MainMenuMusic);
	}
}
