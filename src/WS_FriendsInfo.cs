/*
 * Sends the player's friend list from either Google game services or Facebook, chosen by the type
 * given to the constructor. Send passes to the base send only while the chosen service is
 * connected or logged in. GenerateData checks this again before it reads the user id and the
 * friend ids. If the two checks disagree, the payload holds only "type". A type that matches
 * neither constant fills nothing and sends nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_FriendsInfo : WS_BasePackage
{
    public const string PackId = "UserFriends";
	
	
	private int _Type = GOOGLE_FIRENDS;
	
    public const int GOOGLE_FIRENDS = 1;
    public const int FACEBOOK_FIRENDS = 2;
	
    public WS_FriendsInfo (int type) : base(WS_FriendsInfo.PackId)
	{
		_Type = type;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		
		// For example, type 2 with Facebook logged in gives user_id, friends_id and type 2.
		switch(_Type)
		{
			case GOOGLE_FIRENDS:
				if(UM_GameServiceManager.Instance.IsConnected) 
				{
					data.Add("user_id", UM_GameServiceManager.Instance.Player.PlayerId);
					data.Add("friends_id", UM_GameServiceManager.Instance.FriendsList);	
				}
				break;
			case FACEBOOK_FIRENDS:
				if(SPFacebook.Instance.IsLoggedIn)
				{
					data.Add("user_id", SPFacebook.Instance.UserId);
					data.Add("friends_id", SPFacebook.Instance.friendsIds);	
				}
				break;
		}
				
        // Added after the switch, so "type" is present in every payload, even an otherwise empty
        // one.
        data.Add("type", _Type);
        return data;
    }
	
    public override void Send () 
	{
		switch(_Type)
		{
			case GOOGLE_FIRENDS:
				if(UM_GameServiceManager.Instance.IsConnected) 	
				{
					base.Send ();
				}
				break;
			case FACEBOOK_FIRENDS:
				if(SPFacebook.Instance.IsLoggedIn)
				{
					base.Send ();	
				}
				break;
		}
    }
}
