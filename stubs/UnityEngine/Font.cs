// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// No glyphs: every character is missing.
	public class Font : Object
	{
		public bool GetCharacterInfo(char ch, out CharacterInfo info)
		{
			info = new CharacterInfo();
			return false;
		}
	}

	public struct CharacterInfo
	{
		public float width;
	}
}
