// Stand-in for the Unity engine's UI (not Unity itself): the UI components record their state; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
		public Font font;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Outline : Behaviour
	{
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}
