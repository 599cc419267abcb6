// Stand-in for a third-party SDK that is not available here: only what the game's files call.
namespace UnityPluginForWindowsPhone
{
	// Windows Phone gallery plugin: no phone, so no picture is ever chosen and none saved.
	public static class Class1
	{
		static string status = "0";

		public static void saveScreenshot(byte[] data, string fileName)
		{
		}

		public static void GetImageFromGallery()
		{
		}

		public static string GetStatusImageFromGallery()
		{
			return status;
		}

		public static void SetStatusImageFromGallery(string value)
		{
			status = value;
		}

		public static byte[] GetDataImageFromGallery()
		{
			return null;
		}

		public static string GetPathImageFromGallery()
		{
			return null;
		}
	}
}
