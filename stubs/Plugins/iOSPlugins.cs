// Stand-in for a third-party SDK that is not available here: only what the game's files call.
// iOS gallery and photo saving: no device, so nothing is saved and no image is ever picked.
public static class iOSPlugins
{
	public static void saveScreenshot(string path)
	{
	}

	// "0": no picker shown.
	public static string GetImageFromGallery(string path)
	{
		return "0";
	}

	public static string CheckStatusGetImageFromGallery()
	{
		return "0";
	}
}
