/// <summary>
/// Serializes a player as id, name and info under PLAYER_CONNECTED. The byte[] constructor reads
/// them back in that order and hands the rebuilt player straight to BRALEFEN_NetworkManager.
/// </summary>
public class BRALEFEN_PlayerConnectedPackage : BRALEFEN_NetworkPackage
{
	public BRALEFEN_PlayerConnectedPackage(BRALEFEN_PlayerTemplate player) : base (BRALEFEN_ServiceIds.PLAYER_CONNECTED)
	{
		WriteValue (player.id);
		WriteValue (player.name);
		WriteArray (player.info);
	}

	public BRALEFEN_PlayerConnectedPackage(byte[] data) : base(data)
	{
		string id = ReadValue<string> ();
		string name = ReadValue<string> ();
		byte[] info = ReadArray<byte> ();
		BRALEFEN_PlayerTemplate player = new BRALEFEN_PlayerTemplate (id, name, info);
		BRALEFEN_NetworkManager.instance.BRALEFEN_PlayerConnectedWithInfo (player);
	}
}
