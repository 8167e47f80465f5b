/*
 * Claims packages whose Id is between 9000 and 9999 as service packages and returns true, so the
 * manager holds them back from game handlers. Ids in that range that are not recognised are still
 * claimed.
 */
using UnityEngine;

public class BRALEFEN_ServicePackagesParser  {
	
	public BRALEFEN_ServicePackagesParser() {

	}
	
	public static bool Parse(BRALEFEN_NetworkPackage package) {
		if(package.Id >= 9000 && package.Id <= 9999) {			
			switch(package.Id) {
			case BRALEFEN_ServiceIds.ROOM_UPDATE:
				new BRALEFEN_RoomUpdatePackage(package.GetBytes());
				break;			

			case BRALEFEN_ServiceIds.PLAYER_CONNECTED:
				new BRALEFEN_PlayerConnectedPackage(package.GetBytes());
				break;			
			}
			
			return true;
		}
		
		return false;
	}
}

public class BRALEFEN_ServiceIds {
	public const int ROOM_UPDATE = 9000;
	public const int PLAYER_CONNECTED = 9001;
}
