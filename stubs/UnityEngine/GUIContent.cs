// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}
}
