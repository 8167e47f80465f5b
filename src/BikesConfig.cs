/*
 * Builds a dictionary of bike templates from a spreadsheet document when an instance is
 * constructed, and answers lookups on it. The constructor runs LoadBikesConfig, which reads one
 * template per id in column A (row 2 onward), with its fields in columns B to I. It registers each
 * product price with the billing manager, then calls LoadBikesStat to attach six stat rows per
 * bike from a second worksheet. Lookups by id, by product id and for the player's current bike all
 * read the same _Bikes dictionary, which is filled only during construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class BikesConfig : NonMonoSingleton<BikesConfig> {


	/// <summary>
	/// Keyed by bike Id; Dictionary.Add throws on a repeated id, so the ids in column A have to be
	/// unique.
	/// </summary>
	private Dictionary <string, BikeTemplate> _Bikes = new Dictionary<string, BikeTemplate>();

	//конструктор
	public BikesConfig() {
		LoadBikesConfig ();
	}


	/// <summary>
	/// An unknown id logs a warning and yields a new empty BikeTemplate rather than null, so
	/// callers get an object either way.
	/// </summary>
	public BikeTemplate GetBikeTemplate(string bikeId) {

		if (_Bikes.ContainsKey (bikeId)) {
			return _Bikes[bikeId];
		}
		Debug.LogWarning("Bike with id: "+bikeId+" not found");
		return new BikeTemplate();
	}

	/// <summary>
	/// Scans every bike in turn and, unlike GetBikeTemplate, returns null when no product id
	/// matches.
	/// </summary>
	public BikeTemplate GetBikeTemplateByProductId(string ProductId) {
        
		foreach(KeyValuePair <string, BikeTemplate> entry in _Bikes)
		{
			var bikeTemplate = entry.Value;
			if (bikeTemplate.ProductId.Equals (ProductId)) {
				return bikeTemplate;
			}
		}
		return null;
	}

	public BikeTemplate CurrentBike {
		// Resolved again on every access, so it follows changes to the player's current bike id.
		get { return GetBikeTemplate (Singletone<PlayerData>.Instance.CurrentBikeId); }
	}

	//кэширование всех багги и байков
	public Dictionary <string, BikeTemplate> Bikes {
		// Hands out the live dictionary, so changes made through it affect every other lookup
		// here.
		get { return _Bikes; }
	}

	public List <BikeTemplate> BikesList {
		get {
			// Builds a new list on every access, in the dictionary's enumeration order.
			List<BikeTemplate> result = new List<BikeTemplate>();
			foreach(KeyValuePair <string, BikeTemplate> entry in _Bikes)
			{
				result.Add(entry.Value);
			}
			return result;
		}
	}


	private void LoadBikesConfig() {
		GDCellRange idCR = new GDCellRange("A2", GDRanageDirection.Collumn);
		List<string> ids = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, idCR, 1363017067);
		// i is the sheet row, because ids start at row 2, and index is the zero-based position:
		// the third id is read from row 4 and gets Index 2.
		int i = 2;
		int index = 0;
		foreach(string id in ids) {
			BikeTemplate newBikeTemplate = new BikeTemplate();
			newBikeTemplate.Id = id;
			newBikeTemplate.Index = index;
			GDCell nameCell = new GDCell("B"+i);
			newBikeTemplate.Name = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, nameCell, 1363017067);
			GDCell variantCell = new GDCell("C"+i);
			newBikeTemplate.VariantId = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, variantCell, 1363017067);
			GDCell blockCell = new GDCell("D"+i);
			newBikeTemplate.BlockId = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, blockCell, 1363017067);
			GDCell priceCell = new GDCell("E"+i);
			newBikeTemplate.Price = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, priceCell, 1363017067);
			GDCell avialByCoinsCell = new GDCell("F"+i);
			string avialByCoinsStr = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, avialByCoinsCell, 1363017067);
			// Only the exact lowercase text "false" turns coin purchase off; "False", an empty
			// cell or any other text leaves it true.
			if(avialByCoinsStr.Equals("false")) {
				newBikeTemplate.AvaliableByCoins = false;
			} else {
				newBikeTemplate.AvaliableByCoins = true;
			}
			
			GDCell alternativeTypeCell = new GDCell("G"+i);
			string alternativeType = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, alternativeTypeCell, 1363017067);
			// Enum.Parse throws ArgumentException if column G holds text that is not a
			// BikePurchaseAlternative name, which stops the load.
			BikePurchaseAlternative purchaseType = (BikePurchaseAlternative) System.Enum.Parse(typeof(BikePurchaseAlternative), alternativeType);
			newBikeTemplate.PurchaseAlternative = purchaseType;
			
			GDCell productCell = new GDCell("H"+i);
			newBikeTemplate.ProductId = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, productCell, 1363017067);
			
			GDCell productPriceCell = new GDCell("I"+i);
			newBikeTemplate.ProcutPrice = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, productPriceCell, 1363017067);

			Singletone<ST_BillingManager>.Instance.RegisterTmpPriceForProduct(newBikeTemplate.ProductId, newBikeTemplate.ProcutPrice);

			_Bikes.Add(newBikeTemplate.Id, newBikeTemplate);
			i = i + 1;
			index = index + 1;
		}


		// Runs after the loop because it walks the finished _Bikes dictionary to find each bike's
		// stat rows.
		LoadBikesStat();
	}

	private void LoadBikesStat() {

		GDWorksheet statsSheet = new GDWorksheet(GameConfig.CONFIG_DOC, 730634989);

		foreach(KeyValuePair<string, BikeTemplate> entry in _Bikes) {
			//загружаем статы для текушего байка


			BikeTemplate current = entry.Value;
			// Looks for the bike id anywhere on the stats sheet; the seven stat values sit in the
			// columns directly to its right.
			GDCell bikeCell = statsSheet.FindCellByContent(current.Id);

			// A bike whose id is absent from the stats sheet gets no stats at all.
			if(bikeCell != null) {

				// Reads six consecutive rows starting at the id's own row and adds them in order;
				// for an id found at row 10, rows 10 to 15 are read.
				for(int i = 0; i < 6; i++) {

					int   row = bikeCell.row + i;

					int   topSpeed = statsSheet.GetValue<int>(row, bikeCell.col + 1);
					int   grip = statsSheet.GetValue<int>(row, bikeCell.col + 2);
					int   acceleration = statsSheet.GetValue<int>(row, bikeCell.col + 3);
					int   stability = statsSheet.GetValue<int>(row, bikeCell.col + 4);
					int   upgradeCost = statsSheet.GetValue<int>(row, bikeCell.col + 5);
					int   maxTrack = statsSheet.GetValue<int>(row, bikeCell.col + 6);
					int   multiplayerGroup = statsSheet.GetValue<int>(row, bikeCell.col + 7);


					current.AddStat (topSpeed, grip, acceleration, stability, upgradeCost, maxTrack, multiplayerGroup);
				}
			}

		}



	}
}
