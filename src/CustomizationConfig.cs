/*
 * Reads customization templates from the customization sheet on Awake, keeps the object across
 * scene loads, and serves lookups by id. Each row gives an id in column A, a part name in B that
 * is parsed into CustomizationPart, and a position in C. The templates are sorted before they go
 * into the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomizationConfig : SA_Singleton<CustomizationConfig> {

	private Dictionary <string, CustomizationTemplate> _customizations = new Dictionary<string, CustomizationTemplate>();

	void Awake() {

		DontDestroyOnLoad(gameObject);
		LoadCustomizationConfigs();
	}

	public void LoadCustomizationConfigs() {

		List<CustomizationTemplate> list = new List<CustomizationTemplate>();

		GDCellRange col = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> keys = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, col, GameConfig.CUSTOMIZATION_SHEET_NAME);
		int k = 2;

		foreach(string key in keys) {
			// Enum.Parse throws ArgumentException for a part name that is not a CustomizationPart
			// member.
			CustomizationPart part = (CustomizationPart) Enum.Parse(typeof(CustomizationPart), 
			                                                        GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, new GDCell("B" + k), GameConfig.CUSTOMIZATION_SHEET_ID)
			                                                        );
			int position = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, new GDCell("C" + k), GameConfig.CUSTOMIZATION_SHEET_ID);
			CustomizationTemplate tpl = new CustomizationTemplate(key, position, part);
			list.Add(tpl);
			k = k + 1;
		}
		// The default comparer uses the template's own comparison, so the dictionary is filled in
		// sorted order rather than in sheet order.
		list.Sort();
		foreach(CustomizationTemplate itm in list) {
			// The dictionary is not cleared first, so calling this public method again on the same
			// sheet throws ArgumentException at the first repeated id.
			_customizations.Add(itm.Id, itm);
		}
		
	}

	public CustomizationTemplate GetTemplate(string ID) {
		// The indexer throws KeyNotFoundException for an unknown id; there is no empty fallback
		// here.
		return _customizations[ID];
	}

	public Dictionary <string, CustomizationTemplate> Customizations {
		get { return _customizations; }
	}

}
