// Stand-in for the Unity engine, not Unity's code: the UI components that the game's panels use.
// Nothing is drawn; Host.Click presses a Button as a player would.
using UnityEngine.Events;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter {
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}
}
