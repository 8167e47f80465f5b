/*
 * Requests the game configuration with an empty payload, marked as needing no authentication, with
 * the timeout overridden to 5 in the base class's unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_GetConfig : WS_BasePackage
{
    public const string PackId = "GetConfig";
	private string _CountryCode;
	
    public WS_GetConfig () : base(WS_GetConfig.PackId) 
    {
    
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();

        return data;
    }
	
	
	public override bool AuthenticationRequired 
	{
        get
        {
            return false;
        }
    }
	
	public override int Timeout {
		get {
			return 5;
		}
	}
}
