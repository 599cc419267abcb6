// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public float characterSize = 1f;
		public Color color = Color.white;
	}
}
