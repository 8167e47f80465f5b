/*
 * Builds the login payload: a device id, the screen size, an OS code and the OS version, the
 * game-service id, Facebook id and email, and the current coin balance. It is marked as needing no
 * authentication.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_Login : WS_BasePackage
{
    public const string PackId = "Login";
	
	
    public WS_Login () : base(WS_Login.PackId) 
    {
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();

		// On Android at SDK level 23 or higher, the id is the Google Analytics client id.
		// Everywhere else it is Unity's deviceUniqueIdentifier.
		if(Application.platform == RuntimePlatform.Android) {
			if(AndroidNativeUtility.SDKLevel >= 23) {
				data.Add("device_id", GoogleAnalytics.Client.ClientID);
			} else {
        		data.Add("device_id", SystemInfo.deviceUniqueIdentifier);
			}
		}
		else {
			data.Add("device_id", SystemInfo.deviceUniqueIdentifier);
		}

        data.Add("device_height", Screen.height);
        data.Add("device_width", Screen.width);				
			
		// OS codes are 1 for iOS and 2 for Android. The editor and every other platform keep 0.
		int currentOS = 0;
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				currentOS = 2;
				break;			
			case RuntimePlatform.IPhonePlayer:
				currentOS = 1;
				break;			
		}
		
		data.Add("device_os", currentOS);
        data.Add("device_os_version", SystemInfo.operatingSystem);			
		
		data.Add("social_id", ST_GameServiceManager.UserId);		
		data.Add("facebook_id", ST_Facebook.UserId);		
		data.Add("email", ST_GameServiceManager.UserMail);		
		
		data.Add("coins", Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
		
        return data;
    }
	
	 public override bool AuthenticationRequired 
	{
        get
        {
            return false;
        }
    }
	
}
