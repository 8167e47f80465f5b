/*
 * Holds one daily bonus template per row of the daily bonus sheet, loaded in the constructor, each
 * with a coin amount from column B. Lookups take a zero-based index, or a one-based progress value
 * that is shifted down by one.
 */
using System.Collections.Generic;
using UnityEngine;


//////
/// \brief Конфиг ежедневного бонуса
///
public class DailyBonusConfig : NonMonoSingleton<DailyBonusConfig> {
	
    //Содержит шаблоны для дней прогресса
	private List<DailyBonusTemplate> _Days = new List<DailyBonusTemplate>();
    
    //конструктор
	public DailyBonusConfig() {
		LoadDailyBonusConfig();
	}
    
	public DailyBonusTemplate GetDailyBonusTplByProgress(int progress) {
		// Progress counts from 1: progress 3 returns the template at index 2.
		return GetDailyBonusTpl(progress - 1);
	}

	public DailyBonusTemplate GetDailyBonusTpl(int index) {
		
		// An index at or past the count logs a warning and returns a new empty template.
		if(_Days.Count > index ) {
			return _Days[index];
		}
		Debug.LogWarning("Day with index: "+index +" not found");
		return new DailyBonusTemplate();
	}	
	
	private void LoadDailyBonusConfig() {
		
		GDCellRange dayNumberCR = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> daysNumber = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, dayNumberCR, GameConfig.DAILY_BONUS_SHEET_NAME);
		
		int k = 2;		
		foreach(string dayNumber in daysNumber) {
			DailyBonusTemplate newDay = new DailyBonusTemplate();
			// IndexOf returns the first match, so rows with equal day numbers all get the Index of
			// the first such row.
			newDay.Index = daysNumber.IndexOf(dayNumber);
			GDCell coinCell = new GDCell("B"+k);
			newDay.Coins = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, coinCell, GameConfig.DAILY_BONUS_SHEET_ID);
            
			_Days.Add(newDay);
			k = k + 1;
		}
	}
}
