/*
 * Loads track blocks from the config spreadsheet at construction, keyed by the column A id. Each
 * row gives a token, the first and last track index, the stars needed to open it, a price, a
 * coming-soon flag, a store product id and a price string. Each row's product id and price string
 * is registered with the billing manager as it is read, before the block is stored. Blocks can
 * then be fetched by id, by product id through a linear scan, or as a freshly copied list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackBlocksConfig : NonMonoSingleton<TrackBlocksConfig>  
{
	
	private Dictionary<string,TrackBlockTemplate> _Blocks = new Dictionary<string, TrackBlockTemplate>();
	
	public TrackBlocksConfig()
	{
		LoadBlockConfig();
	}
	
	public TrackBlockTemplate GetTrackBlockTemplate(string blockId)
	{
		if(_Blocks.ContainsKey(blockId))
		{
			return _Blocks[blockId];	
		}
		else
		{				
			Debug.Log("Track " + blockId + "not found");
			return new TrackBlockTemplate();
		}
	}
	
	
	/// <summary>
	/// Scans in dictionary order and returns the first block whose ProductId matches, or null when
	/// none does.
	/// </summary>
	public TrackBlockTemplate GetBlockByProductId(string ProductId)
	{
		foreach(KeyValuePair<string, TrackBlockTemplate> entry in _Blocks)
		{
			TrackBlockTemplate tpl = entry.Value;
			if(tpl.ProductId.Equals(ProductId))
			{
				return tpl;
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Builds a new list on every get, so changing the list leaves _Blocks untouched, though the
	/// templates inside are shared.
	/// </summary>
	public List<TrackBlockTemplate> BlocksList
	{
		get
		{
			List<TrackBlockTemplate> All = new List<TrackBlockTemplate>();
			foreach (KeyValuePair<string, TrackBlockTemplate> entry in _Blocks)
			{
				All.Add(entry.Value);
			}
			return All;
		}
		
	}
	
	public Dictionary<string,TrackBlockTemplate> Blocks
	{
		get
		{
			return _Blocks;	
		}
	}
	
	private void LoadBlockConfig()
	{
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		// The id list is fetched by the sheet name "TrackBlock", while the cells below use a
		// numeric sheet id. Row numbers pair ids with cell values only when both refer to the same
		// sheet.
		List<string> IDs = GoogleDocAPI.GetList<string>("Stickman Trials Config", range, "TrackBlock");
		
		int count = 2;
		
		foreach(string id in IDs) 
		{	
			TrackBlockTemplate tpl = new TrackBlockTemplate();
			
			tpl.Id =  id;
			
			GDCell cell  = new GDCell ("B" + count.ToString ());
			tpl.Token  = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1876743236);

			
			cell  = new GDCell ("C" + count.ToString ());
			tpl.FirstTrackIndex = GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell, 1876743236);
			
			cell  = new GDCell ("D" + count.ToString ());
			tpl.LastTrackIndex = GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell, 1876743236);
			
			cell  = new GDCell ("E" + count.ToString ());
			tpl.StarsToOpen = GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell, 1876743236);
			
			cell  = new GDCell ("F" + count.ToString ());
			tpl.Price = GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell, 1876743236);

			cell  = new GDCell ("G" + count.ToString ());
			string ComingSoon = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1876743236);
			
			// Only the exact lowercase "yes" marks a block as coming soon; "Yes", blank or any
			// other text gives false.
			if(ComingSoon.Equals("yes"))
			{
				tpl.IsComingSoon = true;
			}
			else
			{
				tpl.IsComingSoon = false;
			}

			cell  = new GDCell ("H" + count.ToString ());
			tpl.ProductId = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1876743236);

			cell  = new GDCell ("I" + count.ToString ());
			tpl.ProcutPrice = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1876743236);

   
			// Registered for every block regardless of currency, unlike the IAP-only filter used
			// for products.
			Singletone<ST_BillingManager>.Instance.RegisterTmpPriceForProduct(tpl.ProductId , tpl.ProcutPrice);
			// A duplicate id makes Add throw and ends the load.
			_Blocks.Add(tpl.Id.ToString(), tpl);
			
			count ++;
		}
		
		
	}
	
	
}//end of class
