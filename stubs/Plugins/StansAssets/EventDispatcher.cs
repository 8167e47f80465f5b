// Stand-in for the UnionAssets.FLE event dispatcher: a MonoBehaviour base whose listeners are called by event name (string or int), with or without data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public readonly string name;
		public readonly object data;
		public readonly EventDispatcher dispatcher;

		public CEvent(string name, object data, EventDispatcher dispatcher)
		{
			this.name = name;
			this.data = data;
			this.dispatcher = dispatcher;
		}
	}

	public class EventDispatcher : MonoBehaviour
	{
		private readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string eventName, Action handler) { AddListener(eventName, handler); }
		public void addEventListener(string eventName, Action<CEvent> handler) { AddListener(eventName, handler); }
		public void addEventListener(int eventID, Action handler) { AddListener(eventID.ToString(), handler); }
		public void addEventListener(int eventID, Action<CEvent> handler) { AddListener(eventID.ToString(), handler); }

		public void removeEventListener(string eventName, Action handler) { RemoveListener(eventName, handler); }
		public void removeEventListener(string eventName, Action<CEvent> handler) { RemoveListener(eventName, handler); }
		public void removeEventListener(int eventID, Action handler) { RemoveListener(eventID.ToString(), handler); }
		public void removeEventListener(int eventID, Action<CEvent> handler) { RemoveListener(eventID.ToString(), handler); }

		public void dispatch(string eventName) { dispatch(eventName, null); }
		public void dispatch(int eventID) { dispatch(eventID.ToString(), null); }
		public void dispatch(int eventID, object data) { dispatch(eventID.ToString(), data); }

		public void dispatch(string eventName, object data)
		{
			List<Delegate> list;
			if (!_listeners.TryGetValue(eventName, out list))
			{
				return;
			}
			CEvent e = new CEvent(eventName, data, this);
			// A copy, so a listener may remove itself or others while the event runs.
			foreach (Delegate handler in list.ToArray())
			{
				if (handler is Action)
				{
					((Action)handler)();
				}
				else
				{
					((Action<CEvent>)handler)(e);
				}
			}
		}

		public void dispatchEvent(string eventName) { dispatch(eventName, null); }
		public void dispatchEvent(string eventName, object data) { dispatch(eventName, data); }
		public void dispatchEvent(int eventID) { dispatch(eventID.ToString(), null); }
		public void dispatchEvent(int eventID, object data) { dispatch(eventID.ToString(), data); }

		private void AddListener(string eventName, Delegate handler)
		{
			List<Delegate> list;
			if (!_listeners.TryGetValue(eventName, out list))
			{
				list = new List<Delegate>();
				_listeners.Add(eventName, list);
			}
			if (!list.Contains(handler))
			{
				list.Add(handler);
			}
		}

		private void RemoveListener(string eventName, Delegate handler)
		{
			List<Delegate> list;
			if (_listeners.TryGetValue(eventName, out list))
			{
				list.Remove(handler);
			}
		}
	}
}
