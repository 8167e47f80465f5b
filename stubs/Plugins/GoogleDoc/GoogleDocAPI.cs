// Stand-in for the Google Doc connector's API: reads the cells GoogleDocReader holds; rows and columns are 1-based, and an empty or missing cell reads as "".
using System;
using System.Collections.Generic;
using System.Globalization;

public class GoogleDocAPI
{
	// The sheet names the configs list by, with the worksheet ids their cells are read with.
	private static Dictionary<string, int> _sheetIds = new Dictionary<string, int>()
	{
		{ GameConfig.TRACKS_WORK_SHEET_NAME, 0 },
		{ GameConfig.TRICKS_WORK_SHEET_NAME, GameConfig.TRICKS_WORK_SHEET_ID },
		{ GameConfig.TRACK_BLOCKS_WORK_SHEET_NAME, GameConfig.TRACK_BLOCKS_WORK_SHEET_ID },
		{ GameConfig.CUSTOMIZATION_SHEET_NAME, GameConfig.CUSTOMIZATION_SHEET_ID },
		{ GameConfig.POPUP_SHEET_NAME, GameConfig.POPUP_SHEET_ID },
		{ GameConfig.BUBBLE_SHEET_NAME, GameConfig.BUBBLE_SHEET_ID },
		{ GameConfig.DAILY_BONUS_SHEET_NAME, GameConfig.DAILY_BONUS_SHEET_ID },
		{ GameConfig.DAILY_CHALLENGE_SHEET_NAME, GameConfig.DAILY_CHALLENGE_SHEET_ID },
		{ GameConfig.OFFERS_SHEET_NAME, GameConfig.OFFERS_SHEET_ID },
		{ GameConfig.TIP_SHEET_NAME, GameConfig.TIP_SHEET_ID },
		{ GameConfig.LOTTERY_SHEET_NAME, GameConfig.LOTTERY_SHEET_ID }
	};

	public static T GetValue<T>(string docName, GDCell cell, int worksheetId)
	{
		return GetValue<T>(docName, cell.row, cell.col, worksheetId);
	}

	public static T GetValue<T>(string docName, int row, int col, int worksheetId)
	{
		return ToValue<T>(GetText(docName, row, col, worksheetId));
	}

	public static bool IsValueOfType<T>(string docName, int row, int col, int worksheetId)
	{
		try
		{
			ToValue<T>(GetText(docName, row, col, worksheetId));
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// The values from the range's start cell on, up to the first empty cell.
	/// </summary>
	public static List<T> GetList<T>(string docName, GDCellRange range, int worksheetId)
	{
		List<T> list = new List<T>();
		foreach (GDCell cell in GetRangeCells(docName, range, worksheetId))
		{
			list.Add(GetValue<T>(docName, cell, worksheetId));
		}
		return list;
	}

	public static List<T> GetList<T>(string docName, GDCellRange range, string worksheetName)
	{
		return GetList<T>(docName, range, _sheetIds[worksheetName]);
	}

	/// <summary>
	/// The keys of the key range, each with the value that lies ColOffset columns and RowOffset
	/// rows away from it.
	/// </summary>
	public static Dictionary<K, V> GetDictionary<K, V>(string docName, GDCellDictionaryRange range, int worksheetId)
	{
		Dictionary<K, V> dictionary = new Dictionary<K, V>();
		foreach (GDCell cell in GetRangeCells(docName, range.KeyRange, worksheetId))
		{
			K key = GetValue<K>(docName, cell, worksheetId);
			dictionary[key] = GetValue<V>(docName, cell.row + range.RowOffset, cell.col + range.ColOffset, worksheetId);
		}
		return dictionary;
	}

	public static GDCell FindCellByContent(string docName, object content, int worksheetId)
	{
		return First(FindCellsByContent(docName, content, worksheetId));
	}

	public static GDCell FindCellByContent(string docName, string column, object content, int worksheetId)
	{
		return First(FindCellsByContent(docName, column, content, worksheetId));
	}

	public static GDCell FindCellByContent(string docName, int row, object content, int worksheetId)
	{
		return First(FindCellsByContent(docName, row, content, worksheetId));
	}

	public static GDCell[] FindCellsByContent(string docName, object content, int worksheetId)
	{
		return FindCells(docName, 0, 0, content, worksheetId);
	}

	/// <summary>
	/// Searches the column with the given letters ("A", "AB").
	/// </summary>
	public static GDCell[] FindCellsByContent(string docName, string column, object content, int worksheetId)
	{
		return FindCells(docName, 0, new GDCell(column + "1").col, content, worksheetId);
	}

	public static GDCell[] FindCellsByContent(string docName, int row, object content, int worksheetId)
	{
		return FindCells(docName, row, 0, content, worksheetId);
	}

	private static string GetText(string docName, int row, int col, int worksheetId)
	{
		SpreadsheetData data = GoogleDocReader.GetDoc(docName);
		return data == null ? string.Empty : data.GetData(worksheetId, row, col);
	}

	private static T ToValue<T>(string text)
	{
		if (typeof(T) == typeof(string))
		{
			return (T)(object)text;
		}
		if (text.Length == 0)
		{
			return default(T);
		}
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}

	private static List<GDCell> GetRangeCells(string docName, GDCellRange range, int worksheetId)
	{
		List<GDCell> cells = new List<GDCell>();
		int row = range.StartCell.row;
		int col = range.StartCell.col;
		while (GetText(docName, row, col, worksheetId).Length > 0)
		{
			cells.Add(new GDCell(col, row));
			if (range.Direction == GDRanageDirection.Collumn)
			{
				row++;
			}
			else
			{
				col++;
			}
		}
		return cells;
	}

	/// <summary>
	/// The cells whose text equals the content, row by row and left to right; a row or column of
	/// 0 means any.
	/// </summary>
	private static GDCell[] FindCells(string docName, int row, int col, object content, int worksheetId)
	{
		List<GDCell> found = new List<GDCell>();
		SpreadsheetData data = GoogleDocReader.GetDoc(docName);
		Dictionary<string, string> cells;
		if (data == null || !data.worksheets.TryGetValue(worksheetId, out cells))
		{
			return found.ToArray();
		}

		string text = Convert.ToString(content, CultureInfo.InvariantCulture);
		foreach (KeyValuePair<string, string> kvp in cells)
		{
			string[] rowCol = kvp.Key.Split(':');
			GDCell cell = new GDCell(int.Parse(rowCol[1]), int.Parse(rowCol[0]));
			if (kvp.Value == text && (row == 0 || cell.row == row) && (col == 0 || cell.col == col))
			{
				found.Add(cell);
			}
		}
		found.Sort((a, b) => a.row != b.row ? a.row.CompareTo(b.row) : a.col.CompareTo(b.col));
		return found.ToArray();
	}

	private static GDCell First(GDCell[] cells)
	{
		return cells.Length > 0 ? cells[0] : null;
	}
}
