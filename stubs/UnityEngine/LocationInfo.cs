// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public struct LocationInfo
	{
		public float latitude;
		public float longitude;
	}
}
