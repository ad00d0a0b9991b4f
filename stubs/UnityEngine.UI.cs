// Stand-in for the Unity engine's UI (namespaces UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.Events, and RectTransform): components that keep what the scripts set on them, and
// events that call their listeners. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The transform of UI objects; anchoredPosition is its local x and y.</summary>
	public class RectTransform : Transform {
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { listeners.ForEach(call => call()); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData {
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor, pressedColor;
	}

	public class Button : Behaviour {
		public ColorBlock colors;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Canvas : Behaviour {
	}

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}
