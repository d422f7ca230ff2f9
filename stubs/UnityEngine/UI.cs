// Stand-in for UnityEngine.UI's Image and the old EventSystems selection: plain state, no drawing.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool preserveAspect;

		public void SetNativeSize()
		{
			if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// Only stores the object; Unity also sends deselect and select events.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData data) { currentSelectedGameObject = selected; }
	}

	public static class EventSystemManager
	{
		public static EventSystem currentSystem = new EventSystem();
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem system) { }
	}
}
