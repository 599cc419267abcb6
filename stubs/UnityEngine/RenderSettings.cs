// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static float haloStrength;
		public static float flareStrength;
		public static float flareFadeSpeed;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
