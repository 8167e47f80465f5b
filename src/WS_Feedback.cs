/*
 * Sends a free-text feedback message under the single key "message".
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_Feedback : WS_BasePackage
{
    public const string PackId = "Feedback";
	
	
	private string _Msg;
	
    public WS_Feedback (string msg) : base(WS_Feedback.PackId) 
    {
		_Msg = msg;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("message", _Msg);	
		
        return data;
    }
	
	 /// <summary>
	 /// Overridden to false so that this package is marked as needing no authentication, like the
	 /// login and config requests.
	 /// </summary>
	 public override bool AuthenticationRequired 
	{
        get
        {
            return false;
        }
    }
}
