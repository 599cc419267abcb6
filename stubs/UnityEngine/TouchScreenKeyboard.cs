// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// A desktop has no on-screen keyboard: isSupported is false and text comes as key events.
	public class TouchScreenKeyboard
	{
		public string text;
		public bool active;
		public bool done;
		public bool wasCanceled;

		public static bool isSupported { get { return false; } }
		public static bool visible { get { return false; } }
		public static Rect area { get { return new Rect(0f, 0f, 0f, 0f); } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			return new TouchScreenKeyboard { text = text, active = true };
		}
	}
}
