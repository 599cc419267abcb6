using UnityEngine;

/// <summary>
/// Screen-view analytics, reported through the game's Java side. Nothing is reported before
/// StartAnalytics (called after login), and a screen is reported once until another one is shown.
/// </summary>
public class GGAnalyticsManager
{
	public static bool isStart = false;
	public static string currentScreen = string.Empty;

	public static void StartAnalytics()
	{
		isStart = true;
		if (currentScreen != string.Empty)
		{
			report(currentScreen);
		}
	}

	public static void LogScreen(string nameScreen)
	{
		if (nameScreen == currentScreen)
		{
			return;
		}
		currentScreen = nameScreen;
		if (isStart)
		{
			report(nameScreen);
		}
	}

	private static void report(string nameScreen)
	{
		Out.Log("Analytics screen: " + nameScreen);
		try
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(Canvas.packageName))
			{
				cls.CallStatic("LogScreen", nameScreen);
			}
		}
		catch (System.Exception ex)
		{
			Out.LogError("LogScreen ERROR: " + ex.Message);
		}
	}
}
