// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();

		// No font metrics: a character is half the font size wide, a line 1.2 times it high.
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13;
			int n = content.text == null ? 0 : content.text.Length;
			return new Vector2(Mathf.Ceil(n * size * 0.5f), Mathf.Ceil(size * 1.2f));
		}
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}
}
