// Stand-in for UnityEngine.UI (Text, Image, Button, ScrollRect) and UnityEngine.EventSystems
// (the drag handler interfaces and PointerEventData).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}
	}

	/// <summary>Normalized positions move the content across the view: 0 shows its left (bottom) end, 1 its right (top) end.</summary>
	public class ScrollRect : Behaviour
	{
		public RectTransform content;

		float Range(int axis) { return axis == 0 ? content.sizeDelta.x - ((RectTransform)transform).sizeDelta.x : content.sizeDelta.y - ((RectTransform)transform).sizeDelta.y; }

		public float horizontalNormalizedPosition
		{
			// When the content is no wider than the view, Range(0) is zero or negative and this
			// formula still applies; Unity's getter returns 0 or 1 in that case.
			get { return 0.5f - content.anchoredPosition.x / Range(0); }
			set { content.anchoredPosition = new Vector2((0.5f - value) * Range(0), content.anchoredPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return 0.5f - content.anchoredPosition.y / Range(1); }
			set { content.anchoredPosition = new Vector2(content.anchoredPosition.x, (0.5f - value) * Range(1)); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
