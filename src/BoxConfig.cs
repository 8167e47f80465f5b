/*
 * Loads box templates from a worksheet and picks boxes, and items inside them, at random by
 * weight. Awake keeps the object across scene loads and reads records until the first empty id.
 * Each record has a level range, a chance and a key/value item list. GetBoxForLevel and
 * TryGetBoxForLevel choose among the boxes whose range covers a level, and GetRandomItem chooses
 * an item inside one box. All three use the same cumulative lookup table.
 */
using UnityEngine;
using System.Collections.Generic;


public class BoxConfig : SA_Singleton<BoxConfig> {
    
	private Dictionary<string, BoxTemplate> _boxes = new Dictionary<string, BoxTemplate>();


    private const int DOC_ID = 211631047;

	void Awake() {
		DontDestroyOnLoad(gameObject);
        LoadBoxConfigs();
	}	

	private void LoadBoxConfigs() {
        
		GDCell idCell = new GDCell(1, 2);
		string id = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, idCell, DOC_ID);
        
		// Records sit two rows apart, starting at row 2; the loop ends at the first id cell that
		// reads as an empty string.
		while(!id.Equals(string.Empty)) {
			int levelFrom = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, new GDCell(idCell.col+1, idCell.row), DOC_ID);
			int levelTo = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, new GDCell(idCell.col+2, idCell.row), DOC_ID);
			int chance = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, new GDCell(idCell.col+3, idCell.row), DOC_ID);
			BoxTemplate newBox = new BoxTemplate(id, chance, levelFrom, levelTo);

			// The items are read as a dictionary range that runs along the record's row from its
			// fifth column.
			GDCellRange itemsRange = new GDCellRange(new GDCell(idCell.col+4, idCell.row).key, GDRanageDirection.Row);
			GDCellDictionaryRange dir = new GDCellDictionaryRange(itemsRange, 0, 1);
			Dictionary<string, int> items = GoogleDocAPI.GetDictionary<string, int>(GameConfig.CONFIG_DOC, dir, DOC_ID);
			foreach (var pair in items) {
				newBox.AddItem(pair.Key, pair.Value);
			}

			// Dictionary.Add throws on a repeated box id.
			_boxes.Add(newBox.Id, newBox);
			idCell.row = idCell.row + 2;
			id = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, idCell, DOC_ID);   
		}        

	}

	public BoxTemplate GetBoxForLevel(int level) {

		int chanceSum = 0;
		List<BoxTemplate> boxesForLevel = new List<BoxTemplate>();
		foreach(KeyValuePair<string, BoxTemplate> pair in _boxes) {
			// Both bounds are inclusive, so level 5 matches a box with LevelFrom 1 and LevelTo 5.
			if(pair.Value.LevelFrom<=level && pair.Value.LevelTo>=level) {
				chanceSum+=pair.Value.Chance;
				boxesForLevel.Add(pair.Value);
			}
		}

		// A single matching box is returned without any roll, whatever its Chance.
		if (boxesForLevel.Count == 1) {
			return boxesForLevel[0];
		}

		// s maps a roll to a box index. With chances 30 and 70, s[0..29] is 0 and s[30..98] is 1,
		// so a roll n reads s[n-1] and picks the first box for n up to 30.
		int[] s = new int[chanceSum];
		int k = 0;
		int comp = 0;
		for (int i = 0; i < chanceSum-1; i++ ) {   
			if (i ==  boxesForLevel[k].Chance+comp) {    
				comp+=boxesForLevel[k].Chance;
				k++;
			}    
			s[i] = k;
		}
		// Random.Range with int arguments excludes the upper bound, so n runs from 1 to
		// chanceSum-1.
		int n = Random.Range(1, chanceSum);
		n = s[n-1];
		return boxesForLevel[n];
	}


	public BoxTemplate TryGetBoxForLevel(int level) {
		
		int chanceSum = 0;
		List<BoxTemplate> boxesForLevel = new List<BoxTemplate>();
		foreach(KeyValuePair<string, BoxTemplate> pair in _boxes) {
			if(pair.Value.LevelFrom<=level && pair.Value.LevelTo>=level) {
				chanceSum+=pair.Value.Chance;
				boxesForLevel.Add(pair.Value);
			}
		}
		
		if (boxesForLevel.Count == 1) {
			int r = Random.Range(1, 100);
			// r lies in 1..99; a box with Chance 30 is returned for r up to 30, and null is
			// returned otherwise.
			return r > boxesForLevel[0].Chance ? null : boxesForLevel[0];
		}
		
		if (boxesForLevel.Count == 0) {
			return null;
		}
		
		int[] s = new int[chanceSum];
		int k = 0;
		int comp = 0;
		for (int i = 0; i < chanceSum-1; i++ ) {   
			if (i ==  boxesForLevel[k].Chance + comp) {    
				comp+=boxesForLevel[k].Chance;
				k++;
			}    
			s[i] = k;
		}
		int n = Random.Range(1, chanceSum);
		n = s[n-1];
		// After the weighted pick, a second roll against the same box's Chance decides whether
		// that box or null is returned.
		int chanceRand = Random.Range(1, 100);
		return chanceRand > boxesForLevel[n].Chance ? null : boxesForLevel[n];
	}


	public string GetRandomItem(BoxTemplate box) {

		// A null box yields an empty string instead of a roll.
		if(box == null) {
			return string.Empty;
		}

		int chanceSum = 0;
		List<string> itemsId = new List<string>();
		// Item weights are the dictionary values; itemsId keeps the keys in the same order, so an
		// index read from s maps back to an item id.
		foreach(KeyValuePair<string, int> itemPair in box.Items) {
			chanceSum+=itemPair.Value;
			itemsId.Add(itemPair.Key);
		}
		
		int[] s = new int[chanceSum];
		int k = 0;
		int comp = 0;
		for (int i = 0; i < chanceSum-1; i++ ) {   
			if (i ==  box.Items[itemsId[k]] + comp) {    
				comp += box.Items[itemsId[k]];
				k++;
			}    
			s[i] = k;
		}
		int n = Random.Range(1, chanceSum);
		n = s[n-1];
		return itemsId[n];
	}
    
	public Dictionary<string, BoxTemplate> Boxes {
		get { return _boxes; }
	}

}
