/*
 * Drives interstitial, rewarded-video, banner and frame ads through the VMAX plugin: the iOS path
 * uses one instance's VMaxPlugin events, and the Android path uses string-argument callback
 * methods on the game object named by gameObjName. Callers use catchIntertitialAds to start
 * caching and showIntitialAds or closeIntitialAds to show or cancel. Update watches the shared
 * static flags, showing a cached ad when onQuest is set and a suitable screen is active. It also
 * re-requests the cache every 30 seconds until it gives up. Every callback reports progress to the
 * server as sendAdmodInfo(curTypeAds, code).
 */
using UnityEngine;
using System;
using VMaxAdiOS;

public class VServManager : MonoBehaviour
{
    /// <summary>
    /// Zone IDs are read each time a plugin object is created, so setZoneID only affects requests
    /// made after it.
    /// </summary>
    public static string zoneIDIntertitials = "YOUR_ANDROID_ZONE_ID";
    public static string zoneIDBanner = "YOUR_ANDROID_ZONE_ID";
	public static string zoneIDIntertitialsIOS = "YOUR_IOS_ZONE_ID";
	public static string zoneIDBannerIOS = "YOUR_IOS_ZONE_ID";

	public static int ORIENTATION = VMAXPlugin.ORIENTATION_AUTO;
	/// <summary>
	/// Passed unchanged to setPosition when a banner is loaded.
	/// </summary>
	public static int POSITION = 8;
	/// <summary>
	/// Type reported with every callback; catch, show and close each reset it to
	/// TYPE_INTERTITIAL_QUEST.
	/// </summary>
	public static sbyte curTypeAds = MyScreen.TYPE_INTERTITIAL_QUEST;
	/// <summary>
	/// Seconds accumulated by Update since the last retry; timeCatchAds counts cache attempts in
	/// the current retry run.
	/// </summary>
	public static float timeRetryCacheAds = 0;
    public static int timeCatchAds = 0;

    /// <summary>
    /// True only after a cache callback (HandleAdViewDidCacheAd or adViewDidCacheAd); every cache
    /// start, show and close clears it, so a cached ad is shown at most once.
    /// </summary>
    public static bool isCacheAds = false;
	public static bool retryCacheAds = false;
	/// <summary>
	/// Pending request to show an ad; Update consumes it once a matching screen is active and an ad
	/// is cached.
	/// </summary>
	public static bool onQuest = false;
    /// <summary>
    /// Music state saved by showIntitialAds so closeIntitialAds can restore MyScreen.isPlayMusic.
    /// </summary>
    public static bool isPlayMusic = false;
	/// <summary>
	/// Filled by init from the component's game object; Android callbacks and the wallet are routed
	/// to this name, so it is empty until Start has run.
	/// </summary>
	private static string gameObjName = string.Empty;
	private static int curType = 0;
    public static bool isTestAds = false;


	private static VServManager me;
	/// <summary>
	/// One Android plugin object is shared by interstitial, banner and frame ads; each load or
	/// cache replaces it.
	/// </summary>
	private static VMAXPlugin myVservPlugin;
    private static VMaxPlugin myVservPluginIOS;

	/// <summary>
	/// Returns the cached instance, creating one on first use; the iOS handlers subscribed in
	/// cacheInterstitialsIOS belong to this instance.
	/// </summary>
	public static VServManager gI(){
		if (me == null){
			me = new VServManager();
		}
		return me;
	}


    /// <summary>
    /// Stops the retry loop in Update and zeroes both the attempt count and the timer.
    /// </summary>
    public static void resetRetryCachaAds()
    {
        retryCacheAds = false;
        timeCatchAds = 0;
        timeRetryCacheAds = 0;
    }

	void Start()
	{
		init();
	}

	void Update(){
		// Once an ad is cached it is shown on the quest screen, or on the house or game screen
		// when no popup or dialog is open.
		if (isCacheAds) {
			if (onQuest) {
				if (Canvas.currentScreen == QuestSrc.me) {
					onQuest = false;
					showIntitialAds ();
				} else if (Canvas.currentPopup == null && Canvas.currentDialog == null) {
					if (Canvas.currentScreen == HouseScr.gI () || Canvas.currentScreen == GameScr.gI ()) {
						onQuest = false;
						showIntitialAds ();
					}
				}
			}
			// A successful cache ends any running retry loop.
			if (retryCacheAds) {
				resetRetryCachaAds();
			}
		}
		// Worked run, starting with timeCatchAds at 0: the first cache makes it 1, each 30-second
		// tick adds 1 and the re-cache adds 1 more (1→3→5), and the third tick reaches 6, which
		// closes the ad, shows a popup and reports TYPE_INTERTITIAL_MAX_FAIL.
		if (retryCacheAds) {
			timeRetryCacheAds += Time.deltaTime;
            if (timeRetryCacheAds > 30)
			{
                timeCatchAds++;
                Out.Log("VServ Update retryCacheAds! " + timeCatchAds);
				timeRetryCacheAds = 0;
                if(timeCatchAds > 5)
                {
                    closeIntitialAds();
					InfoPopup.startOK(MyTT.HienTaiKoCoQC);
                    GlobalService.gI().sendAdmodInfo(MyScreen.TYPE_INTERTITIAL_MAX_FAIL, 0);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    gI().cacheInterstitialsIOS();
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    cacheInterstitials();
                }
			}
		}
	}

	public void init()
	{
		Out.Log ("VServ init");
		gameObjName = gameObject.name;
	}


    /// <summary>
    /// Type 1 sets the Android IDs and type 2 the iOS IDs; any other type changes nothing.
    /// </summary>
    public static void setZoneID(sbyte type, string Intertitial, string banner)
    {
        Out.Log("VServ setZoneID " + type + " " + Intertitial + " " + banner);
        if (type == 1)
        {
            zoneIDIntertitials = Intertitial;
            zoneIDBanner = banner;
        }
        if (type == 2)
        {
            zoneIDIntertitialsIOS = Intertitial;
            zoneIDBannerIOS = banner;
        }
    }

    public static void catchIntertitialAds()
    {
		Out.Log("VServ catchIntertitialAds");
		curTypeAds = MyScreen.TYPE_INTERTITIAL_QUEST;
		// Returns early if an ad is ready or a retry run is active, so repeated calls don't stack
		// cache requests.
		if (isCacheAds || retryCacheAds) {
			return;
		}
		// Set before caching so Update starts timing retries right away.
		retryCacheAds = true;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gI().cacheInterstitialsIOS();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            cacheInterstitials();
        }
    }

    public static void showIntitialAds()
    {
        Out.Log("VServ showIntitialAds");

        // Music is muted before the ad. If music was on but its audio source is missing, the
        // method returns here: no ad is shown and the retry state is not reset.
        isPlayMusic = MyScreen.isPlayMusic;
        MyScreen.isPlayMusic = false;
        if (isPlayMusic)
        {
            if (MyScreen.music == null || MyScreen.music.audio == null)
                return;

            MyScreen.music.audio.Pause();
        }

		AudioSource source = Load.mapObject.GetComponentInChildren<AudioSource> ();
		if (source != null)	{
			source.Stop ();
		}

        // The platform show methods start a cache instead when nothing is cached yet.
        curTypeAds = MyScreen.TYPE_INTERTITIAL_QUEST;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gI().showCatcheInterstitialsIOS();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            showCatcheInterstitials();
        }
		// Clearing retry state here means a cache started by the show call is not retried by
		// Update.
		onQuest = false;
		resetRetryCachaAds();
    }

    public static void closeIntitialAds()
	{
		Out.Log ("VServ closeIntitialAds");
		curTypeAds = MyScreen.TYPE_INTERTITIAL_QUEST;
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
            gI().closeInterstitialsIOS();
        }
		else if(Application.platform == RuntimePlatform.Android)
		{
            closeInterstitials();
        }
		onQuest = false;
		resetRetryCachaAds ();

        // Restores the music flag only if showIntitialAds muted it.
        if(isPlayMusic)
        {
            MyScreen.isPlayMusic = true;
            isPlayMusic = false;
        }
    }

	/// <summary>
	/// Registers a "Gems" wallet with the "gem" icon and a rewarded video with every plugin popup
	/// turned off. On Android it needs myVservPlugin already created, which loadInterstitials and
	/// cacheInterstitials do before calling it.
	/// </summary>
	public static void setWallet()
	{
		string currencyType = "Gems";

		WalletElement walletElement = new WalletElement(currencyType);
		walletElement.setCallbackHandlerName(gameObjName);
		walletElement.setWalletListener();
		walletElement.setCurrencyIcon("gem");

		RewardVideo tRewardVideo = new RewardVideo(currencyType);
		tRewardVideo.setDelegate();

		tRewardVideo.setCallbackHandlerName(gameObjName);
		tRewardVideo.setPrePopupEnabled(false);
		tRewardVideo.setPostPopupEnabled(false);
		tRewardVideo.setAdInterruptedPopup(false);
		tRewardVideo.setNoFillPopupEnabled(false);
		tRewardVideo.setImpressionCapPopupEnabled(false);
		if(Application.platform == RuntimePlatform.Android)
			myVservPlugin.initRewardedVideo(currencyType);
		Out.Log ("VServ setWallet!");
	}


    /// <summary>
    /// Each call builds a new iOS ad object and subscribes the display handlers to it before
    /// loading.
    /// </summary>
    public void loadInterstitialsIOS()
    {
        Out.Log("VServ loadInterstitialsIOS");
        isCacheAds = false;
		resetRetryCachaAds ();
        myVservPluginIOS = VMaxPlugin.CreateNewVMaxAd(zoneIDIntertitialsIOS, VMaxAdUX.VMaxAdUX_Interstitial, VMaxAdPosition.Top);

        myVservPluginIOS.AdViewDidFailedToLoadAd += HandleAdViewDidFailedToLoadAd;
        myVservPluginIOS.AdViewDidLoadAd += HandleAdViewDidLoadAd;
        myVservPluginIOS.AdViewDidCacheAd += HandleAdViewDidCacheAd;
        myVservPluginIOS.DidInteractWithAd += HandleDidInteractWithAd;
        myVservPluginIOS.WillLeaveApp += HandleAdWillLeaveApp;
        myVservPluginIOS.WillPresentAd += HandleAdWillPresentOverlay;
        myVservPluginIOS.WillDismissAd += HandleAdWillDismissOverlay;
        myVservPluginIOS.LoadAd();
    }

    /// <summary>
    /// Cancels the previous iOS ad, counts one attempt and builds a new ad with rewarded video for
    /// the "gem" wallet element. It then subscribes every handler, including the reward ones, and
    /// caches in landscape; HandleAdViewDidCacheAd then marks the ad ready.
    /// </summary>
    public void cacheInterstitialsIOS()
    {
        Out.Log("VServ cacheInterstitialsIOS");
        closeInterstitialsIOS();

        isCacheAds = false;
        timeCatchAds++;
        myVservPluginIOS = VMaxPlugin.CreateNewVMaxAd(zoneIDIntertitialsIOS, VMaxAdUX.VMaxAdUX_Interstitial, VMaxAdPosition.Top);
        VMaxWalletElement walletElement = VMaxWallet.instance.GetWalletElementWithCurrency("gem");
        myVservPluginIOS.InitWithRewardedVideo(walletElement);
        myVservPluginIOS.setShouldShowMaxImpressionCapPopup(false);
        myVservPluginIOS.setShouldShowPrePopup(false);
        myVservPluginIOS.setShouldShowPostPopup(false);
        myVservPluginIOS.setShouldShowInterruptPopup(false);
        myVservPluginIOS.setShouldShowNoFillPopup(false);
        myVservPluginIOS.AdViewDidFailedToLoadAd += HandleAdViewDidFailedToLoadAd;
        myVservPluginIOS.AdViewDidLoadAd += HandleAdViewDidLoadAd;
        myVservPluginIOS.AdViewDidCacheAd += HandleAdViewDidCacheAd;
        myVservPluginIOS.DidInteractWithAd += HandleDidInteractWithAd;
        myVservPluginIOS.WillLeaveApp += HandleAdWillLeaveApp;
        myVservPluginIOS.WillPresentAd += HandleAdWillPresentOverlay;
        myVservPluginIOS.WillDismissAd += HandleAdWillDismissOverlay;
        myVservPluginIOS.DidInterruptRewardVideo += HandleDidInterruptRewardVideo;
        myVservPluginIOS.DidFailedToPlaybackRewardVideo += HandleDidFailedToPlaybackRewardVideo;
        myVservPluginIOS.DidCompleteRewardVideo += HandleDidCompleteRewardVideo;
        myVservPluginIOS.CacheAdWithOrientation(VMaxAdOrientation.VMaxAdOrientation_Landscape);
    }

    /// <summary>
    /// Without a cached ad this starts a new cache rather than showing anything; otherwise the flag
    /// is cleared before ShowAd, so the same ad isn't shown twice.
    /// </summary>
    public void showCatcheInterstitialsIOS()
    {
        if (!isCacheAds)
        {
            cacheInterstitialsIOS();
            return;
        }

        isCacheAds = false;
        Out.Log("VMAX showCatcheInterstitialsIOS");
        myVservPluginIOS.ShowAd();
    }

    /// <summary>
    /// Only cancels when an iOS ad exists; the attempt count is left as is, unlike
    /// closeInterstitials.
    /// </summary>
    public void closeInterstitialsIOS()
    {
        isCacheAds = false;
        Out.Log("VMAX closeInterstitialsIOS");
        if (myVservPluginIOS != null)
        {
            myVservPluginIOS.CancelAd();
        }
    }

    private void HandleDidInteractWithAd(object sender, EventArgs e) 
	{
		Out.Log("VMAX AdCallback: Interacted With Ad");
    }
    private void HandleAdWillLeaveApp(object sender, EventArgs e) 
	{
		Out.Log("VMAX AdCallback: WillLeaveApp");
    }
    private void HandleAdWillDismissOverlay(object sender, EventArgs e) 
	{
		Out.Log("VMAX AdCallback: WillDismissOverlay");
        // Dismiss reports code 4 and present reports code 3, matching the Android callbacks
        // willDismissOverlay and willPresentOverlay.
        GlobalService.gI().sendAdmodInfo(curTypeAds, 4);
    }
    private void HandleAdWillPresentOverlay(object sender, EventArgs e) 
	{
		Out.Log("VMAX AdCallback: WillPresentOverlay");
        GlobalService.gI().sendAdmodInfo(curTypeAds, 3);
    }
    private void HandleAdViewDidCacheAd(object sender, EventArgs e) 
	{
		Out.Log("VMAX AdCallback: DidCacheAd");
		// This flag lets Update show a pending quest ad and stop retries on the next frame.
		isCacheAds = true;
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DID_CACHE_ADMOB);
    }
    private void HandleAdViewDidLoadAd(object sender, EventArgs e) {
		Out.Log("VMAX AdCallback: DidLoadAd");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DID_LOAD_ADMOB);
    }
    /// <summary>
    /// After the reward is reported the ad is closed, and quest details are re-requested when the
    /// quest screen is showing.
    /// </summary>
    private void HandleDidCompleteRewardVideo(object sender, EventArgs e) {

        Out.Log("VMAX AdCallback: DidCompleteRewardVideo");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.COMPLETE_ADVIDEO);
		closeIntitialAds ();
        if(Canvas.currentScreen == QuestSrc.me)
        {
            QuestSrc.gI().requestInfoDetailQuest();
		}
    }
    private void HandleAdViewDidFailedToLoadAd(object sender, AdFailedLoadingArgs e) {
		// Clearing the flag keeps showCatcheInterstitialsIOS from showing a failed ad.
		isCacheAds = false;
		Out.Log ("VMAX AdCallback: HandleAdViewDidFailedToLoadAd");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DIDFAILTOLOAD_ADMOB);
    }
    private void HandleDidInterruptRewardVideo(object sender, EventArgs e) {
		Out.Log ("VMAX AdCallback: DidInterruptRewardVideo");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DIDINTERRUPT_ADVIDEO);
    }
    private void HandleDidFailedToPlaybackRewardVideo(object sender, EventArgs e) {

        Out.Log("VMAX AdCallback: DidFailedToPlaybackRewardVideo");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.FAIL_ADVIDEO);
    }

    /// <summary>
    /// Builds the Android interstitial with request code 1, attaches the listener and wallet, then
    /// loads without caching.
    /// </summary>
    public static void loadInterstitials()
    {
        Out.Log("VMAX loadInterstitials");
        myVservPlugin = new VMAXPlugin(zoneIDIntertitials, VMAXPlugin.UX_INTERSTITIAL, false);
        myVservPlugin.setAppOrientation(ORIENTATION);
        myVservPlugin.setCallbackHandlerName(gameObjName);
		myVservPlugin.setRequestCode(1);
        myVservPlugin.setAdListener();
        setWallet();
        myVservPlugin.loadAd();
    }

    public static void cacheInterstitials()
    {
        Out.Log("VMAX cacheInterstitials");
        // closeInterstitials sets timeCatchAds to 0, so the count is kept across it and then
        // incremented here.
        int attempts = timeCatchAds;
        closeInterstitials();
        timeCatchAds = attempts;

        isCacheAds = false;
        timeCatchAds++;
        // Same setup as loadInterstitials, but it caches in landscape, and the adViewDidCacheAd
        // callback later sets isCacheAds.
        myVservPlugin = new VMAXPlugin(zoneIDIntertitials, VMAXPlugin.UX_INTERSTITIAL, false);
        myVservPlugin.setAppOrientation(ORIENTATION);
        myVservPlugin.setCallbackHandlerName(gameObjName);
		myVservPlugin.setRequestCode(1);
        myVservPlugin.setAdListener();
        setWallet();
        myVservPlugin.cacheAdWithOrientation(VMAXPlugin.ORIENTATION_LANDSCAPE);
    }

    /// <summary>
    /// Mirrors the iOS show path, and it also zeroes the attempt count when an ad is shown.
    /// </summary>
    public static void showCatcheInterstitials()
    {
        if (!isCacheAds)
        {
            cacheInterstitials();		
			return;
		}

		isCacheAds = false;
        timeCatchAds = 0;
        Out.Log("VMAX showCatcheInterstitials");
        myVservPlugin.showAd();
    }

    /// <summary>
    /// Zeroes timeCatchAds, which is why cacheInterstitials saves and restores it.
    /// </summary>
    public static void closeInterstitials()
    {
        isCacheAds = false;
        timeCatchAds = 0;
        Out.Log("VMAX closeInterstitials");
        if (myVservPlugin != null)
        {
            myVservPlugin.cancelAd();
        }
    }

    public static void loadBanner()
    {
        Out.Log("VMAX loadBanner");
        myVservPlugin = new VMAXPlugin(zoneIDBanner, VMAXPlugin.UX_BANNER, false);
        myVservPlugin.setAppOrientation(ORIENTATION);
        myVservPlugin.setPosition(POSITION);
        myVservPlugin.setCallbackHandlerName(gameObjName);
        myVservPlugin.loadAd();
        myVservPlugin.setAdListener();

    }
    /// <summary>
    /// Cancels and drops whatever ad the shared Android object holds before caching a banner into
    /// it.
    /// </summary>
    public static void catcheBanner()
    {
        clearAds();
        Out.Log("VMAX catcheBanner");

        myVservPlugin = new VMAXPlugin(zoneIDBanner, VMAXPlugin.UX_BANNER, false);
        myVservPlugin.setAppOrientation(ORIENTATION);
        myVservPlugin.setCallbackHandlerName(gameObjName);
        myVservPlugin.cacheAd();
    }

    /// <summary>
    /// isCacheAds is the same flag set by interstitial caching, so this shows whatever the shared
    /// plugin object has cached.
    /// </summary>
    public static void showCatcheBanner()
    {
        Out.Log("VMAX showCatcheBanner");

        if (!isCacheAds)
            return;

        isCacheAds = false;
        timeCatchAds = 0;
        myVservPlugin.showAd();
        myVservPlugin.setAdListener();
    }

    public static void loadFrameAds()
    {
        clearAds();

        Out.Log("VMAX loadFrameAds");
        myVservPlugin = new VMAXPlugin(zoneIDBanner, VMAXPlugin.UX_FRAME, false);
        myVservPlugin.setAppOrientation(ORIENTATION);
		// Routes callbacks to Main.gameObjName rather than this component's gameObjName.
		myVservPlugin.setCallbackHandlerName(Main.gameObjName);
        myVservPlugin.loadAd();
        myVservPlugin.setAdListener();
    }

    /// <summary>
    /// After this, myVservPlugin is null until the next load or cache.
    /// </summary>
    public static void clearAds()
    {
        Out.Log("VMAX clearAds");

        if (myVservPlugin != null)
        {
            myVservPlugin.cancelAd();
        }
        myVservPlugin = null;
    }

    /// <summary>
    /// Does nothing when no Android ad object exists; otherwise it reattaches the listener under
    /// the given name and loads again.
    /// </summary>
    public void setAdListener(string GameObjName)
    {
        Out.Log("VMAX setAdListener");
        if (myVservPlugin != null)
        {
            Out.Log("VMAX setAdListener 2222");
            myVservPlugin.setAdListener();
            myVservPlugin.setCallbackHandlerName(GameObjName);
            myVservPlugin.loadAd();
        }
    }


    /// <summary>
    /// The methods from here on are the Android callback counterparts of the iOS handlers above and
    /// report the same codes.
    /// </summary>
    public void onRewardVideoPlaybackError(string error)
    {
        Out.Log("VMAX onRewardVideoPlaybackError : " + error);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.FAIL_ADVIDEO);
    }
    public void onRewardVideoInterrupted(string message)
    {
        Out.Log("VMAX onRewardVideoInterrupted : " + message);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DIDINTERRUPT_ADVIDEO);
    }
    public void onRewardVideoCompleted(string reward)
    {
        Out.Log("VMAX onRewardVideoCompleted : " + reward);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.COMPLETE_ADVIDEO);
        closeIntitialAds();
        if(Canvas.currentScreen == QuestSrc.me)
        {
            QuestSrc.gI().requestInfoDetailQuest();
		}
    }
    public void didInteractWithAd(string unusedMessae)
    {
        Out.Log("VMAX didInteractWithAd " + unusedMessae);
    }
    public void adViewDidLoadAd(string unusedMessae)
    {
        Out.Log("VMAX AdCallback: adViewDidLoadAd");
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DID_LOAD_ADMOB);
    }
    public void willPresentOverlay(string unusedMessae)
    {
        Out.Log("VMAX willPresentOverlay " + unusedMessae);
        GlobalService.gI().sendAdmodInfo(curTypeAds, 3);
    }
    public void willDismissOverlay(string unusedMessae)
    {
        Out.Log("VMAX willDismissOverlay " + unusedMessae);
        GlobalService.gI().sendAdmodInfo(curTypeAds, 4);
    }
    public void adViewDidCacheAd(string unusedMessae)
    {
        isCacheAds = true;
        Out.Log("VMAX adViewDidCacheAd " + unusedMessae);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DID_CACHE_ADMOB);
    }
    /// <summary>
    /// A failed cache clears isCacheAds, but a failed load below leaves it unchanged.
    /// </summary>
    public void didFailedToCacheAd(string unusedMessae)
    {
        Out.Log("VMAX didFailedToCacheAd " + unusedMessae);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DIDFAILTOCACHE_ADMOB);
		isCacheAds = false;
    }
    public void didFailedToLoadAd(string unusedMessae)
    {
        Out.Log("VMAX didFailedToLoadAd " + unusedMessae);
        GlobalService.gI().sendAdmodInfo(curTypeAds, MyScreen.DIDFAILTOLOAD_ADMOB);
    }
    public void willLeaveApp(string unusedMessae)
    {
        Out.Log("VMAX willLeaveApp " + unusedMessae);
    }
    public void onConnectionFailure(string unusedMessage)
    {
        Out.Log("VMAX onConnectionFailure " + unusedMessage);
    }

    /// <summary>
    /// Caches if nothing is ready and shows otherwise, so two calls in a row cache and then show;
    /// curType alternates between 0 and 1.
    /// </summary>
    public static void Test()
    {
        Out.Log("VMAX Test " + isCacheAds);
        if (!isCacheAds)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                gI().cacheInterstitialsIOS();
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                cacheInterstitials();
            }
        }
        else
        {
            showIntitialAds();
        }

        curType++;
        if (curType > 1)
        {
            curType = 0;
        }
    }

    /// <summary>
    /// Popup action that closes the popup and shows the ad.
    /// </summary>
    private class IActionAccept : IAction
    {
        public IActionAccept() { }
        public void perform()
        {
            InfoPopup.end();
            VServManager.showIntitialAds();
        }
    }

    /// <summary>
    /// Popup action that closes the popup and reports TYPE_INTERTITIAL_MAX_FAIL with value 0.
    /// </summary>
    private class IActionCancel : IAction
    {
        public IActionCancel() { }
        public void perform()
        {
            InfoPopup.end();
            GlobalService.gI().sendAdmodInfo(MyScreen.TYPE_INTERTITIAL_MAX_FAIL, 0);
        }
    }
}
