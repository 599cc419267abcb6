// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public static class Handheld
	{
		// No screen to play on: the movie is only named.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
			return false;
		}
	}
}
