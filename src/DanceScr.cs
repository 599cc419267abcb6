/*
 * Runs one dance round on screen. LoadDataDance takes the server's step bytes and message, picks
 * the dancers, fills the replay record and calls readData, which times every step, places the
 * dancers, loads step props and lists the clips to fetch. After that, updateMainLoading is called
 * frame by frame: it loads sound, effects, lines, cameras, the map, each dancer's avatar and then
 * the clip bundles. Once all are in, it reports the load and sets curState to 1. The rest picks
 * win and lose clips by heart score, shows or hides step props and paints the bubble style. Static
 * fields (me, the win/lose clips, the admin offsets and the emulator thresholds) outlive one
 * round; everything else lives for that round's instance.
 */
using UnityEngine;
using System.Collections.Generic;
public partial class DanceScr : MyScreen
{
	/// <summary>
	/// The round's instance: gI makes it when null and hands it out from then on.
	/// </summary>
	public static DanceScr me;

	// Music offset set by an admin command; any value but 0 replaces the song's own offset.
	public static float adminOffset;

	// Seconds added to every step's start (admin command), for touch lag.
	public static float DelayTouchTime;

	// Emulator checks from the server (GlobalMessageHandler -58): the grade thresholds in percent
	// of half a beat, for the keys (25/50/75) and the bubbles (50/150/250), and a grade shift.
	public static sbyte EMU_numPerEmu;
	public static bool EMU_checkPer;
	public static bool EMU_changeOffsetPer;
	public static float EMU_offsetPer = 25f;
	public static float EMU_offsetGood = 50f;
	public static float EMU_offsetBad = 75f;
	public static bool EMU_changeOffsetPerB;
	public static float EMU_offsetPerB = 50f;
	public static float EMU_offsetGoodB = 150f;
	public static float EMU_offsetBadB = 250f;

	// Show time of the dance map: the stage-light scripts follow it.
	public static bool isShowTime;

	// checkTouchBubble's answer when no bubble of the step was touched (results are -1..3).
	public const int NOT_TOUCH_BUBBLE = -2;

	// curState of a finished round (0 loading, 1 playing).
	public const int FINISH = 3;

	// The win/lose clips from the server (onAnimWinLose): normal win, normal lose, couple win,
	// couple lose, draw. Kept across rounds, as each round makes a new DanceScr.
	private static MyVector[] animWinLose = new MyVector[] { new MyVector(), new MyVector(), new MyVector(), new MyVector(), new MyVector() };

	/// <summary>
	/// These read the static array on every call, so clips handed to onAnimWinLose reach a round
	/// already running; getWinAnim, getLoseAnim and addListAnim go through them.
	/// </summary>
	public MyVector listAnimWinNormal { get { return animWinLose[0]; } }
	public MyVector listAnimLoseNormal { get { return animWinLose[1]; } }
	public MyVector listAnimWinCouple { get { return animWinLose[2]; } }
	public MyVector listAnimLoseCouple { get { return animWinLose[3]; } }
	public MyVector listAnimDrawn { get { return animWinLose[4]; } }

	// Names of the difficulty levels (indexDokho), in the current language.
	public string[] dokho { get { return new string[] { MyTT.de, MyTT.kho, MyTT.ratkho }; } }

	// The song of this round; MyScreen's idMusic and nameMusic are the background music.
	public new short idMusic = -1;
	public new string nameMusic = string.Empty;
	public string nameSinger = string.Empty;
	/// <summary>
	/// Left at 120 when GameData has no info for the song.
	/// </summary>
	public int bpmMusic = 120;
	public bool musicNotDownload;
	public bool needReloadMusic;
	/// <summary>
	/// The song's object; DetroyMusic stops its audio and destroys it.
	/// </summary>
	public GameObject musik;

	// Round set-up: mode 0 solo, 1 couple, 2 group; style 0 keys, 1 bubbles.
	public int DanceMode;
	public int DanceStyle;
	public int indexDokho;
	public int danceMap;
	public int waittingMap;
	/// <summary>
	/// In a replay, LoadDataDance keeps myRecord and DanceStyle as they stand and leaves the
	/// players untouched.
	/// </summary>
	public bool isREPLAY;
	public bool isSaveRecord;
	/// <summary>
	/// Built by LoadDataDance in a live round: level, song, step bytes, message, maps, style, and
	/// each dancer's name, gender and parts.
	/// </summary>
	public ReplayDanceScr.RecordDance myRecord;
	public ReplayDanceScr.RecordCouple myRecordCouple = new ReplayDanceScr.RecordCouple();
	public int curAniReplay;
	public int curKeyMainReplay;
	public int curActionReplay;
	public int curCoupleReplay;
	public int[] curResutReplay = new int[0];
	public bool isGetInfoReplay;
	public short[] listPartMainCharBackup;

	// Dancers and scores.
	public MyVector listDancer = new MyVector();
	public List<ScorePlayer> scoreList = new List<ScorePlayer>();
	public int[] idCouple = new int[0];
	public int[] idCoupleInvite = new int[0];
	/// <summary>
	/// Stage places chosen in readData by DanceMode and, for solo, the dancer count.
	/// </summary>
	public Vector3[] posChar = new Vector3[0];
	public int curNo1ID;
	public int lastNo1ID;
	public Transform no1Tran;
	public Transform lastNo1Tran;
	public Vector3 poschange;
	public float TimeUpdate;

	// The steps and their timing (seconds).
	public List<AnimateClip> listAni = new List<AnimateClip>();
	public MyVector listAnimBoy = new MyVector();
	public MyVector listAnimGirl = new MyVector();
	/// <summary>
	/// Seconds per beat, 60 divided by the song's bpm: 120 bpm gives 0.5.
	/// </summary>
	public float tempo = 0.5f;
	public float offset;
	public float time4Beat = 2f;
	/// <summary>
	/// Index of the step the key-style countdown is timed against.
	/// </summary>
	public short key321go;
	/// <summary>
	/// Song time of the countdown: four beats before the end of step key321go in key style, the
	/// start of the first keyed step in bubble style.
	/// </summary>
	public float playKey123;
	public float startTime;
	public float subTimeAnim;
	public float getTimeMusic;
	public int curAniPlayer;
	public int nextAniPlayer;
	public int curAniNPC;
	public int curAniPlayerPlay = -1;
	public int curUpdateNPC;
	public bool isPlayAllAnimNPC;
	public bool isLastAnim;
	public bool isEndAni;
	public sbyte[] keyDance = new sbyte[0];
	public int curPosKey;
	public float minTimeKeyPaint;
	public float maxTimeKeyPaint;
	public float timeLastEnter;
	public bool isEnter;
	public int resultCurDance = -1;
	public int countPerfect;
	public int countMissFinishCouble;
	public float numCombo;
	public float paintCombo;
	public float totalDelayTime;
	public float totalDelayOffsetTime;
	public float numEnter;
	public int percentMusic;
	public long TimePlaySoundNPC;

	// Round state.
	public int curState;
	/// <summary>
	/// Seconds spent loading; past 50, loading gives up and leaves the room.
	/// </summary>
	public float timeLoading;
	/// <summary>
	/// True so the one-shot loads run on the first loading frame only.
	/// </summary>
	public bool isCallLoading = true;
	public bool isPlaySoundLoading;
	public bool isLoadImg;
	public bool isLoadAnim;
	public bool isLoadSound;
	public bool isLoadEffect;
	public bool isLoadMap;
	public bool isLoadCamera;
	public bool isLoadLineRender;
	/// <summary>
	/// Becomes true on the first pass that finds every dancer's avatar done.
	/// </summary>
	public bool isCompleteLoadAll;
	/// <summary>
	/// Guards the one-time step that ends loading, so it runs once even though its condition stays
	/// true.
	/// </summary>
	public bool isGetData;
	public bool isLoadDanceScreen;
	public bool isLoadFinishForViewer;
	public bool isGamePlaying;
	/// <summary>
	/// Cleared only when loading ends with isGamePlaying already set.
	/// </summary>
	public bool isQuitBeforePlay = true;
	public bool isGetCurAniForViewer;
	public bool isIntro;
	public bool isPlayIntro;
	public bool isStart;
	public bool isDance;
	public bool isJoinDanceRoom;
	public bool isPlayMusicOnce;
	public bool isPlayReady;
	public bool isPlaySS;
	public bool isFinish;
	public bool isFinishPlayGame;
	public bool isGetResult;
	public bool isPlayAnimResult;
	public bool isOffAllPlayComponent;
	public bool isPaintScreen = true;
	public float timeReturn;

	// Couple mode: the invite phase, then the dance in pairs.
	public readonly int State_Invite = 1;
	public readonly int State_Dance = 2;
	public int StateModeCouple;
	public bool canChangeCouple1;
	public bool canChangeCouple2;
	public bool canInviteDance;
	public bool isEndInvite;
	public bool isAddFlower;
	public int currentInviteID;
	public float TimeWaitInviteDance;
	public float TimeCanInvite = 8f;
	public float TimeEndInvite = 14f;
	public float timeupdateEndInvite;
	public Vector3[] posInviteDance = new Vector3[0];
	// Where the n-th inviter stands from the invited dancer.
	public Vector3[] posInviteDanceB = new Vector3[]
	{
		new Vector3(20f, 0f, 0f), new Vector3(20f, 0f, 12f), new Vector3(20f, 0f, -12f), new Vector3(32f, 0f, 0f),
		new Vector3(32f, 0f, 12f), new Vector3(32f, 0f, -12f), new Vector3(44f, 0f, 0f), new Vector3(44f, 0f, 12f)
	};
	public Vector3 posC = new Vector3(0f, 20f, 70f);
	public Vector3 posE = new Vector3(0f, 180f, 0f);
	public GameObject[] particleHeart;
	public updateHeartCouble[] HeartScript;

	// Cameras.
	public GameObject goCameraIntro;
	public GameObject goCameraDance;
	/// <summary>
	/// The song's scripted cuts read from its .camera data, empty when there is none.
	/// </summary>
	public MyVector cameraList = new MyVector();
	public int typeCamera = 1;
	/// <summary>
	/// The dance rig's child count plus one, set by LoadCamera.
	/// </summary>
	public int numCam;
	public int curCamera;
	public int newCam;
	public int nextCamera;
	public int curCamPlay = -1;
	public float curTimeCamAnim;
	/// <summary>
	/// Length of the dance rig's default clip, 0 when it has none.
	/// </summary>
	public float timeCameraAnim;
	public float nextTimeChangeCam;
	public bool isEditCam;

	// Countdown, lyric and show-time painting.
	public bool isbegincountdown;
	public float valTimeCountDown;
	public bool isPaint321go;
	public int countKey321;
	public int indexKey321go;
	public ReadData lyric;
	public int curLyric;
	public partLyric gettLyrics;
	public int stepRunLyri;
	public float yLyric;
	public float vYLyric = 1f;
	public string slyri = string.Empty;
	public float anChorTimeLyric;
	public bool isPaintDarkShowTime;
	public float TimeStartDark;
	public float TimeEndDark;
	public float AlphaDark = 0.7f;
	public float curAlphaDark;
	public float timeBlackScreen;
	public Color coloBlackScreen;
	public Texture blackImg;
	public GameObject mainLight;
	public GameObject child0;
	public GameObject child1;
	public GameObject plane0;
	public GameObject plane1;
	public GameObject target;
	public Vector3 pos0;
	public Vector3 pos1;
	public Vector3 newpos0;
	public Vector3 newpos1;
	public float offSetM;
	public float timeM;
	public float directM = 0.4f;

	// Power bar: 3-D in style 0 (rootObj), the closing ring of the enter button in style 1.
	public GameObject rootObj;
	/// <summary>
	/// Children of rootObj, made empty when the model lacks them.
	/// </summary>
	public GameObject btnObj;
	public GameObject effObj0;
	public GameObject effObj1;
	public bool isPaintButtonPower;
	public float valBeat;
	public float posBarButton;
	public int curBeat;
	public float valScale;
	public float scaleCircle;
	public float calScaleCir = 1f;
	/// <summary>
	/// paintBubble draws the enter button's ring only while this lies strictly between 0 and 3.
	/// </summary>
	public float curScale;
	/// <summary>
	/// The large grade pop in the screen centre: paintBubble grows curScalePer and drops the flag
	/// at 2.
	/// </summary>
	public bool isPaintPer;
	public float curScalePer;
	public int resultPer;

	// Buttons: the move pad at x, y and the enter button at xbutton, ybutton, sized by
	// scaleBtnEdit[curScaleButton] percent; the player may move and resize them.
	public Command[] cmdButton;
	public bool[] indexCommand;
	public int x;
	public int y;
	public int xbutton;
	public int ybutton;
	public int wCmd;
	public int hCmd;
	public int wEnterCmd;
	public int hEnterCmd;
	/// <summary>
	/// Percent sizes. The default index 3 gives 100%: the pad 360 px and enter 190 px. Index 5
	/// gives 432 and 228.
	/// </summary>
	public int[] scaleBtnEdit = new int[] { 70, 80, 90, 100, 110, 120 };
	/// <summary>
	/// Index into scaleBtnEdit, so it must stay 0 to 5; restored from PlayerPrefs.
	/// </summary>
	public int curScaleButton = 3;
	public bool isChangeButton;
	public bool isEditButtonMove;
	public bool isEditButtonEnter;
	public bool isZoomEditButton;
	public int xlast;
	public int ylast;
	public int indexScaleUp;
	public int indexScaleDown;
	public int tickRanButton;
	public int ranMoveX;
	public int ranMoveY;
	public int ranBtX;
	public int ranBtY;
	public int tickButton;
	public int swapImg;
	public int indexMSG;
	public int indexIcon;
	public int indexCamera;
	public int indexChangeButton;
	public int indexBack;
	public int indexScreenshot;
	public bool isBBack;
	public bool isScreenShot;
	public bool isTrans;

	// Input checks (emulators) and the bubble style's touches.
	public Vector3 lastAcceValue;
	public int countSameAcce;
	public float timeCheckAcce;
	public float timeCheckInput;
	public Vector2[] lastPosTouch = new Vector2[5];
	public int countSameTouch;
	public MyVector listTouchObj = new MyVector();
	public Vector2[] LastTouchPos = new Vector2[11];
	// Pixels a finger must move to count as a swipe.
	public int rangeSlide = 20;
	// Bubble sizes in pixels: the bubble, the extra of the closing ring, the size where a graded
	// bubble's effect ends (bubble plus ring) and the margin beyond it.
	public float sizeRbubble = 100f;
	public float sizeTbubble = 100f;
	public float sizeBubble = 200f;
	public float sizeOffsetScale = 20f;
	/// <summary>
	/// One LineRender per dancer that has a model, filled by LoadLineRender.
	/// </summary>
	public List<LineRender> lineList = new List<LineRender>();

	// Prop models shown with some steps: by clip id (checkLoadModelAnim) or model id (LoadModelAnim).
	public MyVector listModelAnim = new MyVector();

	// Images.
	public int curLange = -1;
	public Image imgLyrics;
	public Image powerButton;
	public Image[] tempoImg;
	public Image powerBar;
	public Image menuSong;
	public Image imgPerCentMusic;
	public Image bt_Move;
	public Image[] bt_MoveKey;
	public Image[] bt_Enter;
	public Image bg_Music;
	public Image bg_MusicC;
	public Image[] keyImg0;
	public Image[] keyImg1;
	public Image[] keyImg2;
	public Image[] keyImg3;
	public Image[] img321go;
	public Image[] imgRankr;
	public Image[] imgRankCr;
	public Image imgKeyFocus;
	public Image imgKeyFocusC;
	public Image[] imgEmotIcon;
	public Image[] imgCamera;
	public Image[] imgChangeType;
	public Image imgIntro;
	public Image[] imgScoreNumber;
	public Image[] imgLevelNumber;
	public Image[] imgInviteDance;
	public Image[] imgScaleEdit;
	public Image[] imgBgScale;
	public Image[] imgTouch;
	public Image[] imgHold;
	public Image[] imgSlide;
	public Image[] imgPer;
	public Image[] imgStar;
	public Image imgLevel;
	public Image imgInviteFriend;
	/// <summary>
	/// Bar places set by LoadImg from the screen and image sizes.
	/// </summary>
	public int xBarKey;
	public int yBarKey;
	public int xBarKeyC;
	public int yBarKeyC;
	public int xOffsetVR;
	public int yOffsetVR;
	public int xBarPower;
	public int yBarPower;

	/// <summary>
	/// A win or lose clip: mode 0 normal, 1 couple; type 0 win, 1 lose. perCentPlay is the heart
	/// score from which the clip may play.
	/// </summary>
	public class InfoAnimWinLose
	{
		public sbyte mode;

		public sbyte type;

		public short IDAnim;

		public short perCentPlay;
	}

	/// <summary>
	/// A loaded prop. key is the clip id for props found by clip id, or minus the step index for
	/// steps that name a model. obj stays null while the model is not on the device.
	/// </summary>
	private class ModelAnim
	{
		public short key;

		public short IDmodel;

		public GameObject obj;
	}

	/// <summary>
	/// A new round starts from a new DanceScr: the previous one sets me to null when it ends.
	/// </summary>
	public static DanceScr gI()
	{
		if (me == null)
		{
			me = new DanceScr();
		}
		return me;
	}

	/// <summary>
	/// Order matters: InitCmdButton places the buttons from x, y, xbutton, ybutton and
	/// curScaleButton, so those are read first. The defaults set the pad 220 px in from the
	/// bottom-right corner and the enter button at 160 px from the left and bottom.
	/// </summary>
	public DanceScr()
	{
		// Button places and size as the player left them (saved when leaving button editing).
		this.curScaleButton = PlayerPrefs.GetInt("valScaleButton", this.curScaleButton);
		this.x = PlayerPrefs.GetInt("xButton", Canvas.w - 220);
		this.y = PlayerPrefs.GetInt("yButton", Canvas.h - 220);
		this.xbutton = PlayerPrefs.GetInt("xButtonEnter", 160);
		this.ybutton = PlayerPrefs.GetInt("yButtonEnter", Canvas.h - 160);
		// Built after the reads above, since it derives every place and size from them.
		this.InitCmdButton();
		// A new instance has isLoadImg false, so each round loads its images once here.
		this.LoadImg();
	}

	/// <summary>
	/// Replaces the whole static array. Each MyVector holds InfoAnimWinLose entries in the order
	/// normal win, normal lose, couple win, couple lose, draw.
	/// </summary>
	public static void onAnimWinLose(MyVector winNormal, MyVector loseNormal, MyVector winCouple, MyVector loseCouple, MyVector drawn)
	{
		animWinLose = new MyVector[] { winNormal, loseNormal, winCouple, loseCouple, drawn };
	}

	/// <summary>
	/// Prepares a round from the server's data. idUser lists the dancers, arr and msg carry the
	/// steps, and the map indexes pick the stage. The order counts: listDancer, DanceMode and
	/// DanceStyle must be set before readData, which places dancers by their count and times steps
	/// by style. Song info, the record's users and the lyric follow. It must run before the
	/// updateMainLoading frames, which load what it lists.
	/// </summary>
	public void LoadDataDance(short idM, byte[] arr, Message msg, int danceMapIndex, int waitMapIndex, int[] idUser)
	{
		this.idMusic = idM;
		// Touches and key records from a previous round are dropped.
		this.listTouchObj.removeAllElements();
		ReplayDanceScr.RecordKeyCurrent.clearAllRecord();
		this.isSaveRecord = false;
		if (!this.isREPLAY)
		{
			this.myRecord = new ReplayDanceScr.RecordDance();
			this.myRecord.level = (byte)this.indexDokho;
			this.myRecord.idM = idM;
			this.myRecord.arr = arr;
			// The record keeps its own Message built over msg's command and data reader rather
			// than msg itself.
			this.myRecord.msg = new Message(msg.command, msg.getDataReader());
			this.myRecord.danceMapIndex = danceMapIndex;
			this.myRecord.waitMapIndex = waitMapIndex;
			this.myRecord.isBeachMap = Load.isBeachMap;
			// A live round takes its style from the waiting room; a replay keeps the style already
			// set.
			this.DanceStyle = WaitingRoomScr.gI().newKieu;
			this.myRecord.DanceStyle = this.DanceStyle;
		}
		// Bubble style: a fixed 150 px enter button centred 100 px above the bottom, and the combo
		// starts at 0. Key style: 190 px scaled by the saved size at the saved place, e.g. index 0
		// gives 190 * 70 / 100 = 133.
		if (this.DanceStyle == 1)
		{
			this.wEnterCmd = 150;
			this.hEnterCmd = 150;
			this.cmdButton[0].x = Canvas.w / 2;
			this.cmdButton[0].y = Canvas.h - 100;
			this.numCombo = 0f;
			this.paintCombo = 0f;
		}
		else
		{
			this.wEnterCmd = 190 * this.scaleBtnEdit[this.curScaleButton] / 100;
			this.hEnterCmd = 190 * this.scaleBtnEdit[this.curScaleButton] / 100;
			this.cmdButton[0].x = this.xbutton;
			this.cmdButton[0].y = this.ybutton;
		}
		this.isPaintDarkShowTime = false;
		this.TimeStartDark = 0f;
		this.TimeEndDark = 0f;
		this.curAlphaDark = 0f;
		this.timeLastEnter = 0f;
		// Both fields refer to the same array as idUser, so a change to one entry shows through
		// all three.
		this.idCouple = idUser;
		this.idCoupleInvite = idUser;
		this.timeLoading = 0f;
		// The previous song stops before the new data is read.
		this.DetroyMusic();
		if (!WeddingScr.isOnWedding)
		{
			Load.clearData();
		}
		if (!this.isREPLAY)
		{
			// Live round: every player's score and actions are reset. Those whose ID is in idUser
			// join listDancer, with the power button shown if the local player is one of them; the
			// others are hidden.
			for (int i = 0; i < Load.listPlayer.size(); i++)
			{
				Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
				avatar.score = 0;
				avatar.scoreHeart = 0;
				avatar.resetAction();
				avatar.removeAction();
				avatar.hideParticleAction();
				if (avatar.playerObj != null)
				{
					avatar.playerObj.animation.Stop();
				}
				// The break stops at the first matching id, so an id listed twice still adds its
				// avatar once.
				bool isDancer = false;
				for (int j = 0; j < idUser.Length; j++)
				{
					if (avatar.ID == idUser[j])
					{
						if (avatar.ID == Canvas.avatar.ID)
						{
							this.isPaintButtonPower = true;
						}
						avatar.needLoadAva = true;
						isDancer = true;
						avatar.isReady = false;
						this.listDancer.addElement(avatar);
						break;
					}
				}
				if (!isDancer)
				{
					avatar.needLoadAva = false;
					avatar.hideModel();
					if (avatar.playerObj != null)
					{
						// Lifted 100 units above the floor level that posChar uses.
						avatar.playerObj.transform.position = new Vector3(0f, 100f, 0f);
					}
				}
			}
		}
		PetManager.showHideAllModelPet(false);
		this.CreateScoreList();
		// Needs listDancer, DanceMode and DanceStyle already set; see readData.
		this.readData(arr, msg);
		MusicInfo musicInfo = GameData.getMusicInfo(idM);
		if (musicInfo != null)
		{
			this.nameMusic = musicInfo.name;
			this.bpmMusic = musicInfo.bmp;
			this.nameSinger = musicInfo.nameSinger;
		}
		else
		{
			this.nameMusic = string.Empty;
			this.bpmMusic = 120;
			this.nameSinger = string.Empty;
		}
		// Only set when the song's info exists and is not downloaded; it is not cleared here.
		if (musicInfo != null && !musicInfo.isDownload())
		{
			this.musicNotDownload = true;
		}
		this.danceMap = danceMapIndex;
		this.waittingMap = waitMapIndex;
		if (!this.isREPLAY)
		{
			// Title for the saved record: the song name, level, mode and style, then the local
			// hour and minute and day-month-year, with numbers unpadded.
			this.myRecord.musicName = string.Concat(new object[]
			{
				this.nameMusic,
				" (",
				this.dokho[this.indexDokho],
				") (",
				WaitingRoomScr.modeNhay[WaitingRoomScr.gI().newMode],
				") (",
				WaitingRoomScr.kieu[WaitingRoomScr.gI().newKieu],
				") ",
				System.DateTime.Now.Hour,
				":",
				System.DateTime.Now.Minute,
				" ",
				System.DateTime.Now.Day,
				"-",
				System.DateTime.Now.Month,
				"-",
				System.DateTime.Now.Year
			});
			// These arrays follow idUser's order and length, not listDancer's.
			int numDancer = idUser.Length;
			this.myRecord.idUser = idUser;
			this.myRecord.genderUser = new sbyte[numDancer];
			this.myRecord.nameUser = new string[numDancer];
			this.myRecord.listPart = new MyVector[numDancer];
			this.myRecord.listResut = new MyVector[numDancer];
			this.myRecord.name = "Player: ";
			for (int k = 0; k < idUser.Length; k++)
			{
				Avatar avatarDance = this.getAvatarDance(idUser[k]);
				if (avatarDance != null)
				{
					this.myRecord.genderUser[k] = avatarDance.gender;
					this.myRecord.nameUser[k] = avatarDance.name;
					this.myRecord.listResut[k] = new MyVector();
					this.myRecord.listPart[k] = new MyVector();
					for (int l = 0; l < avatarDance.listPart.size(); l++)
					{
						SeriPart seriPart = (SeriPart)avatarDance.listPart.elementAt(l);
						this.myRecord.listPart[k].addElement(seriPart.idPart);
					}
					this.myRecord.name += this.myRecord.nameUser[k];
					// The separator goes after entry k while k is below listDancer.size() - 1, so
					// it counts found dancers, not idUser entries.
					if (k < this.listDancer.size() - 1)
					{
						this.myRecord.name += ", ";
					}
				}
				else
				{
					// A dancer with no avatar gets gender 1 at even k and 2 at odd k (k 0, 1, 2
					// give 1, 2, 1), the name Noname, and the local player's parts.
					if (k == 0 || k % 2 == 0)
					{
						this.myRecord.genderUser[k] = 1;
					}
					else
					{
						this.myRecord.genderUser[k] = 2;
					}
					this.myRecord.nameUser[k] = "Noname";
					this.myRecord.listResut[k] = new MyVector();
					this.myRecord.listPart[k] = new MyVector();
					for (int m = 0; m < Canvas.avatar.listPart.size(); m++)
					{
						SeriPart seriPart = (SeriPart)Canvas.avatar.listPart.elementAt(m);
						this.myRecord.listPart[k].addElement(seriPart.idPart);
					}
					this.myRecord.name += this.myRecord.nameUser[k];
					if (k < this.listDancer.size() - 1)
					{
						this.myRecord.name += ", ";
					}
				}
			}
		}
		// The replay flag has served readData and the record set-up and is cleared here.
		this.isREPLAY = false;
		// Four beats in seconds, from the tempo readData just set: 128 bpm gives 0.46875 * 4 =
		// 1.875.
		this.time4Beat = this.tempo * 4f;
		ReadData readData = new ReadData();
		this.lyric = null;
		// Only the local idM changes, e.g. 1023 reads lyric 23 while idMusic keeps 1023.
		if (idM > 1000)
		{
			idM -= 1000;
		}
		byte[] dataLyric = GameData.getDataLyric(idM);
		// With no lyric data, lyric stays null.
		if (dataLyric == null)
		{
			return;
		}
		this.lyric = readData.GetLyric(dataLyric);
	}
	/// <summary>
	/// Parses the steps and times them. tempo comes from the bpm, and the offset from the data
	/// unless adminOffset is set. Dancer places follow mode and count, step props load, dancers
	/// reset, and the boy and girl clip lists are built. Then each step's start is the running sum
	/// of the earlier lengths from offset + DelayTouchTime. For example, offset 1.2, tempo 0.5 and
	/// beats 8, 4, 16 give starts 1.2, 5.2, 7.2 and lengths 4, 2, 8. With key321go 1, playKey123 =
	/// 5.2 + (4 - 4) * 0.5 = 5.2.
	/// </summary>
	private void readData(byte[] arr, Message msg)
	{
		ReadData readData = new ReadData();
		this.listAni = readData.Loading(arr, msg);
		this.tempo = 60f / (float)readData.tempo;
		this.offset = readData.offset;
		// A zero admin offset keeps the song's own offset.
		if (adminOffset != 0f)
		{
			this.offset = adminOffset;
		}
		this.key321go = readData.key123go;
		List<AnimateClip> uniqueClips = new List<AnimateClip>();
		// Props of a previous load are destroyed before this song's are loaded.
		this.deleteAllModelAnim();
		// Mode 2 and mode 1 always get eight places. Solo with under 3 dancers puts the lead at z
		// -13; with 3 at -30. Counts 4, 5 and 6 or more replace that with 8, 9 and 10 places.
		if (this.DanceMode == 2)
		{
			this.posChar = new Vector3[]
			{
				new Vector3(30f, 0f, -20f),
				new Vector3(-30f, 0f, -20f),
				new Vector3(60f, 0f, -60f),
				new Vector3(-60f, 0f, -60f),
				new Vector3(20f, 0f, -60f),
				new Vector3(-20f, 0f, -60f),
				new Vector3(40f, 0f, -90f),
				new Vector3(-40f, 0f, -90f)
			};
		}
		else if (this.DanceMode == 1)
		{
			this.posChar = new Vector3[]
			{
				new Vector3(10f, 0f, -10f),
				new Vector3(-10f, 0f, -10f),
				new Vector3(-30f, 0f, -50f),
				new Vector3(-50f, 0f, -50f),
				new Vector3(50f, 0f, -50f),
				new Vector3(30f, 0f, -50f),
				new Vector3(10f, 0f, -80f),
				new Vector3(-10f, 0f, -80f)
			};
		}
		else
		{
			if (this.listDancer.size() < 3)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(0f, 0f, -13f),
					new Vector3(-15f, 0f, -50f),
					new Vector3(15f, 0f, -50f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			else
			{
				this.posChar = new Vector3[]
				{
					new Vector3(0f, 0f, -30f),
					new Vector3(-30f, 0f, -50f),
					new Vector3(30f, 0f, -50f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			if (this.listDancer.size() == 4)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(-5f, 0f, -30f),
					new Vector3(35f, 0f, -50f),
					new Vector3(5f, 0f, -60f),
					new Vector3(-35f, 0f, -50f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			else if (this.listDancer.size() == 5)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(0f, 0f, -30f),
					new Vector3(30f, 0f, -45f),
					new Vector3(-30f, 0f, -45f),
					new Vector3(15f, 0f, -65f),
					new Vector3(-15f, 0f, -65f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			else if (this.listDancer.size() >= 6)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(-5f, 0f, -30f),
					new Vector3(25f, 0f, -45f),
					new Vector3(-25f, 0f, -45f),
					new Vector3(-45f, 0f, -65f),
					new Vector3(45f, 0f, -65f),
					new Vector3(5f, 0f, -65f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
		}
		// uniqueClips keeps only the first clip of each id. The first clip is always added with no model
		// load or checkLoadModelAnim. Later clips that have a model load it under the negative
		// index -i even when their id is a repeat.
		for (int i = 0; i < this.listAni.Count; i++)
		{
			if (uniqueClips.Count == 0)
			{
				uniqueClips.Add(this.listAni[i]);
			}
			else
			{
				bool hasModel = false;
				if (this.listAni[i].IDmodel > 0)
				{
					// i is at least 1 here, so the key is negative. LoadModelAnim skips a model
					// already loaded, so steps 3 and 7 both naming model 12 leave one entry, key
					// -3.
					this.LoadModelAnim((short)(-(short)i), this.listAni[i].IDmodel);
					hasModel = true;
				}
				bool isAdded = false;
				for (int j = 0; j < uniqueClips.Count; j++)
				{
					if (uniqueClips[j].id == this.listAni[i].id)
					{
						isAdded = true;
						break;
					}
				}
				if (!isAdded)
				{
					uniqueClips.Add(this.listAni[i]);
					// Only a new clip id without a named model is checked for a prop of its own
					// id.
					if (!hasModel)
					{
						this.checkLoadModelAnim(this.listAni[i].id, true);
					}
				}
			}
		}
		// Gender 2 counts as a girl and any other value as a boy; only the sets some dancer needs
		// are loaded.
		bool hasBoy = false;
		bool hasGirl = false;
		for (int k = 0; k < this.listDancer.size(); k++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(k);
			avatar.removeAllAnim();
			avatar.resetMove();
			avatar.isReady = false;
			avatar.desTroyCircleWaitRoom();
			avatar.createCirleDance();
			// In a live round the first child of each dancer's circle starts with its renderer
			// off.
			if (!this.isREPLAY)
			{
				avatar.circleDance.transform.GetChild(0).renderer.enabled = false;
			}
			avatar.isDone = false;
			if (avatar.gender == 2)
			{
				hasGirl = true;
			}
			else
			{
				hasBoy = true;
			}
		}
		this.addListAnim(uniqueClips, hasBoy, hasGirl);
		float timeBegin = this.offset + DelayTouchTime;
		this.playKey123 = 0f;
		for (int l = 0; l < this.listAni.Count; l++)
		{
			this.listAni[l].timebegin = timeBegin;
			// 0 marks "not found yet", so the first step with keys sets the countdown time.
			if (this.DanceStyle == 1)
			{
				if (this.playKey123 == 0f && this.listAni[l].numberOfKey > 0)
				{
					this.playKey123 = timeBegin;
				}
			}
			else if (this.key321go == l)
			{
				this.playKey123 = timeBegin + ((float)this.listAni[l].beat - 4f) * this.tempo;
			}
			// A step fills beat * tempo seconds, and the next one starts where it ends.
			this.listAni[l].resultLength = (float)this.listAni[l].beat * this.tempo;
			timeBegin += this.listAni[l].resultLength;
		}
	}
	/// <summary>
	/// Language images refresh on every call; the rest load once per instance. Bars centre on the
	/// screen: with Canvas.w 1280 and bg_Music 600 wide, xBarKey is 340, and the 292 px power bar
	/// sits at 494.
	/// </summary>
	private void LoadImg()
	{
		this.loadDataLange();
		if (this.isLoadImg)
		{
			return;
		}
		this.imgLyrics = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/imgLyrics");
		this.powerButton = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Line_PowerBt");
		this.tempoImg = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/imgBeat", 2);
		this.powerBar = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Line_Power3");
		this.menuSong = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Tab_Music");
		this.imgPerCentMusic = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Line_c");
		this.bt_Move = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/bt_Move");
		this.bt_MoveKey = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/bt_move_F", 4);
		this.bt_Enter = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/bt_Enter", 2);
		this.bg_Music = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Tab_arrow");
		this.bg_MusicC = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/MiniKey/img_Tab_arrowC");
		this.keyImg0 = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/img_Arrow0", 13);
		this.keyImg1 = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/img_Arrow3", 4);
		this.keyImg2 = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/MiniKey/img_ArrowC0", 13);
		this.keyImg3 = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/MiniKey/img_ArrowC3", 4);
		this.img321go = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/Text_", 4);
		this.imgRankr = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/img_Rankr_", 6);
		this.imgRankCr = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/MiniKey/img_RankrC_", 3);
		this.imgKeyFocus = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_Arrow_0");
		this.imgKeyFocusC = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/MiniKey/img_Arrow_C0");
		this.imgEmotIcon = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/boardList/bt_Emoticon_", 2);
		this.imgCamera = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/boardList/bt_Camera_", 2);
		this.imgChangeType = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/boardList/bt_ChangeBt_", 2);
		this.imgIntro = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/imgTitleMusic");
		this.imgScoreNumber = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Number/imgNum_", 10);
		this.imgLevelNumber = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Number/imgLevel_", 10);
		this.imgInviteDance = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/bt_Invite", 2);
		this.imgScaleEdit = new Image[3];
		this.imgScaleEdit[0] = Image.createImagePNG(MyTT.getPath() + "ResImg/Board/imgSign03");
		this.imgScaleEdit[1] = Image.createImagePNG(MyTT.getPath() + "ResImg/Board/imgSign04");
		this.imgBgScale = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BoardDance/MiniKey/bgMusic", 3);
		this.imgTouch = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BubbleDance/Touch", 3);
		this.imgHold = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BubbleDance/Hold", 3);
		this.imgSlide = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BubbleDance/Slide", 4);
		this.imgPer = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BubbleDance/Per", 4);
		this.imgStar = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/BubbleDance/Star", 5);
		this.xBarKey = (Canvas.w - this.bg_Music.w) / 2;
		this.yBarKey = Canvas.h - 140;
		this.xOffsetVR = Canvas.w / 4;
		this.yOffsetVR = 120;
		this.xBarKeyC = (Canvas.w - this.bg_MusicC.w) / 2;
		this.yBarKeyC = Canvas.h - 140;
		this.xBarPower = (Canvas.w - 292) / 2;
		this.yBarPower = Canvas.h - 180;
		this.isLoadImg = true;
	}
	/// <summary>
	/// The two language images reload only when MyTT's language differs from the one they were
	/// loaded in.
	/// </summary>
	public void loadDataLange()
	{
		if (this.curLange == MyTT.curLange)
		{
			return;
		}
		this.curLange = MyTT.curLange;
		if (this.imgLevel != null)
		{
			this.imgLevel = null;
		}
		if (this.imgInviteFriend != null)
		{
			this.imgInviteFriend = null;
		}
		this.imgLevel = Image.createImagePNG(MyTT.getPath() + "ResImg/Number/imgLevel_L" + MyTT.getTypePathLange());
		this.imgInviteFriend = Image.createImagePNG(MyTT.getPath() + "ResImg/BoardDance/img_InviteFriend" + MyTT.getTypePathLange());
	}
	/// <summary>
	/// Pad buttons sit 103 px, scaled, from the pad centre, in integer math. At 70% the offsets
	/// become 103 * 70 / 100 = 72, 3 * 70 / 100 = 2 and 1 * 70 / 100 = 0, since the division
	/// truncates.
	/// </summary>
	private void InitCmdButton()
	{
		this.cmdButton = new Command[5];
		this.indexCommand = new bool[5];
		this.wCmd = 360 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.hCmd = 360 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.wEnterCmd = 190 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.hEnterCmd = 190 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[0] = new Command(string.Empty, 0, this);
		this.cmdButton[0].x = this.xbutton;
		this.cmdButton[0].y = this.ybutton;
		this.cmdButton[1] = new Command(string.Empty, 1, this);
		this.cmdButton[1].x = this.x + 3 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[1].y = this.y - 103 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[2] = new Command(string.Empty, 2, this);
		this.cmdButton[2].x = this.x + 3 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[2].y = this.y + 103 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[3] = new Command(string.Empty, 3, this);
		this.cmdButton[3].x = this.x - 103 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[3].y = this.y - 1 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[4] = new Command(string.Empty, 4, this);
		this.cmdButton[4].x = this.x + 103 * this.scaleBtnEdit[this.curScaleButton] / 100;
		this.cmdButton[4].y = this.y - 1 * this.scaleBtnEdit[this.curScaleButton] / 100;
	}
	/// <summary>
	/// One loading frame. It first leaves after a 50 s timeout: a park room (103) rejoins map 21 on
	/// the beach or 17 otherwise, and other rooms reload the room list. Then it starts the loading
	/// sound once, runs the one-shot loads, and retries camera and map. It advances one unfinished
	/// avatar per frame and then the clip bundles. When every flag is set, dancers go to idle clip
	/// 1000, the load is reported, and curState becomes 1.
	/// </summary>
	private void updateMainLoading()
	{
		this.timeLoading += Time.deltaTime;
		if (this.timeLoading > 50f)
		{
			this.timeLoading = 0f;
			this.quitGameWhileLoading();
			if (WaitingRoomScr.InfoCurRoom.IDRoom == 103)
			{
				FindRoomScreen.isBeKickByHost = false;
				if (Load.isBeachMap)
				{
					ParkService.gI().doJoin(21, -1, new Vector3(0f, 0f, 0f));
				}
				else
				{
					ParkService.gI().doJoin(17, -1, new Vector3(0f, 0f, 0f));
				}
			}
			else
			{
				DanceService.gI().getListRoom();
			}
			Main.UnloadUnusedAssets();
			MsgPopup.startWaiting();
			return;
		}
		if (DanceSoundControl.me != null && !this.isPlaySoundLoading)
		{
			this.isPlaySoundLoading = true;
			DanceSoundControl.me.PlaySoundLoading(DanceSoundControl.loading);
		}
		if (this.isCallLoading)
		{
			this.isCallLoading = false;
			this.LoadSoundEffect();
			this.LoadEffect();
			this.LoadLineRender();
		}
		if (!this.isLoadCamera)
		{
			this.LoadCamera(0);
		}
		this.LoadMap(this.danceMap);
		this.UpdateObject();
		if (!this.isCompleteLoadAll)
		{
			// Assumed complete, then falsified by the first dancer still loading; only that one is
			// updated this frame, so avatars load one after another.
			this.isCompleteLoadAll = true;
			Load.numPlayerLoad = 0;
			for (int i = 0; i < this.listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(i);
				if (!avatar.isDone)
				{
					avatar.update();
					this.isCompleteLoadAll = false;
					break;
				}
			}
		}
		if (!this.isCompleteLoadAll)
		{
			return;
		}
		// False until every boy and girl clip is in.
		if (!this.updateLoadAnim())
		{
			return;
		}
		// With no dancers, loading never ends here and the 50 s timeout takes over.
		if (this.listDancer == null || this.listDancer.size() <= 0)
		{
			return;
		}
		if (this.isLoadAnim && this.isLoadSound && this.isLoadEffect && this.isLoadMap && this.isLoadCamera && this.isLoadLineRender && !this.isGetData)
		{
			this.isGetData = true;
			this.SwitchCamera(1);
			this.isbegincountdown = true;
			this.isLoadDanceScreen = true;
			Main.UnloadUnusedAssets();
		}
		// Set and consumed in the same frame, so this block runs once.
		if (this.isLoadDanceScreen)
		{
			this.isLoadDanceScreen = false;
			for (int j = 0; j < this.listDancer.size(); j++)
			{
				Avatar dancer = (Avatar)this.listDancer.elementAt(j);
				// The loop mode is set only when the idle clip exists; CrossFade is called either
				// way.
				if (dancer.playerObj.animation.GetClip("1000") != null)
				{
					dancer.playerObj.animation.GetClip("1000").wrapMode = WrapMode.Loop;
				}
				dancer.playerObj.animation.CrossFade("1000");
			}
			this.isLoadFinishForViewer = true;
			// A live round reports to the server; a replay calls onLoaded itself with -1.
			if (!this.isREPLAY)
			{
				DanceService.gI().doLoaded(1);
			}
			else
			{
				this.onLoaded(-1);
			}
			MsgPopup.endNoWait();
			this.setPos();
			this.curState = 1;
			// Only when isGamePlaying is already set does loading end with the intro and stop the
			// loading sound.
			if (this.isGamePlaying)
			{
				this.isQuitBeforePlay = false;
				if (DanceSoundControl.me != null)
				{
					DanceSoundControl.me.StopSoundLoading();
				}
				this.isIntro = true;
				this.SwitchCamera(4);
			}
			PetManager.showHideAllModelPet(false);
		}
	}
	/// <summary>
	/// Builds the clip lists for each gender the dancers need. Each step clip except 1000 gets
	/// speed beat * tempo, the seconds it should fill: 8 beats at tempo 0.5 gives 4. Then come idle
	/// 1000 (looping) and 1001 at four beats, and 1011 and 1010 at speed 1. Then the win and lose
	/// clips of the round's mode, skipping 1010 and 1011, which are already in. The b@ and g@
	/// prefixes pick the boy or girl bundle.
	/// </summary>
	private void addListAnim(List<AnimateClip> findAni, bool addBoy, bool addGirl)
	{
		this.listAnimBoy = new MyVector();
		this.listAnimGirl = new MyVector();
		if (addBoy)
		{
			for (int i = 0; i < findAni.Count; i++)
			{
				if (findAni[i].id == 1000)
				{
					continue;
				}
				AnimPlayer clipAnim = new AnimPlayer("b@" + findAni[i].id, findAni[i].id.ToString(), -1);
				clipAnim.speed = (float)findAni[i].beat * this.tempo;
				this.listAnimBoy.addElement(clipAnim);
			}
			AnimPlayer idleAnim = new AnimPlayer("b@1000", "1000", -1);
			idleAnim.speed = 4f * this.tempo;
			idleAnim.loop = true;
			this.listAnimBoy.addElement(idleAnim);
			AnimPlayer anim1001 = new AnimPlayer("b@1001", "1001", -1);
			anim1001.speed = 4f * this.tempo;
			this.listAnimBoy.addElement(anim1001);
			AnimPlayer anim1011 = new AnimPlayer("b@1011", "1011", -1);
			anim1011.speed = 1f;
			this.listAnimBoy.addElement(anim1011);
			AnimPlayer anim1010 = new AnimPlayer("b@1010", "1010", -1);
			anim1010.speed = 1f;
			this.listAnimBoy.addElement(anim1010);
			// This clip is in the boy list only and keeps AnimPlayer's own speed.
			AnimPlayer anim1003 = new AnimPlayer("b@1003", "1003", -1);
			this.listAnimBoy.addElement(anim1003);
			if (this.DanceMode == 1)
			{
				for (int j = 0; j < this.listAnimWinCouple.size(); j++)
				{
					DanceScr.InfoAnimWinLose winInfo = (DanceScr.InfoAnimWinLose)this.listAnimWinCouple.elementAt(j);
					if (winInfo.IDAnim != 1010 && winInfo.IDAnim != 1011)
					{
						AnimPlayer winAnim = new AnimPlayer("b@" + winInfo.IDAnim, winInfo.IDAnim + string.Empty, -1);
						winAnim.speed = 1f;
						this.listAnimBoy.addElement(winAnim);
					}
				}
				for (int k = 0; k < this.listAnimLoseCouple.size(); k++)
				{
					DanceScr.InfoAnimWinLose loseInfo = (DanceScr.InfoAnimWinLose)this.listAnimLoseCouple.elementAt(k);
					if (loseInfo.IDAnim != 1010 && loseInfo.IDAnim != 1011)
					{
						AnimPlayer loseAnim = new AnimPlayer("b@" + loseInfo.IDAnim, loseInfo.IDAnim + string.Empty, -1);
						loseAnim.speed = 1f;
						this.listAnimBoy.addElement(loseAnim);
					}
				}
			}
			else
			{
				for (int l = 0; l < this.listAnimWinNormal.size(); l++)
				{
					DanceScr.InfoAnimWinLose winInfo = (DanceScr.InfoAnimWinLose)this.listAnimWinNormal.elementAt(l);
					if (winInfo.IDAnim != 1010 && winInfo.IDAnim != 1011)
					{
						AnimPlayer winAnim = new AnimPlayer("b@" + winInfo.IDAnim, winInfo.IDAnim + string.Empty, -1);
						winAnim.speed = 1f;
						this.listAnimBoy.addElement(winAnim);
					}
				}
				for (int m = 0; m < this.listAnimLoseNormal.size(); m++)
				{
					DanceScr.InfoAnimWinLose loseInfo = (DanceScr.InfoAnimWinLose)this.listAnimLoseNormal.elementAt(m);
					if (loseInfo.IDAnim != 1010 && loseInfo.IDAnim != 1011)
					{
						AnimPlayer loseAnim = new AnimPlayer("b@" + loseInfo.IDAnim, loseInfo.IDAnim + string.Empty, -1);
						loseAnim.speed = 1f;
						this.listAnimBoy.addElement(loseAnim);
					}
				}
			}
		}
		if (addGirl)
		{
			for (int n = 0; n < findAni.Count; n++)
			{
				if (findAni[n].id == 1000)
				{
					continue;
				}
				AnimPlayer clipAnim = new AnimPlayer("g@" + findAni[n].id, findAni[n].id.ToString(), -1);
				clipAnim.speed = (float)findAni[n].beat * this.tempo;
				this.listAnimGirl.addElement(clipAnim);
			}
			AnimPlayer idleAnim = new AnimPlayer("g@1000", "1000", -1);
			idleAnim.speed = 4f * this.tempo;
			idleAnim.loop = true;
			this.listAnimGirl.addElement(idleAnim);
			AnimPlayer anim1001 = new AnimPlayer("g@1001", "1001", -1);
			anim1001.speed = 4f * this.tempo;
			this.listAnimGirl.addElement(anim1001);
			AnimPlayer anim1011 = new AnimPlayer("g@1011", "1011", -1);
			anim1011.speed = 1f;
			this.listAnimGirl.addElement(anim1011);
			AnimPlayer anim1010 = new AnimPlayer("g@1010", "1010", -1);
			anim1010.speed = 1f;
			this.listAnimGirl.addElement(anim1010);
			if (this.DanceMode == 1)
			{
				for (int j = 0; j < this.listAnimWinCouple.size(); j++)
				{
					DanceScr.InfoAnimWinLose winInfo = (DanceScr.InfoAnimWinLose)this.listAnimWinCouple.elementAt(j);
					if (winInfo.IDAnim != 1010 && winInfo.IDAnim != 1011)
					{
						AnimPlayer winAnim = new AnimPlayer("g@" + winInfo.IDAnim, winInfo.IDAnim + string.Empty, -1);
						winAnim.speed = 1f;
						this.listAnimGirl.addElement(winAnim);
					}
				}
				for (int k = 0; k < this.listAnimLoseCouple.size(); k++)
				{
					DanceScr.InfoAnimWinLose loseInfo = (DanceScr.InfoAnimWinLose)this.listAnimLoseCouple.elementAt(k);
					if (loseInfo.IDAnim != 1010 && loseInfo.IDAnim != 1011)
					{
						AnimPlayer loseAnim = new AnimPlayer("g@" + loseInfo.IDAnim, loseInfo.IDAnim + string.Empty, -1);
						loseAnim.speed = 1f;
						this.listAnimGirl.addElement(loseAnim);
					}
				}
			}
			else
			{
				for (int l = 0; l < this.listAnimWinNormal.size(); l++)
				{
					DanceScr.InfoAnimWinLose winInfo = (DanceScr.InfoAnimWinLose)this.listAnimWinNormal.elementAt(l);
					if (winInfo.IDAnim != 1010 && winInfo.IDAnim != 1011)
					{
						AnimPlayer winAnim = new AnimPlayer("g@" + winInfo.IDAnim, winInfo.IDAnim + string.Empty, -1);
						winAnim.speed = 1f;
						this.listAnimGirl.addElement(winAnim);
					}
				}
				for (int m = 0; m < this.listAnimLoseNormal.size(); m++)
				{
					DanceScr.InfoAnimWinLose loseInfo = (DanceScr.InfoAnimWinLose)this.listAnimLoseNormal.elementAt(m);
					if (loseInfo.IDAnim != 1010 && loseInfo.IDAnim != 1011)
					{
						AnimPlayer loseAnim = new AnimPlayer("g@" + loseInfo.IDAnim, loseInfo.IDAnim + string.Empty, -1);
						loseAnim.speed = 1f;
						this.listAnimGirl.addElement(loseAnim);
					}
				}
			}
		}
	}
	/// <summary>
	/// Each call tries every clip not yet fetched and adds those that arrive, destroying the loaded
	/// object once its clip is taken. Girl clips are tried only after all boy clips are in. True
	/// means every clip of both lists is in.
	/// </summary>
	private bool updateLoadAnim()
	{
		bool result = true;
		for (int i = 0; i < this.listAnimBoy.size(); i++)
		{
			AnimPlayer boyAnim = (AnimPlayer)this.listAnimBoy.elementAt(i);
			if (!boyAnim.isGet)
			{
				result = false;
				GameObject boyObj = LoadAssetFromBundle.main.getObjectBytes(boyAnim.sub_Cmd, boyAnim.name, boyAnim.name);
				if (boyObj != null)
				{
					boyAnim.isGet = true;
					this.AddAnimationClip(boyObj, boyAnim.ID, boyAnim.name, boyAnim.speed, boyAnim.loop, 1);
					UnityEngine.Object.Destroy(boyObj);
				}
			}
		}
		if (result)
		{
			for (int j = 0; j < this.listAnimGirl.size(); j++)
			{
				AnimPlayer girlAnim = (AnimPlayer)this.listAnimGirl.elementAt(j);
				if (!girlAnim.isGet)
				{
					result = false;
					GameObject girlObj = LoadAssetFromBundle.main.getObjectBytes(girlAnim.sub_Cmd, girlAnim.name, girlAnim.name);
					if (girlObj != null)
					{
						girlAnim.isGet = true;
						this.AddAnimationClip(girlObj, girlAnim.ID, girlAnim.name, girlAnim.speed, girlAnim.loop, 2);
						UnityEngine.Object.Destroy(girlObj);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The clip a dancer plays on winning: the win clip with the highest perCentPlay not above the
	/// dancer's heart score, from the couple list in couple mode; 1010 when none qualifies.
	/// </summary>
	public int getWinAnim(int scoreHeart)
	{
		return this.getAnimWinLose(this.DanceMode == 1 ? this.listAnimWinCouple : this.listAnimWinNormal, scoreHeart, 1010);
	}

	/// <summary>
	/// As getWinAnim, from the lose clips; 1011 when none qualifies.
	/// </summary>
	public int getLoseAnim(int scoreHeart)
	{
		return this.getAnimWinLose(this.DanceMode == 1 ? this.listAnimLoseCouple : this.listAnimLoseNormal, scoreHeart, 1011);
	}

	/// <summary>
	/// Picks the clip with the highest perCentPlay not above the score. For example, entries 0, 50
	/// and 80 with score 65 give the 50 entry. Ties keep the first; an entry below 0 is never
	/// picked because best starts at -1.
	/// </summary>
	private int getAnimWinLose(MyVector list, int scoreHeart, int defaultAnim)
	{
		int anim = defaultAnim;
		int best = -1;
		for (int i = 0; i < list.size(); i++)
		{
			DanceScr.InfoAnimWinLose info = (DanceScr.InfoAnimWinLose)list.elementAt(i);
			if (info.perCentPlay <= scoreHeart && info.perCentPlay > best)
			{
				best = info.perCentPlay;
				anim = info.IDAnim;
			}
		}
		return anim;
	}

	/// <summary>
	/// 0 when the id has no score entry.
	/// </summary>
	public int getScoreHeart(int idUser)
	{
		for (int i = 0; i < this.scoreList.Count; i++)
		{
			if (this.scoreList[i].id == idUser)
			{
				return this.scoreList[i].ScoreHeart;
			}
		}
		return 0;
	}

	/// <summary>
	/// Loads the prop model IDmodel for step -key (once for each model), hidden until its step.
	/// </summary>
	public void LoadModelAnim(short key, short IDmodel)
	{
		// One entry per model: a later step naming the same model keeps the first entry's key.
		for (int i = 0; i < this.listModelAnim.size(); i++)
		{
			if (((ModelAnim)this.listModelAnim.elementAt(i)).IDmodel == IDmodel)
			{
				return;
			}
		}
		ModelAnim model = new ModelAnim();
		model.key = key;
		model.IDmodel = IDmodel;
		this.listModelAnim.addElement(model);
		this.loadModel(model);
	}

	/// <summary>
	/// Loads at once from the bundle and hides the model at the origin; a model not on the device
	/// leaves obj null.
	/// </summary>
	private void loadModel(ModelAnim model)
	{
		model.obj = LoadAssetFromBundle.main.getObjectBytesNOW(DownloadData.TYPE_HOUSE_MODEL, model.IDmodel + string.Empty);
		if (model.obj != null)
		{
			model.obj.transform.position = Vector3.zero;
			model.obj.SetActive(false);
		}
	}

	/// <summary>
	/// True when a model with the clip's id is on the device: it is the clip's prop. isLoad loads
	/// it under the clip id.
	/// </summary>
	public bool checkLoadModelAnim(short id, bool isLoad)
	{
		// Only presence on the device is checked here; nothing is loaded unless isLoad is set.
		if (!Canvas.gamedata.checkPartData(id + string.Empty, DownloadData.TYPE_HOUSE_MODEL))
		{
			return false;
		}
		if (isLoad)
		{
			this.LoadModelAnim(id, id);
		}
		return true;
	}

	/// <summary>
	/// Shows the prop of clip id, hiding the others (all of them when the clip has none).
	/// </summary>
	public void showModelAnim(int id)
	{
		for (int i = 0; i < this.listModelAnim.size(); i++)
		{
			ModelAnim model = (ModelAnim)this.listModelAnim.elementAt(i);
			// Only props loaded by clip id match; those under a negative step key never do, and
			// showModelAnim2 shows them.
			this.showModel(model, model.key == id && model.IDmodel == id);
		}
	}

	/// <summary>
	/// Shows the prop model IDmodel, hiding the others.
	/// </summary>
	public void showModelAnim2(short IDmodel)
	{
		for (int i = 0; i < this.listModelAnim.size(); i++)
		{
			ModelAnim model = (ModelAnim)this.listModelAnim.elementAt(i);
			this.showModel(model, model.IDmodel == IDmodel);
		}
	}

	private void showModel(ModelAnim model, bool show)
	{
		// A model not on the device at the load is tried again when its step comes.
		if (show && model.obj == null)
		{
			this.loadModel(model);
		}
		// SetActive runs only when the state really changes.
		if (model.obj != null && model.obj.activeSelf != show)
		{
			model.obj.SetActive(show);
		}
	}

	/// <summary>
	/// Destroys every loaded prop and empties the list; entries whose model never loaded have
	/// nothing to destroy.
	/// </summary>
	public void deleteAllModelAnim()
	{
		for (int i = 0; i < this.listModelAnim.size(); i++)
		{
			ModelAnim model = (ModelAnim)this.listModelAnim.elementAt(i);
			if (model.obj != null)
			{
				UnityEngine.Object.Destroy(model.obj);
			}
		}
		this.listModelAnim.removeAllElements();
	}

	/// <summary>
	/// One sound object is shared across rounds through DanceSoundControl.me and is made only when
	/// missing.
	/// </summary>
	private void LoadSoundEffect()
	{
		if (DanceSoundControl.me == null)
		{
			DanceSoundControl.me = new GameObject("DanceSound").AddComponent<DanceSoundControl>();
		}
		this.isLoadSound = true;
	}

	/// <summary>
	/// The grade effects and the 3-D power bar, which hangs under the camera's view and shows once
	/// the intro is over if the local player dances.
	/// </summary>
	private void LoadEffect()
	{
		EffectDance.gI();
		if (this.rootObj == null)
		{
			this.rootObj = Main.loadmap("ViewTD/PowerBar");
			this.btnObj = DanceScr.childObj(this.rootObj, "Button");
			this.effObj0 = DanceScr.childObj(this.rootObj, "Eff0");
			this.effObj1 = DanceScr.childObj(this.rootObj, "Eff1");
			this.rootObj.transform.parent = Camera.main.transform;
			this.rootObj.transform.localPosition = new Vector3(0f, -2.2f, 6f);
			this.rootObj.transform.localEulerAngles = Vector3.zero;
			this.rootObj.SetActive(false);
		}
		this.isLoadEffect = true;
	}

	// The child named name; an empty one is made when the model lacks it.
	private static GameObject childObj(GameObject root, string name)
	{
		// FindChild looks among the direct children of root.
		Transform t = root.transform.FindChild(name);
		if (t != null)
		{
			return t.gameObject;
		}
		GameObject child = new GameObject(name);
		child.transform.parent = root.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	/// <summary>
	/// Gives each dancer the line under it; onLoaded shows the lines.
	/// </summary>
	private void LoadLineRender()
	{
		this.lineList.Clear();
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			// Dancers without a model are skipped, so an index into lineList need not match the
			// dancer's index.
			if (avatar.playerObj == null)
			{
				continue;
			}
			LineRender lineRender = avatar.playerObj.GetComponent<LineRender>();
			if (lineRender == null)
			{
				lineRender = avatar.playerObj.AddComponent<LineRender>();
			}
			this.lineList.Add(lineRender);
		}
		this.isLoadLineRender = true;
	}

	/// <summary>
	/// The camera rigs of set type: the intro flight and the dance rig, whose children are the
	/// cameras that the motion cuts between (numCam - 1 of them), and the song's scripted cuts.
	/// </summary>
	private void LoadCamera(int type)
	{
		if (this.goCameraDance == null)
		{
			// Each rig loads only when missing, so repeated calls add no copies.
			this.goCameraDance = Main.loadmap("Camera/CameraDance" + type);
		}
		if (this.goCameraIntro == null)
		{
			this.goCameraIntro = Main.loadmap("Camera/CameraIntro" + type);
		}
		// Without its flight the intro is skipped.
		if (this.goCameraIntro != null && this.goCameraIntro.GetComponent<Animation>() == null)
		{
			UnityEngine.Object.Destroy(this.goCameraIntro);
			this.goCameraIntro = null;
		}
		// The motion is played through an Animation component, so one is added when the rig lacks
		// it.
		if (this.goCameraDance.GetComponent<Animation>() == null)
		{
			this.goCameraDance.AddComponent<Animation>();
		}
		// The random cuts pick a camera other than the current and the coming one: three at least.
		while (this.goCameraDance.transform.childCount < 3)
		{
			DanceScr.childObj(this.goCameraDance, "Camera" + this.goCameraDance.transform.childCount);
		}
		// For example, a rig with 3 cameras gives numCam 4.
		this.numCam = this.goCameraDance.transform.childCount + 1;
		AnimationClip clip = this.goCameraDance.animation.clip;
		this.timeCameraAnim = clip != null ? clip.length : 0f;
		this.curCamera = 0;
		this.curCamPlay = -1;
		this.cameraList = new MyVector();
		// Song ids above 1000 use the cut file of the id 1000 lower.
		byte[] data = GameData.getDataPath(GameData.pathDataMusic + (this.idMusic > 1000 ? this.idMusic - 1000 : this.idMusic) + ".camera");
		if (data != null)
		{
			this.cameraList = new ReadData().GetCamera(data);
		}
		this.isLoadCamera = true;
	}

	/// <summary>
	/// Detaches Camera.main first, since destroying a rig destroys its children and the main camera
	/// may hang under one. Clearing isLoadCamera makes the next loading frame load the rigs again.
	/// </summary>
	public void StopMotionCamera()
	{
		if (Camera.main != null)
		{
			Camera.main.transform.parent = null;
		}
		if (this.goCameraDance != null)
		{
			this.goCameraDance.animation.Stop();
			UnityEngine.Object.Destroy(this.goCameraDance);
			this.goCameraDance = null;
		}
		if (this.goCameraIntro != null)
		{
			UnityEngine.Object.Destroy(this.goCameraIntro);
			this.goCameraIntro = null;
		}
		this.isLoadCamera = false;
	}

	/// <summary>
	/// The dance map, or the wedding's own map when the round is danced at a wedding.
	/// </summary>
	private void LoadMap(int map)
	{
		if (this.isLoadMap)
		{
			return;
		}
		if (WeddingScr.isOnWedding)
		{
			this.isLoadMap = true;
			return;
		}
		// updateLoadMapDance returns whether the map is done, so loading frames keep calling it
		// until true.
		this.isLoadMap = Canvas.load.updateLoadMapDance(map, Load.isBeachMap);
	}

	public void DetroyMusic()
	{
		if (this.musik != null)
		{
			// The audio stops before the object is destroyed.
			if (this.musik.audio != null)
			{
				this.musik.audio.Stop();
			}
			UnityEngine.Object.Destroy(this.musik);
			this.musik = null;
		}
	}

	/// <summary>
	/// The bubble style: the bubbles of the steps around the current one with their closing rings
	/// and grades, the enter button with its ring closing on the step's end, the grade of the last
	/// enter and the combo.
	/// </summary>
	public void paintBubble(MyGraphics g)
	{
		int size = (int)this.sizeRbubble;
		// Only the previous, current and next steps are drawn; step 0 and steps past the list are
		// skipped.
		for (int a = this.curAniPlayer - 1; a <= this.curAniPlayer + 1; a++)
		{
			if (a < 1 || a > this.listAni.Count - 1 || this.listAni[a].listBubble == null)
			{
				continue;
			}
			BubbleInfo[] list = this.listAni[a].listBubble;
			for (int i = 0; i < list.Length; i++)
			{
				BubbleInfo bub = list[i];
				if (!bub.isPaint)
				{
					continue;
				}
				// The last digit picks the kind: 0 a touch, 1 a hold, 2 or more a slide; a type of
				// 10 or more adds a star.
				int kind = bub.type % 10;
				// -1 means not yet graded; a graded bubble shows the image of its grade at its
				// current scale.
				if (bub.touchResult == -1)
				{
					Image body;
					Image ring = this.imgTouch[1];
					if (kind == 1)
					{
						body = this.imgHold[bub.isTouch ? 2 : 0];
						ring = this.imgHold[1];
					}
					else if (kind >= 2)
					{
						// Four arrows; a diagonal shows the next one clockwise.
						body = this.imgSlide[(bub.dir + 1) / 2 % 4];
					}
					else
					{
						body = this.imgTouch[bub.isTouch ? 2 : 0];
					}
					// Slide index check: dir 3 gives 4 / 2 = 2, and dir 7 gives 8 / 2 = 4, which
					// wraps to 0.
					g.drawImageScale(body, bub.x - size / 2, bub.y - size / 2, size, size);
					int r = (int)bub.curScale;
					g.drawImageScale(ring, bub.x - r / 2, bub.y - r / 2, r, r);
					if (bub.type >= 10)
					{
						// Time.time * 10 moves the star to the next of its five images every 0.1
						// s.
						g.drawImage(this.imgStar[(int)(Time.time * 10f) % this.imgStar.Length], bub.x, bub.y, 3);
					}
				}
				else if (bub.touchResult < this.imgPer.Length)
				{
					int r = (int)bub.curScale;
					g.drawImageScale(this.imgPer[bub.touchResult], bub.x - r / 2, bub.y - r / 2, r, r);
				}
			}
		}
		if (this.cmdButton != null)
		{
			Command enter = this.cmdButton[0];
			Image bt = this.bt_Enter[this.indexCommand[0] ? 1 : 0];
			g.drawImageScale(bt, enter.x - this.wEnterCmd / 2, enter.y - this.hEnterCmd / 2, this.wEnterCmd, this.hEnterCmd);
			if (this.curScale > 0f && this.curScale < 3f)
			{
				// The ring shrinks towards the button as curScale falls: with wEnterCmd 150 and
				// curScale 0.5 it is 225 px wide.
				int r = (int)(this.wEnterCmd * (1f + this.curScale));
				g.drawImageScale(this.imgTouch[1], enter.x - r / 2, enter.y - r / 2, r, r);
			}
		}
		if (this.isPaintPer && this.resultPer >= 0 && this.resultPer < this.imgPer.Length)
		{
			// Grows to full size in 10 frames, stays, and is gone after 20.
			this.curScalePer += 0.1f;
			Image per = this.imgPer[this.resultPer];
			// The image's size is capped at its own, so from the tenth frame on it stays full
			// size.
			int w = (int)(per.getWidth() * Mathf.Min(this.curScalePer, 1f));
			int h = (int)(per.getHeight() * Mathf.Min(this.curScalePer, 1f));
			g.drawImageScale(per, Canvas.w / 2 - w / 2, Canvas.h / 2 - h / 2, w, h);
			if (this.curScalePer >= 2f)
			{
				this.isPaintPer = false;
			}
		}
		// Shown from a combo of 2. Digits are drawn 15 px apart, centred, 120 px down: 37 starts
		// 15 px left of the centre.
		if (this.paintCombo >= 2f)
		{
			string s = ((int)this.paintCombo).ToString();
			int cx = Canvas.w / 2 - s.Length * 15 / 2;
			for (int i = 0; i < s.Length; i++)
			{
				// s[i] - '0' turns a digit character into its image index 0 to 9.
				g.drawImage(this.imgScoreNumber[s[i] - '0'], cx + i * 15, 120, 0);
			}
		}
	}
}
