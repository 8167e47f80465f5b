// Stand-in for the Unity engine (part 4: coroutines, yield instructions, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's coroutines and Invoke: a started coroutine runs at once up to its first
	/// yield, nested IEnumerators run on a stack inside it, and the host's frame loop resumes
	/// waiting coroutines by phase and runs the invokes that are due.
	/// </summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitUntil;
		internal int yieldFrame;
		internal int yieldStamp;
		internal bool done;
		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool doneValue;
		public bool isDone { get { return doneValue; } }
		/// <summary>
		/// Progress is only ever 0 or 1 here, unlike Unity, which reports values in between while
		/// the operation runs.
		/// </summary>
		public float progress { get { return doneValue ? 1f : 0f; } }
	}

	internal static class Scheduler
	{
		internal enum Phase { Fixed, Update, EndOfFrame }

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static int stamp;

		internal static void Clear() { running.Clear(); invokes.Clear(); stamp = 0; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			running.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Finish(co);
					EngineHost.ReportException(e);
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.yieldFrame = Time.frameCount;
				co.yieldStamp = stamp;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) co.waitUntil = Time.time + ws.seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.wait;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed && co.yieldStamp < stamp;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame && co.yieldStamp < stamp;
			if (phase != Phase.Update) return false;
			if (w is WaitForSeconds) return co.yieldFrame < Time.frameCount && Time.time + 1e-5f >= co.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			return co.yieldFrame < Time.frameCount;
		}

		internal static void Resume(Phase phase)
		{
			stamp++;
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done) continue;
				MonoBehaviour o = co.owner;
				if (o.destroyed || (o.gameObject != null && (o.gameObject.destroyed || !o.gameObject.activeInHierarchy))) { Finish(co); continue; }
				if (Ready(co, phase)) Step(co);
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in running.Where(c => c.owner == owner && ReferenceEquals(c.root, routine)).ToArray()) Finish(co);
		}
		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, owner)) Finish(routine);
		}
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in running.Where(c => ReferenceEquals(c.owner, owner) && c.methodName == methodName).ToArray()) Finish(co);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Finish(co);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}

		internal static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				for (int n = 0; n < 100 && invokes.Contains(e) && e.due <= Time.time + 1e-5f; n++)
				{
					if (e.owner.destroyed) { invokes.Remove(e); break; }
					if (e.repeat >= 0f) e.due += Math.Max(e.repeat, 1e-4f); else invokes.Remove(e);
					MethodInfo m = Lifecycle.FindMethod(e.owner.GetType(), e.method, false);
					if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); invokes.Remove(e); break; }
					Lifecycle.Call(e.owner, e.method, null);
				}
			}
		}
	}
}
