// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// The Android build the game is made for: its phone paths (ads, store, gallery, location)
		// reach the Android stand-ins (AndroidJavaObject), which answer as a phone with nothing
		// behind them.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static bool genuine { get { return true; } }
		public static bool genuineCheckAvailable { get { return false; } }
		// Set by Quit(); the host stops its loop when it sees it.
		public static bool isQuitting { get; private set; }

		// $UNITY_DATA_PATH, or ./data under the current folder; made on first use.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (string.IsNullOrEmpty(p))
				{
					p = Path.Combine(Directory.GetCurrentDirectory(), "data");
				}
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			isQuitting = true;
		}
	}
}
