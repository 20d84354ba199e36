// Stand-in for Unity's UI and event classes (namespaces UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems): components that hold what the game sets on them, and a click list
// that the host invokes. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener (UnityAction call) => calls += call;
		public void RemoveListener (UnityAction call) => calls -= call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public UnityEvent onClick { get; } = new UnityEvent ();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
	}
}
