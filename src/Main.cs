/*
 * Boots the client once and then drives every subsystem from the scene's frame callbacks. Start
 * runs its setup only once per process, guarded by the static started flag: it fixes the thread
 * culture, sets platform and screen flags, and creates the shared graphics, canvas and resource
 * singletons that the later callbacks dereference. Update pumps network, touch and key handling,
 * FixedUpdate ticks storage, sessions and canvas logic, and OnGUI reads keyboard and gamepad
 * events before painting the canvas. The touch, mouse and gamepad handlers turn raw input either
 * into canvas pointer and key events or into camera moves, and they share the static multiTouch
 * flag so that a camera gesture is not also delivered to the UI. The restart and log-in helpers
 * tear down screen and player state, close the session and reconnect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Screen = UnityEngine.Screen;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Set partway through Start, before ScaleGUI, CRes, Canvas and MyTT are initialised, so any
	/// later Main instance in the same process skips all of Start.
	/// </summary>
	public static bool started = false;

	// System
	public static Main main;
	public GameObject mapObject;
	public GameObject player;
	public Texture texture;
	public Texture texturePlayer;
	/// <summary>
	/// Shared graphics object created in Start and passed to every paint call in OnGUI.
	/// </summary>
	public static MyGraphics g;
	/// <summary>
	/// Name given to the thread that ran Start. UnloadUnusedAssets compares against it and refuses
	/// to run on any other thread.
	/// </summary>
	public static string mainThreadName;
	/// <summary>
	/// True when width divided by height is 1.7 or less. For example, 1024x768 gives 1.33 and
	/// counts as short, while 1920x1080 gives 1.78 and does not.
	/// </summary>
	public static bool isShortScreen = false;
	public static bool isTabLet = false;
	public static System.Random random = new System.Random();
	public static bool isWP = false;
	public static bool PC_MODE = false;
	public static bool EDITOR_MODE = false;
	public static bool CAMERA_MODE = false;
	/// <summary>
	/// While true, OnGUI paints only Canvas.load. When CAMERA_MODE is also on, key and mouse input
	/// tilt the camera through ANGLE_ROTATE_CAM instead of reaching the canvas.
	/// </summary>
	public static bool HIDE_GUI = false;
	public static bool HIDE_MAINCHAR = false;
	public static bool HIDE_NAMECHAR = false;
	public static bool HIDE_ITEMMAP = false;

	public static string gameObjName = string.Empty;
	public static bool isCompactDevice = true;
	/// <summary>
	/// Set while a camera gesture from touch, keys or stick is active. checkInput and checkTouch
	/// return early while it is set, and it clears only in checkTouch on a frame with no touches,
	/// or when comma or period is released.
	/// </summary>
	public static bool multiTouch = false;
	/// <summary>
	/// Set after more than 30 seconds with no touches and cleared by the next touch.
	/// </summary>
	public static bool isIdleLongTime = false;
	/// <summary>
	/// Second timestamp of the last UnloadUnusedAssets run, used to allow at most one run every 3
	/// seconds.
	/// </summary>
	private static int lastTimeUnload = 0;
	public static string deviceID;
	/// <summary>
	/// Accumulated zoom step passed to cam.changeFOV while a zoom key or stick is held. It is reset
	/// on release, when the third stick is centred, and by setCameraMode.
	/// </summary>
	private static float CHANGE_FOV = 0;
	/// <summary>
	/// Extra camera tilt in camera mode. x is kept within -10 to 10 and y within -45 to 45.
	/// </summary>
	public static Vector3 ANGLE_ROTATE_CAM = Vector3.zero;

	//camera
	public static CameraPlayer myCamera;
	/// <summary>
	/// Mouse position at the last press or the last accepted drag. A drag is reported only after
	/// moving more than 10 pixels from it on either axis.
	/// </summary>
	Vector2 lastMousePos = new Vector2();
	/// <summary>
	/// Per-call step for keyboard height and rotation. The gamepad uses twice this value, keyboard
	/// zoom uses it minus one, and stick zoom uses it unchanged.
	/// </summary>
	private float speedChangeHigh = 2f;
	private Image imgWaterMark;
	/// <summary>
	/// When true, OnGUI handles input and then returns without painting. Any touch in checkTouch
	/// clears it.
	/// </summary>
	public static bool HideGui = false;

	//input from PC
	private CameraPlayer cam;
	/// <summary>
	/// The four direction latches make each stick push on the VR dance screen fire VRaction only
	/// once. A latch is released when its axis comes back inside 0.5 of centre but is not exactly
	/// zero.
	/// </summary>
	public static bool dpadL = false;
	public static bool dpadR = false;
	public static bool dpadU = false;
	public static bool dpadD = false;
	/// <summary>
	/// Held state of joystick button 4. While it is held, the left stick moves the camera instead
	/// of the pointer, and no gamepad press, release or screen position is produced.
	/// </summary>
	public static bool dpadL1 = false;
	public static bool dpadR1 = false;
	/// <summary>
	/// Held state of joystick button 0. While it is held, stick changes are sent to the canvas as
	/// pointer drags.
	/// </summary>
	public static bool dpadA = false;
	public static float axitH = 0.0f;
	public static float axitV = 0.0f;
	public static float axitH2 = 0.0f;
	public static float axitV2 = 0.0f;
	public static float axitH3 = 0.0f;
	public static float axitV3 = 0.0f;
	/// <summary>
	/// The previous call's axis values, stored at the end of checkInputGamepad. A drag is sent only
	/// when the stick differs from these.
	/// </summary>
	public static float axitHL = 0.0f;
	public static float axitVL = 0.0f;
	public static float axitH2L = 0.0f;
	public static float axitV2L = 0.0f;
	public static float axitH3L = 0.0f;
	public static float axitV3L = 0.0f;
	public static MyFaceBook myFaceBook;
	private float timeIdle = 0;

	/// <summary>
	/// Pinch measure taken on the first zoom frame and subtracted from later frames, so zoom is
	/// relative to where the gesture began. It is reset to 0 whenever no finger is down.
	/// </summary>
	private float StartFoV = 0;
	/// <summary>
	/// Picks how restartGame behaves: ask the user first, or restart at once. It is cleared after
	/// an immediate restart.
	/// </summary>
	public static bool isChangeAcc = false;

	// Use this for initialization
	void Start()
	{
		if (!started)
		{
			Out.Log("START");
			if (Out.showPCLog || Out.showPhoneLog)
			{
				AndroidJNIHelper.debug = true;
			}

			Canvas.TYPE_DIVICE = 1;

			// Forces an en-US culture with a '.' decimal separator on this thread, so number
			// parsing and formatting do not follow the device locale.
			CultureInfo newCulture = new CultureInfo("en-US");
			newCulture.NumberFormat.NumberDecimalSeparator = ".";
			Thread.CurrentThread.CurrentCulture = newCulture;

			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
				Main.EDITOR_MODE = true;
			}

			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				Main.PC_MODE = true;
			}

			if (Application.platform == RuntimePlatform.WP8Player)
			{
				Main.isWP = true;
			}

			// check ko phai la ipad
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Only these exact heights count as tablets on iOS. Every other height is treated
				// as a phone.
				if (Screen.height == 768 || Screen.height == 1536 || Screen.height == 2048)
				{
					// ipad
					Main.isTabLet = true;
				}
				else
				{
					Main.isTabLet = false;
				}
			}
			else
			{
				// Other platforms decide by the pixel-area-per-dpi test in checkIsTablet.
				Main.isTabLet = checkIsTablet();
			}

			if (Canvas.isSVWorld)
			{
				Canvas.packageName = "com.TeaM.AvatarMusikWorld.Main";
			}
			else if (Canvas.isSVIndo)
			{
				Canvas.packageName = "com.TeaM.AvatarMusikINDO.Main";
			}

			// GetComponent returns null when the main camera has no CameraPlayer, and myCamera is
			// then null.
			Main.myCamera = Camera.main.GetComponent<CameraPlayer>();
			Main.myFaceBook = Camera.main.gameObject.AddComponent<MyFaceBook>();

			// Both sizes are cast to float so the ratio is not cut off by integer division.
			if ((((float)Screen.width) / ((float)Screen.height)) <= 1.7f)
			{
				Out.Log("isShortScreen!!!");
				Main.isShortScreen = true;
			}

			Out.Log("Screensize: w " + Screen.width + " h " + Screen.height);
			Screen.SetResolution(Screen.width, Screen.height, true);
			Screen.fullScreen = true;
			Application.targetFrameRate = 30;
			Application.runInBackground = true;
			Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.High;
			// -1 is SleepTimeout.NeverSleep, which keeps the screen on while the game runs.
			Screen.sleepTimeout = -1;
			base.useGUILayout = false;

			Main.isCompactDevice = Main.detectCompactDevice();
			Main.g = new MyGraphics();
			// The first instance to reach this line stays as Main.main.
			if (Main.main == null)
				Main.main = this;

			Main.started = true;
			ScaleGUI.initScaleGUI();
			// Names the thread so that mainThreadName can identify it later.
			if (System.Threading.Thread.CurrentThread.Name != "Main")
			{
				System.Threading.Thread.CurrentThread.Name = "Main";
			}
			Main.mainThreadName = System.Threading.Thread.CurrentThread.Name;

			LoadAssetFromBundle.main = base.gameObject.AddComponent<LoadAssetFromBundle>();
			CRes.init();
			// Canvas.me is created here. Update, FixedUpdate and OnGUI all dereference it, so they
			// depend on Start having completed this step.
			Canvas.me = new Canvas();
			MyTT.init();
			Main.gameObjName = base.gameObject.name;
		}
	}

	public void JavaLog(string message)
	{
		Out.Log("JAVA Log: " + message);
	}

	/// <summary>
	/// Passes the purchase data string unchanged to InAppManager.
	/// </summary>
	public void JavaCompletePurchase(string data)
	{
		InAppManager.JavaCompletePurchase(data);
	}

	public void JavaCompleteGetImage(string path)
	{
		Out.Log("JavaCompleteGetImage: " + path);
		ScreenshotManager.OnPathImageFromGallery(path);
	}

	/// <summary>
	/// Parses data as an sbyte, stores it and reports it with code 2. Any parse failure reports 0
	/// instead. For example, "1" sends 1, while "abc" or "200" (outside the sbyte range) sends 0.
	/// </summary>
	public void JavaCheckMockLocation(string data)
	{
		Out.Log("JavaCheckMockLocation: " + data);
		try
		{
			sbyte dt = sbyte.Parse(data);
			LocationSV.mockLocation = dt;
			GlobalService.gI().sendCheckMockLocation(2, dt);
		}
		catch (Exception)
		{
			GlobalService.gI().sendCheckMockLocation(2, 0);
		}
	}

	/// <summary>
	/// Counts as a tablet when pixel area divided by dpi exceeds 5000. For example, 1920x1080 at
	/// 400 dpi gives 5184 (tablet), and at 480 dpi gives 4320 (not a tablet). An unknown dpi of 0
	/// returns false.
	/// </summary>
	public static bool checkIsTablet()
	{
		if (Screen.dpi > 0 && (Screen.width * Screen.height) / Screen.dpi > 5000)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the stored ID when there is one. If it is null or empty, it takes
	/// SystemInfo.deviceUniqueIdentifier and saves it, so later calls return the same stored value.
	/// </summary>
	public static string GetDeviceID()
	{
		deviceID = RMS.loadRMSString("deviceID");
		if (deviceID == null || deviceID == string.Empty)
		{
			deviceID = SystemInfo.deviceUniqueIdentifier;
			RMS.saveRMSString("deviceID", deviceID);
		}
		return deviceID;
	}

	void OnGUI()
	{
		// Input is read on every GUI event, even when HideGui stops the painting below.
		checkInput();
		if (HideGui)
			return;
		// The watermark image is loaded on first use and then kept.
		if (imgWaterMark == null)
			imgWaterMark = Image.createImagePNG(MyTT.getPath() + "waterMark");
		// While a capture is running, the dance screen is painted live with either status text or
		// the watermark. Other screens draw the saved screenshot shifted up by
		// MyScreen.cmYTopMenu, or only the watermark.
		if (ScreenshotManager.isCapturing())
		{
			if (Canvas.currentScreen == DanceScr.me)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(ScaleGUI.scaleH, ScaleGUI.scaleH), new Vector2(0, 0));
				Canvas.me.paint(g);
				g.reset();
				if (ScreenshotManager.isSaveScreenshot)
				{
					Canvas.normalWhiteFont.drawString(g, ScreenshotManager.statusScreenShot, Canvas.w / 2, Canvas.h - 80, 2);
				}
				else
				{
					g.drawImage(imgWaterMark, Canvas.w - 300, Canvas.h - 160, 0);
				}
			}
			else
			{
				if (ScreenshotManager.isSaveScreenshot)
				{
					// No ScaleAroundPivot is applied in this branch, so the screenshot and text
					// are drawn at unscaled coordinates.
					g.drawImage(ScreenshotManager.currentScreenShot, 0, -MyScreen.cmYTopMenu, 0);
					Canvas.normalWhiteFont.drawString(g, ScreenshotManager.statusScreenShot, Canvas.w / 2, Canvas.h - 80, 2);
				}
				else
				{
					GUIUtility.ScaleAroundPivot(new Vector2(ScaleGUI.scaleH, ScaleGUI.scaleH), new Vector2(0, 0));
					g.drawImage(imgWaterMark, Canvas.w - 300, Canvas.h - 160, 0);
				}
			}
		}
		else
		{
			// The canvas is painted only on Repaint events, except on the PaintSrc screen, which
			// is painted on every GUI event type.
			if (Event.current.type.Equals(EventType.Repaint) || (PaintSrc.me != null && Canvas.currentScreen == PaintSrc.me))
			{
				// Scales uniformly by scaleH from the top-left corner, which maps canvas
				// coordinates onto the screen.
				GUIUtility.ScaleAroundPivot(new Vector2(ScaleGUI.scaleH, ScaleGUI.scaleH), new Vector2(0, 0));
				// With HIDE_GUI on, only the load layer is painted, so the rest of the canvas and
				// the download overlay stay hidden.
				if (Main.HIDE_GUI)
				{
					Canvas.load.paint(g);
				}
				else
				{
					Canvas.me.paint(g);
					DownloadMusicScr.gI().paint(g);
				}
				g.reset();
			}
		}
	}

	void Update()
	{
		Net.update();
		checkTouch();
		ipKeyboard.update();
		Canvas.me.updateKey();
		Canvas.me.updateFunction();
		Canvas.checkFPS();
		InAppManager.update();
		ProfileImageManager.update();
		VoiceRecordManager.update();

		// Escape is handled after all of this frame's other updates.
		updateExit();
	}

	void FixedUpdate()
	{
		RMS.update();
		Image.update();
		DataInputStream.update();
		SMS.update();
		Session_ME.update();
		SessionData.update();
		SessionMusic.update();
		Canvas.gamedata.update();
		Canvas.me.update();
		DownloadMusicScr.gI().update();
	}

	public void updateExit()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Out.Log("Escape !!!!");
			// In camera mode, Escape only flips the hidden GUI through setCameraMode. It never
			// closes popups or quits.
			if (CAMERA_MODE)
			{
				setCameraMode(!HIDE_GUI);
			}
			else
			{
				if (Canvas.currentPopup != null)
				{
					Out.Log("Escape !!!! end currentPopup");
					// MsgPopup ignores Escape. Any other popup is dismissed by clearing
					// currentPopup.
					if (MsgPopup.me != null && Canvas.currentPopup == MsgPopup.gI()) { }
					else
						Canvas.currentPopup = null;
				}
				else
				{
					// Quits without asking only after the download size check has completed. The
					// dance screen ignores Escape; a dance room's waiting room goes back.
					if (DownloadScr.me != null && Canvas.currentScreen == DownloadScr.me && DownloadScr.gI().isDownloadSizeComplete())
					{
						Out.Log("Escape !!!! Quit");
						Application.Quit();
					}
					else if (DanceScr.me != null && Canvas.currentScreen == DanceScr.me)
					{
					}
					else if (WaitingRoomScr.me != null && Canvas.currentScreen == WaitingRoomScr.me && WaitingRoomScr.isDanceRoom())
					{
						WaitingRoomScr.me.back();
					}
					else
					{
						Out.Log("Escape !!!! Ask Quit");
						// Every remaining screen asks first, and the yes command runs IActionExit.
						InfoPopup.startYesNo(MyTT.BanMuonThoatGame, new Command(MyTT.yes, new IActionExit()));
					}
				}
			}
		}
	}

	public static GameObject loadmap(string path)
	{
		// The as cast gives null if the loaded asset is not a GameObject. The object is placed at
		// the origin with no rotation.
		return Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
	}

	public static bool detectCompactDevice()
	{
		// Returns true with no condition, so isCompactDevice is always true after Start.
		return true;
	}

	public static bool checkCanSendSMS()
	{
		return false;
	}

	#region Input
	

	private void checkInput()
	{
		if (cam == null)
		{
			cam = Camera.main.GetComponent<CameraPlayer>();
		}
		// The gamepad is handled first. When it sets multiTouch, this event's key handling below
		// is skipped.
		checkInputGamepad();
		if (Main.PC_MODE || Main.EDITOR_MODE)
		{

			// Arrow, comma and period keys move the camera only on PC or in the editor, and never
			// on the dance screen. Each sets multiTouch so the key is not also sent to the canvas.
			if (Canvas.currentScreen != DanceScr.me)
			{
				if (Input.GetKey(KeyCode.UpArrow))
				{
					cam.changeHigh(speedChangeHigh);
					multiTouch = true;
				}
				else
					if (Input.GetKey(KeyCode.DownArrow))
					{
						cam.changeHigh(-speedChangeHigh);
						multiTouch = true;
					}

				if (Input.GetKey(KeyCode.LeftArrow))
				{
					cam.updateRotateAround(speedChangeHigh);
					multiTouch = true;
				}
				else
					if (Input.GetKey(KeyCode.RightArrow))
					{
						cam.updateRotateAround(-speedChangeHigh);
						multiTouch = true;
					}

				if (Input.GetKey(KeyCode.Comma))
				{
					// The step is speedChangeHigh - 1, which is 1 with the default of 2, and it
					// accumulates. Three calls while held pass -1, -2 and then -3, so zoom speeds
					// up the longer the key is held.
					CHANGE_FOV -= speedChangeHigh - 1;
					cam.changeFOV(CHANGE_FOV);
					multiTouch = true;
				}
				if (Input.GetKey(KeyCode.Period))
				{
					CHANGE_FOV += speedChangeHigh - 1;
					cam.changeFOV(CHANGE_FOV);
					multiTouch = true;
				}

				// Releasing comma or period ends the zoom and returns, so the release never
				// reaches the canvas.
				if (Event.current != null && Event.current.type == EventType.KeyUp)
				{
					if (Event.current.keyCode == KeyCode.Comma || Event.current.keyCode == KeyCode.Period)
					{
						multiTouch = false;
						CHANGE_FOV = 0;
						return;
					}
				}
			}
		}
		if (Main.EDITOR_MODE && CAMERA_MODE)
		{
			if (Event.current != null && Event.current.type == EventType.KeyDown)
			{
				// B, N, G and M act only on key up, so their key down is swallowed here.
				if (Event.current.keyCode == KeyCode.B ||
				   Event.current.keyCode == KeyCode.N ||
					Event.current.keyCode == KeyCode.G ||
				   Event.current.keyCode == KeyCode.M)
				{
					return;
				}
				else
				{
					// With the GUI hidden, W, S, A and D nudge the tilt by 0.1 within its limits;
					// for example, W at x = -10 stays at -10. The event is consumed only when one
					// of these keys moved the tilt, and other keys fall through.
					if (HIDE_GUI)
					{
						Vector2 touchPos = Vector2.zero;
						if (Event.current.keyCode == KeyCode.W)
						{
							touchPos.y = -0.1f;
						}
						if (Event.current.keyCode == KeyCode.S)
						{
							touchPos.y = 0.1f;
						}
						if (Event.current.keyCode == KeyCode.A)
						{
							touchPos.x = 0.1f;
						}
						if (Event.current.keyCode == KeyCode.D)
						{
							touchPos.x = -0.1f;
						}
						ANGLE_ROTATE_CAM.x += touchPos.y;
						if (ANGLE_ROTATE_CAM.x > 10)
							ANGLE_ROTATE_CAM.x = 10;
						if (ANGLE_ROTATE_CAM.x < -10)
							ANGLE_ROTATE_CAM.x = -10;
						ANGLE_ROTATE_CAM.y -= touchPos.x;
						if (ANGLE_ROTATE_CAM.y > 45)
							ANGLE_ROTATE_CAM.y = 45;
						if (ANGLE_ROTATE_CAM.y < -45)
							ANGLE_ROTATE_CAM.y = -45;
						if (touchPos != Vector2.zero)
						{
							return;
						}
					}
				}
			}
			if (Event.current != null && Event.current.type == EventType.KeyUp)
			{
				if (Event.current.keyCode == KeyCode.A ||
					Event.current.keyCode == KeyCode.S ||
					Event.current.keyCode == KeyCode.D ||
					Event.current.keyCode == KeyCode.W)
				{
					return;
				}
				else
				{
					if (Event.current.keyCode == KeyCode.B)
					{
						// Toggling camera mode sets all three hide flags together, while G, N and
						// M flip a single one.
						setCameraMode(!Main.HIDE_GUI);
						return;
					}
					else
						if (Event.current.keyCode == KeyCode.N)
						{
							setCameraHideName(!Main.HIDE_NAMECHAR);
							return;
						}
						else
							if (Event.current.keyCode == KeyCode.G)
							{
								setCameraHideGui(!Main.HIDE_GUI);
								return;
							}
							else
								if (Event.current.keyCode == KeyCode.M)
								{
									setCameraHideMainChar(!Main.HIDE_MAINCHAR);
									return;
								}
				}
			}
		}

		// Keys reach the canvas only when no camera gesture is active and camera mode is not
		// hiding the GUI.
		if (multiTouch || (CAMERA_MODE && Main.HIDE_GUI))
			return;

		if (Event.current != null && Event.current.type == EventType.KeyDown)
		{
			// A mapped code of 0 means the key is unmapped, and it is dropped.
			int keyCode = MyKeyMap.map(Event.current.keyCode);
			if (keyCode != 0)
			{
				Canvas.onKeyPressed(keyCode);
			}
		}

		if (Event.current != null && Event.current.type == EventType.KeyUp)
		{
			int keyCode = MyKeyMap.map(Event.current.keyCode);
			if (keyCode != 0)
			{
				Canvas.onKeyReleased(keyCode);
			}
		}
	}

	private void checkInputGamepad()
	{
		axitH = Input.GetAxis("Horizontal");
		axitV = Input.GetAxis("Vertical");
		axitH2 = Input.GetAxis("Horizontal2");
		axitV2 = Input.GetAxis("Vertical2");
		axitH3 = Input.GetAxis("Horizontal3");
		axitV3 = Input.GetAxis("Vertical3");

		// A latch clears when its axis, on either stick, is nonzero and back within 0.5 of centre.
		// For example, axitH = -0.3 clears dpadL, but an axis at exactly 0 leaves it set.
		if ((axitH > -.5f && axitH != 0) || (axitH2 > -.5f && axitH2 != 0))
		{
			dpadL = false;
		}
		if ((axitH < .5f && axitH != 0) || (axitH2 < .5f && axitH2 != 0))
		{
			dpadR = false;
		}
		if ((axitV < .5f && axitV != 0) || (axitV2 < .5f && axitV2 != 0))
		{
			dpadU = false;
		}
		if ((axitV > -.5f && axitV != 0) || (axitV2 > -.5f && axitV2 != 0))
		{
			dpadD = false;
		}
		// On the game, house and waiting-room screens, pushing the left stick past 0.8 blocks key
		// input. It moves the camera, at twice the keyboard step, only while L1 is held.
		if (Canvas.currentScreen == GameScr.me || Canvas.currentScreen == HouseScr.me || Canvas.currentScreen == WaitingRoomScr.me)
		{
			if (axitH < -.8f)
			{
				if (dpadL1)
				{
					cam.updateRotateAround(speedChangeHigh * 2f);
				}
				multiTouch = true;
			}
			if (axitH > .8f)
			{
				if (dpadL1)
				{
					cam.updateRotateAround(-speedChangeHigh * 2f);
				}
				multiTouch = true;
			}
			if (axitV > .8f)
			{
				if (dpadL1)
				{
					cam.changeHigh(-speedChangeHigh * 2f);
				}
				multiTouch = true;
			}
			if (axitV < -.8f)
			{
				if (dpadL1)
				{
					cam.changeHigh(speedChangeHigh * 2f);
				}
				multiTouch = true;
			}

			// The third stick zooms with a step that grows each call, and returns to 0 when the
			// stick is centred.
			if (axitV3 > .8f)
			{
				CHANGE_FOV -= speedChangeHigh;
				cam.changeFOV(CHANGE_FOV);
				multiTouch = true;
			}
			else
				if (axitV3 < -.8f)
				{
					CHANGE_FOV += speedChangeHigh;
					cam.changeFOV(CHANGE_FOV);
					multiTouch = true;
				}
				else { CHANGE_FOV = 0; }
		}

		// Clamps both axes to ±0.8, and the mapping below sends -0.8 to 0, 0 to the middle and 0.8
		// to the full size. For example, axitH 0.4 on a canvas 1280 wide gives 1.2 * 1280 / 1.6 =
		// 960. y is negated because stick-up is positive but canvas y grows downward, and in VR
		// mode x is halved.
		float axitH_Dpad = axitH;
		float axitV_Dpad = axitV;
		if (axitH_Dpad < -.8f)
		{
			axitH_Dpad = -.8f;
		}
		if (axitH_Dpad > .8f)
		{
			axitH_Dpad = .8f;
		}
		if (axitV_Dpad < -.8f)
		{
			axitV_Dpad = -.8f;
		}
		if (axitV_Dpad > .8f)
		{
			axitV_Dpad = .8f;
		}
		if (dpadA)
		{
			if (axitH != 0 || axitV != 0)
			{
				// A still stick sends no repeated drag, because only a change from the previous
				// call triggers one.
				if (axitH != axitHL || axitV != axitVL)
				{
					float x = ((axitH_Dpad + 0.8f) * Canvas.w / 1.6f);
					float y = ((-axitV_Dpad + 0.8f) * Canvas.h / 1.6f);
					if (VRcam.VRmode) { x = x / 2.0f; }
					Out.Log("Dpad Drag " + x + " - " + y);
					Canvas.pointerDragged((int)x, (int)y);
				}
			}
		}

		// Button 4 is the L1 hold, 6 recalibrates the gyro camera, 0 confirms a popup or presses
		// the pointer, and 1 takes the popup's left command.
		if (Event.current != null && Event.current.keyCode != KeyCode.None)
		{
			if (Event.current.type == EventType.KeyDown)
			{
				if (Event.current.keyCode == KeyCode.JoystickButton4)
				{
					dpadL1 = true;
				}
				if (Event.current.keyCode == KeyCode.JoystickButton6)
				{
					Main.myCamera.resetRotateCameraGyro();
					GyroCamera.initialYAngle = Camera.main.gameObject.transform.eulerAngles.y;
					GyroCamera.CalibrateYAngle();
				}
				if (Event.current.keyCode == KeyCode.JoystickButton0)
				{
					dpadA = true;
					// With InfoPopup shown, button 0 performs its centre command and closes it
					// instead of pressing the pointer.
					if (Canvas.currentPopup == InfoPopup.me)
					{
						if (InfoPopup.gI().center != null)
						{
							InfoPopup.gI().center.perform();
						}
						InfoPopup.end();
					}
					else
						if (!dpadL1)
						{
							if (axitH != 0 || axitV != 0)
							{
								float x = ((axitH_Dpad + 0.8f) * Canvas.w / 1.6f);
								float y = ((-axitV_Dpad + 0.8f) * Canvas.h / 1.6f);
								if (VRcam.VRmode) { x = x / 2.0f; }
								Out.Log("Dpad Press " + x + " - " + y);
								Canvas.pointerPressed((int)x, (int)y);
							}
						}
				}
				if (Event.current.keyCode == KeyCode.JoystickButton1)
				{
					if (Canvas.currentPopup == InfoPopup.me)
					{
						if (InfoPopup.gI().left != null)
						{
							InfoPopup.gI().left.perform();
						}
						InfoPopup.end();
					}
				}

				// On the waiting room, button 0 also marks the player ready, on top of any press
				// above.
				if (Canvas.currentScreen == WaitingRoomScr.me)
				{
					if (Event.current.keyCode == KeyCode.JoystickButton0)
					{
						WaitingRoomScr.me.doReady();
					}
				}
			}
			if (Event.current.type == EventType.KeyUp)
			{
				if (Event.current.keyCode == KeyCode.JoystickButton4)
				{
					dpadL1 = false;
				}
				// On release, a pointer release is sent at the same mapped point. If the canvas
				// saw no pointer movement and the minimap is shown, the minimap is also clicked at
				// the screen-space position.
				if (Event.current.keyCode == KeyCode.JoystickButton0)
				{
					dpadA = false;
					if (!dpadL1)
					{
						if (axitH != 0 || axitV != 0)
						{
							float x = ((axitH_Dpad + 0.8f) * Canvas.w / 1.6f);
							float y = ((-axitV_Dpad + 0.8f) * Canvas.h / 1.6f);
							if (VRcam.VRmode) { x = x / 2.0f; }
							Out.Log("Dpad Release " + x + " - " + y);
							Canvas.pointerReleased((int)x, (int)y);
							Vector3 posClick = getPosScreenGamepad();
							if (posClick != Vector3.zero && !Canvas.isPointerMove)
							{
								if (Canvas.currentScreen == MiniMapScr.me)
								{
									MiniMapScr.gI().click(posClick);
								}
							}
						}
					}
				}
			}
		}

		// On the VR dance screen each stick direction past 0.8 fires VRaction once until its latch
		// is released: 3 left, 4 right, 1 up, 2 down. Button 0 fires 0.
		if (VRcam.VRmode && Canvas.currentScreen == DanceScr.me)
		{
			//LEFT
			if (!dpadL)
			{
				if (axitH < -.8f || axitH2 < -.8f)
				{
					//LEFT
					DanceScr.me.VRaction(3);
					dpadL = true;
				}
			}
			if (!dpadR)
			{
				if (axitH > .8f || axitH2 > .8f)
				{
					//RIGHT
					DanceScr.me.VRaction(4);
					dpadR = true;
				}
			}
			if (!dpadU)
			{
				if (axitV > .8f || axitV2 > .8f)
				{
					//UP
					DanceScr.me.VRaction(1);
					dpadU = true;
				}
			}
			if (!dpadD)
			{
				if (axitV < -.8f || axitV2 < -.8f)
				{
					//DOWN
					DanceScr.me.VRaction(2);
					dpadD = true;
				}
			}

			if (Event.current != null && Event.current.keyCode != KeyCode.None)
			{
				if (Event.current.type == EventType.KeyDown)
				{
					if (Event.current.keyCode == KeyCode.JoystickButton0)
					{
						DanceScr.me.VRaction(0);
					}
				}
			}
		}

		// Saved here for the drag comparison on the next call.
		axitHL = axitH;
		axitVL = axitV;
		axitH2L = axitH2;
		axitV2L = axitV2;
		axitH3L = axitH3;
		axitV3L = axitV3;
	}

	/// <summary>
	/// Returns Vector3.zero when L1 is held or the stick is centred, and callers treat zero as no
	/// position. Unlike the canvas mapping, it uses Screen size and does not invert y. For example,
	/// axitH 0.8 and axitV -0.8 on 1920x1080 give (1920, 0), or x = 960 in VR mode.
	/// </summary>
	public static Vector3 getPosScreenGamepad()
	{
		if (dpadL1 || (axitH == 0 && axitV == 0))
		{
			return Vector3.zero;
		}
		Vector3 toReturn = Vector3.zero;
		float axitH_Dpad = axitH;
		float axitV_Dpad = axitV;
		if (axitH_Dpad < -.8f)
		{
			axitH_Dpad = -.8f;
		}
		if (axitH_Dpad > .8f)
		{
			axitH_Dpad = .8f;
		}
		if (axitV_Dpad < -.8f)
		{
			axitV_Dpad = -.8f;
		}
		if (axitV_Dpad > .8f)
		{
			axitV_Dpad = .8f;
		}
		float x = ((axitH_Dpad + 0.8f) * Screen.width / 1.6f);
		float y = ((axitV_Dpad + 0.8f) * Screen.height / 1.6f);
		if (VRcam.VRmode) { x = x / 2.0f; }
		toReturn = new Vector3(x, y, 0);
		Out.Log("getPosScreenGamepad " + toReturn);
		return toReturn;
	}

	public void checkTouch()
	{
		// With no finger down, the pinch baseline resets. If a gesture was active, the canvas
		// pointer flags and the avatar rotate-only flag are cleared so no stale state survives it,
		// and the idle time grows by deltaTime.
		if (Input.touchCount <= 0)
		{
			StartFoV = 0;
			if (multiTouch)
			{
				Avatar.isOnlyRotateAva = false;
				Canvas.isPointerClick = false;
				Canvas.isPointerMove = false;
				Canvas.isPointerRelease = false;
			}
			multiTouch = false;
			timeIdle += Time.deltaTime;
			if (timeIdle > 30)
				isIdleLongTime = true;
		}
		else
		{
			isIdleLongTime = false;
			timeIdle = 0;
			HideGui = false;
		}

		//camera
		if (Input.touchCount > 1 && !Load.isJoinBus && Canvas.currentScreen != RotateItemScr.gI())
		{
			multiTouch = true;
			Touch t1 = Input.GetTouch(0);
			Touch t2 = Input.GetTouch(1);
			if (t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved)
			{
				CameraPlayer cam = Camera.main.GetComponent<CameraPlayer>();
				float xMove0 = t1.deltaPosition.x;
				float yMove0 = t1.deltaPosition.y;
				float xMove1 = t2.deltaPosition.x;
				float yMove1 = t2.deltaPosition.y;

				// Fingers moving within 45 degrees of each other change the height by their
				// average vertical delta. For example, 10 and 6 give 8.
				if (Vector2.Angle(t1.deltaPosition, t2.deltaPosition) < 45)
				{
					float yMove = (yMove0 + yMove1) / 2;
					cam.changeHigh(yMove);
				}

				// Opposite vertical motion rotates by half the difference, with the sign set by
				// which finger is on the left. For example, a left finger at +6 and a right finger
				// at -4 give -(6 - (-4)) / 2 = -5.
				if ((yMove0 > 0 && yMove1 < 0) || (yMove0 < 0 && yMove1 > 0))
				{
					float xMove = 0;
					if (t1.position.x < t2.position.x)
					{
						xMove = -(t1.deltaPosition.y - t2.deltaPosition.y) / 2.0f;
					}
					else
					{
						xMove = (t1.deltaPosition.y - t2.deltaPosition.y) / 2.0f;
					}
					cam.updateRotateAround(xMove);
				}

				// Opposite, mostly horizontal motion is a pinch. The first frame's value becomes
				// StartFoV; for example, 20 is stored and yields 0, and a later 35 passes 15 to
				// changeFOV.
				if ((xMove0 > 0 && xMove1 < 0) || (xMove0 < 0 && xMove1 > 0))
				{
					if ((Math.Abs(xMove0) > Math.Abs(yMove0)) && (Math.Abs(xMove1) > Math.Abs(yMove1)))
					{
						float dis = Vector2.Distance(t1.rawPosition, t2.rawPosition) - Vector2.Distance(t1.position, t2.position);
						if (StartFoV == 0) { StartFoV = dis; }
						dis -= StartFoV;
						if (dis != 0)
						{
							cam.changeFOV(dis);
						}
					}
				}
			}
			return;
		}

		//camera
		if (multiTouch)
		{
			return;
		}



		if (Input.GetMouseButtonDown(0))
		{
			Vector3 pos = Input.mousePosition;
			// Input.mousePosition has its origin at the bottom left, so y is flipped before
			// ScaleGUI converts the point to canvas coordinates.
			Canvas.pointerPressed((int)ScaleGUI.scaleX(pos.x), (int)ScaleGUI.scaleY((Screen.height - pos.y)));
			lastMousePos.x = pos.x;
			lastMousePos.y = pos.y;
		}

		if (Input.GetMouseButton(0))
		{
			Vector3 pos = Input.mousePosition;
			// This is a 10-pixel dead zone. From (100,100), a move to (108,105) is ignored but a
			// move to (111,100) drags, and the anchor then moves to the new point.
			if (pos.x < (lastMousePos.x - 10) || pos.x > (lastMousePos.x + 10) || pos.y > (lastMousePos.y + 10) || pos.y < (lastMousePos.y - 10))
			{
				//ANGLE_ROTATE_CAM
				if (CAMERA_MODE && HIDE_GUI && Input.touchCount <= 1)
				{
					Vector2 touchPos = new Vector2(pos.x - lastMousePos.x, pos.y - lastMousePos.y) / 60.0f;
					if (Input.touchCount == 1)
					{
						touchPos = Input.GetTouch(0).deltaPosition / 5.0f;
					}
					lastMousePos.x = pos.x;
					lastMousePos.y = pos.y;
					ANGLE_ROTATE_CAM.x += touchPos.y;
					if (ANGLE_ROTATE_CAM.x > 10)
						ANGLE_ROTATE_CAM.x = 10;
					if (ANGLE_ROTATE_CAM.x < -10)
						ANGLE_ROTATE_CAM.x = -10;
					ANGLE_ROTATE_CAM.y -= touchPos.x;
					if (ANGLE_ROTATE_CAM.y > 45)
						ANGLE_ROTATE_CAM.y = 45;
					if (ANGLE_ROTATE_CAM.y < -45)
						ANGLE_ROTATE_CAM.y = -45;
				}

				Canvas.pointerDragged((int)ScaleGUI.scaleX(pos.x), (int)ScaleGUI.scaleY((Screen.height - pos.y)));
				lastMousePos.x = pos.x;
				lastMousePos.y = pos.y;

				// With no menu open, one finger on the selfie or webcam screen also rotates that
				// screen's camera by the touch delta divided by 5.
				if (Canvas.currentMenu == null && Input.touchCount == 1)
				{
					if (Canvas.currentScreen == SeftfieScr.me || Canvas.currentScreen == WebcamScr.me)
					{
						Touch t1 = Input.GetTouch(0);
						if (Canvas.currentScreen == WebcamScr.gI())
						{
							WebcamScr.gI().updateRotateCamera(t1.deltaPosition / 5.0f);
						}
						if (Canvas.currentScreen == SeftfieScr.gI())
						{
							SeftfieScr.gI().updateRotateCamera(t1.deltaPosition / 5.0f);
						}
					}
				}
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			Vector3 pos = Input.mousePosition;
			lastMousePos.x = pos.x;
			lastMousePos.y = pos.y;
			Canvas.pointerReleased((int)ScaleGUI.scaleX(pos.x), (int)ScaleGUI.scaleY((Screen.height - pos.y)));
		}
	}

	#endregion

	void OnApplicationQuit()
	{
		Debug.LogWarning("APP QUIT");
		// Closes the network session when the application quits.
		Session_ME.gI().close();
	}

	/// <summary>
	/// Action for the OK button of the lost-connection popup.
	/// </summary>
	class IActionRestart : IAction
	{
		public void perform()
		{
			doRestartApp();
		}
	}
	/// <summary>
	/// Normally shows the lost-connection popup and restarts only when OK is pressed. During an
	/// account change it restarts at once with reconnect off, then clears isChangeAcc and asks the
	/// house screen to update.
	/// </summary>
	public static void restartGame()
	{
		if (!Main.isChangeAcc)
		{
			InfoPopup.gI().start(MyTT.MatKetNoi, new Command("OK", new Main.IActionRestart()));
		}
		else
		{
			GameData.isReconnect = false;
			doRestartApp();
			Main.isChangeAcc = false;
			HouseScr.gI().askUpdate = true;
		}
	}

	/// <summary>
	/// Clears screens, popups, player objects, pets, shop and chat data, and closes the session,
	/// then shows the download screen. It blocks the calling thread for 3 seconds before installing
	/// the global message handler and refreshing the IP and location.
	/// </summary>
	public static void doRestartApp()
	{
		WeddingScr.isOnWedding = false;
		if (WeddingScr.me != null)
		{
			WeddingScr.gI().deleteData();
			WeddingScr.me = null;
		}

		if (Canvas.currentScreen == CompassScr.me)
		{
			CompassScr.gI().close();
		}
		Canvas.currentDialog = null;
		Canvas.currentMenu = null;
		Canvas.currentPopup = null;
		MyScreen.clearData();
		ResGame.clearData();
		PetRacingScr.gI().clearData();
		// The login step goes to 0 during teardown and to 1 once the download screen is shown.
		GameData.currentStepLogin = 0;
		MyTT.reloadLange();
		if (HelpScr.me != null)
			HelpScr.gI().destroyAllData();

		// The camera is detached from any parent and its controller re-enabled before the avatar
		// that may hold it is removed.
		Camera.main.gameObject.transform.parent = null;
		Camera.main.GetComponent<CameraPlayer>().enabled = true;
		Avatar.listMyAction = null;
		Canvas.load.removePlayer();
		if (Canvas.avatar != null)
		{
			Canvas.avatar.removePlayer();
			Canvas.avatar.playerObj = null;
			Canvas.avatar = null;
		}
		Load.listPlayer.removeAllElements();
		Debug.LogWarning("APP RESTART");
		PetManager.deleteAllPet(true);
		VideoManager.ClearData();
		Load.clearData();
		GameScr.gI().posJoin = Vector3.zero;

		HouseScr.gI().restart();

		SeftfieScr.gI().ClearAllEffect();
		SeftfieScr.isSeftfie = false;

		ShopScr.clearData();
		ShopScr.me = null;
		if (FarmShopScr.me != null)
			FarmShopScr.me.ClearData();
		ChatScreen.gI().clearData();
		if (ProfileScr.me != null)
			ProfileScr.me.clearData();
		if (HelpScr.me != null)
			HelpScr.gI().clearData();
		if (TopScr.me != null)
			TopScr.me.clearData();
		if (RotateItemScr.me != null)
			RotateItemScr.me.clearData();
		if (SelectRotateItem.me != null)
			SelectRotateItem.me.clearData();
		ShopToolKit.clearData();
		ProfileImageManager.clearData();
		ClanScr.gI().clearData();
		InfoPopup.end();
		GameScr.gI().isExit = false;
		Session_ME.gI().close();

		Canvas.infoNetWork = string.Empty;
		DownloadScr.gI().show();
		GameData.currentStepLogin = 1;
		Thread.Sleep(3000);
		Session_ME.messageHandler = GlobalMessageHandler.gI();
		Canvas.updateIP();
		LocationSV.startGetLocationAgain();
	}

	/// <summary>
	/// Does the same teardown as doRestartApp but keeps the language, and also resets stables, the
	/// server menu and pet updating. After a 2-second block it connects, sends device type and
	/// version, shows a waiting popup and loads the login.
	/// </summary>
	public static void doLogIn()
	{
		WeddingScr.isOnWedding = false;
		if (WeddingScr.me != null)
		{
			WeddingScr.gI().deleteData();
			WeddingScr.me = null;
		}

		if (Canvas.currentScreen == CompassScr.me)
		{
			CompassScr.gI().close();
		}
		Canvas.currentDialog = null;
		Canvas.currentMenu = null;
		Canvas.currentPopup = null;
		Canvas.load.removePlayer();
		if (Canvas.avatar != null)
		{
			Canvas.avatar.removePlayer();
			Canvas.avatar.playerObj = null;
			Canvas.avatar = null;
		}
		Load.listPlayer.removeAllElements();
		Debug.LogWarning("LOG IN");

		PetRacingScr.gI().clearData();

		StableManager.deleteAll();
		MenuLeft.clearDataSVMenu();
		PetManager.deleteAllPet(true);
		// Pet updating is switched back on for the new session.
		PetManager.stopUpdatePet = false;

		VideoManager.ClearData();
		Load.clearData();
		GameScr.gI().posJoin = Vector3.zero;
		
		HouseScr.gI().restart();
		ShopScr.clearData();
		InfoPopup.end();
		Session_ME.gI().close();
		Canvas.infoNetWork = string.Empty;
		DownloadScr.gI().show();

		Session_ME.messageHandler = GlobalMessageHandler.gI();
		Thread.Sleep(2000);
		Canvas.connect();

		Canvas.TYPE_DIVICE = 1;

		GlobalService.gI().setDiviceType(Canvas.TYPE_DIVICE, Canvas.version, Canvas.subVersion);
		MsgPopup.startWaiting();

		LoginPopup.loadLogin();
	}

	public static void sendSMS(string data, string to, IAction successAction, IAction failAction)
	{
		if (to.Contains("sms://"))
		{
			to = to.Remove(0, 6);
		}
		Out.Log("sendSMS sms:" + to + "?body=" + data);

		sendSMS(data, to);
	}

	public static void sendSMS(string data, string to)
	{
		// Every non-Android platform shows the composed text in an OK popup, and iOS, Android and
		// WP8 open an sms: URL. iOS and WP8 therefore get both, and PC players get only the popup.
		if (Application.platform != RuntimePlatform.Android)
		{
			InfoPopup.startOK(MyTT.SoanTinNhan + data + MyTT.GuiDen + to);
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.WP8Player)
		{
			Application.OpenURL("sms:" + to + "?body=" + data);
		}
	}

	public static void UnloadUnusedAssets()
	{
		// Runs at most once every 3 seconds, and a clock that went backwards resets the stamp and
		// lets the call run. For example, with the last run at 100, a call at 102 is skipped and a
		// call at 103 runs. The stamp is updated before the thread check, so a call from another
		// thread still uses up the window.
		if (mSystem.currentTimeSecond() < lastTimeUnload)
		{
			lastTimeUnload = mSystem.currentTimeSecond();
		}
		else if ((mSystem.currentTimeSecond() - lastTimeUnload) < 3)
		{
			Out.Log("STOP UNLOADUNUSEDASSETS!");
			return;
		}
		Out.Log("UNLOADUNUSEDASSETS!");
		lastTimeUnload = mSystem.currentTimeSecond();
		if (System.Threading.Thread.CurrentThread.Name != Main.mainThreadName)
		{
			Out.LogError("KO PHAI MAIN THREAD! UnloadUnusedAssets");
			return;
		}
		try
		{
			Canvas.resetCLearResource();
			Resources.UnloadUnusedAssets();
			mSystem.gc();
		}
		catch (Exception e)
		{
			Out.LogError("ERROR UnloadUnusedAssets: " + e.Message);
		}
	}

	/// <summary>
	/// Stores the mode and then applies its hide flags.
	/// </summary>
	public static void activeCameraMode(bool active)
	{
		Main.CAMERA_MODE = active;
		setCameraMode(Main.CAMERA_MODE);
	}

	/// <summary>
	/// Sets all three hide flags together, updates names and the player model, and resets zoom and
	/// tilt. Canvas.avatar must be set, because it is dereferenced with no null check.
	/// </summary>
	public static void setCameraMode(bool active)
	{
		Out.Log("setCameraMode " + active);
		if (active)
		{
			HIDE_GUI = true;
			HIDE_MAINCHAR = true;
			HIDE_NAMECHAR = true;
		}
		else
		{
			HIDE_GUI = false;
			HIDE_MAINCHAR = false;
			HIDE_NAMECHAR = false;
		}
		Load.showHideNamePlayer(!HIDE_NAMECHAR);
		if (Main.HIDE_MAINCHAR)
		{
			Canvas.avatar.hideModel();
		}
		else
		{
			Canvas.avatar.showModel();
		}
		CHANGE_FOV = 0;
		ANGLE_ROTATE_CAM = Vector3.zero;
	}

	public static void setCameraHideGui(bool active)
	{
		Out.Log("setCameraHideGui " + active);
		// Only the flag changes; OnGUI and the input handlers read it on their next call.
		HIDE_GUI = active;
	}

	public static void setCameraHideMainChar(bool active)
	{
		Out.Log("setCameraHideMainChar " + active);
		HIDE_MAINCHAR = active;
		if (Main.HIDE_MAINCHAR)
		{
			Canvas.avatar.hideModel();
		}
		else
		{
			Canvas.avatar.showModel();
		}
	}

	public static void setCameraHideName(bool active)
	{
		Out.Log("setCameraHideName " + active);
		HIDE_NAMECHAR = active;
		Load.showHideNamePlayer(!HIDE_NAMECHAR);
	}

	/// <summary>
	/// Action for the yes button of the quit question shown on Escape.
	/// </summary>
	private class IActionExit : IAction
	{
		public void perform()
		{
			Application.Quit();
		}
	}
}
