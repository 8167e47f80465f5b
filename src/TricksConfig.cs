/*
 * A scene-persistent component that, in Awake, loads trick ids and point values from the tricks
 * sheet and keys them by id. Each trick's display name comes from LocalizationController.instance,
 * using the id as the localization key, so that instance is used during this Awake. Lookups by
 * Tricks enum name or by raw string return a new empty template when the key is absent.
 * ShowAllTricks only logs what was loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class TricksConfig : SA_Singleton<TricksConfig> 
{
	private Dictionary<string,TrickTemplate> _tricks = new Dictionary<string,TrickTemplate>();
	
	public TricksConfig ()
	{
	}
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		LoadTricksConfig();
	}
	
	public void ShowAllTricks()
	{	
		foreach(TrickTemplate  trick in _tricks.Values)
		{	
			Debug.LogWarning(trick.ID);
			Debug.Log(trick.Name);
			Debug.Log(trick.Points);
		}
	}

	/// <summary>
	/// Tricks member names must equal the column A ids exactly for a match.
	/// </summary>
	public TrickTemplate GetTrickTemplate(Tricks trick)
	{
		if(_tricks.ContainsKey(trick.ToString()))
		{
			return _tricks[trick.ToString()];	
		}
		else
		{
			return new TrickTemplate();
		}
	}
	
	public TrickTemplate GetTrickTemplate(string trick)
	{
		if(_tricks.ContainsKey(trick))
		{
			return _tricks[trick];	
		}
		else
		{
			Debug.Log("Trick " + trick + "not found");
			return new TrickTemplate();
		}
	}
	
	void LoadTricksConfig()
	{	

		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		List<string> IDs = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, range, GameConfig.TRICKS_WORK_SHEET_NAME);
		int rowIndex = 2;
		foreach(string id in IDs)
		{
			
			TrickTemplate tpl = new TrickTemplate();
			tpl.ID = id;
		
			GDCell cell  = new GDCell ("B" + rowIndex.ToString ());
			tpl.Points  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, GameConfig.TRICKS_WORK_SHEET_ID);
			tpl.Name = LocalizationController.instance.GetLocalizedString(id);

			// A duplicate id makes Add throw, so later rows are not loaded.
			_tricks.Add(tpl.ID , tpl);

			rowIndex++;
		}	

	}

}//end of class
