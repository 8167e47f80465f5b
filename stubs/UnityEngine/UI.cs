// Stand-in for the Unity engine (part 10: UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems: widgets hold values and events, nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	/// <summary>
	/// UnityEvent here calls only listeners added at run time. Unity's UnityEvent also calls the
	/// persistent listeners set up in the editor.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour { }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string textValue = "";
		public string text { get { return textValue; } set { textValue = value ?? ""; } }
		public Font font { get; set; } = new Font { name = "Arial" };	// Unity gives a new Text its built-in font
		public int fontSize { get; set; } = 14;
		public bool resizeTextForBestFit { get; set; }
	}

	public class Image : MaskableGraphic
	{
		Sprite overrideValue;
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public Sprite overrideSprite { get { return overrideValue ?? sprite; } set { overrideValue = value; } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool on;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float v;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public float value
		{
			get { return v; }
			set { float n = Mathf.Clamp(value, minValue, maxValue); if (v == n) return; v = n; onValueChanged.Invoke(n); }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		Vector2 normalized = new Vector2(0f, 1f);
		RectTransform contentValue;
		/// <summary>The scroll's content; a blank child, as the scene would hold, where none is set.</summary>
		public RectTransform content
		{
			get
			{
				// Unity's ScrollRect gives null here when no content was assigned. This stub makes
				// a new "Content" child and parents it to the scroll instead.
				if (contentValue == null)
				{
					GameObject go = new GameObject("Content");
					contentValue = go.AddComponent<RectTransform>();
					contentValue.SetParent(transform, false);
				}
				return contentValue;
			}
			set { contentValue = value; }
		}
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		/// <summary>
		/// In this stub the position is a stored number, clamped to 0–1. Unity instead works it out
		/// from the bounds of the content and the viewport.
		/// </summary>
		public float verticalNormalizedPosition
		{
			get { return normalized.y; }
			set
			{
				Vector2 n = new Vector2(normalized.x, Mathf.Clamp01(value));
				if (n == normalized) return;
				normalized = n;
				onValueChanged.Invoke(n);
			}
		}
	}

	public class GraphicRaycaster : UIBehaviour { }

	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}

	public class Shadow : BaseVertexEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		/// <summary>
		/// This stub leaves the vertex list unchanged. Unity's Shadow adds offset copies of the
		/// vertices in effectColor.
		/// </summary>
		public override void ModifyVertices(List<UIVertex> verts) { }
	}

	public class Outline : Shadow { }
}
