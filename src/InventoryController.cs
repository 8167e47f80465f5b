/*
 * Keeps one Item for each ST_Item enum value, created on Awake in a singleton that survives scene
 * loads. Adding or removing changes that item's count and then raises ActionInventoryUpdated so
 * listeners can refresh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InventoryController : Singletone<InventoryController>
{
	public static event Action ActionInventoryUpdated = () => {};
	
	public Dictionary<ST_Item, Item> _inventory = new Dictionary<ST_Item, Item>();
	
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
		load();
	}

	private void load()
	{

		foreach(ST_Item itemId in Enum.GetValues(typeof(ST_Item)))
		{
			var item = new Item(itemId);
			_inventory.Add(itemId, item);
		}
	}

	public void AddItemQuantity(ST_Item id, int quantity)
	{
        _inventory[id].ChangeCount(quantity);
		
		ActionInventoryUpdated();
	}
	
	public void RemoveItemQuantity(ST_Item id , int quantity)
	{
        _inventory[id].ChangeCount(-quantity);
		
		ActionInventoryUpdated();
	}
	
	/// <summary>
	/// Returns 0 for an id missing from the dictionary, while the add and remove methods index it
	/// directly and would throw KeyNotFoundException for such an id.
	/// </summary>
	public int GetItemQuantity(ST_Item id)
	{
		if(_inventory.ContainsKey(id))
			return _inventory[id].Quantity;
		
		return 0;
	}

}
