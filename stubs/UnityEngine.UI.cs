// Stand-in for the Unity engine's UI (UnityEngine.UI): the parts hold what is set on them; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue = 1;
	}
}
