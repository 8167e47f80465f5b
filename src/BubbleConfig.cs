/*
 * Loads three kinds of bubble text from the bubble sheet of the localization document when the
 * object wakes, and keeps the object across scene loads. Garage and track texts are kept as
 * ordered lists read from columns A and B. Unique texts go into a dictionary filled from column C.
 * Each loader first reads its column as a list through the sheet name to learn the row count, then
 * reads every row again as a single cell through the sheet id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleConfig : SA_Singleton<BubbleConfig> {


	/// <summary>
	/// Garage texts in sheet order: index 0 is row 2.
	/// </summary>
	private List <string> _bubblesGarage = new List<string>();

	private List <string> _bubblesTrack = new List<string>();

	private Dictionary <string, string> _bubblesUnique = new Dictionary<string, string>();


	void Awake() {
		DontDestroyOnLoad(gameObject);
		LoadGarageBubbleConfig();
		LoadTrackBubbleConfig();
		LoadUniqueBubbleConfig();
	}

	public int GarageBubbleQuantity() {
		return _bubblesGarage.Count;
	}
	
	public int TrackBubbleQuantity() {
		return _bubblesTrack.Count;
	}
	
	public int UniqueBubbleQuantity() {
		return _bubblesUnique.Count;
	}

	public void ShowAllGarageBubbles() {
		foreach (string key in _bubblesGarage) 
		{
			Debug.Log(key);
		}
	}

	public string GetGarageBubbleText(int i) {
		// An index at or past the end yields an empty string.
		if(i<_bubblesGarage.Count) {
			return _bubblesGarage[i];
		}
		return string.Empty;
	}

	public string GetUniqueBubbleTemplate(string key) {
		// An unknown key yields an empty string.
		if(_bubblesUnique.ContainsKey(key)){
			return _bubblesUnique[key];
		}
		return string.Empty;
	}

	private void LoadGarageBubbleConfig() {
		GDCellRange col = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> keys = GoogleDocAPI.GetList<string>(GameConfig.LOCALIZATION_DOC, col, GameConfig.BUBBLE_SHEET_NAME);
		int k = 2;
		// keys serves only for its Count; each text is read again from cell A{k}, where k starts
		// at row 2.
		for (int i = 0; i < keys.Count; i++) {
			GDCell singleGarageBubbleCell = new GDCell("A"+k);
			string singleGarageBubble = GoogleDocAPI.GetValue<string>(GameConfig.LOCALIZATION_DOC, singleGarageBubbleCell, GameConfig.BUBBLE_SHEET_ID);
			_bubblesGarage.Add(singleGarageBubble);
			k = k + 1;
		}
	}

	private void LoadTrackBubbleConfig() {
		GDCellRange col = new GDCellRange("B2", GDRanageDirection.Collumn);
		List<string> keys = GoogleDocAPI.GetList<string>(GameConfig.LOCALIZATION_DOC, col, GameConfig.BUBBLE_SHEET_NAME);
		int k = 2;
		for (int i = 0; i < keys.Count; i++) {
			GDCell singleTrackBubbleCell = new GDCell("B"+k);
			string singleTrackBubble = GoogleDocAPI.GetValue<string>(GameConfig.LOCALIZATION_DOC, singleTrackBubbleCell, GameConfig.BUBBLE_SHEET_ID);
			_bubblesTrack.Add(singleTrackBubble);
			k = k + 1;
		}
	}

	private void LoadUniqueBubbleConfig() {
		GDCellRange col = new GDCellRange("C2", GDRanageDirection.Collumn);
		List<string> keys = GoogleDocAPI.GetList<string>(GameConfig.LOCALIZATION_DOC, col, GameConfig.BUBBLE_SHEET_NAME);
		int k =2;
		// The key comes from the list entry and the value from the cell in the same column and
		// row; Dictionary.Add throws on a repeated key.
		foreach(string key in keys) {
			GDCell singleUniqueBubbleCell = new GDCell("C"+k);
			string singleUniqueBubble = GoogleDocAPI.GetValue<string>(GameConfig.LOCALIZATION_DOC, singleUniqueBubbleCell, GameConfig.BUBBLE_SHEET_ID);
			_bubblesUnique.Add(key, singleUniqueBubble);

			k = k + 1;
		}
	}
}
