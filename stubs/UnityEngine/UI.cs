// Stand-in for the game engine's UI components (UnityEngine.UI, UnityEngine.EventSystems): texts,
// images and buttons that hold state, a button's click event, and the event system's selected object.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Button : Behaviour
	{
		/// <summary>The click event: the handlers the scene links to the button.</summary>
		public class ButtonClickedEvent
		{
			System.Action calls;
			public void AddListener(System.Action call) { calls += call; }
			public void Invoke() { calls?.Invoke(); }
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public GameObject currentSelectedGameObject;
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}
