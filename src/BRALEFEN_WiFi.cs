/*
 * Implements BRALEFEN_NetworkInterface over Unity's legacy networking: Network, MasterServer,
 * NetworkView and RPCs. The host starts a server and registers it with the master server under
 * GameTypeName. Clients poll the host list and can join the first host found. Unity's network
 * messages are forwarded to the NI_ callbacks. Payloads travel as RPCs through a NetworkView added
 * in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BRALEFEN_WiFi : BRALEFEN_Singleton<BRALEFEN_WiFi>, BRALEFEN_NetworkInterface
{
	#region Interface Functions
	public System.Action<BRALEFEN_PlayerTemplate> NI_OnRoomCreated{ 
		get {	return _NI_OnRoomCreated;		}
		set {	_NI_OnRoomCreated = value;	}
	}

	public System.Action<BRALEFEN_PlayerTemplate> NI_OnPlayerConnected{ 
		get {	return _NI_OnPlayerConnected;	}
		set {	_NI_OnPlayerConnected = value;	}
	}

	public System.Action<string> NI_OnPlayerDisconnected{ 
		get {	return _NI_OnPlayerDisconnected; }
		set {	_NI_OnPlayerDisconnected = value; }
	}

	public System.Action<BRALEFEN_PlayerTemplate> NI_OnConnectedToServer{
		get {	return _NI_OnConnectedToServer;	}
		set {	_NI_OnConnectedToServer = value;	}
	}

	public System.Action NI_OnDisconnectedFromServer{
		get {	return _NI_OnDisconnectedToServer;		}
		set {	_NI_OnDisconnectedToServer = value;	}
	}

	public System.Action<byte[]> NI_OnDataReceived{
		get { return _NI_OnDataReceived; }
		set { _NI_OnDataReceived = value; }
	}
	#endregion

	/// <summary>
	/// Server settings: the listen port and the connection limit passed to
	/// Network.InitializeServer.
	/// </summary>
	private int Port = 7235;
	private int MaxPlayers = 4;
	private string GameName = "Network Test";
	private string GameTypeName = "NetworkGameType";


	public Action<BRALEFEN_PlayerTemplate> _NI_OnRoomCreated = delegate {};
	public Action<BRALEFEN_PlayerTemplate> _NI_OnPlayerConnected = delegate {};
	public Action<string> _NI_OnPlayerDisconnected = delegate {};
	public Action<BRALEFEN_PlayerTemplate> _NI_OnConnectedToServer = delegate {};
	public Action _NI_OnDisconnectedToServer = delegate {};
	public Action<byte[]> _NI_OnDataReceived = delegate {};

	private HostData[] Hosts;

	private NetworkView lan_networkView;

	private void Awake () {
		// Every RPC below goes through this view, so it must exist before any send.
		lan_networkView = gameObject.AddComponent<NetworkView> ();
	}

	private void OnPlayerConnected(NetworkPlayer player) {
		_NI_OnPlayerConnected.Invoke (new BRALEFEN_PlayerTemplate (player));
	}

	private void OnPlayerDisconnected(NetworkPlayer player) {
		// The player's IP address serves as the id, which is also what NI_SendDataToPlayers
		// matches against.
		_NI_OnPlayerDisconnected.Invoke(player.ipAddress);
	}

	private void OnConnectedToServer() {
		BRALEFEN_PlayerTemplate player = new BRALEFEN_PlayerTemplate (Network.player);
		_NI_OnConnectedToServer.Invoke (player);
	}

	private void OnDisconnectedFromServer(NetworkDisconnection info) {
		Debug.Log (info);
		_NI_OnDisconnectedToServer.Invoke ();
	}

	#region Interface Functions
	//Disconnect

	public void NI_Disconnect() {
		// Disconnects with a 300 ms timeout and also drops the master server registration.
		Network.Disconnect(300);
		MasterServer.UnregisterHost();
	}

	public void NI_UnregisterHost(){
		MasterServer.UnregisterHost ();
	}

	//Create Room
	public void NI_CreateRoom()	{
		// The third argument enables NAT punchthrough.
		Network.InitializeServer(MaxPlayers, Port, true);
		MasterServer.RegisterHost(GameTypeName, GameName);
		BRALEFEN_PlayerTemplate player = new BRALEFEN_PlayerTemplate (Network.player);
		_NI_OnRoomCreated.Invoke (player);

	}

	public void NI_StartRoomSearch(bool ConnectToFirstAvailable = true)	{
		// Started by name so that StopCoroutine("FindHosts") can stop it; a string stop does not
		// reach a coroutine started from an IEnumerator.
		StartCoroutine ("FindHosts", ConnectToFirstAvailable);
	}

	public void NI_StopRoomSearch()	{
		StopCoroutine ("FindHosts");
	}

	private IEnumerator FindHosts(bool ConnectToFirstAvailable)
	{
		MasterServer.RequestHostList(GameTypeName);
		int HostsQuantity = 0;
		// Polls the master server once a second until at least one host is listed. With no hosts
		// it keeps running until NI_StopRoomSearch stops it.
		while (HostsQuantity < 1)		{
			HostsQuantity = MasterServer.PollHostList().Length;
			yield return new WaitForSeconds(1);
		}
		if (ConnectToFirstAvailable)		{
			// The list is polled again here, and the client connects to the first entry.
			Hosts = MasterServer.PollHostList();
			Network.Connect(Hosts[0]);
		}
	}
	#endregion

	#region RPC Functions
	[RPC]
	public void NI_SendDataToServer(byte[] buffer, BRALEFEN_DataType dataType){
		// RPCMode.Server delivers to the host's NI_ReceiveDataFromClient.
		lan_networkView.RPC ("NI_ReceiveDataFromClient", RPCMode.Server, buffer);
	}

	[RPC]
	public void NI_ReceiveDataFromClient(byte[] buffer){
		Debug.Log ("NI_ReceiveDataFromClient");
		_NI_OnDataReceived.Invoke (buffer);
	}

	[RPC]
	public void NI_SendDataToAll(byte[] buffer, BRALEFEN_DataType dataType){
		// RPCMode.Others excludes the sender, so the calling peer does not receive its own data.
		lan_networkView.RPC ("NI_ReceiveData", RPCMode.Others, buffer);
	}

	[RPC]
	public void NI_ReceiveData(byte[] buffer){
		_NI_OnDataReceived.Invoke (buffer);
	}

	[RPC]
	public void NI_SendDataToPlayers(byte[] buffer, BRALEFEN_DataType dataType, string[] playersIds){
		NetworkPlayer[] connections = Network.connections;
		foreach (NetworkPlayer connection in connections) {
			foreach (string id in playersIds) {
				// Ids are matched against connection IP addresses. An id listed twice sends the
				// buffer twice to that connection.
				if (connection.ipAddress == id) {
					lan_networkView.RPC ("NI_ReceiveData", connection, buffer);
				}
			}
		}
	}
	#endregion
}
