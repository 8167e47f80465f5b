/*
 * Caches downloaded cell text in memory, grouped by worksheet index and keyed per cell by a
 * "row:col" string. SetData creates a worksheet's table on its first write and overwrites repeat
 * writes to the same cell, and GetData looks up the same key form.
 */
using System.Collections.Generic;

public class SpreadsheetData
{
	private Dictionary<int, Dictionary<string, string>> _worksheets = new Dictionary<int, Dictionary<string, string>>();

	public Dictionary<int, Dictionary<string, string>> worksheets
	{
		get
		{
			return _worksheets;
		}
		set 
		{
			_worksheets = value;
		}
	}

	public SpreadsheetData ()
	{
	}

	public void SetData(int worksheetIndex, uint row, uint col, string data)
	{
		Dictionary<string, string> _worksheetData = null;

		if( _worksheets.ContainsKey(worksheetIndex) )
		{
			_worksheetData = _worksheets[worksheetIndex];
		} 
		else 
		{
			_worksheetData = new Dictionary<string, string>();
			_worksheets.Add(worksheetIndex, _worksheetData);
		}

		// Row 2, column 5 gives "2:5"; GetData builds the same text from ints, so the uint and int
		// forms match for non-negative values.
		string _cellKey = row.ToString() + ":" + col.ToString();
		if (_worksheetData.ContainsKey(_cellKey))
		{
			_worksheetData[_cellKey] =  data;
		} 
		else 
		{
			_worksheetData.Add(_cellKey, data);
		}
	}

	/// <summary>
	/// Returns the data of the cell in the worksheet if it exists.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="worksheetIndex">Worksheet index.</param>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public string GetData(int worksheetIndex, int row, int col)
	{
		Dictionary<string, string> _worksheetData = null;

		if( _worksheets.ContainsKey(worksheetIndex) )
		{
			_worksheetData = _worksheets[worksheetIndex];
			string _cellKey = row.ToString() + ":" + col.ToString();
			if (_worksheetData.ContainsKey(_cellKey))
			{
				return _worksheetData[_cellKey];
			} 
		} 

		// A missing worksheet and a missing cell both return an empty string, identical to a
		// stored empty cell.
		return string.Empty;
	}
}
