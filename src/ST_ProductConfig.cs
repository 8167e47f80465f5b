/*
 * Builds the product catalogue from a fixed sheet of the config spreadsheet when the singleton is
 * constructed, keyed by the id in column A. Each row yields an item, a quantity, a token, a
 * currency type and a display price string. After loading, a list copy of the dictionary values is
 * made. Every product whose currency is IAP then has its price string passed to the billing
 * manager as a temporary price, so that singleton is reached during this constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ST_ProductConfig : NonMonoSingleton<ST_ProductConfig> 
{
	
	private Dictionary<string,ST_ProductTemplate> _products  = new Dictionary<string, ST_ProductTemplate>();
	private List<ST_ProductTemplate> _productsList  = new List<ST_ProductTemplate>();
	
	public ST_ProductConfig()
	{
		LoadConfig();
	}
	
	/// <summary>
	/// Unlike the template lookups in the other configs, a missing id logs and returns null, so
	/// callers must check the result or call HasProduct first.
	/// </summary>
	public ST_ProductTemplate GetProductTemplate(string productId)
	{
		if(_products.ContainsKey(productId))
		{
			return _products[productId];	
		}
		else
		{				
			Debug.Log("Product " + productId + "not found");
			return null;
		}
	}
	
	public bool HasProduct(string productId)
	{
		if(_products.ContainsKey(productId))
		{
			return true;	
		}
		else
		{				
			return false;
		}
	}
	
	public Dictionary<string,ST_ProductTemplate> Products
	{
		get
		{
			return _products;	
		}
	}
	
	
	public List<ST_ProductTemplate> ProductsList
	{
		get
		{
			return _productsList;	
		}
	}
	
	private void LoadConfig()
	{
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		List<string> IDs = GoogleDocAPI.GetList<string>("Stickman Trials Config", range, 1471612536);
		
		int count = 2;
		
		foreach(string id in IDs) 
		{	
			ST_ProductTemplate tpl = new ST_ProductTemplate();
			
			tpl.Id =  id;
			
			GDCell cell  = new GDCell ("B" + count.ToString ());
			// Column B is read as an int and cast to ST_Item, so it holds the numeric enum value,
			// not a name. An undefined number is cast without error.
			tpl.ItemID = (ST_Item)GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell,  1471612536);

			
			cell  = new GDCell ("C" + count.ToString ());
			tpl.Quantity = GoogleDocAPI.GetValue<int>("Stickman Trials Config", cell, 1471612536);
			
			cell  = new GDCell ("D" + count.ToString ());
			tpl.Token  = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1471612536);
			

			ST_CurrencyType type;
			cell  = new GDCell ("F" + count.ToString ());
			// Column F, in contrast, must hold an ST_CurrencyType member name; Enum.Parse throws
			// on anything else.
			type = (ST_CurrencyType)System.Enum.Parse(typeof(ST_CurrencyType) ,GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1471612536)) ;
			tpl.CurrencyType = type;
			
			
			cell  = new GDCell ("E" + count.ToString ());
			tpl.StringPrice = GoogleDocAPI.GetValue<string>("Stickman Trials Config", cell, 1471612536);
			
			
			// A duplicate id throws here and ends the load.
			_products.Add(tpl.Id,tpl);
			
			count ++;
		}
		
		
		_productsList.Clear();
		// The list follows the dictionary's enumeration order, which Dictionary does not promise
		// to match row order.
		_productsList.AddRange(_products.Values);
		
		foreach(ST_ProductTemplate iapProductTpl in _productsList)
		{
			if(iapProductTpl.CurrencyType == ST_CurrencyType.IAP)
			{
				Singletone<ST_BillingManager>.Instance.RegisterTmpPriceForProduct(iapProductTpl.Id , iapProductTpl.StringPrice);
			}
		}
	}
	
}//end of class
