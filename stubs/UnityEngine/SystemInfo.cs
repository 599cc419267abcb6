// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
		public static string operatingSystem { get { return System.Environment.OSVersion.ToString(); } }
		/// <summary>
		/// This stub always gives "x64", unlike Unity, which reports the processor's own name.
		/// </summary>
		public static string processorType { get { return "x64"; } }
		public static int processorCount { get { return System.Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static bool supportsVibration { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
	}
}
