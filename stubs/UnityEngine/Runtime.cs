// Stand-in for the Unity engine (part 7: Application, Time, Debug, PlayerPrefs, Input, Screen, SystemInfo, Handheld, GUI, attributes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Stands in for Unity's runtime statics. Level loads queue inside a frame and run at its end.
	/// Time advances only by steps the host gives. Log lines collect in a host list. PlayerPrefs
	/// persist to a JSON file.
	/// </summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek,
		Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		static readonly List<KeyValuePair<AsyncOperation, int>> pending = new List<KeyValuePair<AsyncOperation, int>>();
		static readonly List<string> pendingNames = new List<string>();
		static string persistentPath;

		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		/// <summary>
		/// Settable here, unlike Unity, where platform is read-only and reflects the running
		/// device; defaults to Android.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		/// <summary>The last URL given to OpenURL (nothing is opened).</summary>
		public static string lastOpenedURL { get; private set; }

		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null) persistentPath = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set { persistentPath = value; }
		}

		internal static void Reset()
		{
			pending.Clear();
			pendingNames.Clear();
			loadedLevelName = "";
			loadedLevel = 0;
			lastOpenedURL = null;
		}

		internal static void SetLoaded(string name, int index) { loadedLevelName = name; loadedLevel = index; }

		static int IndexOf(string name)
		{
			int i = EngineHost.Levels.IndexOf(name);
			if (i < 0) { EngineHost.Levels.Add(name); i = EngineHost.Levels.Count - 1; }
			return i;
		}
		static string NameOf(int index) { return index >= 0 && index < EngineHost.Levels.Count ? EngineHost.Levels[index] : "Level" + index; }

		/// <summary>Inside a frame the load happens at the frame's end, as in Unity; called from the host outside a frame, at once.</summary>
		public static void LoadLevel(string name) { Queue(name, IndexOf(name), null); }
		public static void LoadLevel(int index) { Queue(NameOf(index), index, null); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Queue(name, IndexOf(name), op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); Queue(NameOf(index), index, op); return op; }

		static void Queue(string name, int index, AsyncOperation op)
		{
			if (!EngineHost.inFrame && op == null) { EngineHost.LoadLevelNow(name, index); return; }
			pending.Add(new KeyValuePair<AsyncOperation, int>(op, index));
			pendingNames.Add(name);
		}

		internal static void RunPendingLoads()
		{
			while (pending.Count > 0)
			{
				KeyValuePair<AsyncOperation, int> p = pending[0];
				string name = pendingNames[0];
				pending.RemoveAt(0);
				pendingNames.RemoveAt(0);
				EngineHost.LoadLevelNow(name, p.Value);
				if (p.Key != null) p.Key.doneValue = true;
			}
		}

		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("Application.OpenURL: " + url); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		static float frameDelta;

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// realtimeSinceStartup advances by the host's step here, not by wall-clock time as in
			// Unity.
			realtimeSinceStartup += dt;
			frameDelta = dt * timeScale;
			deltaTime = frameDelta;
			time += frameDelta;
			frameCount++;
		}
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
		internal static void EndFixed() { deltaTime = frameDelta; }
	}

	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			EngineHost.Log.Add(line);
			if (EngineHost.EchoLog) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is ignored in this stub; Unity uses it to link the message to an
		/// object in the Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
	}

	/// <summary>A key/value store kept in ./playerprefs.json (the working folder), read on first use and written on each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> store;
		static readonly object gate = new object();
		public static string FilePath = "playerprefs.json";

		internal static void Reload() { lock (gate) store = null; }

		static Dictionary<string, JsonElement> Store()
		{
			if (store != null) return store;
			store = new Dictionary<string, JsonElement>();
			if (File.Exists(FilePath))
			{
				try { store = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? store; }
				catch (JsonException) { Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ", starting empty"); }
			}
			return store;
		}
		static void Put(string key, object value)
		{
			lock (gate) { Store()[key] = JsonSerializer.SerializeToElement(value); Save(); }
		}
		static bool TryGet(string key, out JsonElement e) { lock (gate) return Store().TryGetValue(key, out e); }

		public static void SetInt(string key, int value) { Put(key, value); }
		public static void SetFloat(string key, float value) { Put(key, value); }
		public static void SetString(string key, string value) { Put(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e; int i;
			return TryGet(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return TryGet(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return TryGet(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { JsonElement e; return TryGet(key, out e); }
		public static void DeleteKey(string key) { lock (gate) { Store().Remove(key); Save(); } }
		public static void DeleteAll() { lock (gate) { Store().Clear(); Save(); } }
		public static void Save()
		{
			lock (gate) File.WriteAllText(FilePath, JsonSerializer.Serialize(Store()));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1 = 324
	}


	/// <summary>No input device: the host may set touches, keys and the mouse to drive a script.</summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<int> mouseDown = new HashSet<int>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// A key stays down until the host clears keysDown, unlike Unity, where GetKeyDown is true
		/// only in the frame the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// An axis that is not set gives 0 here, unlike Unity, which throws for an axis not set up
		/// in the input manager.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		internal static void Reset()
		{
			touches.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear(); mouseDown.Clear();
			mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}
	}



	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		internal static void Reset() { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; }
	}


	public static class SystemInfo
	{
		/// <summary>
		/// Fixed values here, unlike Unity, which reads them from the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get; set; } = "0123456789abcdef0123456789abcdef";
		public static string operatingSystem { get; set; } = "Android OS 5.0 / API-21";
	}


	/// <summary>The device: vibrations are counted.</summary>
	public static class Handheld
	{
		public static int vibrations { get; private set; }
		public static void Vibrate() { vibrations++; }
		internal static void Reset() { vibrations = 0; }
	}


	/// <summary>Immediate-mode GUI: draws nothing; a button is pressed when the host clicks inside it.</summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>The point the host clicks (GUI coordinates): the next Button whose rect holds it returns true, once.</summary>
		public static Vector2? click { get; set; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text)
		{
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
		/// <summary>
		/// Returns the value or selection unchanged, since no user can drag or click here; Unity
		/// returns the changed one.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
	}


	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	/// <summary>
	/// Both constructors ignore their arguments, unlike Unity's, which keep the menu path and
	/// order.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
}
