/*
 * Packs the current room under ROOM_UPDATE, together with the player who joined or left. The
 * byte[] constructor reads the fields back and reports them to BRALEFEN_NetworkManager as a
 * connect or a disconnect. The read order in the second constructor must match the write order in
 * the first exactly. Any change to one side has to be mirrored on the other.
 */
using System.Collections.Generic;

public class BRALEFEN_RoomUpdatePackage : BRALEFEN_NetworkPackage
{
	public BRALEFEN_RoomUpdatePackage(string playerId, bool IsPlayerConnected) : base (BRALEFEN_ServiceIds.ROOM_UPDATE)
	{
		BRALEFEN_Room room = BRALEFEN_NetworkManager.instance.CurrentRoom;

		WriteValue (room.size);
		WriteArray (room.info);
		// The count comes before the players so the reader knows how many triples follow. With two
		// players, the count 2 is followed by two id/name/info triples.
		WriteValue (room.Players.Count);
		foreach (BRALEFEN_PlayerTemplate player in room.Players) {
			WriteValue (player.id);
			WriteValue (player.name);
			WriteArray (player.info);
		}
		// The changed player's id and the flag follow the player list, so they are read only after
		// the loop.
		WriteValue (playerId);
		WriteValue (IsPlayerConnected);
	}

	public BRALEFEN_RoomUpdatePackage(byte[] data) : base(data)
	{
		int size = ReadValue<int> ();
		byte[] info = ReadArray<byte> ();
		List<BRALEFEN_PlayerTemplate> players = new List<BRALEFEN_PlayerTemplate> ();
		int playerQuantity = ReadValue<int> ();
		for (int i = 0; i < playerQuantity; i++) {
			string _id = ReadValue<string> ();
			string _name = ReadValue<string> ();
			byte[] _info = ReadArray<byte> ();
			BRALEFEN_PlayerTemplate _player = new BRALEFEN_PlayerTemplate (_id, _name, _info);
			players.Add (_player);
		}
		string _playerId = ReadValue<string> ();
		bool isConnected = ReadValue<bool> ();

		// The flag chooses the manager method: true reports a join, false a departure.
		if (isConnected)
			BRALEFEN_NetworkManager.instance.BRALEFEN_OnRoomConnected (size, info, players, _playerId);
		else
			BRALEFEN_NetworkManager.instance.BRALEFEN_RoomDisconnected (size, info, players, _playerId);
	}
}
