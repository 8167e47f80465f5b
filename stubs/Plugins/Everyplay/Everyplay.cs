// Stand-in for the Everyplay SDK's recorder, which ST_ReplayController drives on Android: starting and stopping a recording are reported at once; nothing is recorded, uploaded or shown; the share and UI requests are kept in a list.
using System;
using System.Collections.Generic;

public static class Everyplay
{
	public static event Action RecordingStarted = delegate { };
	public static event Action RecordingStopped = delegate { };

	private static bool _IsRecording;

	/// <summary>
	/// The requests made ("ShareVideo", "OpenUI"), in order.
	/// </summary>
	public static readonly List<string> Requests = new List<string>();

	public static void StartRecording()
	{
		_IsRecording = true;
		RecordingStarted();
	}

	public static void StopRecording()
	{
		if (_IsRecording)
		{
			_IsRecording = false;
			RecordingStopped();
		}
	}

	public static void PauseRecording()
	{
	}

	public static void ResumeRecording()
	{
	}

	public static void SetMetadata(Dictionary<string, object> metadata)
	{
	}

	public static void ShareVideo()
	{
		Requests.Add("ShareVideo");
	}

	public static void OpenUI()
	{
		Requests.Add("OpenUI");
	}
}
