// Stand-in for Unity's UI (UnityEngine.UI): the widgets' state only, nothing drawn.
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

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
