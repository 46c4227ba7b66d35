// Stand-in for Unity's UI package: the two members that the scripts in src/ set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color;
	}
}
