/*
 * Holds one challenge template per row of the daily challenge sheet, read in the constructor.
 * Column A gives the day number, and columns B through G give coins, minutes to next, helms, bike
 * id, bike level and coins to restore. Templates are looked up by zero-based index, either given
 * directly or taken from the player's daily challenge progress.
 */
using System.Collections.Generic;
using UnityEngine;


//////
/// \brief Конфиг дейли ченаллендж
///
public class DailyChallengeConfig : NonMonoSingleton<DailyChallengeConfig> {
	
    //Содержит шаблоны для дней челленджей
	private List<DailyChallengeTemplate> _Days = new List<DailyChallengeTemplate>();
    
    //конструктор
	public DailyChallengeConfig() {
		LoadDailyChallengeConfig();
	}
    
	public int GetDaylyDays() {
		return _Days.Count;
	}
    
	public DailyChallengeTemplate GetCurrentDailyChallengeTplByProgress(int progress) {
		// Unlike the daily bonus lookup, progress is used as the index unchanged, so progress 0
		// returns the first row.
		return GetDailyChallengeTpl(progress);
	}

	public DailyChallengeTemplate GetDailyChallengeTpl(int index) {
		
		// An index at or past the count logs a warning and returns a new empty template.
		if(_Days.Count > index ) {
			return _Days[index];
		}
		Debug.LogWarning("Day with index: "+index+" not found");
		return new DailyChallengeTemplate();
	}	
	
	public DailyChallengeTemplate GetCurrentDailyChallengeTpl {
		get { 
            // Read again from PlayerData on every access.
            return GetDailyChallengeTpl(Singletone<PlayerData>.Instance.DailyChallengeProgress);
		}
	}
	
	private void LoadDailyChallengeConfig() {
		
		GDCellRange dayNumberCR = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> daysNumber = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, dayNumberCR, GameConfig.DAILY_CHALLENGE_SHEET_NAME);
		
		// k is the sheet row; list positions follow sheet order, so the template from row 5 sits
		// at index 3.
		int k = 2;		
		foreach(string dayNumber in daysNumber) {
			DailyChallengeTemplate newChalleng = new DailyChallengeTemplate();
			// Convert.ToInt32 throws FormatException when column A holds text that is not an
			// integer, which stops loading at that row.
			newChalleng.DayNumber = System.Convert.ToInt32(dayNumber);
			GDCell coinCell = new GDCell("B"+k);
			newChalleng.CoinsQuantity = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, coinCell, GameConfig.DAILY_CHALLENGE_SHEET_ID);
			
			GDCell timeCell = new GDCell("C"+k);
			newChalleng.MinutesToNext = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, timeCell, GameConfig.DAILY_CHALLENGE_SHEET_ID);
			
			
			GDCell helmCell = new GDCell("D"+k);
			newChalleng.HelmsQuantity = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, helmCell, GameConfig.DAILY_CHALLENGE_SHEET_ID);


			GDCell bikeCell = new GDCell("E"+k);
			newChalleng.Bike = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, bikeCell, GameConfig.DAILY_CHALLENGE_SHEET_ID);
            
            GDCell bikeLvl = new GDCell("F" + k);
            newChalleng.BikeLevel = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, bikeLvl, GameConfig.DAILY_CHALLENGE_SHEET_ID);

			GDCell coinsToRestore = new GDCell("G"+k);
			newChalleng.CoinsToRestore = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, coinsToRestore, GameConfig.DAILY_CHALLENGE_SHEET_ID);
            
			_Days.Add(newChalleng);
			k = k + 1;
		}
	}
}
