// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// A silent microphone: a recording is a clip of silence of the length asked for.
	public static class Microphone
	{
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
		}

		public static void End(string deviceName)
		{
		}
	}
}
