/*
 * Holds one cell position as a column, a row and a letter-and-number key such as "B3", defaulting
 * to column 1, row 1 and "A1". Setting row or col rebuilds the key, and setting key parses it back
 * into col and row.
 */
using UnityEngine;
using System;

[Serializable]
public class GDCell
{
	#region Properties
	
	[SerializeField]
	private int _col = 1;
	
	[SerializeField]
	private int _row = 1;
	
	[SerializeField]
	private string _key = "A1";

	public int row
	{
		get
		{
			return _row;
		}
		set
		{
			_row = value;
			GenerateKey();
		}
	}
	
	public int col
	{
		get
		{
			return _col;
		}
		set
		{
			_col = value;
			GenerateKey();
		}
	}
	
	public string key
	{
		get
		{
			return _key;
		}
		set
		{
			_key = value;
			
			// For "AB12" the first digit is at index 2, so "AB" gives column 1*26+2=28 and row 12;
			// with no digit the index is -1, Substring throws, and the old column and row are
			// kept.
			int numEndIndex = _key.IndexOfAny("123456789".ToCharArray());
			string colString;
			int rowInt = 0;
			
			try
			{
				colString = _key.Substring(0, numEndIndex);
				rowInt = int.Parse(_key.Substring(numEndIndex));
			}
			catch (Exception)
			{
				colString = string.Empty;
				rowInt = 0;
			}
			
			colString = colString.ToUpperInvariant();
			int colInt = 0;
			
			for (int i = 0; i < colString.Length; i++)
			{
				colInt *= 26;
				colInt += colString[i] - 'A' + 1;
			}
			
			_col = colInt==0 ? _col : colInt;
			_row = rowInt==0 ? _row : rowInt;
		}
	}
	
	#endregion
	
	#region Constructors
	
	public GDCell()
	{
	}
	
	public GDCell(int colIndex, int rowIndex)
	{
		_col = colIndex;
		_row = rowIndex;
		GenerateKey();
	}
	
	public GDCell(string CellKey)
	{
		key = CellKey;
	}
	
	#endregion
	
	#region Methods
	
	/// <summary>
	/// This method generates the GoogleDocs Key for column-row combination of the cell
	/// </summary>
	private void GenerateKey()
	{
		string colString = string.Empty;
		int colIndex = _col;
		while (colIndex > 0)
		{
			// Decrementing first maps A to 1 and Z to 26: column 28 becomes 27, giving 'B' and
			// then 'A', so the key starts with "AB".
			colIndex--;
			colString = (char)('A' + colIndex % 26) + colString;
			colIndex /= 26;
		}
		_key = colString + _row.ToString ();
	}
	#endregion
}
