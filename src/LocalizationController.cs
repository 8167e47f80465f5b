/*
 * Keeps the loaded language's strings and a font table for the whole session. Awake builds the
 * font table, takes the saved language or else the system language, and loads that language's
 * strings from a spreadsheet. Each load raises LocalizationUpdated, and label components listen to
 * it to refresh their text and fonts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;


public class LocalizationController : SA_Singleton<LocalizationController> {

	/// <summary>
	/// Starts with an empty delegate, so raising it with no subscribers does not throw.
	/// </summary>
	public static event Action LocalizationUpdated = delegate {};

	LangCode _currentLang;

 	Dictionary<string, string> localization = new Dictionary<string, string>();

	Dictionary<string, Dictionary<LangCode, string>> FontsCollections = new Dictionary<string, Dictionary<LangCode, string>>();
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		InitLocalization();
	}

	/// <summary>
	/// Adds a LabelLocalizator to the Text's object at runtime; the label shows the token once its
	/// Start runs.
	/// </summary>
	public static void LocalizaTextFiled(Text textFiled, string token)
	{
		LabelLocalizator labelLocalizator = textFiled.gameObject.AddComponent<LabelLocalizator>();
		labelLocalizator.SetTextFiled(textFiled);
		labelLocalizator.SetToken(token);
	}

	/// <summary>
	/// A missing key logs a warning and returns the token itself, so untranslated labels show their
	/// raw key.
	/// </summary>
	public string GetLocalizedString(string tocken)
	{
		if (localization.ContainsKey(tocken))
		{
			return localization[tocken];
		}
		else
		{
			Debug.LogWarning("No Localization found for **"+ tocken + "**, lang code: " + _currentLang);

			return tocken;
		}
	}

	/// <summary>
	/// Every "%" in the translation is replaced; for example, "Level %" with "4" gives "Level 4".
	/// </summary>
	public string GetLocalizedString(string tocken, string plaseholderValue)
	{
		string replaceString = GetLocalizedString(tocken);

		return replaceString.Replace("%", plaseholderValue);
	}

	public Font GetFont(Text textFiled)
	{
		string fontName = "undefined";
		if (textFiled != null && textFiled.font != null)
		{
			fontName = textFiled.font.name;
		}


		return GetFont(currentLang, fontName);
	}

	public Font GetFont(string fontname)
	{
		return GetFont(currentLang, fontname);
	}

	/// <summary>
	/// An unknown font name falls back to the default family. A known name needs an entry for the
	/// language, and both tables list all six codes.
	/// </summary>
	public Font GetFont(LangCode _lang, string fontname)
	{
		string targerFontName = "VERDANAB";
		if (FontsCollections.ContainsKey(fontname))
		{
			var dict = FontsCollections[fontname];
			targerFontName = dict[_lang];
		}
		return ResourcesManager.LoadFont(targerFontName);
	}

	public LangCode currentLang
	{
		get { return _currentLang; }
	}

	public string LocalizedCurrentTrackName
	{
		get
		{
			return GetLocalizedString("track") + " " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
		}
	}

	void InitLocalization()
	{
		// Keyed by a label's original font name and giving the font resource for each language; in
		// the first family only Russian maps to a different resource.
		Dictionary<LangCode, string> exo2 = new Dictionary<LangCode, string>();

		exo2.Add(LangCode.EN, "AGENCYR");
		exo2.Add(LangCode.RU, "AGENCYCYR");
		exo2.Add(LangCode.DE, "AGENCYR");
		exo2.Add(LangCode.FR, "AGENCYR");
		exo2.Add(LangCode.SP, "AGENCYR");
		exo2.Add(LangCode.IT, "AGENCYR");


		Dictionary<LangCode, string> verdana = new Dictionary<LangCode, string>();

		verdana.Add(LangCode.EN, "VERDANAB");
		verdana.Add(LangCode.RU, "VERDANAB");
		verdana.Add(LangCode.DE, "VERDANAB");
		verdana.Add(LangCode.FR, "VERDANAB");
		verdana.Add(LangCode.SP, "VERDANAB");
		verdana.Add(LangCode.IT, "VERDANAB");

		FontsCollections.Add("AGENCYR", exo2);
		FontsCollections.Add("VERDANAB", verdana);


		if(Singletone<PlayerData>.Instance.IsLangDefined)
		{
			FillLocalizationDict(Singletone<PlayerData>.Instance.SavedLangCode);
		}
		else
		{
			switch (Application.systemLanguage) 
			{ 
			case SystemLanguage.Russian: 
				FillLocalizationDict(LangCode.RU); 
				break; 
				
			case SystemLanguage.German: 
				FillLocalizationDict(LangCode.DE); 
				break; 
				
			case SystemLanguage.French: 
				FillLocalizationDict(LangCode.FR); 
				break; 
				
			case SystemLanguage.Spanish: 
				FillLocalizationDict(LangCode.SP); 
				break; 
				
			case SystemLanguage.Italian: 
				FillLocalizationDict(LangCode.IT); 
				break; 
				
			default: 
				FillLocalizationDict(LangCode.EN);
				break; 
				
			}
		}
	}
	
	
	/// <summary>
	/// Also stores the language as the player's saved code.
	/// </summary>
	public void FillLocalizationDict(LangCode lang)
	{
		_currentLang = lang;

		Singletone<PlayerData>.Instance.SavedLangCode = _currentLang;

		GDCellRange columnRange = new GDCellRange("B1");
		List<string> columns = GoogleDocAPI.GetList<string>(GameConfig.LOCALIZATION_DOC,columnRange, 0);
		
		GDCellRange rowRange = new GDCellRange("A2", GDRanageDirection.Collumn);
		// Header names are read from B1 onward, and the language's position among them plus one is
		// passed to the range keyed from A2. A language absent from the header gives IndexOf -1,
		// so 0 is passed.
		GDCellDictionaryRange range = new GDCellDictionaryRange(rowRange, columns.IndexOf(lang.ToString())+1 , 0 );
		localization = GoogleDocAPI.GetDictionary<string, string>(GameConfig.LOCALIZATION_DOC, range, 0);
		
		// Raised after the dictionary is replaced, so listeners read the new strings.
		LocalizationUpdated();
	}
}
