/*
 * Loads discount offer templates from the offers sheet in the constructor and finds them by
 * product id. Each row supplies a key in column A and a comma-separated integer list in B. Columns
 * C to E give the background, banner and title texts, and F gives a discount amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//////
/// \brief Конфиг оферов со скидками
///
public class DiscountOffersConfig : NonMonoSingleton<DiscountOffersConfig> {
    //Содержит шаблоны для всех оферов со скидками
	private List<DiscountOfferTemplate> _Offers = new List<DiscountOfferTemplate>();
	
    //конструктор
	public DiscountOffersConfig() {
		LoadOffers();
	}

	public List<DiscountOfferTemplate> Offers {
		get { return _Offers; }
	}

	public DiscountOfferTemplate GetOfferByProductID(string prodID) {
		DiscountOfferTemplate result = null;
		// Scans the whole list without stopping, so when several offers share a product id the
		// last one wins; null is returned when none match.
		foreach(DiscountOfferTemplate itm in _Offers) {
			if(itm.ProductId.Equals(prodID)) {
				result = itm;
			}
		}
		return result;
	}
	
	private void LoadOffers() {
		
		GDCellRange keyCR = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> keys = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, keyCR, GameConfig.OFFERS_SHEET_NAME);
		
		// k is the sheet row, starting under the header at row 2.
		int k = 2;
		
		foreach(string key in keys) {
			GDCell productsCell = new GDCell("B"+k);
			string products = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, productsCell, GameConfig.OFFERS_SHEET_ID);
			// "3,5,7" becomes {3, 5, 7}; int.Parse throws FormatException on any piece that is not
			// an integer, such as the empty piece in "3,,7", which stops loading.
			string[] productsArr = products.Split(',');
			int[] productsIntArr = Array.ConvertAll<string, int>(productsArr, int.Parse);
			
			GDCell bgCell = new GDCell("C"+k);
			string bg = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, bgCell, GameConfig.OFFERS_SHEET_ID);
			
			
			GDCell bannerCell = new GDCell("D"+k);
			string banner = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, bannerCell, GameConfig.OFFERS_SHEET_ID);
			
			
			GDCell titleCell = new GDCell("E"+k);
			string title = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, titleCell, GameConfig.OFFERS_SHEET_ID);
				
			GDCell discSumCell = new GDCell("F"+k);
			int discount = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, discSumCell, GameConfig.OFFERS_SHEET_ID);
			
			DiscountOfferTemplate newChalleng = new DiscountOfferTemplate(key, productsIntArr, bg, banner, title, discount);
			_Offers.Add(newChalleng);
			k = k + 1;
		}
	}
}
