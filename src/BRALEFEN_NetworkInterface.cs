/*
 * A local multiplayer transport as BRALEFEN_NetworkManager drives it: room creation and search,
 * sending bytes, and the actions it raises for room, player, connection and data events.
 */
using System;

public interface BRALEFEN_NetworkInterface
{
	Action<BRALEFEN_PlayerTemplate> NI_OnRoomCreated { get; set; }
	Action<BRALEFEN_PlayerTemplate> NI_OnPlayerConnected { get; set; }
	Action<string> NI_OnPlayerDisconnected { get; set; }
	Action<BRALEFEN_PlayerTemplate> NI_OnConnectedToServer { get; set; }
	Action NI_OnDisconnectedFromServer { get; set; }
	Action<byte[]> NI_OnDataReceived { get; set; }

	void NI_Disconnect();
	void NI_UnregisterHost();
	void NI_CreateRoom();
	void NI_StartRoomSearch(bool ConnectToFirstAvailable);
	void NI_StopRoomSearch();
	void NI_SendDataToServer(byte[] buffer, BRALEFEN_DataType dataType);
	void NI_SendDataToAll(byte[] buffer, BRALEFEN_DataType dataType);
	void NI_SendDataToPlayers(byte[] buffer, BRALEFEN_DataType dataType, string[] playersIds);
}
