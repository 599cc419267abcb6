using UnityEngine;

/// <summary>
/// The Facebook account the game logs in with: id, access token and display name, empty while no
/// Facebook login is held. ActivateApp reports an app launch to Facebook, initialising the SDK
/// first when needed.
/// </summary>
public class MyFaceBook : MonoBehaviour
{
	public static string currentIDFaceBook = string.Empty;
	public static string currentToken = string.Empty;
	public static string nameUserFB = string.Empty;

	public static void ActivateApp()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			FB.Init(onInitComplete);
		}
	}

	private static void onInitComplete()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
	}
}
