/*
 * A scene-persistent component that, in Awake, reads pop-up definitions from the config
 * spreadsheet and keys them by the id string in column A. Each row supplies a title, text, image,
 * corner image, a button count in F, up to three button text/colour pairs in G–L, and a priority
 * in M. Lookups accept either a PopUp value, matched by its ToString name, or a raw string, and
 * return a new empty template when the key is absent. ShowAllInfo only logs what was loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpConfig : SA_Singleton<PopUpConfig> 
{

	private Dictionary<string,PopUpTemplate> PopUps = new Dictionary<string,PopUpTemplate>();


	/// <summary>
	/// Column letters for button text and colour, one row per button: button 0 uses G/H, button 1
	/// uses I/J, button 2 uses K/L. A count above 3 in column F indexes past this array and throws.
	/// </summary>
	char[,] ButtonsChars = new char[3,2] { {'G','H'} , {'I','J'} , {'K','L'} } ;

	public PopUpConfig ()
	{
	}
	
	private void Awake()
	{
		// Keeps this object, and with it the loaded dictionary, across scene loads.
		DontDestroyOnLoad(gameObject);
		
		LoadPopUps();
	}
	
	public void ShowAllInfo()
	{	
		foreach(PopUpTemplate  popUp in PopUps.Values)
		{	
			Debug.LogWarning(popUp.ID);
			Debug.Log(popUp.Title);
			Debug.Log(popUp.Text);
			Debug.Log(popUp.ImgName);

			foreach(PopUpButtonTemplate button in popUp.Buttons)
			{
				Debug.Log(button.Text);	
				Debug.Log( button.Color);	
			}
		}
	}

	/// <summary>
	/// The enum value's name is the key, so PopUp member names must match the column A ids exactly.
	/// </summary>
	public PopUpTemplate GetPopUpTemplate(PopUp pop)
	{
		if(PopUps.ContainsKey(pop.ToString()))
		{
			return PopUps[pop.ToString()];	
		}
		else
		{
			return new PopUpTemplate();
		}
	}
	
	public PopUpTemplate GetPopUpTemplate(string pop)
	{
		if(PopUps.ContainsKey(pop))
		{
			return PopUps[pop];	
		}
		else
		{
			Debug.Log("Trick " + pop + "not found");
			return new PopUpTemplate();
		}
	}
	
	void LoadPopUps()
	{	
		
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);	
		List<string> IDs = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, range, GameConfig.POPUP_SHEET_NAME);
		int rowIndex = 2;
		foreach(string id in IDs)
		{
			
			PopUpTemplate tpl = new PopUpTemplate();
			tpl.ID = id;
		
			GDCell cell  = new GDCell ("B" + rowIndex.ToString ());
			tpl.Title  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

			cell  = new GDCell ("C" + rowIndex.ToString ());
			tpl.Text  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

			cell  = new GDCell ("D" + rowIndex.ToString ());
			tpl.ImgName  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

			cell  = new GDCell ("E" + rowIndex.ToString ());
			tpl.CornerImgName  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

			cell  = new GDCell ("F" + rowIndex.ToString ());
			int ButtonsQuantity  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

			for(int i = 0; i < ButtonsQuantity ; i++)
			{
				// A char plus a string concatenates, so for row 5 with F = 2 this reads G5/H5 and
				// then I5/J5.
				cell  = new GDCell (ButtonsChars[i,0] + rowIndex.ToString ());
				string ButtonText  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);
				
				cell  = new GDCell (ButtonsChars[i,1] + rowIndex.ToString ());

				string ButtonColor  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);

				PopUpButtonTemplate button = new PopUpButtonTemplate(ButtonColor , ButtonText);
				tpl.Buttons.Add(button);
			}

			cell  = new GDCell ("M" + rowIndex.ToString ());
			tpl.Priority  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, GameConfig.POPUP_SHEET_ID);


			// Dictionary.Add throws on a duplicate id, so later rows are not loaded.
			PopUps.Add(tpl.ID , tpl);

			rowIndex++;
		}	

	}

}//end of class
