// Stand-in for the game's server: answers the game's packages over HTTP on 127.0.0.1, and keeps what it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	// One package as the game sent it: {"id", "time", "data", "session_id"}.
	public class ReceivedPackage
	{
		public string Id;
		public int Time;
		public Dictionary<string, object> Data;
		public int? SessionId;
	}

	public class GameServerStub
	{
		public const int DEFAULT_PORT = 8765;

		// The document names the game reads its worksheets from (GameConfig.CONFIG_DOC, LOCALIZATION_DOC),
		// by the first part of a sheet file's name: <doc>_<worksheet id>_<worksheet name>.csv
		private static readonly Dictionary<string, string> DOC_NAMES = new Dictionary<string, string>
		{
			{ "Config", GameConfig.CONFIG_DOC },
			{ "Localization", GameConfig.LOCALIZATION_DOC }
		};

		private static readonly JsonSerializerOptions JSON_OPTIONS = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public string SheetsDirectory = Path.Combine(AppContext.BaseDirectory, "sheets");
		public bool Verbose;

		private HttpListener _Listener;
		private Thread _Thread;
		private int _LastSessionId;
		private readonly List<ReceivedPackage> _Received = new List<ReceivedPackage>();
		private readonly List<Dictionary<string, object>> _FriendResults = new List<Dictionary<string, object>>();

		public string Url { get; private set; }

		public ReceivedPackage[] Received
		{
			get
			{
				lock (_Received)
				{
					return _Received.ToArray();
				}
			}
		}

		/// <summary>
		/// A player's time on a race, as that player's own races would have left it; UserFriends answers those of the sender's friends.
		/// </summary>
		public void AddFriendResult(string socialId, int raceId, long time)
		{
			lock (_FriendResults)
			{
				_FriendResults.Add(new Dictionary<string, object> { { "social_id", socialId }, { "race_id", raceId }, { "time", time } });
			}
		}

		public void Start(int port = DEFAULT_PORT)
		{
			Url = "http://127.0.0.1:" + port + "/";
			_Listener = new HttpListener();
			_Listener.Prefixes.Add(Url);
			_Listener.Start();
			_Thread = new Thread(Serve);
			_Thread.IsBackground = true;
			_Thread.Start();
		}

		public void Stop()
		{
			if (_Listener == null)
			{
				return;
			}
			_Listener.Close();
			_Thread.Join();
			_Listener = null;
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception)
				{
					// the game gave up on the request (timeout) before the reply was written
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}

			ReceivedPackage package;
			try
			{
				package = Parse(body);
			}
			catch (Exception e)
			{
				Write(context, 400, "{\"failed\":true,\"error\":" + JsonSerializer.Serialize(e.Message) + "}");
				return;
			}

			lock (_Received)
			{
				_Received.Add(package);
			}
			if (Verbose)
			{
				Console.WriteLine(package.Id + " " + JsonSerializer.Serialize(package.Data, JSON_OPTIONS));
			}

			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply.Add("id", package.Id);
			reply.Add("failed", false);
			reply.Add("data", ReplyData(package));
			Write(context, 200, JsonSerializer.Serialize(reply, JSON_OPTIONS));
		}

		// The fields ST_WebServerManager.HandleResponce reads for each package; the rest get an empty success.
		private Dictionary<string, object> ReplyData(ReceivedPackage package)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			switch (package.Id)
			{
				case "GetConfig":
					data.Add("config", LoadConfig());
					break;
				case "Login":
					data.Add("session_id", Interlocked.Increment(ref _LastSessionId));
					data.Add("refunds", new List<object>());
					break;
				case "GetAdds":
					Dictionary<string, object> adds = new Dictionary<string, object>();
					adds.Add("video", new List<object> { "UnityAds", "Vungle", "Chartboost" });
					adds.Add("interstitial", new List<object> { "AdMob", "Chartboost" });
					data.Add("adds", adds);
					break;
				case "GooglePurchase":
					data.Add("sku", Field(package.Data, "sku"));
					data.Add("status", false);
					break;
				case "UserFriends":
					data.Add("type", Field(package.Data, "type"));
					List<object> ids = Field(package.Data, "friends_id") as List<object> ?? new List<object>();
					lock (_FriendResults)
					{
						data.Add("friends", _FriendResults.Where(r => ids.Contains(r["social_id"])).Cast<object>().ToList());
					}
					break;
			}
			return data;
		}

		// {"<doc name>": [{"list": "<worksheet id>", "content": "<csv text>"}, ...]}, one entry a sheet file.
		private Dictionary<string, object> LoadConfig()
		{
			Dictionary<string, object> config = new Dictionary<string, object>();
			foreach (string path in Directory.GetFiles(SheetsDirectory, "*.csv").OrderBy(p => p, StringComparer.Ordinal))
			{
				string[] parts = Path.GetFileNameWithoutExtension(path).Split('_');
				string doc = DOC_NAMES.ContainsKey(parts[0]) ? DOC_NAMES[parts[0]] : parts[0];
				if (!config.ContainsKey(doc))
				{
					config.Add(doc, new List<object>());
				}

				Dictionary<string, object> sheet = new Dictionary<string, object>();
				sheet.Add("list", parts[1]);
				sheet.Add("content", File.ReadAllText(path, Encoding.UTF8));
				((List<object>)config[doc]).Add(sheet);
			}
			return config;
		}

		private static ReceivedPackage Parse(string body)
		{
			using (JsonDocument doc = JsonDocument.Parse(body))
			{
				JsonElement root = doc.RootElement;
				ReceivedPackage package = new ReceivedPackage();
				package.Id = root.GetProperty("id").GetString();

				JsonElement value;
				if (root.TryGetProperty("time", out value) && value.ValueKind == JsonValueKind.Number)
				{
					package.Time = value.GetInt32();
				}
				if (root.TryGetProperty("session_id", out value) && value.ValueKind == JsonValueKind.Number)
				{
					package.SessionId = value.GetInt32();
				}
				package.Data = root.TryGetProperty("data", out value) && value.ValueKind == JsonValueKind.Object
					? (Dictionary<string, object>)WS_BaseServerPackage.ToObject(value)
					: new Dictionary<string, object>();
				return package;
			}
		}

		// JSON as plain values: objects, lists, strings, long or double, bool, null.
		private static object Field(Dictionary<string, object> data, string key)
		{
			object value;
			return data.TryGetValue(key, out value) ? value : null;
		}

		private static void Write(HttpListenerContext context, int status, string json)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
