// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class HeaderAttribute : System.Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}
}
