// Stand-in for the Unity engine's UI components (UnityEngine.UI) and event system
// (UnityEngine.EventSystems): they keep the values set on them; the host sets the selected object
// on a tap.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.black;
	}

	public struct ColorBlock
	{
		public Color normalColor;
		public Color pressedColor;
		public Color highlightedColor;

		public override string ToString()
		{
			return "normal " + normalColor + ", pressed " + pressedColor + ", highlighted " + highlightedColor;
		}
	}

	public class Button : Behaviour
	{
		public ColorBlock colors { get; set; }
		public bool interactable { get; set; } = true;
	}

	public class InputField : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : Behaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Sprite sprite { get; set; }
	}

	public class RawImage : Behaviour
	{
		public Texture texture { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject { get; set; }
	}
}
