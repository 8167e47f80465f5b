/*
 * Runs one local multiplayer session, sending and receiving through the interface picked by
 * CreateRoom or JoinRoom. Name and info set beforehand are attached to this device's player when
 * the interface reports a created room or a server connection. Interface callbacks update the
 * shared _CurrentRoom and raise the public actions. Incoming bytes go to the service package
 * parser first and reach BRALEFEN_DataReceivedAction only when the parser does not claim them.
 * Disconnecting resets the room, raises BRALEFEN_DisconnectedAction and unsubscribes, so a new
 * CreateRoom or JoinRoom is needed before sending again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BRALEFEN_NetworkManager : BRALEFEN_Singleton<BRALEFEN_NetworkManager>
{		
	private string _playerId = string.Empty;
	private string _playerName = string.Empty;
	private byte[] _playerInfo = new byte[0];

	/// <summary>
	/// The actions start as empty delegates so they can be invoked with no subscribers and no null
	/// check.
	/// </summary>
	public System.Action BRALEFEN_RoomCreated = delegate {

	};
	
	public System.Action<BRALEFEN_PlayerTemplate> BRALEFEN_RoomConnectedAction = delegate {
		
	};
	
	public System.Action<BRALEFEN_PlayerTemplate> BRALEFEN_RoomDisconnectedAction = delegate {
		
	};
	
	public System.Action<BRALEFEN_NetworkPackage> BRALEFEN_DataReceivedAction = delegate {

	};

	public System.Action BRALEFEN_GameStartedAction = delegate {
		
	};

	public System.Action BRALEFEN_DisconnectedAction = delegate {
		
	};


	/// <summary>
	/// Replaced by a new room on join, create and disconnect, so a reference kept from CurrentRoom
	/// can go stale.
	/// </summary>
	private BRALEFEN_Room _CurrentRoom;
	private BRALEFEN_NetworkInterface NetworkInterface;

	void Awake() {
		_CurrentRoom = new BRALEFEN_Room();
	}

	/// <summary>
	/// Every overload overwrites both fields, so setting only the name also clears any earlier
	/// info.
	/// </summary>
	public void SetPlayerInfo(string name) {
		SetPlayerInfo (name, new byte[0]);
	}

	public void SetPlayerInfo(byte[] info) {
		SetPlayerInfo (string.Empty, info);
	}

	/// <summary>
	/// Values are only stored here and are applied in OnRoomCreated or BRALEFEN_ConnectedToServer, so
	/// call this before creating or joining a room.
	/// </summary>
	public void SetPlayerInfo(string name, byte[] info) {

		if(name == null) {
			name = string.Empty;
		}

		if(info == null) {
			info = new byte[0];
		}

		_playerInfo = info;
		_playerName = name;
	}

	public BRALEFEN_Room CurrentRoom {
		get {
			return _CurrentRoom;
		}
	}

	public void JoinRoom(BRALEFEN_ConnectionType type) {
		_CurrentRoom = new BRALEFEN_Room();

		DefineInterface(type);
		this.NetworkInterface.NI_StartRoomSearch(true);
	}

	/// <summary>
	/// Needs a prior CreateRoom or JoinRoom, because NetworkInterface is set only by
	/// DefineInterface.
	/// </summary>
	public void StopRoomSearch() {
		this.NetworkInterface.NI_StopRoomSearch();
	}

	public void CreateRoom(BRALEFEN_ConnectionType type, int size) {
		CreateRoom(type, size, new byte[0]);
	}

	public void CreateRoom(BRALEFEN_ConnectionType type, int size, byte[] info) {
		// The sized room exists before the interface is asked to create it, so OnRoomCreated marks
		// its state and adds the host to this room.
		_CurrentRoom = new BRALEFEN_Room(size, info);

		DefineInterface(type);
		this.NetworkInterface.NI_CreateRoom();
	}
	
	/// <summary>
	/// Package overloads serialize with GetBytes and forward to the byte overloads.
	/// </summary>
	public void SendDataToAll(BRALEFEN_NetworkPackage package, BRALEFEN_DataType dataType) {
		SendDataToAll (package.GetBytes (), dataType);
	}
	
	public void SendDataToAll(byte[] buffer, BRALEFEN_DataType dataType) {		
		this.NetworkInterface.NI_SendDataToAll(buffer, dataType);
	}

	public void SendDataToServer(BRALEFEN_NetworkPackage package, BRALEFEN_DataType dataType) {
		SendDataToServer (package.GetBytes (), dataType);
	}
	
	public void SendDataToServer(byte[] buffer, BRALEFEN_DataType dataType) {	
		this.NetworkInterface.NI_SendDataToServer(buffer, dataType);
	}

	public void SendDataToPlayers(BRALEFEN_NetworkPackage package, BRALEFEN_DataType dataType, params string[] playersIds) {
		SendDataToPlayers (package.GetBytes (), dataType, playersIds);
	}
	
	public void SendDataToPlayers(byte[] buffer, BRALEFEN_DataType dataType, params string[] playersIds) {
		this.NetworkInterface.NI_SendDataToPlayers(buffer, dataType, playersIds);
	}
	
	public void Disconnect() {
		this.NetworkInterface.NI_Disconnect();

		// The state is read here, before SendDisconnectAction replaces _CurrentRoom with a new
		// room.
		if(_CurrentRoom.State == BRALEFEN_RoomState.CREATED || _CurrentRoom.State == BRALEFEN_RoomState.SEARCH) {
			StopRoomSearch();
		}

		SendDisconnectAction();
	}

	private void OnRoomCreated(BRALEFEN_PlayerTemplate player) {
		_CurrentRoom.State = BRALEFEN_RoomState.CREATED;

		// Host side: the creator's own player takes the stored name and info and becomes the
		// room's first player.
		_playerId = player.id;
		player.SetInfo(_playerName, _playerInfo, true);

		CurrentRoom.AddPlayer(player);
	}

	private void BRALEFEN_PlayerConnected(BRALEFEN_PlayerTemplate player) {
		Debug.Log("BRALEFEN_PlayerConnected: " + player.id);
	}

	public void BRALEFEN_PlayerConnectedWithInfo(BRALEFEN_PlayerTemplate player) {
		Debug.Log("BRALEFEN_PlayerConnectedWithInfo: " + player.id);

		// Copies the players so the newcomer is added to the copy. For example, a host and one
		// client plus the newcomer give a three-player list to UpdateRoom.
		List<BRALEFEN_PlayerTemplate> players = new List<BRALEFEN_PlayerTemplate> (CurrentRoom.Players);
		players.Add (player);

		BRALEFEN_OnRoomConnected (CurrentRoom.size, CurrentRoom.info, players, player.id);

		// Broadcast runs after the room update, so the newcomer is among the recipients.
		BroadcastRoomUpdate (player.id, true);
	}
	
	private void BRALEFEN_PlayerDisconnected(string playerId) {
		// BRALEFEN_RoomDisconnected ignores the players argument and rebuilds from CurrentRoom.Players
		// after removing the player.
		BRALEFEN_RoomDisconnected (this.CurrentRoom.size, this.CurrentRoom.info, this.CurrentRoom.Players, playerId);
		BroadcastRoomUpdate (playerId, false);
	}

	private void BRALEFEN_ConnectedToServer(BRALEFEN_PlayerTemplate player) {
		_playerId = player.id;
		player.SetInfo(_playerName, _playerInfo, false);

		// Client side: announces itself to the host with a reliable PLAYER_CONNECTED package
		// carrying its name and info.
		BRALEFEN_PlayerConnectedPackage package = new BRALEFEN_PlayerConnectedPackage (player);
		SendDataToServer (package, BRALEFEN_DataType.Reliable);
	}
	
	private void BRALEFEN_OnDisconnectedFromServer() {
		SendDisconnectAction ();
	}

	public void BRALEFEN_RoomDisconnected(int size, byte[] info, List<BRALEFEN_PlayerTemplate> players, string playerId) {
		// Looked up before removal so the disconnect action can still receive the departing
		// player.
		BRALEFEN_PlayerTemplate player = this.CurrentRoom.GetPlayerById (playerId);
		this.CurrentRoom.RemovePlayerById (playerId);
		this.CurrentRoom.UpdateRoom (size, info, this.CurrentRoom.Players);

		this.BRALEFEN_RoomDisconnectedAction (player);
	}

	public void BRALEFEN_OnRoomConnected(int size, byte[] info, List<BRALEFEN_PlayerTemplate> players, string playerId) {
		this.CurrentRoom.UpdateRoom (size, info, players);
		BRALEFEN_RoomConnectedAction (this.CurrentRoom.GetPlayerById(playerId));

		// If the updated room is in GAME_STARTED, listeners are told the game began and the host
		// registration is dropped.
		if (this.CurrentRoom.State == BRALEFEN_RoomState.GAME_STARTED) {
			BRALEFEN_GameStartedAction.Invoke();
			this.NetworkInterface.NI_UnregisterHost();
		}
	}
	
	private void OnDataReceived(byte[] data) {
		BRALEFEN_NetworkPackage package = new BRALEFEN_NetworkPackage (data);

		// Service packages are consumed here, and only other packages reach game handlers.
		if(!BRALEFEN_ServicePackagesParser.Parse(package)) {
			this.BRALEFEN_DataReceivedAction (package);
		}
	}

	public string PlayerId {
		get {
			return _playerId;
		}
	}

	/// <summary>
	/// Resolves through PlayerId, which stays empty until a room is created or a server connection
	/// is made.
	/// </summary>
	public BRALEFEN_PlayerTemplate CurrentPlayer {
		get {
			return this.CurrentRoom.GetPlayerById(this.PlayerId);
		}
	}

	private void SendDisconnectAction() {
		// The reset comes before the action, so handlers see an empty room.
		_CurrentRoom = new BRALEFEN_Room();
		
		BRALEFEN_DisconnectedAction.Invoke ();

		UnSubscribeFromActions ();
	}

	private void DefineInterface(BRALEFEN_ConnectionType type) {
		if(this.NetworkInterface != null) {
			UnSubscribeFromActions ();
		}

		switch (type) {
		case BRALEFEN_ConnectionType.Bluetooth:
			this.NetworkInterface = BRALEFEN_Android_BluetoothInterface.instance;
			break;
		case BRALEFEN_ConnectionType.WiFi:
			this.NetworkInterface = BRALEFEN_WiFi.instance;
			break;
		}

		SubscribeToActions ();
	}

	private void SubscribeToActions() {
		this.NetworkInterface.NI_OnRoomCreated += OnRoomCreated;
		this.NetworkInterface.NI_OnPlayerConnected += BRALEFEN_PlayerConnected;
		this.NetworkInterface.NI_OnPlayerDisconnected += BRALEFEN_PlayerDisconnected;
		this.NetworkInterface.NI_OnConnectedToServer += BRALEFEN_ConnectedToServer;
		this.NetworkInterface.NI_OnDisconnectedFromServer += BRALEFEN_OnDisconnectedFromServer;
		this.NetworkInterface.NI_OnDataReceived += OnDataReceived;
	}

	private void UnSubscribeFromActions() {
		this.NetworkInterface.NI_OnRoomCreated -= OnRoomCreated;
		this.NetworkInterface.NI_OnPlayerConnected -= BRALEFEN_PlayerConnected;
		this.NetworkInterface.NI_OnPlayerDisconnected -= BRALEFEN_PlayerDisconnected;
		this.NetworkInterface.NI_OnConnectedToServer -= BRALEFEN_ConnectedToServer;
		this.NetworkInterface.NI_OnDisconnectedFromServer -= BRALEFEN_OnDisconnectedFromServer;
		this.NetworkInterface.NI_OnDataReceived -= OnDataReceived;
	}

	private void BroadcastRoomUpdate(string playerId, bool IsPlayerConnected) {
		List<string> players = new List<string> ();
		
		foreach(BRALEFEN_PlayerTemplate player in CurrentRoom.Players) {
			// Skips the host so the update goes only to client devices.
			if(!player.IsServer) {
				players.Add (player.id);
			}
		}		
		
		BRALEFEN_RoomUpdatePackage package = new BRALEFEN_RoomUpdatePackage (playerId, IsPlayerConnected);
		BRALEFEN_NetworkManager.instance.SendDataToPlayers(package, BRALEFEN_DataType.Reliable, players.ToArray());
	}
}
