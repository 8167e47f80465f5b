/*
 * A reply of the game server, parsed from its raw JSON text (see the wire format at the top of
 * ST_WebServer): {"id": "<package id>", "failed": false, "data": {...}}. The id is inside the text,
 * so a cached reply can be parsed again on its own. JSON objects become Dictionary<string, object>,
 * arrays List<object>, integers long, other numbers double; GetDataField converts a field of
 * "data" to the type asked for.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

public class WS_BaseServerPackage
{
	private string _Id;
	private bool _IsFailed;
	private string _RawResponce;
	private Dictionary<string, object> _Data;

	public WS_BaseServerPackage(string rawResponce)
	{
		_RawResponce = rawResponce;

		Dictionary<string, object> reply;
		using (JsonDocument doc = JsonDocument.Parse(rawResponce))
		{
			reply = (Dictionary<string, object>)ToObject(doc.RootElement);
		}

		_Id = Convert.ToString(reply["id"]);

		object failed;
		_IsFailed = reply.TryGetValue("failed", out failed) && failed is bool && (bool)failed;

		object data;
		_Data = (reply.TryGetValue("data", out data) ? data as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
	}

	public string Id
	{
		get
		{
			return _Id;
		}
	}

	public bool IsFailed
	{
		get
		{
			return _IsFailed;
		}
	}

	public string RawResponce
	{
		get
		{
			return _RawResponce;
		}
	}

	/// <summary>
	/// A missing or null field reads as default(T).
	/// </summary>
	public T GetDataField<T>(string key)
	{
		object value;
		if (!_Data.TryGetValue(key, out value) || value == null)
		{
			return default(T);
		}

		if (value is T)
		{
			return (T)value;
		}

		return (T)Convert.ChangeType(value, typeof(T));
	}

	public static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;

			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;

			case JsonValueKind.String:
				return element.GetString();

			case JsonValueKind.Number:
				long l;
				if (element.TryGetInt64(out l))
				{
					return l;
				}
				return element.GetDouble();

			case JsonValueKind.True:
				return true;

			case JsonValueKind.False:
				return false;

			default:
				return null;
		}
	}
}
