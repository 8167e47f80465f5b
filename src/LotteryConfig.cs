/*
 * Loads lottery sector rows from the config spreadsheet once, when the singleton is constructed,
 * and serves them by position. Column A from row 2 down gives the ids. For each id the loop reads
 * columns B and C of the same row, so list index 0 holds spreadsheet row 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryConfig : NonMonoSingleton<LotteryConfig> 
{
	private List<LotteryTemplate> Sectors = new List<LotteryTemplate>();


	public LotteryConfig ()
	{
		LoadLotterySectorConfig ();
	}


	/// <summary>
	/// An index at or past Count logs a warning and returns a new default template instead of null,
	/// so callers get an object either way.
	/// </summary>
	public LotteryTemplate GetLotteryTpl (int index)
	{
		if(Sectors.Count > index)
		{
			return Sectors[index];	
		}
		
		Debug.LogWarning("Day with index: " + index + " not found");
		return new LotteryTemplate();
	}



	void LoadLotterySectorConfig()
	{
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		List<string> IDs = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, range, GameConfig.LOTTERY_SHEET_NAME);
		int rowIndex = 2;
		foreach(string id in IDs)
		{
			
			LotteryTemplate tpl = new LotteryTemplate();
			// Convert.ToInt32 throws on a non-numeric id cell, which aborts the whole load.
			tpl.id = System.Convert.ToInt32(id);
			
			GDCell cell  = new GDCell ("B" + rowIndex.ToString ());
            string LotteryReward = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.LOTTERY_SHEET_ID);
			// Column B must hold a LotteryRewardType member name exactly as declared, since
			// Enum.Parse here is case-sensitive and throws on anything else.
			tpl.LotteryReward = (LotteryRewardType)System.Enum.Parse(typeof(LotteryRewardType),LotteryReward);


			cell  = new GDCell ("C" + rowIndex.ToString ());
            tpl.LotteryRewardQuantity = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, GameConfig.LOTTERY_SHEET_ID);

			Sectors.Add(tpl);
			rowIndex++;
		}	
	}




}//end of class
