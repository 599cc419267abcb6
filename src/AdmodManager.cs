using UnityEngine;

/// <summary>
/// AdMob ads the server controls (command -67): it sends the unit IDs, then asks for a banner at a
/// place on screen or an interstitial, and shows, hides or drops them. The ads themselves come
/// from the game's Java side; this class keeps what was asked for.
/// </summary>
public class AdmodManager
{
	public static string appID = string.Empty;
	public static string bannerID = string.Empty;
	public static string interstitialID = string.Empty;
	public static bool isRequestBanner = false;
	public static bool isRequestInterstitial = false;
	public static bool isShow = false;
	/// <summary>Banner place: vertical and horizontal anchor, then offset.</summary>
	public static sbyte bannerV, bannerH;
	public static short bannerX, bannerY;

	public static void setUnitID(string appId, string banner, string interstitial)
	{
		appID = appId;
		bannerID = banner;
		interstitialID = interstitial;
		callJava("InitAdmob", appID);
	}

	public static void RequestBanner(sbyte v, sbyte h, short x, short y)
	{
		if (bannerID == string.Empty)
		{
			return;
		}
		bannerV = v;
		bannerH = h;
		bannerX = x;
		bannerY = y;
		isRequestBanner = true;
		callJava("RequestBanner", bannerID, (int)v, (int)h, (int)x, (int)y);
	}

	public static void RequestInterstitial()
	{
		if (interstitialID == string.Empty)
		{
			return;
		}
		isRequestInterstitial = true;
		callJava("RequestInterstitial", interstitialID);
	}

	public static void showAds()
	{
		if (!isRequestBanner && !isRequestInterstitial)
		{
			return;
		}
		isShow = true;
		callJava("ShowAds");
	}

	public static void hideAds()
	{
		isShow = false;
		callJava("HideAds");
	}

	public static void clearData()
	{
		isShow = false;
		isRequestBanner = false;
		isRequestInterstitial = false;
		appID = bannerID = interstitialID = string.Empty;
		callJava("DestroyAds");
	}

	private static void callJava(string method, params object[] args)
	{
		try
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(Canvas.packageName))
			{
				cls.CallStatic(method, args);
			}
		}
		catch (System.Exception ex)
		{
			Out.LogError("AdmodManager " + method + " ERROR: " + ex.Message);
		}
	}
}
