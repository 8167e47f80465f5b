/*
 * Sends the game's packages to the game server and hands the replies to ST_WebServerManager.
 *
 * Wire format (the server stand-in in stubs/GameServer answers it):
 * - One endpoint: an HTTP POST to ServerUrl (default http://127.0.0.1:8765/, or the environment
 *   variable GAME_SERVER_URL), header Content-Type: application/json, UTF-8 JSON body.
 * - Request body: {"id": "<WS_BasePackage.Id>", "time": <TimeStamp, int Unix seconds>,
 *   "data": {<GenerateData()>}, "session_id": <int>}. session_id is sent only for packages whose
 *   AuthenticationRequired is true; those wait here until the Login reply has given a session id,
 *   and go out in SendDelayedPackages.
 * - Reply: HTTP 200 with {"id": "<the request's id>", "failed": <bool, optional, default false>,
 *   "data": {...}} (parsed by WS_BaseServerPackage; the fields of "data" each package reads are in
 *   ST_WebServerManager.HandleResponce). Another status, a transport error or a body that is not
 *   such JSON goes to HandlePackageError as Failed; no reply within the package's Timeout (seconds)
 *   goes there as Timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class ST_WebServer : Singletone<ST_WebServer>
{
	public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8765/";

	private static bool _IsOfflineMode = false;

	private List<WS_BasePackage> _DelayedPackages = new List<WS_BasePackage>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static int CurrentTimeStamp
	{
		get
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}

	/// <summary>
	/// True while the last request got no reply from the server.
	/// </summary>
	public static bool IsOfflineMode
	{
		get
		{
			return _IsOfflineMode;
		}
	}

	public static void ShowServerConnectionPopup()
	{
		Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_bad_connection, null);
	}

	public void Send(WS_BasePackage pack)
	{
		if (pack.AuthenticationRequired && !SessionManager.HasSessionId)
		{
			_DelayedPackages.Add(pack);
			return;
		}

		StartCoroutine(SendRequest(pack));
	}

	public void SendDelayedPackages()
	{
		List<WS_BasePackage> packages = _DelayedPackages;
		_DelayedPackages = new List<WS_BasePackage>();

		foreach (WS_BasePackage pack in packages)
		{
			Send(pack);
		}
	}

	private IEnumerator SendRequest(WS_BasePackage pack)
	{
		Dictionary<string, object> body = new Dictionary<string, object>();
		body.Add("id", pack.Id);
		body.Add("time", pack.TimeStamp);
		body.Add("data", pack.GenerateData());
		if (pack.AuthenticationRequired)
		{
			body.Add("session_id", SessionManager.SessionId);
		}

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");

		WWW www = new WWW(ServerUrl, Encoding.UTF8.GetBytes(JsonSerializer.Serialize(body)), headers);
		DateTime deadline = DateTime.UtcNow.AddSeconds(pack.Timeout);

		while (!www.isDone)
		{
			if (DateTime.UtcNow > deadline)
			{
				OnRequestFailed(pack, www, WS_RequestStatus.Timeout);
				yield break;
			}
			yield return null;
		}

		WS_BaseServerPackage responce = null;
		if (string.IsNullOrEmpty(www.error))
		{
			try
			{
				responce = new WS_BaseServerPackage(www.text);
			}
			catch (Exception e)
			{
				Debug.LogError("ST_WebServer Log: bad reply to " + pack.Id + ": " + e.Message);
			}
		}

		if (responce == null)
		{
			OnRequestFailed(pack, www, WS_RequestStatus.Failed);
			yield break;
		}

		_IsOfflineMode = false;
		ST_WebServerManager.HandleResponce(responce);
	}

	private void OnRequestFailed(WS_BasePackage pack, WWW www, WS_RequestStatus status)
	{
		_IsOfflineMode = true;

		WS_RequestResult result = new WS_RequestResult();
		result.Package = pack;
		result.Status = status;
		result.www = www;
		ST_WebServerManager.HandlePackageError(result);
	}
}
