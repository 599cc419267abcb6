// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
