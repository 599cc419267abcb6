// Stand-in for a third-party SDK that is not available here: only what the game's files call.
using System;

namespace VMaxAdiOS
{
	// VMAX ads on iOS: no ad ever fills; a load or cache raises AdViewDidFailedToLoadAd.
	public class VMaxPlugin
	{
		public event EventHandler<AdFailedLoadingArgs> AdViewDidFailedToLoadAd;
		public event EventHandler AdViewDidLoadAd;
		public event EventHandler AdViewDidCacheAd;
		public event EventHandler DidInteractWithAd;
		public event EventHandler WillLeaveApp;
		public event EventHandler WillPresentAd;
		public event EventHandler WillDismissAd;
		public event EventHandler DidInterruptRewardVideo;
		public event EventHandler DidFailedToPlaybackRewardVideo;
		public event EventHandler DidCompleteRewardVideo;

		public static VMaxPlugin CreateNewVMaxAd(string zoneId, VMaxAdUX ux, VMaxAdPosition position)
		{
			return new VMaxPlugin();
		}

		public void InitWithRewardedVideo(VMaxWalletElement element)
		{
		}

		public void setShouldShowMaxImpressionCapPopup(bool show)
		{
		}

		public void setShouldShowPrePopup(bool show)
		{
		}

		public void setShouldShowPostPopup(bool show)
		{
		}

		public void setShouldShowInterruptPopup(bool show)
		{
		}

		public void setShouldShowNoFillPopup(bool show)
		{
		}

		/// <summary>
		/// In this stub a load always raises the failure event, where the real VMAX SDK requests an
		/// ad.
		/// </summary>
		public void LoadAd()
		{
			fail();
		}

		public void CacheAdWithOrientation(VMaxAdOrientation orientation)
		{
			fail();
		}

		public void ShowAd()
		{
		}

		public void CancelAd()
		{
		}

		void fail()
		{
			if (AdViewDidFailedToLoadAd != null)
			{
				AdViewDidFailedToLoadAd(this, new AdFailedLoadingArgs());
			}
		}
	}

	public class VmaxNativeAd
	{
	}

	public class VMaxWallet
	{
		public static readonly VMaxWallet instance = new VMaxWallet();

		public VMaxWalletElement GetWalletElementWithCurrency(string currency)
		{
			return new VMaxWalletElement();
		}
	}

	public class VMaxWalletElement
	{
	}

	public class AdFailedLoadingArgs : EventArgs
	{
	}

	public enum VMaxAdUX
	{
		VMaxAdUX_Interstitial,
	}

	public enum VMaxAdPosition
	{
		Top,
	}

	public enum VMaxAdOrientation
	{
		VMaxAdOrientation_Landscape,
	}
}
