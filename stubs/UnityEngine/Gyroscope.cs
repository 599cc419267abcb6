// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// No gyroscope: it can be switched on but its attitude stays level.
	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude { get { return Quaternion.identity; } }
	}
}
