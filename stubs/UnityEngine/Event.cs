// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// The GUI event OnGUI is handling; null outside OnGUI, as in Unity.
	public class Event
	{
		public static Event current;

		public EventType type;
		public KeyCode keyCode;
		public char character;

		public Event(EventType type)
		{
			this.type = type;
		}
	}
}
