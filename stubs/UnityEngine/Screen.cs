// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		// 0: unknown, as Unity reports when it can't tell.
		public static float dpi { get { return 0f; } }
		public static bool fullScreen;
		public static int sleepTimeout;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}
}
