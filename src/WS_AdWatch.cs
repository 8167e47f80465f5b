/*
 * Reports a watched ad to the server, with the same payload as the failed-ad package: "ads" holds
 * the network name and "type" holds 1 for video or 2 for interstitial.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_AdWatch : WS_BasePackage
{
    public const string PackId = "AdsWatch";
	
	public string _AdNetworkName = "Undefined";
	private int _Type = VIDEO_ADS_TYPE;
	
	public const int VIDEO_ADS_TYPE = 1;
    public const int INTERSTISIAL_ADS_TYPE = 2;
	
    /// <summary>
    /// Both values are stored as given, and GenerateData reads them later, at send time.
    /// </summary>
    public WS_AdWatch (int type, string adNetworkName) : base(WS_AdWatch.PackId) 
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
