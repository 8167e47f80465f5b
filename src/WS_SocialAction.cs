/*
 * Reports a social action as two ints. "network" takes one of the N_ constants, numbered 1 to 6.
 * "type" is 1 for share or 2 for view.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_SocialAction : WS_BasePackage
{
    public const string PackId = "SocialAction";
	
	public const int N_FACEBOOK = 1;
	public const int N_GOOGLE = 2;
	public const int N_TWITTER = 3;
	public const int N_INSTA = 4;
	public const int N_CREATIVE = 5;
    public const int N_TRIBE = 6;
	
	
	public const int ACTION_SHARE = 1;
	public const int ACTION_VIEW = 2;
	
	
	/// <summary>
	/// Both values are passed through unchecked, so callers must use the constants above.
	/// </summary>
	private int _Network;
	private int _Type;
	
    public WS_SocialAction (int network, int type) : base(WS_SocialAction.PackId) 
	{
		_Network = network;
		_Type = type;
    }

    public WS_SocialAction (WS_SocialType network, WS_SocialActionType type) : this((int)network, (int)type) {}

    public WS_SocialAction (SocialAction network, SocialEvent type) : this((int)network, (int)type) {}

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();	
		data.Add("network", _Network);	
		data.Add("type", _Type);	
		
        return data;
    }
}
