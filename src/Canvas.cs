/*
 * Static hub for the game loop: it holds the pointer, screen, popup, dialog, font and connection
 * state that other classes read and write, and it drives each frame. The constructor sets up the
 * camera, fonts, game data and a persistent device id, then shows the download screen. updateIP
 * chooses a server-list address and fallback endpoints and starts an HTTP request. setIP turns a
 * server-list string into IP and PORT and then calls connectGetData to open the data connection.
 * Each frame, update runs timers, delays, keyboard and pinch handling, then the active layers;
 * paint draws those layers in a fixed order, and updateKey and mapKeyPress send input to the
 * topmost one.
 */
using System;
using UnityEngine;

using Pathfinding;

public class Canvas
{
	/// <summary>
	/// Device codes do not follow declaration order: ANDROID is 1 and IOS is 2. TYPE_DIVICE holds
	/// one of them and is sent to the server.
	/// </summary>
	public const sbyte GLOBAL_TYPE=0;
	public const sbyte PARK_TYPE=1;
	public const sbyte HOUSE_TYPE=2;
	public const sbyte DANCE_TYPE=3;
	public const sbyte IOS=2;
	public const sbyte ANDROID=1;
	public const sbyte WP8=3;
	public const sbyte PC=4;

	public static Canvas me;
	public static bool isPointerDown;
	public static bool isPointerDrag;
	public static bool isPointerRelease;
	public static bool isPointerClick;
	public static bool isKeyBoard;
	public static bool isPointerMove;
	/// <summary>
	/// px/py follow the pointer on every press, drag and release, while pxL/pyL keep the press
	/// point; dx and dy measure the drag from it.
	/// </summary>
	public static int px;
	public static int py;
	public static int pxL;
	public static int pyL;
	public static int gameTick;
	public static int w;
	public static int h;
	public static MyScreen currentScreen;
	public static MenuMain currentMenu;
	public static Dialog currentDialog;
	public static Dialog currentSystemDialog;
	public static Popup currentPopup;
	public static Avatar avatar;
	public static int xControl;
	public static int yControl;
	public static Camera camera;
	public static FontX normalFont;
	public static FontX normalWhiteFont;
	public static FontX borderFont;
	public static FontX arialFont;
	public static FontX blackF;
	public static FontX numberFont;
	public static FontX smallFontRed;
	public static FontX smallFontYellow;
	public static FontX cmdFont;
	public static FontX blackFont;
	public static FontX menuFont;
	public static FontX tempFont;
	public static FontX smallWhite;
	public static FontX fontChat;
	public static FontX fontChatB;
	public static FontX whiteText18;
	public static FontX whiteText20;
	public static FontX fontText;
	public static HDFont blueText25;
	public static HDFont text32;
	public static HDFont moneyText;
	public static HDFont numberText;
	public static HDFont text16;
	public static HDFont text21;
	public static HDFont text38;
	public static HDFont normal25;
	public static HDFont normal21;
	public static HDFont normal18;
	public static Load load;
	public static GameData gamedata;
	public static bool needPaintWifi;
	public static IPaint iPaint;
	/// <summary>
	/// Adds up seconds while infoNetWork is non-empty; update restarts the game once it passes
	/// TimeEndWait.
	/// </summary>
	private float TimeRestart;
	private bool isPlayStore=true;

	#region init
	/// <summary>
	/// Order matters: w and h and the camera must exist before fonts and screens use them, and
	/// loadSubIMEI either reads or creates the stored device id.
	/// </summary>
	public Canvas()
	{
		camera = Camera.main;
		// One pixel wider and taller than the scaled GUI, so a width of 1280.0 gives w = 1281.
		w = (int)ScaleGUI.WIDTH + 1;
		h = (int)ScaleGUI.HEIGHT + 1;
		MyCamera.me = new MyCamera ();
		load = new Load ();
		MyCamera.transform = Camera.main.transform;
		initFont ();
		gamedata = new GameData ();
		iPaint = new HDPaint ();

		if (isSVWorld)
		{
			packageName = "com.example.AvatarMusikWorld.Main";
		}
		else if (isSVIndo)
		{
			packageName = "com.example.AvatarMusikINDO.Main";
		}

		Out.Log ("Canvas packageName " + packageName);

		// Both store flags are checked, so if both were true the later branch leaves Provider as
		// "-2".
		if (isPlayStore)
		{
			Provider = "-1";
			MyFaceBook.ActivateApp();
		}
		if (isAppStore)
		{
			Provider = "-2";
			MyFaceBook.ActivateApp();
		}

		deviceModel = SystemInfo.deviceModel;
		loadSubIMEI ();

		// Control anchor sits 150 px in from the right and bottom edges, so w = 1281 gives
		// xControl = 1131.
		xControl = w - 150;
		yControl = h - 150;

		DownloadScr.gI ().show ();
	}
	/// <summary>
	/// Index 0 is the data endpoint used by connectData and index 1 the game endpoint used by
	/// connect. updateIP and setIP replace these defaults.
	/// </summary>
	public static string[] IP=new string[]{"203.0.113.1", "203.0.113.2"};
	public static int[] PORT=new int[]{19160, 19165};

	public static sbyte CLIENT_TYPE=0;
	public static sbyte TYPE_DIVICE=ANDROID;
	public static string version="0.8.0";
	public static string subVersion="B";
	public static string Provider="0";
	public static string Agent="0";
	public static string deviceModel="unknown";
	private static bool isAppStore=false;
	public static string packageName="com.example.AvatarMusik.Main";
	public static bool isSVTest=false;
	public static bool isSVIndo=false;
	public static bool isSVWorld=false;
	public static bool isBuildUp=true;
	public static float timeDelayChangeMap=0;
	public static float timeDelayJoin=0;
	public static bool isDelay=false; 
	public static float timeClearResoure=0;
	public static int numPlayerLeave=0;
	public static float timePlay=0;
	public static int FPS=0;
	public static int lastTimeSecond=0;
	/// <summary>
	/// The message handler is set before connecting so the first replies reach
	/// GlobalMessageHandler. connectData does nothing if a session is already open. The device type
	/// is forced to ANDROID before it is sent with the version strings.
	/// </summary>
	public static void connectGetData()
	{
		DownloadData.gI().loadStatusDownload();

		gamedata.isStart = true;
		Session_ME.messageHandler = GlobalMessageHandler.gI();
		connectData();
		GlobalService.gI().doGetHandler(0);

		TYPE_DIVICE = ANDROID;
		
		GlobalService.gI().setDiviceType(TYPE_DIVICE, version, subVersion);
	}

	/// <summary>
	/// Builds the shared HD fonts that paint uses. The MyTT instance created at the end is not
	/// stored, so only its constructor has any effect.
	/// </summary>
	public void initFont()
	{
		fontChatB = new HDFont(0, "vo", 0, 0);
		blackF = new HDFont (0, "vo", 222071, 222071);
		tempFont = new HDFont (1, "MyriadPro-BoldCond", 3039900, 3039900);
		normalWhiteFont = new HDFont (1, "MyriadPro-BoldCond", 16777215, 10122496);
		fontText = new HDFont (1, "MyriadPro-BoldCond", 3030528, 3030528);

		whiteText18 = new HDFont (1, "MyriadPro-BoldCond", 18, 16777215, 10122496);
		whiteText20 = new HDFont (1, "MyriadPro-BoldCond", 20, 16777215, 10122496);
		blueText25 = new HDFont (1, "MyriadPro-BoldCond25", 19337, 19337);
		text32 = new HDFont (1, "MyriadPro-BoldCond32", 25000, 25000);
		text16 = new HDFont (1, "MyriadPro-BoldCond16", 25000, 25000);
		text21 = new HDFont (1, "MyriadPro-BoldCond21", 25000, 25000);
		text38 = new HDFont (1, "MyriadPro-BoldCond38", 25000, 25000);
		moneyText = new HDFont (1, "Supercell-Magic-2", 16768518, 16768518);
		numberText=new HDFont(1, "SFUInsigniaRegular", 16055040, 0);
		normal25 = new HDFont (1, "MYRIADPRO-COND25", 19337, 19337);
		normal21 = new HDFont (1, "MYRIADPRO-COND21", 19337, 19337);
		normal18 = new HDFont (1, "MYRIADPRO-COND18", 19337, 19337);
		new MyTT ();
	}
	#endregion

	#region delay

	/// <summary>
	/// Default pause of 2 seconds. While isDelay is set, update runs only the loader until
	/// timeDelayJoin passes the limit or a popup opens.
	/// </summary>
	public static void setDelay()
	{
		timeDelayChangeMap = 2f;
		isDelay = true;
	}

	public static void setDelay(float timeDelay)
	{
		timeDelayChangeMap = timeDelay;
		isDelay = true;
	}

	/// <summary>
	/// Map changes use a longer pause of 5 seconds.
	/// </summary>
	public static void setDelayChangeMap()
	{
		timeDelayChangeMap = 5f;
		isDelay = true;
	}
	public static void clearDelay()
	{
		timeDelayChangeMap = 0;
		isDelay = false;
	}

	/// <summary>
	/// Resets the counters that trigger the automatic asset purge in update.
	/// </summary>
	public static void resetCLearResource()
	{
		numPlayerLeave = 0;
		timeClearResoure = 0;
	}
	#endregion

	public void update ()
	{
		// The Wi-Fi loading animation counter wraps inside 0..360.
		ResGame.timeWifiLoading++;
		if (ResGame.timeWifiLoading > 360)
			ResGame.timeWifiLoading = 0;

		// Frames are counted only away from the download screen; on that screen the counters are
		// reset so its frames never enter the average.
		if (currentScreen != DownloadScr.gI ()) {
			timePlay += Time.deltaTime;
			FPS++;
			if (lastTimeSecond == 0) {
				lastTimeSecond = mSystem.currentTimeSecond ();
			}
		} else {
			lastTimeSecond = 0;
			FPS = 0;
		}
		// Every 60 seconds of play the frame count becomes an average: 1800 frames / 60 = 30. It
		// is reported with the wall-clock seconds since the last report, and MyTT.timePlay gains
		// one minute when tracking is on.
		if (timePlay >= 60f) {
			timePlay = 0;
			int curTime = mSystem.currentTimeSecond ();
			FPS = FPS / 60;
			GlobalService.gI ().sendCheckSpeed ((int)FPS, (curTime - lastTimeSecond));
			lastTimeSecond = curTime;
			FPS = 0;

			if (MyTT.checkTimePlay) {
				MyTT.timePlay++;
				MyTT.saveCheckHour();
			}
		}
		// Capped near 370 so the timer stops growing once it is past the 360-second threshold.
		if (timeClearResoure < 370f)
			timeClearResoure += Time.deltaTime;

		// Purge when a low-power device has seen more than 10 players leave, or after 3 minutes
		// with more than 20, or after 6 minutes with more than 10. It only runs on the house, game
		// or waiting-room screen; elsewhere the counters keep growing.
		if ((SettingPopup.DevicePower <= 1 && numPlayerLeave > 10) ||
			(timeClearResoure > 180f && numPlayerLeave > 20) ||
			(timeClearResoure > 360f && numPlayerLeave > 10))
		{
			if (currentScreen == HouseScr.gI ()	|| currentScreen == GameScr.gI()  || currentScreen == WaitingRoomScr.gI())
			{
				Out.Log ("AUTO CLEAR RESOURCE " + numPlayerLeave + " " + timeClearResoure);
				numPlayerLeave = 0;
				timeClearResoure = 0;
				LoadAssetFromBundle.main.DeleteSubAsset (1, false);
				Main.UnloadUnusedAssets ();
			}
		}


		// The system dialog updates before the network and delay checks, so it keeps running while
		// the rest of the frame is skipped.
		if (currentSystemDialog != null)
		{
			currentSystemDialog.update ();
		}
		// A non-empty infoNetWork means the link is down. The disconnect time is recorded once.
		// The game restarts after 3 s, or after 10 s on the download screen or while a connection
		// attempt is running, and the rest of the frame is skipped.
		if (!infoNetWork.Equals(string.Empty))
		{
			if (ReconnectInfo.TimeDisconnect == 0)
				ReconnectInfo.TimeDisconnect = mSystem.currentTimeSecond ();

			TimeRestart += Time.deltaTime;
			TimeEndWait = 3;
			if (currentScreen == DownloadScr.gI ())
				TimeEndWait = 10;
			if (Session_ME.connecting)
				TimeEndWait = 10;
			
			if (TimeRestart > TimeEndWait)
			{
				TimeRestart = 0;
				Main.restartGame ();
				return;	
			}
		}

		// During a delay only the loader runs, and only on gameplay screens; the frame then
		// returns early. An open popup ends the delay at once.
		if (isDelay)
		{
			timeDelayJoin += Time.deltaTime;
			if (timeDelayJoin > timeDelayChangeMap || currentPopup != null)
			{
				isDelay = false;
				timeDelayJoin = 0;
				timeDelayChangeMap = 0;
			}
			else
			{
				if (currentScreen == GameScr.gI() || currentScreen == HouseScr.gI() || (WaitingRoomScr.me != null &&  currentScreen == WaitingRoomScr.me))
				{
					load.update();	
				}
				return;
			}
		}
		else 
		{
			timeDelayChangeMap = 0;
			timeDelayJoin = 0;
		}

		// Wraps back to 0 if the increment overflows to a negative value.
		gameTick++;
		if (gameTick < 0)
			gameTick = 0;

		updateMutilTouch ();

		// Keyboard resizing runs before the dialog and screen updates, so they relayout before
		// they process this frame.
		updateSizecanvas();

		if (currentDialog != null)
			currentDialog.update ();

		// With no popup left, a MsgPopup that still thinks it is open is closed.
		if (currentPopup != null) 
		{
			currentPopup.update ();
		}
		else
		{
			if (MsgPopup.isOpen)
				MsgPopup.endNoWait();
		}

		if (currentMenu != null)
		{
			currentMenu.update ();
		}
		if (currentScreen != null)
			currentScreen.update ();
		if (HelpScr.isHelpBegin)
			HelpScr.gI ().update ();
		#region global services
		StableManager.update ();
		#endregion
		MyCamera.me.update ();
	}

	/// <summary>
	/// Only a starting value; update sets it to 3 or 10 before each comparison.
	/// </summary>
	private float TimeEndWait= 5f;
	/// <summary>
	/// While the on-screen keyboard is up, the visible height is the GUI height minus the keyboard
	/// height, for example 720 - 300 = 420. Layers are re-initialised only when that value changes
	/// from rh. Once the keyboard hides, they are re-initialised with the full height and the
	/// keyboard state and chat field are cleared.
	/// </summary>
	private void updateSizecanvas()
	{
		int screenW;
		int visibleH=0;
		if (TouchScreenKeyboard.visible)
		{
			screenW=(int)ScaleGUI.WIDTH;
			visibleH=(int)(ScaleGUI.HEIGHT-TouchScreenKeyboard.area.height);
			hKeyBoard=visibleH;
			if (visibleH != rh)
			{
				isKeyBoard = true;
				initKeyBoard(visibleH,false);
				rh = visibleH;
			}
		}
		else if (rw != ScaleGUI.WIDTH || rh != ScaleGUI.HEIGHT || h!=ScaleGUI.HEIGHT)
		{
			if (isKeyBoard)
			{
				isKeyBoard = false;
				initKeyBoard((int)ScaleGUI.HEIGHT,true);
			}
			if (hKeyBoard != 0 && rh==hKeyBoard)
			{
				isKeyBoard=false;
				hKeyBoard=0;
				rh=0;
				if (ChatTextField.isShow)
				{
					ChatTextField.isShow=false;
				}
			}
		}
	}
	private int hKeyBoard=0;
	/// <summary>
	/// Passes the usable height to the popup and screen so they can lay out again above the
	/// keyboard.
	/// </summary>
	public void initKeyBoard(int ih, bool isRe)
	{
		Out.printLine("initKeyBoard: "+ih+"     "+h);
		Out.printLine("ppp: "+ScaleGUI.HEIGHT+"   "+Screen.height+"    "+TouchScreenKeyboard.area.height);
		if (currentPopup !=null)
		{
			currentPopup.init(ih);
		}
		if (currentScreen != null)
		{
			currentScreen.init (ih);
		}
	}
	private int rw;
	private int  rh;
	/// <summary>
	/// Pinch zoom. The first two-finger frame only records distances; later moving frames change
	/// MyCamera.zoom by the change in finger distance since the previous frame divided by 7,
	/// clamped to 50..250. For example, spreading the fingers 70 px lowers zoom by 10 and moves the
	/// camera closer.
	/// </summary>
	public void updateMutilTouch()
	{
		if (Input.touchCount == 0)
		{
			// When the fingers lift after a pinch, the release flag is cleared so the end of the
			// pinch is not taken as a tap.
			if (isZoom)
			{
				isZoom = false;
				isPointerRelease = false;
			}
		}
		if (Input.touchCount == 1)
		{
			isZoom = false;
		}
		if (Input.touchCount > 1)
		{
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			if ((touchZero.phase == TouchPhase.Moved) || (touchOne.phase == TouchPhase.Moved)) 
			{
				float _dis = Vector2.Distance (touchZero.position, touchOne.position);		
				float count = _dis - disStart;
				if (isZoom && disStart != 0) 
				{
					temp = _dis - disStartZoom;
					MyCamera.zoom -= count / 7;
					if (MyCamera.zoom < 50) 
						MyCamera.zoom = 50;
					else if (MyCamera.zoom > 250)
						MyCamera.zoom = 250;
					
					// The camera target is 20 units above the avatar, pulled back along the
					// camera's forward axis by zoom, so zoom acts as the viewing distance.
					MyCamera.posTo = new Vector3 (avatar.transform.position.x, avatar.transform.position.y + 20, avatar.transform.position.z);
					Vector3 a = MyCamera.transform.forward * MyCamera.zoom;
					MyCamera.posTo -= a;
				}
				else 
				{
					disStartZoom = Vector2.Distance (touchZero.position, touchOne.position);
				}
				disStart = Vector2.Distance (touchZero.position, touchOne.position);
			}
			// isZoom stays set until the touch count drops, and while it is set pointerPressed and
			// pointerReleased ignore taps.
			isZoom = true;
		}
		else 
		{
			disStart = 0;
		}
	}

	public static float disStart=0;
	public static bool isZoom=false;
	public static sbyte dirZoom=1;
	public static float  disStartZoom;
	public static float temp=0;
	public static float xZoom=0;
	public static float yZoom=0;

	#region show fps
	static int tick = 0; 
	static float updateInterval = 0.5f; 
	static float accum = 0.0f; 
	static int frames = 0; 
	static float timeleft; 
	static float fps; 
	public static string test=string.Empty;
	public static string infoNetWork=string.Empty;

	/// <summary>
	/// fps is the mean of timeScale/deltaTime over windows of 0.5 s; a deltaTime of 0.02 gives 50.
	/// minFPS tracks the lowest fps, and every 10 calls result takes that minimum and minFPS
	/// restarts at 80.
	/// </summary>
	public static void checkFPS()
	{
		timeleft -= Time.deltaTime; 
		accum += Time.timeScale/Time.deltaTime; 
		++frames; 
		
		if( timeleft <= 0.0 ) 
		{ 
			fps = accum/frames; 
			timeleft = updateInterval; 
			accum = 0.0f; 
			frames = 0; 
		} 
		tick = (tick + 1) % 10;
		if (tick == 0)
		{
			result = minFPS; 
			minFPS = 80;
		}
		if (minFPS > fps) 
			minFPS = Mathf.Round (fps);
	}

	static float minFPS=0;
	static float result=0;
	
	#endregion

	private static int idPaint=1;
	private int dir=1;
	private static long lastTimePress = 0;
	/// <summary>
	/// Layers are painted bottom to top: screen (skipped while MsgPopup.typeLoading is non-zero),
	/// help, chat, menu, dialog, popup (hidden while chat shows) and system dialog. Overlays follow
	/// after resetTrans.
	/// </summary>
	public void paint(MyGraphics g)
	{
		if (currentScreen != null && MsgPopup.typeLoading == 0) 
			currentScreen.paint (g);
		
		if (HelpScr.isHelpBegin) 
			HelpScr.gI().paintHelpBegin (g);

		if (ChatTextField.isShow)
			ChatTextField.gI().paint(g);
		
		if (currentMenu != null) 
			currentMenu.paint (g);

		// process wait
		if (currentDialog != null) 
			currentDialog.paint (g);

		// paint popup help
		if (currentPopup != null && !ChatTextField.isShow)
			currentPopup.paint(g);
		if (currentSystemDialog != null)
			currentSystemDialog.paint(g);
		// Clears any translation and clip left by the layers, so the overlays below use absolute
		// screen coordinates.
		resetTrans(g);

		if (needPaintWifi && currentPopup != MsgPopup.me) {
			ResGame.paintWifiLoading (g, 1);
		}
		else if (!infoNetWork.Equals(string.Empty))
		{
			ResGame.paintWifiLoading(g, 1);
		}

		// The play-time icon and limit text start 130 px further right on the shop screen and move
		// another 35 px when the icon is drawn.
		int nextCondWIFI = 0;
		if (currentScreen == ShopScr.me)
			nextCondWIFI = 130;
		if (MyTT.checkTimePlay || !MyTT.textLimitTime.Trim ().Equals (string.Empty)) {
			if (currentScreen == GameScr.me || currentScreen == HouseScr.me || currentScreen == MiniMapScr.me || currentScreen == CreateCharScr.me || currentScreen == WaitingRoomScr.me) {
				if (currentPopup != MsgPopup.gI ()) {
					if (MyTT.checkTimePlay) {
						g.drawImage (ResGame.img00Plus, 3 + nextCondWIFI, h - 16, 0);
						nextCondWIFI += 35;
					}
					if (!MyTT.textLimitTime.Trim ().Equals (string.Empty)) {
						normal18.drawString (g, MyTT.textLimitTime, 5 + nextCondWIFI, h - 20, 0);
					}
				}
			}
		}


		MyScreen.paintQuickMsg (g);
		StableManager.paint (g);
		if (isSVTest)
			normalWhiteFont.drawString (g, "SV TEST!", (w / 2), (h - 50), 2);

		if (Out.showPhoneLog || Out.showPhoneLogError) {			
			if (Out.listDebug.size () > 0) {
				for (int i = 0; i < 20 && i < Out.listDebug.size(); i++) {
					string temp = ((string)Out.listDebug.elementAt (i));
					normalWhiteFont.drawString (g, temp, 5, (20 + i*25), 0);
				}
				if (Out.listDebug.size () > 20) {
					Out.listDebug.removeElementAt (0);
				}
			}
		}

		// Stick axes are clamped to ±0.8 and mapped to the screen: axitH 0 gives xx = 0.8*w/1.6 =
		// w/2 and 0.8 gives w. The vertical axis is negated so pushing up moves the marker up. In
		// VR the x value is halved and the marker is drawn once per half of the screen.
		if (VRcam.VRmode && !Main.dpadL1)
		{
			if (Main.axitH != 0 || Main.axitV != 0)
			{
				float csdh=Main.axitH;
				float csdv=Main.axitV;
				if (csdh < -0.8f) csdh = -0.8f;
				if (csdh > 0.8f) csdh = 0.8f;
				if (csdv < -0.8f) csdv = -0.8f;
				if (csdv > 0.8f) csdv = 0.8f;
				float xx=(csdh+0.8f)*w/1.6f;
				float yy=(-csdv+0.8f)*h/1.6f;
				if (VRcam.VRmode)
				{
					xx=(xx/2f);
					blueText25.drawColorString (g, "+", (int)xx + w/2, (int)yy, 2, 16777215, 16777215);
				}
				blueText25.drawColorString (g, "+", (int)xx, (int)yy, 2, 16777215, 16777215);
			}
		}
	}

	/// <summary>
	/// Priority is chat, then any popup other than AutoHidePopup, then the menu. An AutoHidePopup
	/// does not block input: it gets keys alongside the dialog, help and screen. The screen
	/// receives keys only when there is no dialog or the dialog allows it.
	/// </summary>
	public void updateKey()
	{
		if (isDelay)
			return;
		if (ChatTextField.isShow)
			ChatTextField.gI().updateKey();
		else if (currentPopup != null && currentPopup!=AutoHidePopup.me)
			currentPopup.updateKey();
		else if (currentMenu != null)
		{
			currentMenu.updateKey();
		}
		else
		{
			if (currentPopup != null && currentPopup==AutoHidePopup.me)
				currentPopup.updateKey();
			if (currentDialog != null)
				currentDialog.updateKey();
			if (HelpScr.isHelpBegin ) // ban hoc
			{
				HelpScr.gI ().updateKey ();
			}
			if (currentScreen != null)
			{
				if (currentDialog == null || (currentDialog != null && currentDialog.canUpdateKeyScreen))
					currentScreen.updateKey ();
			}
		}
	}

	/// <summary>
	/// Any drag cancels the pending click.
	/// </summary>
	public static void pointerDragged(int x, int y)
	{
		px = x;
		py = y;
		isPointerDrag = true;
		isPointerMove = true;
		isPointerClick = false;
	}

	/// <summary>
	/// During a pinch the press is not treated as a click. The press point is stored in pxL/pyL for
	/// dx and dy.
	/// </summary>
	public static void pointerPressed(int x, int y)
	{
		if (!isZoom)
		{
			isPointerClick = true;
			isPointerDown = true;
		}
		isPointerRelease = false;
		isPointerDrag = false;
		isPointerMove=false;
		pxL = x;
		pyL = y;
		px = x;
		py = y;
	}

	/// <summary>
	/// No release is flagged during a pinch, so ending a zoom does not trigger a tap.
	/// </summary>
	public static void pointerReleased(int x, int y)
	{
		isPointerDown = false;
		isPointerDrag = false;

		if (!isZoom)
			isPointerRelease = true;
		px = x;
		py = y;
	}

	public static void resetTrans(MyGraphics g)
	{
		g.translate (-g.getTranslateX (), -g.getTranslateY ());
		g.setClip (0, 0, w, h);
	}

	/// <summary>
	/// Bounds are inclusive on both ends: x = 10 with w = 20 matches px from 10 to 30. These w and
	/// h parameters hide the static screen size.
	/// </summary>
	public static bool isPoint(int x,int y,int w,int h)
	{
		if (px >= x && px <= x + w && py >= y && py <= y + h)
			return true;
		return false;

	}

	/// <summary>
	/// Positive when the pointer has moved left of, or above for dy, where it was pressed.
	/// </summary>
	public static int dx ()
	{
		return pxL - px;
	}
	public static int dy ()
	{
		return pyL - py;
	}

	public static void onKeyPressed(int keyCode)
	{
		lastTimePress = System.DateTime.Now.Ticks;
		mapKeyPress (keyCode);
	}

	/// <summary>
	/// Unlike updateKey, this chain skips the menu and gives AutoHidePopup no special handling.
	/// </summary>
	public static void mapKeyPress(int keyCode)
	{
		if (ChatTextField.isShow)
		    ChatTextField.gI ().keyPressed (keyCode);
		else if (currentPopup != null)
			currentPopup.keyPress (keyCode);		
		else if (currentDialog != null)
			currentDialog.keyPress (keyCode);
		else
		currentScreen.keyPress (keyCode);
	}
	public static void onKeyReleased(int keyCode)
	{
	}

	/// <summary>
	/// Uses endpoint 0 and sets login step 2. Nothing changes, not even the step, if a session is
	/// already connected.
	/// </summary>
	public static void connectData()
	{ 
		if (!Session_ME.gI ().isConnected ())
		{
			Debug.Log ("connect get Data: " + IP [0] + " : " + PORT [0]);
			Session_ME.gI ().connect (IP [0], PORT [0]);
			GameData.currentStepLogin = 2;
		}
	}

	/// <summary>
	/// Same as connectData but with endpoint 1 and login step 7.
	/// </summary>
	public static void connect()
	{ 
		if (!Session_ME.gI ().isConnected ())
		{
			Debug.Log ("connect: " + IP [1] + " : " + PORT [1]);
			Session_ME.gI ().connect (IP [1], PORT [1]);
			GameData.currentStepLogin = 7;
		}
	}

	public static long getTick()
	{
		// Environment.TickCount is the milliseconds since system start as an int that can wrap; it
		// is only widened to long here.
		return Environment.TickCount;
	}

	public void updateFunction()
	{
		if (isDelay)
			return;
		// && binds tighter than ||, so the dance screen keeps running its function update even
		// while a popup is open.
		if (currentPopup == null && currentScreen != null ||  currentScreen == DanceScr.me)
			currentScreen.updateFunction ();
		if (currentDialog != null)
			currentDialog.updateFunction ();
	}

	#region draw for paint thuoc tinh
	
	/// <summary>
	/// Post-increment: the first call returns 1, then 2, and so on.
	/// </summary>
	public static int getIDPaint()
	{
		return idPaint++;
	}
	
	#endregion
	private static string linkUpdateIP="http://srv.example/srvip/avmusik2.txt";
	public static bool NEWIP = true;

	/// <summary>
	/// Picks the server-list address and fallback endpoints from the server flags and from iOS
	/// versus other platforms. NEWIP is cleared only for the Indo server, which makes setIP use its
	/// space-separated format. The reply is handled by HTTPHandler.
	/// </summary>
	public static void updateIP()
	{
		Out.loadAdminCommnad ();

		NEWIP = true;
		if (isSVTest)
		{
			linkUpdateIP = "http://srv.example/srvip/avmusiknewtest.txt";
			IP = new string[]{"203.0.113.2", "203.0.113.2"};
			PORT = new int[]{19166, 19166};
		}
		else if (isSVWorld)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				linkUpdateIP = "http://world.srv.example/srvip/avmusikworldios.php";
				IP = new string[]{"avmkworld.partner.example", "avmkworld.partner.example"};
				PORT = new int[]{19161, 19160};
			}
			else
			{
				linkUpdateIP = "http://world.srv.example/srvip/avmusikworldip.php";
				IP = new string[]{"203.0.113.3", "203.0.113.3"};
				PORT = new int[]{19161, 19160};
			}
		}
		else if (isSVIndo)
		{
			NEWIP = false;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				linkUpdateIP = "http://avmkid.partner.example/svipsios.txt";
				IP = new string[]{"avmkiddl.partner.example", "avmkid.partner.example"};
				PORT = new int[]{19162, 19128};
			}
			else
			{
				linkUpdateIP = "http://avmkid.partner.example/svips.txt";
				IP = new string[]{"203.0.113.1", "203.0.113.4"};
				PORT = new int[]{19162, 19128};
			}
		}
		else
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				linkUpdateIP = "http://srv.example/srvip/avmusiknewios.txt";
				IP = new string[]{"dl.srv.example", "avmk.srv.example"};
				PORT = new int[]{19160, 19165};
			}
			else
			{
				linkUpdateIP = "http://srv.example/srvip/avmusiknew.php";
				IP = new string[]{"203.0.113.1", "203.0.113.2"};
				PORT = new int[]{19160, 19165};	
			}
		}
		Out.Log ("UPDATE IP: " + linkUpdateIP);
		Net.connectHTTP(linkUpdateIP, new HTTPHandler ());
	}

	/// <summary>
	/// An empty string keeps the current endpoints. With NEWIP, entries are split on "|" and fields
	/// on "-" in the order ip, port, Vietnamese name, English name, status link; entries with fewer
	/// than 5 fields are skipped. Entry 0 becomes the data server and entry 1 the game server, so
	/// "a-1-b-c-d|e-2-f-g-h" gives IP {a,e} and PORT {1,2}. Every call ends in connectGetData.
	/// </summary>
	public void setIP(string ip)
	{
		if (ip == string.Empty)
		{
			// keep the current server addresses
		}
		else if (NEWIP)
		{
			DownloadScr.listSV.removeAllElements ();
			string[] cmdArr = normalWhiteFont.splitString (ip, "|");

			for (int i = 0; i < cmdArr.Length; i ++)
			{
				Debug.Log ("setIP " + cmdArr[i].ToString ());
			}

			string dataIp=string.Empty;
			string gameIp=string.Empty;
			int dataPort=0;
			int gamePort=0;

			for (int i = 0; i < cmdArr.Length; i ++)
			{
				string[] cmdString = normalWhiteFont.splitString (cmdArr[i], "-");
				if (cmdString.Length >= 5)
				{
					InfoSV info = new InfoSV ();
					info.ip = cmdString [0].Trim ();
					info.port = (int.Parse (cmdString [1].Trim ()));
					info.nameViet = cmdString [2].Trim ();
					info.nameEng = cmdString [3].Trim ();
					info.linkStatus = cmdString [4].Trim ();
					Out.Log ("ListSV " + i + " IP " + info.ip + " P " + info.port + " V " + info.nameViet + " E " + info.nameEng + " LINK " + info.linkStatus);
					// Positions refer to the split array, so if entry 0 or 1 is skipped its
					// endpoint stays empty with port 0.
					if (i == 0)
					{
						dataIp = info.ip;
						dataPort = info.port;
						DownloadScr.InfoSVDownload = info;
						Net.connectStatusSV (-10, info.linkStatus);
					}
					else
					{
						if (i == 1)
						{
							gameIp = info.ip;
							gamePort = info.port;
						}
						DownloadScr.listSV.addElement (info);
						Net.connectStatusSV (DownloadScr.listSV.size() - 1, info.linkStatus);
					}

				}
			}
			IP = new string[]{dataIp, gameIp};
			PORT = new int[]{dataPort, gamePort};

			DownloadScr.gI ().setListSV ();

		}
		else
		{
			// Older format: "dataIp dataPort gameIp gamePort" separated by spaces; a port that is
			// not a number makes int.Parse throw.
			string[] cmdArr = normalWhiteFont.splitString (ip, " ");

			for (int i = 0; i < cmdArr.Length; i ++)
			{
				Debug.Log ("setIP " + cmdArr[i].ToString ());
			}

			IP = new string[]{cmdArr[0].Trim (), cmdArr[2].Trim ()};
			PORT = new int[]{int.Parse (cmdArr[1].Trim ()), int.Parse (cmdArr[3].Trim ())};
		}

		connectGetData ();
	}

	public static string subIMEI=string.Empty;
	/// <summary>
	/// Loads the id lazily if it has not been read yet.
	/// </summary>
	public static string getSubIMEI()
	{
		if (subIMEI == null || subIMEI == string.Empty)
		{
			loadSubIMEI ();
		}
		return subIMEI;
	}
	public static void loadSubIMEI()
	{
		// With no stored record, a new id is created and saved instead of read.
		sbyte[] data=RMS.loadRMS ("A3DsubIMEI");
		if (data == null)
		{
			createSubIMEI ();
			return;
		}
		DataInputStream dis = new DataInputStream (data);
		subIMEI = dis.readUTF ();
		Out.Log ("### loadSubIMEI: " + subIMEI);
	}
	public static void createSubIMEI()
	{
		// Random.Range with ints excludes the upper bound, so the id is always a 10-digit number
		// from 1000000000 to 1999999999.
		subIMEI =  UnityEngine.Random.Range (1000000000, 2000000000) + string.Empty;
		saveSubIMEI ();
	}
	public static void saveSubIMEI()
	{
		Out.Log ("### saveSubIMEI: " + subIMEI);
		DataOutputStream dos = new DataOutputStream ();
		// writeUTF produces the same length-prefixed format that loadSubIMEI reads back with
		// readUTF.
		dos.writeUTF (subIMEI);
		RMS.saveRMS ("A3DsubIMEI", dos.getData());
	}
}
