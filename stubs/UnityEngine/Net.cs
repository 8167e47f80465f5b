// Stand-in for the Unity engine (part 11: WWW over HttpClient, the Android Java bridge, the legacy Network API looped back in-process).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		readonly string boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				return new Dictionary<string, string>
				{
					{ "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"" }
				};
			}
		}

		public byte[] data
		{
			get
			{
				if (files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
				MemoryStream ms = new MemoryStream();
				Action<string> w = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
				foreach (KeyValuePair<string, string> f in fields)
					w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (Tuple<string, byte[], string, string> f in files)
				{
					w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
					ms.Write(f.Item2, 0, f.Item2.Length);
					w("\r\n");
				}
				w("--" + boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	/// <summary>A real HTTP request on a background task: GET, or POST when form data or bytes are given.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] body = new byte[0];
		string err;

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 when the task ends in this stub, unlike Unity, which
		/// reports fractional progress while the download runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : ""; } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) { Start(url, null, null); }
		public WWW(string url, WWWForm form) { Start(url, form == null ? null : form.data, form == null ? null : form.headers); }
		public WWW(string url, byte[] postData) { Start(url, postData, null); }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { Start(url, postData, headers); }

		void Start(string address, byte[] postData, Dictionary<string, string> headers)
		{
			url = address;
			Task.Run(async () =>
			{
				try
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
							else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
					{
						body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						Dictionary<string, string> rh = new Dictionary<string, string>();
						rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers.Concat(resp.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						responseHeaders = rh;
						if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					err = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
				}
				finally { done = true; }
			});
		}

		/// <summary>Blocks until the request ends (for a host that does not run frames).</summary>
		public bool Wait(int milliseconds)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
			while (!done && DateTime.UtcNow < end) System.Threading.Thread.Sleep(5);
			return done;
		}

		/// <summary>
		/// Dispose does nothing here, unlike Unity, where it aborts a request that is still running
		/// and frees its resources.
		/// </summary>
		public void Dispose() { }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s ?? ""); }
	}

	/// <summary>An object on the Java side, answered by the stand-in registered for its class (EngineHost.RegisterJavaClass), else default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		/// <summary>
		/// The constructor arguments are ignored and no Java object is created in this stub, unlike
		/// Unity, which passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		// The stand-in gets (member name, arguments): arguments are null for a field read.
		internal static T Answer<T>(string cls, string member, object[] args)
		{
			Func<string, object[], object> h = EngineHost.JavaClass(cls);
			object r = h == null ? null : h(member, args);
			if (r is T) return (T)r;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(cls + "." + member);
			if (r != null)
			{
				try { return (T)Convert.ChangeType(r, typeof(T)); } catch (Exception) { }
			}
			return default(T);
		}
		internal static void Answer(string cls, string member, object[] args)
		{
			Func<string, object[], object> h = EngineHost.JavaClass(cls);
			if (h != null) h(member, args ?? new object[0]);
		}

		public void Call(string methodName, params object[] args) { Answer(className, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(className, methodName, args ?? new object[0]); }
		public T Get<T>(string fieldName) { return Answer<T>(className, fieldName, null); }
		public void Set<T>(string fieldName, T value) { Answer(className, "set_" + fieldName, new object[] { value }); }
		public void CallStatic(string methodName, params object[] args) { Answer(className, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(className, methodName, args ?? new object[0]); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(className, fieldName, null); }
		public void SetStatic<T>(string fieldName, T value) { Answer(className, "set_" + fieldName, new object[] { value }); }
		public string GetClassName() { return className; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}


	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -1, ConnectionFailed = 15 }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

	public struct NetworkPlayer
	{
		readonly int index;
		internal NetworkPlayer(int index) { this.index = index; }
		/// <summary>
		/// Every player reports the loopback address in this stub, unlike Unity, which gives the
		/// peer's real IP address.
		/// </summary>
		public string ipAddress { get { return "127.0.0.1"; } }
		public override string ToString() { return index.ToString(); }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
	}

	public sealed class HostData
	{
		public string gameType { get; set; }
		public string gameName { get; set; }
	}

	/// <summary>Legacy networking looped back in this process: one server, clients are this process too.</summary>
	public static class Network
	{
		static readonly List<NetworkPlayer> peers = new List<NetworkPlayer>();
		public static NetworkPeerType peerType { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(isClient ? 1 : 0); } }
		public static NetworkPlayer[] connections { get { return peers.ToArray(); } }
		/// <summary>
		/// No socket is opened and connections, listenPort and useNat are ignored in this stub,
		/// unlike Unity, which starts listening on the given port.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			peerType = NetworkPeerType.Server;
			foreach (MonoBehaviour b in EngineHost.Behaviours().ToArray()) Lifecycle.Call(b, "OnServerInitialized", null);
			return NetworkConnectionError.NoError;
		}
		/// <summary>
		/// No remote host is contacted here and both callbacks run before Connect returns, unlike
		/// Unity, which connects over the network and raises OnConnectedToServer later.
		/// </summary>
		public static NetworkConnectionError Connect(HostData host)
		{
			if (host == null) return NetworkConnectionError.ConnectionFailed;
			peerType = NetworkPeerType.Client;
			NetworkPlayer p = new NetworkPlayer(1);
			peers.Add(p);
			foreach (MonoBehaviour b in EngineHost.Behaviours().ToArray())
			{
				Lifecycle.Call(b, "OnConnectedToServer", null);
				Lifecycle.Call(b, "OnPlayerConnected", p);
			}
			return NetworkConnectionError.NoError;
		}
		internal static void Reset() { peerType = NetworkPeerType.Disconnected; peers.Clear(); MasterServer.UnregisterHost(); }
		public static void Disconnect() { Disconnect(200); }
		public static void Disconnect(int timeout)
		{
			if (peerType == NetworkPeerType.Disconnected) return;
			peerType = NetworkPeerType.Disconnected;
			peers.Clear();
			foreach (MonoBehaviour b in EngineHost.Behaviours().ToArray()) Lifecycle.Call(b, "OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}
	}

	public static class MasterServer
	{
		static readonly List<HostData> hosts = new List<HostData>();
		static string requested;
		/// <summary>
		/// Hosts are kept only in this process here, unlike Unity, which registers them with a
		/// master server over the network.
		/// </summary>
		public static void RegisterHost(string gameTypeName, string gameName)
		{
			hosts.RemoveAll(h => h.gameType == gameTypeName && h.gameName == gameName);
			hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName });
		}
		public static void UnregisterHost() { hosts.Clear(); }
		public static void RequestHostList(string gameTypeName) { requested = gameTypeName; }
		public static HostData[] PollHostList() { return hosts.Where(h => h.gameType == requested).ToArray(); }
	}

	/// <summary>RPCs go to the other NetworkViews in this process (the loopback peers).</summary>
	public sealed class NetworkView : Behaviour
	{
		/// <summary>
		/// RPCMode.Server reaches every other view here too, unlike Unity, which sends it only to
		/// the server, and buffered modes are not stored for peers that join later.
		/// </summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			foreach (NetworkView v in FindObjectsOfType<NetworkView>())
				if (mode == RPCMode.All || mode == RPCMode.AllBuffered || v != this) v.Deliver(name, args);
		}
		/// <summary>
		/// The target player is ignored in this stub: every other view gets the call.
		/// </summary>
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			foreach (NetworkView v in FindObjectsOfType<NetworkView>()) if (v != this) v.Deliver(name, args);
		}
		void Deliver(string name, object[] args)
		{
			// Only the first argument reaches the receiver in this stub, unlike Unity, which
			// passes all the RPC arguments to the method.
			foreach (Component c in gameObject.components.ToArray()) Lifecycle.Call(c, name, args != null && args.Length > 0 ? args[0] : null);
		}
	}
}
