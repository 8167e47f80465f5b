/*
 * Frame rate readout for testing builds: once Init has run, counts frames over half a second of
 * real time and draws the last rate in the screen's top-left corner.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	private const float UPDATE_INTERVAL = 0.5f;

	private bool _IsCounting;
	private int _Frames;
	private float _Elapsed;
	private float _Fps;

	public void Init()
	{
		_IsCounting = true;
		_Frames = 0;
		_Elapsed = 0f;
	}

	void Update()
	{
		if (!_IsCounting) return;

		_Frames++;
		_Elapsed += Time.unscaledDeltaTime;
		if (_Elapsed >= UPDATE_INTERVAL)
		{
			_Fps = _Frames / _Elapsed;
			_Frames = 0;
			_Elapsed = 0f;
		}
	}

	void OnGUI()
	{
		if (!_IsCounting) return;

		GUI.Label(new Rect(10, 10, 150, 30), "FPS: " + _Fps.ToString("f1"));
	}
}
