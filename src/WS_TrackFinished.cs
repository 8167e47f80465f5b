/*
 * Submits a finished race's time for a track, tied to the game-services player id.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_TrackFinished : WS_BasePackage
{
    public const string PackId = "UserRace";
	
	
	private int _TrackNumber;
	private long _Time;
	
	
    public WS_TrackFinished (long time, int trackNumber) : base(WS_TrackFinished.PackId) 
	{
		_TrackNumber = trackNumber;
		_Time = time;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		if(UM_GameServiceManager.Instance.IsConnected) 
		{
			data.Add("user_id", UM_GameServiceManager.Instance.Player.PlayerId);
			data.Add("race_id", _TrackNumber);
			data.Add("time",    _Time);
		}
		
        return data;
    }
	
    /// <summary>
    /// Nothing is sent unless game services are connected. GenerateData checks again, so if the
    /// connection drops between the two checks the payload is empty.
    /// </summary>
    public override void Send () 
	{
		if(UM_GameServiceManager.Instance.IsConnected) 
		{
			base.Send ();
		}
    }
}
