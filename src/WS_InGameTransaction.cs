/*
 * Reports a purchase made with in-game coins. GenerateData writes the transaction type as an int,
 * success as 1 or 0, and the coin balance at the moment the data is built. It then adds a nested
 * "params" dictionary whose keys depend on the type.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_InGameTransaction : WS_BasePackage
{
    public const string PackId = "InGameTransaction";
	
	
	private InGameTransaction _Transaction;
	
    public WS_InGameTransaction (InGameTransaction transaction) : base(WS_InGameTransaction.PackId) 
    {
		_Transaction = transaction;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("type", (int)_Transaction.Type);	
		// Convert.ToInt32 turns true into 1 and false into 0.
		data.Add("IsSucceed", System.Convert.ToInt32(_Transaction.IsSucceed));	
		// The balance is read when the package is generated, not when the transaction object was
		// created.
		data.Add("coins", Singletone<MoneyController>.Instance.CurrentMoneyQuantity);	
		
		Dictionary<string, object> paramsData = new Dictionary<string, object>();
		// Only the object that matches the type is read. For example, BikeUpgrade gives params
		// {BikeId, UpgradeStage}. A type not listed here still sends an empty "params".
		switch(_Transaction.Type)
		{
			case ST_InGameTransactionType.Bike:
				paramsData.Add("BikeId", _Transaction.Bike.Id);	
				break;
			case ST_InGameTransactionType.BikeUpgrade:
				paramsData.Add("BikeId", _Transaction.Bike.Id);	
				paramsData.Add("UpgradeStage", _Transaction.UpgradeLevel);	
				break;
			case ST_InGameTransactionType.Block:
				paramsData.Add("BlockId", _Transaction.TrackBlock.Id);	
				break;
			case ST_InGameTransactionType.Customization:
				paramsData.Add("CustomizationId", _Transaction.Customization.Id);	
				break;
			case ST_InGameTransactionType.StoreProduct:
				paramsData.Add("ShopId", _Transaction.StoreProduct.Id);	
				break;
		}
		data.Add("params", paramsData);	
		
        return data;
    }
}
