/*
 * Binds one spreadsheet document name and worksheet number so callers can read cells without
 * repeating them. Every query method forwards to GoogleDocAPI, adding the stored name and
 * worksheet number to the caller's arguments, and returns that result unchanged. The GDCell
 * overloads unpack the cell into its row and column and reuse the integer overloads, and GetArray
 * builds on GetList. Instances hold no cell data of their own.
 */
using UnityEngine;
using System.Collections.Generic;

public class GDWorksheet 
{
	// -- PROPERTIES -------------------------------------------------------------------------------
	/// <summary>
	/// Gets the name of the GD Spreadsheet document
	/// </summary>
	/// <value>The name of the GD Spreadsheet document</value>
	public string DocumentName
	{
		get{return _DocumentName;}
	}
	
	/// <summary>
	/// Gets the number of the worksheet.
	/// </summary>
	/// <value>The number of the worksheet.</value>
	public int WorkSheetNumber
	{
		get{return _WorkSheetNumber;}
	}

	/// <summary>
	/// Assigned only in the constructor and exposed through get-only properties, so an instance
	/// stays tied to one document and worksheet for its whole lifetime.
	/// </summary>
	private string _DocumentName;
	private int _WorkSheetNumber;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="GDWorksheet"/> class. 
	/// </summary>
	/// <param name="documentName">Google Docs Spreadsheet document name</param>
	public GDWorksheet(string documentName, int workSheetNumber = 0)
	{
		_DocumentName = documentName;
		// When the caller omits the worksheet number, 0 is stored and sent with every query.
		_WorkSheetNumber = workSheetNumber;
	}
	
	/// <summary>
	/// Returns the value at the specified row and column index.
	/// </summary>
	/// <param name="row">Spreadsheet row index (1-based)</param>
	/// <param name="col">Spreadsheet column index (1-based)</param>
	public T GetValue<T>(int row, int col)
	{
		// Arguments go on in row-then-column order, while GDCell's two-integer constructor takes
		// the column first, so the two types order their indexes differently.
		return GoogleDocAPI.GetValue<T>(_DocumentName, row, col, _WorkSheetNumber);
	}

	/// <summary>
	/// Returns the value at the specified GDCell
	/// </summary>
	/// <param name="cell">Specified Spreadsheet Cell</param>
	public T GetValue<T>(GDCell cell)
	{
		// Reads the cell's row and col properties, which GDCell's key setter keeps in step, so a
		// cell built from the key "B3" is read at row 3, column 2.
		return GetValue<T>(cell.row, cell.col);
	}
	
	/// <summary>
	/// Gets a range of the list at the specified range.
	/// </summary>
	/// <param name="range">Range</param>
	public List<T> GetList<T>(GDCellRange range)
	{
		return GoogleDocAPI.GetList<T>(_DocumentName, range, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Gets a range of the list at the specified range.
	/// </summary>
	/// <param name="range">Range</param>
	public T[] GetArray<T>(GDCellRange range)
	{
		// Fetches the list through GetList and copies it into a new array, so each call pays for
		// both the list and the copy.
		return GetList<T>(range).ToArray();
	}
	
	/// <summary>
	/// Gets a range of the list in dictionary key/value pair form of type V for values and K for the keys.
	/// </summary>
	/// <param name="dictionaryRange">Range of dictionary.</param>
	public Dictionary<K, V> GetDictionary<K, V>(GDCellDictionaryRange dictionaryRange)
	{
		return GoogleDocAPI.GetDictionary<K, V>(_DocumentName, dictionaryRange, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Determines whether the value at the specified index is of type T
	/// </summary>
	/// <param name="row">Specified row index (1-based)</param>
	/// <param name="col">Specified column index (1-based)</param>
	public bool IsValueOfType<T>(int row, int col)
	{
		return GoogleDocAPI.IsValueOfType<T>(_DocumentName, row, col, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Determines whether the value at the specifi is of type T
	/// </summary>
	/// <param name="cell">Specified spreadsheet cell.</param>
	public bool IsValueOfType<T>(GDCell cell)
	{
		// Same row and column unpacking as GetValue(GDCell), then the integer overload.
		return IsValueOfType<T>(cell.row, cell.col);
	}

	/// <summary>
	/// Find the first cell with the specified content
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="content">Content.</param>
	public GDCell FindCellByContent(object content)
	{
		return GoogleDocAPI.FindCellByContent(_DocumentName, content, _WorkSheetNumber);
	}

	/// <summary>
	/// Find the first cell with the specificed content within a certain specified column
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="column">Column Index.</param>
	/// <param name="content">Content.</param>
	public GDCell FindCellByContent(string column, object content)
	{
		// The overload is chosen by argument type: a string selects this column search, while an
		// int selects the row overload below, so a column passed as a number would search a row
		// instead.
		return GoogleDocAPI.FindCellByContent(_DocumentName, column, content, _WorkSheetNumber);
	}

	/// <summary>
	/// Find the first cell with the specificed content within a certain specified row
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="row">Row Index.</param>
	/// <param name="content">Content.</param>
	public GDCell FindCellByContent(int row, object content)
	{
		return GoogleDocAPI.FindCellByContent(_DocumentName, row, content, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Find the all cells with the specificed content
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="content">Content.</param>
	public GDCell[] FindCellsByContent(object content)
	{
		// Returns every match rather than the first; the string and int overloads below narrow the
		// search to a column or a row, just as the single-result versions do.
		return GoogleDocAPI.FindCellsByContent(_DocumentName, content, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Find all cells with the specificed content within a certain specified column
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="column">Column Index.</param>
	/// <param name="content">Content.</param>
	public GDCell[] FindCellsByContent(string column, object content)
	{
		return GoogleDocAPI.FindCellsByContent(_DocumentName, column, content, _WorkSheetNumber);
	}
	
	/// <summary>
	/// Find the all cells with the specificed content within a certain specified row
	/// </summary>
	/// <returns>The cell by content.</returns>
	/// <param name="row">Row Index.</param>
	/// <param name="content">Content.</param>
	public GDCell[] FindCellsByContent(int row, object content)
	{
		return GoogleDocAPI.FindCellsByContent(_DocumentName, row, content, _WorkSheetNumber);
	}

}
