/*
 * Wraps gameplay video recording behind one set of platform-neutral calls, using Everyplay on
 * Android and ISN_ReplayKit on iPhone. Start and stop requests go to the platform plugin, but the
 * recording flags change only when the plugin's started, stopped or interrupted callbacks arrive.
 * Pause and resume set their flag directly and act only on Android. Every public call does nothing
 * while PlayerData.RePlayState is false. The object survives scene loads, so the subscriptions
 * made in Start stay in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ST_ReplayController :  Singletone<ST_ReplayController> {

	private bool _isRecording;
	private bool _isPaused;

	private bool _isRecordingFinished;

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	void Start(){
		switch(Application.platform){
		case RuntimePlatform.Android:
			// Other platforms subscribe to nothing, so their flags stay false.
			Everyplay.RecordingStarted += RecordingStarted;
			Everyplay.RecordingStopped += RecordingStopped;
			break;
		case RuntimePlatform.IPhonePlayer:
			ISN_ReplayKit.ActionRecordStarted += HandleActionRecordStarted;
			ISN_ReplayKit.ActionRecordStoped += HandleActionRecordStoped;
			ISN_ReplayKit.ActionRecordInterrupted += HandleActionRecordInterrupted;
			break;
		}
	}
	public bool IsRecording {
		get {
			return _isRecording;
		}
	}

	public bool IsPaused {
		get {
			return _isPaused;
		}
	}

	public bool IsRecordingFinished {
		get {
			return _isRecordingFinished;
		}
	}
	
	public void StartRecording() {
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		// IsRecording becomes true only in the started callback, so a second call made before that
		// callback arrives asks the plugin to start again.
		if(!IsRecording){
			Debug.Log("EveryplayController: StartRecording");
			switch(Application.platform){
			case RuntimePlatform.Android:
				Everyplay.StartRecording();
				break;
			case RuntimePlatform.IPhonePlayer:
				ISN_ReplayKit.Instance.StartRecording(true);
				break;
			}
		}
	}

	public void StopRecording() {
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		// There is no IsRecording check here, so a stop is forwarded even when nothing is
		// recording.
		switch(Application.platform){
		case RuntimePlatform.Android:
			Everyplay.StopRecording();
			break;
		case RuntimePlatform.IPhonePlayer:
			ISN_ReplayKit.Instance.StopRecording();
			break;
		}
	}
	
	public void SetMetadata(Dictionary<string, object> metadata) {
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		switch(Application.platform){
		case RuntimePlatform.Android:
			Everyplay.SetMetadata(metadata);
			break;
		case RuntimePlatform.IPhonePlayer:
			// Metadata is dropped on iPhone.
			break;
		}
	}
	
	public void PauseRecording() {
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		switch(Application.platform){
		case RuntimePlatform.Android:
			// Pausing is tracked only on Android, so IsPaused stays false on iPhone.
			if(IsRecording && !IsPaused){
				Debug.Log("EveryplayController: PauseRecording");
				Everyplay.PauseRecording();
				_isPaused = true;
			}
			break;
		case RuntimePlatform.IPhonePlayer:
			break;
		}
	}
	
	public void ResumeRecording() {
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		switch(Application.platform){
		case RuntimePlatform.Android:
			if(IsRecording && IsPaused){
				Debug.Log("EveryplayController: ResumeRecording");
				Everyplay.ResumeRecording();
				_isPaused = false;
			}
			break;
		case RuntimePlatform.IPhonePlayer:
			break;
		}
	}

	public void OpenEveryplayUI() 
	{
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}
		// This call is not switched on platform, so it reaches Everyplay on iPhone as well.
		Everyplay.OpenUI();
	}
	
	public void ShareNewVideo() 
	{
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			return;
		}

		// IsRecordingFinished is set only by the stopped or interrupted callbacks and is cleared
		// when a new recording starts, so sharing is offered only after a recording has ended.
		if(IsRecordingFinished){
			switch(Application.platform){
			case RuntimePlatform.Android:
				Everyplay.ShareVideo();
				break;
			case RuntimePlatform.IPhonePlayer:
				ISN_ReplayKit.Instance.ShowVideoShareDialog();
				break;
			}
		}
	}

	private void HandleActionRecordInterrupted (ISN_Error error)
	{
		// An interruption is handled like a normal stop, so the recording is still marked finished
		// and can be shared.
		RecordingStopped();
	}

	private void HandleActionRecordStoped (ISN_Result result)
	{
		RecordingStopped();
	}

	private void HandleActionRecordStarted (ISN_Result result)
	{
		RecordingStarted();
	}

	private void RecordingStarted(){
		Debug.Log("EveryplayController: RecordingStarted");
		_isRecording = true;
		_isPaused = false;
		_isRecordingFinished = false;
	}
	
	private void RecordingStopped() {
		Debug.Log("EveryplayController: RecordingStopped");
		_isRecording = false;
		_isPaused = false;
		_isRecordingFinished = true;
	}
	
	private void UploadDidStart(int videoId) {
		Debug.Log("EveryplayController: Upload video with id = " + videoId + " started.");
	}
	
	private void UploadDidProgress(int videoId, float progress) {
		// Progress arrives as a fraction, so 0.42 is logged as 42%.
		Debug.Log("EveryplayController: Upload video with id = " + videoId + " is " + (Mathf.RoundToInt(progress * 100)) + "% completed.");
	}

	private void UploadDidComplete(int videoId) {
		Debug.Log("EveryplayController: Upload video with id = " + videoId + " completed.");
		// After a 2-second wait this only logs a line; no state is reset.
		StartCoroutine(ResetUploadStatusAfterDelay(2.0f));
	}
			
	private IEnumerator ResetUploadStatusAfterDelay(float time) {
		yield return new WaitForSeconds(time);
		Debug.Log("EveryplayController: Not uploading");
	}
}
