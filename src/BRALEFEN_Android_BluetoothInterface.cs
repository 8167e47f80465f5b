/*
 * Adapts an Android Bluetooth plugin to BRALEFEN_NetworkInterface. Outgoing calls go through
 * BRALEFEN_Android_BluetoothProxy as static Java calls. Incoming notifications arrive as
 * '|'-separated strings on the private handlers at the bottom. Those handlers parse the strings
 * into player or device templates, or Base64-decode a payload, then invoke the stored callbacks.
 * Found devices build up in _availableDevices, keyed by address.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BRALEFEN_Android_BluetoothInterface : BRALEFEN_Singleton<BRALEFEN_Android_BluetoothInterface>, BRALEFEN_NetworkInterface
{
	private const char PACKAGE_SPLITTER = '|';
	private const string PACKAGE_EOF = "endofline";

	/// <summary>
	/// Filled only by OnGetAvailableDevices, and nothing here removes entries, so devices from
	/// earlier scans stay listed.
	/// </summary>
	private Dictionary<string, BRALEFEN_BluetoothDeviceTemplate> _availableDevices = new Dictionary<string, BRALEFEN_BluetoothDeviceTemplate> ();
	/// <summary>
	/// Each callback starts as an empty delegate, so Invoke needs no null check unless a setter
	/// assigns null. Assigning through a property replaces the handler rather than adding to it.
	/// </summary>
	private Action<BRALEFEN_PlayerTemplate> _OnRoomCreated = delegate {};
	private Action<BRALEFEN_PlayerTemplate> _OnPlayerConnected = delegate {};
	private Action<string> _OnPlayerDisconnected = delegate {};
	private Action<BRALEFEN_PlayerTemplate> _OnConnectedToServer = delegate {};
	private Action _OnDisconnectedToServer = delegate {};
	private Action<byte[]> _OnDataReceived = delegate {};

	#region Interface functions

	public Dictionary<string, BRALEFEN_BluetoothDeviceTemplate> AvailableDevices{ get { return _availableDevices; } }

	public Action<BRALEFEN_PlayerTemplate> OnPlayerConnected{ 
		get { return _OnPlayerConnected; }
		set { _OnPlayerConnected = value; }
	}

	public Action<string> OnPlayerDisconnected{ 
		get { return _OnPlayerDisconnected; }
		set { _OnPlayerDisconnected = value; }
	}

	public Action<BRALEFEN_PlayerTemplate> OnConnectedToServer{ 
		get { return _OnConnectedToServer; }
		set { _OnConnectedToServer = value; }
	}

	public Action OnDisconnectedToServer{ 
		get { return _OnDisconnectedToServer; }
		set { _OnDisconnectedToServer = value; }
	}

	public Action<byte[]> OnDataReceived{ 
		get { return _OnDataReceived; }
		set { _OnDataReceived = value; }
	}

	// BRALEFEN_NetworkInterface, as BRALEFEN_NetworkManager drives it, over the members above.
	public Action<BRALEFEN_PlayerTemplate> NI_OnRoomCreated { get { return _OnRoomCreated; } set { _OnRoomCreated = value; } }
	/// <summary>
	/// These read and write the same fields as the public properties, so a handler set through
	/// either name replaces the other.
	/// </summary>
	public Action<BRALEFEN_PlayerTemplate> NI_OnPlayerConnected { get { return OnPlayerConnected; } set { OnPlayerConnected = value; } }
	public Action<string> NI_OnPlayerDisconnected { get { return OnPlayerDisconnected; } set { OnPlayerDisconnected = value; } }
	public Action<BRALEFEN_PlayerTemplate> NI_OnConnectedToServer { get { return OnConnectedToServer; } set { OnConnectedToServer = value; } }
	public Action NI_OnDisconnectedFromServer { get { return OnDisconnectedToServer; } set { OnDisconnectedToServer = value; } }
	public Action<byte[]> NI_OnDataReceived { get { return OnDataReceived; } set { OnDataReceived = value; } }

	public void NI_Disconnect()
	{
		// Both sides are shut down because this device may be acting as host or as client.
		BRALEFEN_Android_BluetoothProxy.ShutDownServer ();
		BRALEFEN_Android_BluetoothProxy.ShutDownClient ();
	}

	// A Bluetooth room is not listed anywhere, so there is no host registration to drop.
	public void NI_UnregisterHost() {}

	// The host's player is this device, as the WiFi room takes Network.player.
	public void NI_CreateRoom()
	{
		CreateRoom ();
		// The callback fires right after the start request, without waiting for any result from
		// the plugin. The player has an empty name and empty info.
		_OnRoomCreated.Invoke (new BRALEFEN_PlayerTemplate (SystemInfo.deviceUniqueIdentifier, string.Empty, new byte[0]));
	}

	public void NI_StartRoomSearch(bool ConnectToFirstAvailable)
	{
		// The connect request is issued straight after the scan starts, in the same call.
		BRALEFEN_Android_BluetoothProxy.StartScanningDevices ();
		if (ConnectToFirstAvailable)
			ConnectToAvaliableRoom ();
	}

	public void NI_StopRoomSearch() { BRALEFEN_Android_BluetoothProxy.StopScanningDevices (); }
	public void NI_SendDataToServer(byte[] buffer, BRALEFEN_DataType dataType) { BRALEFEN_Android_BluetoothProxy.SendDataToServer (buffer); }
	public void NI_SendDataToAll(byte[] buffer, BRALEFEN_DataType dataType) { SendDataToAll (buffer, dataType); }
	public void NI_SendDataToPlayers(byte[] buffer, BRALEFEN_DataType dataType, string[] playersIds) { SendDataToPlayers (buffer, dataType, playersIds); }
	#endregion

	void OnGUI(){
	}

		
	public void CreateRoom()
	{
		BRALEFEN_Android_BluetoothProxy.CreateRoom ();
	}

	public void ConnectToAvaliableRoom()
	{
		BRALEFEN_Android_BluetoothProxy.ConnectToAvailableRoom ();
	}

	public void SendDataToAll(byte[] buffer, BRALEFEN_DataType dataType)
	{
		BRALEFEN_Android_BluetoothProxy.SendDataBroadcast (buffer);
	}

	public void SendDataToPlayers(byte[] buffer, BRALEFEN_DataType dataType, params string[] playersIds)
	{
		BRALEFEN_Android_BluetoothProxy.SendDataToClient (buffer, playersIds);
	}

	#region Events from MNA_BluetoothProxy

	private void OnPlayerConnect(string playerData){
		Debug.Log (playerData);
		// Expects at least two tokens, read as name then address; fewer tokens throws
		// IndexOutOfRangeException.
		string[] tokenPlayerData = playerData.Split (new char[] { PACKAGE_SPLITTER });
		_OnPlayerConnected.Invoke (new BRALEFEN_PlayerTemplate(new BRALEFEN_BluetoothDeviceTemplate (
			tokenPlayerData [0],
			tokenPlayerData [1]
		)));
	}

	private void OnPlayerDisconnect(string playerData){
		Debug.Log (playerData);
		string[] tokenPlayerData = playerData.Split (new char[] { PACKAGE_SPLITTER });
		// Only the first token is passed on, as the id of the player who left.
		_OnPlayerDisconnected.Invoke (tokenPlayerData [0]);
	}

	// data is this device's own name and address, the id the host sends to it by.
	private void OnConnectToServer(string data){
		Debug.Log (data);
		string[] tokenPlayerData = data.Split (new char[] { PACKAGE_SPLITTER });
		_OnConnectedToServer.Invoke (new BRALEFEN_PlayerTemplate(new BRALEFEN_BluetoothDeviceTemplate (
			tokenPlayerData [0],
			tokenPlayerData [1]
		)));
	}

	private void OnDisconnectToServer(string data){
		Debug.Log (data);

		_OnDisconnectedToServer.Invoke ();
	}

	/// <summary>
	/// Parses name/address pairs ending with the "endofline" marker. For example,
	/// "A|11|B|22|endofline" adds keys "11" and "22", then stops at index 4.
	/// </summary>
	private void OnGetAvailableDevices(string data){
		Debug.Log ("[DataReceivedFromDevice]");
		string[] tokenDevicesData = data.Split (new char[] { PACKAGE_SPLITTER });
		for (int i = 0; i < tokenDevicesData.Length; i+=2)
		{
			// The marker is checked only at even indices, where a name is expected.
			if (tokenDevicesData [i].Equals (PACKAGE_EOF))
				break;
			string key = tokenDevicesData[i+1];

			// An address already present is skipped, so a repeated scan result keeps the first
			// entry.
			if (!_availableDevices.ContainsKey (key)) {
				BRALEFEN_BluetoothDeviceTemplate deviceData = new BRALEFEN_BluetoothDeviceTemplate (
					tokenDevicesData [i],
					tokenDevicesData [i + 1]
				);
				_availableDevices.Add (key, deviceData);
				Debug.Log ("Loaded: " + tokenDevicesData [i] + " " + tokenDevicesData [i + 1]);
			}
		}       
	}

	private void OnBluetoothDataReceived(string Base64String)
	{
		Debug.Log ("OnBluetoothDataReceived Base64String: " + Base64String);
		// Throws FormatException if the string is not valid Base64.
		byte[] buffer = Convert.FromBase64String (Base64String);
		_OnDataReceived.Invoke (buffer);
	}
	
	#endregion

}
