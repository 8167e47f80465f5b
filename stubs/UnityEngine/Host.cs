// Stand-in for the Unity engine (part 3: the host's part: frame loop, messages, coroutines, invokes, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What Unity itself does around the scripts: the program or the tests drive it.</summary>
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static int building;
		internal static bool inFrame;
		static string resourcesRoot;

		/// <summary>Every line written through Debug.Log/LogWarning/LogError (warnings and errors prefixed).</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by the scripts' messages, coroutines and invokes (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Rethrow a script exception instead of logging it.</summary>
		public static bool RethrowExceptions;
		/// <summary>Write log lines to the console too.</summary>
		public static bool EchoLog = true;
		/// <summary>The scene names in build order (Application.LoadLevel(int) reads it; unknown names are appended).</summary>
		public static readonly List<string> Levels = new List<string>();
		/// <summary>Every scene loaded since the last Reset, in order.</summary>
		public static readonly List<string> LoadedLevels = new List<string>();
		/// <summary>Runs after a scene load has destroyed the old objects, before OnLevelWasLoaded: the host places the new scene's objects here.</summary>
		public static event Action<string> SceneLoaded;
		/// <summary>Java-side stand-ins by class name for AndroidJavaClass/AndroidJavaObject: (method, args) -> result.</summary>
		static readonly Dictionary<string, Func<string, object[], object>> javaClasses = new Dictionary<string, Func<string, object[], object>>();

		public static string ResourcesRoot
		{
			get
			{
				if (resourcesRoot != null) return resourcesRoot;
				string own = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(own)) return own;
				for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(p)) return p;
				}
				return own;
			}
			set { resourcesRoot = value; Resources.ClearCache(); }
		}

		public static void RegisterJavaClass(string className, Func<string, object[], object> handler) { javaClasses[className] = handler; }
		internal static Func<string, object[], object> JavaClass(string className)
		{
			Func<string, object[], object> h;
			return className != null && javaClasses.TryGetValue(className, out h) ? h : null;
		}

		/// <summary>Destroys every object and clears the engine's state (time, coroutines, scene, caches, log).</summary>
		public static void Reset()
		{
			// As at the end of a play session: the scripts' OnDisable/OnDestroy run, so static events drop their handlers.
			for (int round = 0; round < 5 && objects.Any(g => !g.destroyed); round++)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null) Lifecycle.DestroyNow(go);
			foreach (GameObject go in objects.ToArray())
				foreach (Transform t in go.transform.AllInTree())
				{
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
				}
			objects.Clear();
			pendingDestroys.Clear();
			Scheduler.Clear();
			Resources.ClearCache();
			PlayerPrefs.Reload();
			Time.Reset();
			Application.Reset();
			Input.Reset();
			Screen.Reset();
			Handheld.Reset();
			GUI.click = null;
			Network.Reset();
			SceneLoaded = null;
			LoadedLevels.Clear();
			Log.Clear();
			Exceptions.Clear();
			inFrame = false;
			building = 0;
		}

		/// <summary>One frame: Start, FixedUpdate steps, Update, coroutines, invokes, LateUpdate, end of frame, scene loads, destroys.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				RunStarts();
				while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
				{
					Time.BeginFixed();
					Broadcast("FixedUpdate");
					Scheduler.Resume(Scheduler.Phase.Fixed);
					Time.EndFixed();
				}
				Broadcast("Update");
				Scheduler.Resume(Scheduler.Phase.Update);
				Scheduler.RunInvokes();
				Broadcast("LateUpdate");
				Scheduler.Resume(Scheduler.Phase.EndOfFrame);
				Application.RunPendingLoads();
				FlushDestroys();
			}
			finally { inFrame = false; }
		}

		public static void Frames(int n, float deltaTime = 0.02f)
		{
			for (int i = 0; i < n; i++) Frame(deltaTime);
		}

		/// <summary>Places a scene object holding T, its serialized fields filled with placeholders, and runs Awake/OnEnable.</summary>
		public static T Place<T>() where T : Component
		{
			return Place(typeof(T).Name, typeof(T)).GetComponent<T>();
		}

		/// <summary>Places a scene object holding T with the values the scene sets in the Inspector (given before Awake/OnEnable run).</summary>
		public static T Place<T>(Action<T> inspector) where T : Component
		{
			T c;
			building++;
			try
			{
				c = new GameObject(typeof(T).Name).AddComponent<T>();
				Placeholders.Fill(c, 0);
				inspector(c);
			}
			finally { building--; }
			AdoptTree(c.gameObject);
			return c;
		}

		/// <summary>Places a scene object with these components, serialized fields filled with placeholders, then Awake/OnEnable.</summary>
		public static GameObject Place(string name, params Type[] components)
		{
			return Place(name, null, components);
		}

		/// <summary>Places a scene object as above; serialized sets the values the scene holds for it before Awake.</summary>
		public static GameObject Place(string name, Action<GameObject> serialized, params Type[] components)
		{
			GameObject go;
			building++;
			try
			{
				go = new GameObject(name);
				foreach (Type t in components) go.AddComponent(t);
				foreach (Component c in go.components.ToArray()) Placeholders.Fill(c, 0);
				if (serialized != null) serialized(go);
			}
			finally { building--; }
			AdoptTree(go);
			return go;
		}

		/// <summary>Sends a message (OnTriggerEnter, OnCollisionEnter, a button handler...) to the object's scripts, as Unity does.</summary>
		public static void Send(GameObject target, string message, object arg = null)
		{
			foreach (Component c in target.components.ToArray()) Lifecycle.Call(c, message, arg);
		}

		/// <summary>What a Java plugin's UnityPlayer.UnitySendMessage does: the message goes to the active object of that name.</summary>
		public static void UnitySendMessage(string objectName, string method, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Debug.LogWarning("UnitySendMessage: no object " + objectName); return; }
			go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.destroyed).ToArray();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void AdoptTree(GameObject go)
		{
			foreach (Transform t in go.transform.AllInTree())
			{
				if (t.gameObject.inScene) continue;
				t.gameObject.inScene = true;
				objects.Add(t.gameObject);
			}
			Lifecycle.ActivateTree(go);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay <= 0f && obj.GetType() != typeof(GameObject) && !(obj is Component)) { Lifecycle.DestroyNow(obj); return; }
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void FlushDestroys()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
			{
				if (p.Value > Time.time + 1e-5f) continue;
				pendingDestroys.Remove(p);
				Lifecycle.DestroyNow(p.Key);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed) yield return mb;
				}
			}
		}

		static void RunStarts()
		{
			for (int round = 0; round < 20; round++)
			{
				MonoBehaviour[] todo = Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToArray();
				if (todo.Length == 0) return;
				foreach (MonoBehaviour b in todo)
				{
					if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
					b.started = true;
					Lifecycle.Call(b, "Start", null);
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours().ToArray())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Lifecycle.Call(b, message, null);
		}

		internal static void LoadLevelNow(string levelName, int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Lifecycle.DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			Application.SetLoaded(levelName, index);
			LoadedLevels.Add(levelName);
			if (SceneLoaded != null) SceneLoaded(levelName);
			foreach (MonoBehaviour b in Behaviours().ToArray()) Lifecycle.Call(b, "OnLevelWasLoaded", index);
		}

		/// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours().ToArray()) Lifecycle.Call(b, "OnApplicationPause", paused);
		}

		internal static void ReportException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name, false);
				if (t == null)
				{
					try { t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name); }
					catch (ReflectionTypeLoadException) { }
				}
				if (t != null) break;
			}
			typeCache[name] = t;
			return t;
		}
	}

	/// <summary>Messages by name through reflection, and the Awake/OnEnable/OnDisable/OnDestroy order.</summary>
	internal static class Lifecycle
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static Component Create(Type type)
		{
			if (type == null) throw new ArgumentNullException("type");
			return (Component)Activator.CreateInstance(type, true);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t.Assembly != engine && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			cache[key] = found;
			return found;
		}

		/// <summary>Calls the named method on a script if it has one; true if it had.</summary>
		internal static bool Call(Object target, string name, object arg)
		{
			if (!(target is MonoBehaviour) && !(target is ScriptableObject)) return false;
			MethodInfo m = FindMethod(target.GetType(), name, arg != null);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, pt); } catch (Exception) { Debug.LogError(name + " cannot take a " + arg.GetType().Name); return true; }
				}
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new object[] { arg };
			}
			try
			{
				object r = m.Invoke(target, args);
				IEnumerator e = r as IEnumerator;
				MonoBehaviour mb = target as MonoBehaviour;
				if (e != null && mb != null) Scheduler.Start(mb, e, null);
			}
			catch (TargetInvocationException ex) { EngineHost.ReportException(ex); }
			return true;
		}

		internal static void Activate(Component c)
		{
			GameObject go = c.gameObject;
			if (c.destroyed || go == null || !go.inScene || !go.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.enabledCalled && !c.destroyed && go.activeInHierarchy)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable", null);
			}
		}

		internal static void Deactivate(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable", null);
		}

		internal static void ActivateTree(GameObject root)
		{
			foreach (Transform t in root.transform.AllInTree().ToArray())
			{
				if (!t.gameObject.activeInHierarchy || !t.gameObject.inScene) continue;
				foreach (Component c in t.gameObject.components.ToArray()) Activate(c);
			}
		}

		internal static void DeactivateTree(GameObject root)
		{
			foreach (Transform t in root.transform.AllInTree().ToArray())
			{
				if (t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					Deactivate(c);
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Scheduler.StopAll(mb);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go == null && obj is Transform) go = ((Transform)obj).gameObject;
			if (go != null) { DestroyTree(go); return; }
			Component c = obj as Component;
			if (c == null) { obj.destroyed = true; return; }
			Deactivate(c);
			if (c.awoken) Call(c, "OnDestroy", null);
			Forget(c);
			if (c.gameObject != null) c.gameObject.components.Remove(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null); }
		}

		static void DestroyTree(GameObject go)
		{
			Transform[] tree = go.transform.AllInTree().ToArray();
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToArray()) Deactivate(c);
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
			Transform p = go.transform.parent;
			if (p != null) p.children.Remove(go.transform);
			foreach (Transform t in tree)
			{
				foreach (Component c in t.gameObject.components) Forget(c);
				t.gameObject.destroyed = true;
			}
		}
	}
}
