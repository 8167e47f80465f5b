/*
 * Reports to the server that an ad failed to show. The constructor stores the ad kind and the
 * network name, and GenerateData writes them as the "ads" and "type" fields of the AdsFailed
 * package.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_AdFailed : WS_BasePackage
{
    public const string PackId = "AdsFailed";	
	public string _AdNetworkName = "Undefined";
	/// <summary>
	/// Meant to hold one of the type constants below, but the constructor overwrites it with
	/// whatever int the caller passes, without checking it.
	/// </summary>
	private int _Type = VIDEO_ADS_TYPE;
    public const int VIDEO_ADS_TYPE = 1;
    public const int INTERSTISIAL_ADS_TYPE = 2;
    public WS_AdFailed (int type, string adNetworkName) : base(WS_AdFailed.PackId) 
	{
		_Type = type;
		_AdNetworkName = adNetworkName;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();	
		data.Add("ads", _AdNetworkName);	
		data.Add("type", _Type);	
        return data;
    }
}
