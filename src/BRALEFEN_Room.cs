/*
 * The local multiplayer room this device is in: its size (players needed to start), free info
 * bytes, its players and its state. UpdateRoom takes the room as the host announces it; the room
 * counts as started once it holds as many players as its size.
 */
using System.Collections.Generic;

public class BRALEFEN_Room
{
	public BRALEFEN_RoomState State = BRALEFEN_RoomState.EMPTY;
	public int size;
	public byte[] info = new byte[0];
	public List<BRALEFEN_PlayerTemplate> Players = new List<BRALEFEN_PlayerTemplate>();

	public BRALEFEN_Room()
	{
	}

	public BRALEFEN_Room(int size, byte[] info)
	{
		this.size = size;
		this.info = info;
	}

	public void AddPlayer(BRALEFEN_PlayerTemplate player)
	{
		Players.Add(player);
	}

	public BRALEFEN_PlayerTemplate GetPlayerById(string id)
	{
		return Players.Find(p => p.id == id);
	}

	public void RemovePlayerById(string id)
	{
		Players.RemoveAll(p => p.id == id);
	}

	/// <summary>
	/// Copies the list first, because callers may pass this room's own Players.
	/// </summary>
	public void UpdateRoom(int size, byte[] info, List<BRALEFEN_PlayerTemplate> players)
	{
		this.size = size;
		this.info = info;
		Players = new List<BRALEFEN_PlayerTemplate>(players);
		State = (size > 0 && Players.Count >= size) ? BRALEFEN_RoomState.GAME_STARTED : BRALEFEN_RoomState.CONNECTED;
	}
}
