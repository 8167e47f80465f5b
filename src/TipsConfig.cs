/*
 * Loads tips once at construction, one per id in column A from row 2 down, building each
 * TipTemplate from its id alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsConfig: NonMonoSingleton<TipsConfig> 
{

	private List<TipTemplate> _Tips = new List<TipTemplate>();

	public TipsConfig()
	{
		LoadTips();
	}

	public List<TipTemplate> Tips
	{
		get
		{
			return _Tips;	
		}
	}

	public TipTemplate RandomTip
	{
		get
		{
			// Random.Range with int arguments excludes the maximum, so the index runs from 0 to
			// Count-1. With no tips it yields 0 and the indexer throws.
			int rndIndex = Random.Range(0, _Tips.Count);
			return _Tips[rndIndex];

		}
	}

	void LoadTips()
	{
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		List<string> IDs = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, range, GameConfig.TIP_SHEET_NAME);

		foreach(string id in IDs) 
		{
			TipTemplate tpl = new TipTemplate(id);

			_Tips.Add(tpl);
		}
	}

}//end of class
