/*
 * Tells the server which refunds the client has applied, by sending their integer ids under "ids".
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_ConfirmRefunds : WS_BasePackage
{
    public const string PackId = "ConfirmRefunds";
	
	
	private List<int> _RefundedIds;
	
    public WS_ConfirmRefunds (List<int> refundedIds) : base(WS_ConfirmRefunds.PackId) 
    {
		_RefundedIds = refundedIds;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		// The caller's list is kept by reference and copied to an array only here, so ids added to
		// it before the data is generated are included.
		data.Add("ids", _RefundedIds.ToArray());	
		
        return data;
    }
}
