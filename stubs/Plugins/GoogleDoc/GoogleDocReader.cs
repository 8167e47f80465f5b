// Stand-in for the Google Doc connector's reader: keeps each worksheet that GetConfig sends (CSV text) as cells in memory.
using System.Collections.Generic;
using System.Text;

public class GoogleDocReader
{
	private static Dictionary<string, SpreadsheetData> _docs = new Dictionary<string, SpreadsheetData>();

	/// <summary>
	/// Replaces the cells of one worksheet of a document with those of the CSV text; row 1 is the
	/// first line and column 1 (A) the first field.
	/// </summary>
	public static void SetDocCache(string docName, int worksheetId, string content)
	{
		SpreadsheetData data;
		if (!_docs.TryGetValue(docName, out data))
		{
			data = new SpreadsheetData();
			_docs.Add(docName, data);
		}

		data.worksheets.Remove(worksheetId);
		List<List<string>> rows = ParseCsv(content);
		for (int r = 0; r < rows.Count; r++)
		{
			for (int c = 0; c < rows[r].Count; c++)
			{
				if (rows[r][c].Length > 0)
				{
					data.SetData(worksheetId, (uint)(r + 1), (uint)(c + 1), rows[r][c]);
				}
			}
		}
	}

	/// <summary>
	/// The cells of a document, or null when nothing was cached for it.
	/// </summary>
	internal static SpreadsheetData GetDoc(string docName)
	{
		SpreadsheetData data;
		_docs.TryGetValue(docName, out data);
		return data;
	}

	/// <summary>
	/// Splits CSV text into rows of fields: commas separate fields, CR LF or LF ends a row, and a
	/// quoted field may hold commas, line breaks and doubled quotes.
	/// </summary>
	private static List<List<string>> ParseCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;

		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (quoted)
			{
				if (ch != '"')
				{
					field.Append(ch);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (ch == '"')
			{
				quoted = true;
			}
			else if (ch == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
			}
			else if (ch == '\r' || ch == '\n')
			{
				if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				row.Add(field.ToString());
				field.Length = 0;
				rows.Add(row);
				row = new List<string>();
			}
			else
			{
				field.Append(ch);
			}
		}

		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
