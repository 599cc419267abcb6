// Stand-in for a third-party SDK that is not available here: only what the game's files call.
using UnityEngine;

// VMAX ads on Android: no ad ever fills. A load or cache reports its failure to the callback
// object by name, as the SDK's UnitySendMessage does; show has nothing to show.
public class VMAXPlugin
{
	public const int UX_INTERSTITIAL = 1;
	public const int UX_BANNER = 2;
	public const int UX_FRAME = 3;
	public const int ORIENTATION_AUTO = 0;
	public const int ORIENTATION_LANDSCAPE = 2;

	string handler;

	public VMAXPlugin(string zoneId, int ux, bool isTest)
	{
	}

	public void setAppOrientation(int orientation)
	{
	}

	public void setPosition(int position)
	{
	}

	public void setCallbackHandlerName(string name)
	{
		handler = name;
	}

	public void setRequestCode(int code)
	{
	}

	public void setAdListener()
	{
	}

	public void initRewardedVideo(string currency)
	{
	}

	public void loadAd()
	{
		fail("didFailedToLoadAd");
	}

	public void cacheAd()
	{
		fail("didFailedToCacheAd");
	}

	public void cacheAdWithOrientation(int orientation)
	{
		fail("didFailedToCacheAd");
	}

	public void showAd()
	{
	}

	public void cancelAd()
	{
	}

	void fail(string callback)
	{
		GameObject go = handler == null ? null : GameObject.Find(handler);
		if (go != null)
		{
			go.SendMessage(callback, "no fill");
		}
	}
}
