// Stand-in for the Ultimate Mobile settings asset: the in-app products and leaderboards, read from the text asset Resources/UltimateMobileSettings when there is one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UltimateMobileSettings
{
	public const string ResourceName = "UltimateMobileSettings";

	private static UltimateMobileSettings _Instance;

	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
	public List<UM_Leaderboard> Leaderboards = new List<UM_Leaderboard>();

	public static UltimateMobileSettings Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new UltimateMobileSettings();
				TextAsset asset = Resources.Load<TextAsset>(ResourceName);
				if (asset != null)
				{
					_Instance.Parse(asset.text);
				}
			}
			return _Instance;
		}
	}

	/// <summary>
	/// One entry a line, fields split by commas; '#' starts a comment line:
	/// "leaderboard,id[,iosId]" in the order of the tracks' indexes,
	/// "product,id[,androidId[,consumable]]" (androidId defaults to id, consumable to false).
	/// </summary>
	private void Parse(string text)
	{
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] f = line.Split(',');
			for (int i = 0; i < f.Length; i++)
			{
				f[i] = f[i].Trim();
			}
			if (f.Length < 2)
			{
				continue;
			}
			if (f[0].Equals("leaderboard", StringComparison.OrdinalIgnoreCase))
			{
				UM_Leaderboard lb = new UM_Leaderboard(f[1]);
				if (f.Length > 2)
				{
					lb.IOSId = f[2];
				}
				Leaderboards.Add(lb);
			}
			else if (f[0].Equals("product", StringComparison.OrdinalIgnoreCase))
			{
				UM_InAppProduct p = new UM_InAppProduct(f[1]);
				if (f.Length > 2 && f[2].Length > 0)
				{
					p.AndroidId = f[2];
				}
				if (f.Length > 3)
				{
					p.IsConsumable = f[3].Equals("true", StringComparison.OrdinalIgnoreCase);
				}
				InAppProducts.Add(p);
			}
		}
	}
}
