/*
 * Wraps one refund entry from a server response, reading its id, product id and creation time from
 * a dictionary once, then exposing them read-only.
 */
using System;
using System.Collections.Generic;

public class ST_RefundedItem {

	private int _Id;
	private string _ProdcuctId;
	private long _TimeStamp;


	/// <summary>
	/// A missing key throws KeyNotFoundException.
	/// </summary>
	public ST_RefundedItem(Dictionary<string, object> itemInfo) {
		_Id = Convert.ToInt32(itemInfo["id"]);
		_ProdcuctId = Convert.ToString(itemInfo["product_id"]);
		_TimeStamp  = Convert.ToInt64(itemInfo["time_created"]);
	}


	public int Id {
		get {
			return _Id;
		}
	}


	public string ProdcuctId {
		get {
			return _ProdcuctId;
		}
	}
	

	public long TimeStamp {
		get {
			return _TimeStamp;
		}
	}
} 
