/*
 * Holds the behaviour that game screens share. It shows a screen, handles input each frame for the
 * corner menus, top buttons, chat buttons and music controls, and paints those widgets along with
 * server banners, quick messages and the chat log. Most of its state is static, so every screen
 * shares it: the top-button list, the chat lists, the quick-message queue, the server-message
 * queue, weather effects, the music object and the delayed-action queue. Input follows one pattern
 * throughout: a click sets a pressed index, moving off while held clears it, and the action runs
 * on release. Server banners are queued by addMessFromSV and consumed by paintMessageFromServer.
 * Remote actions queued by the addDelay methods are replayed by doActionDelay once
 * updateActionDelay has counted past three seconds.
 */
using System;
using UnityEngine;

// Base class for game screens. Provides common resource loading, key handling, paint hooks.
public class MyScreen : BaseScr, IChatable
{
    /// <summary>
    /// Button type codes, stored in TopFunction.type and passed to doPerformButton. The switch in
    /// this class handles BT_MSG, BT_CHAT, BT_RECORD, BT_TOPSV and BT_QUEST.
    /// </summary>
    public const int BT_MSG = 0;

    public const int BT_TOPSV = 1;

    public const int BT_CHAT = 2;

    public const int BT_QUEST = 3;

    public const int BT_GIFT = 4;

    public const int BT_EDIT_HOUSE = 5;

    public const int BT_FARM = 6;

    public const int BT_PROFILE = 7;

    public const int BT_RECORD = 8;

    public const int BT_PETARENA = 9;

    /// <summary>
    /// These run from 0 to 4, the same numbering as the indices doActionMusic switches on.
    /// </summary>
    public const int BACKMUSIC = 0;

    public const int PLAYMUSIC = 1;

    public const int NEXTMUSIC = 2;

    public const int TAKEPICTURE = 3;

    public const int SELFIE = 4;

    /// <summary>
    /// Four arrow images, loaded on the first show and then shared. paintDirection indexes them by
    /// slot: 0 is drawn at the top centre, 1 at the bottom, 2 at the left edge and 3 at the right
    /// edge.
    /// </summary>
    public static Image[] imgDirection;

    public bool isclickItem;

    public bool isDiveMap;

    /// <summary>
    /// TopFunction entries laid out left to right from x=126 in 80-pixel steps. Its size also
    /// places the top-gift or pet-arena button just after the last entry, in both painting and
    /// hit-testing.
    /// </summary>
    public static MyVector listTopButton = new MyVector();

    public static int wButton;

    public static int hButton;

    public static int wButtonShort;

    public static int wButtonSmall;

    public static int hButtonSmall;

    /// <summary>
    /// When this is positive, paintListButton draws it in a red badge over the BT_MSG button.
    /// clearData resets it to 0.
    /// </summary>
    public static sbyte numMess;

    /// <summary>
    /// The index fields hold 0 or 1 and select the normal or pressed frame of their button image.
    /// They are set to 1 on press and back to 0 when the pointer is released or leaves the button.
    /// </summary>
    public static sbyte indexMenuLeft = 0;

    /// <summary>
    /// True from a click on a top button until the pointer is released, so updateKeyListButton
    /// keeps tracking that press on later frames.
    /// </summary>
    private bool isClickButton = false;

    public static sbyte indexMessage = 0;

    public static sbyte indexChat = 0;

    public static sbyte indexMenuIcon = 0;

    public static sbyte indexTopServer = 0;

    public static sbyte indexChatVoice = 0;

    public static sbyte indexMuteVoice = 0;

    public static sbyte indexTopGift = 0;

    /// <summary>
    /// Set when a tap on the top-gift button is released on map 5. It is cleared at the start of
    /// the next release, and while it is true, paint draws TopIdolManager.paintTopGift last.
    /// </summary>
    private bool isShowTopGift = false;

    /// <summary>
    /// Cache used by checkHelpDirection: the last angle, its target and a call counter. The angle
    /// is recomputed only when the target changes or after 20 calls.
    /// </summary>
    private int lastDir = -1;
    private Vector3 LastPosHelp = Vector3.zero;

    private int timeUpdateHelpDir = 0;
    
    /// <summary>
    /// Vertical offset for the top-button hit areas. It is cmYTopMenu on GameScr and HouseScr and 0
    /// elsewhere.
    /// </summary>
    private int addCmY = 0;

    /// <summary>
    /// True between a press on the left menu button and the next release. isTranKeyMenuR plays the
    /// same role for the right button.
    /// </summary>
    private bool isTranKeyMenu = false;

    private bool isTranKeyMenuR = false;

    /// <summary>
    /// Start time in milliseconds of the current blink cycle in paintDirection.
    /// </summary>
    private long timeUpdatePaintDir;

    /// <summary>
    /// The server banner text currently showing. An empty string means no banner is active, and
    /// paintMessageFromServer then pulls the next one from listInfoSv.
    /// </summary>
    private static string contentSV = string.Empty;

    /// <summary>
    /// Pixel width of contentSV. The scrolling banner uses it to decide when the text has fully
    /// left the left edge.
    /// </summary>
    private static float delTainfo;

    /// <summary>
    /// Current leftward scroll offset of the banner text, in pixels.
    /// </summary>
    private static float cmXInfo;

    /// <summary>
    /// For type 0 banners, the pixels added to cmXInfo on each paint. For type 1, the seconds left,
    /// counted down in updateFunction.
    /// </summary>
    private static float vMess;

    /// <summary>
    /// Passes left for the current banner. setConteentSV sets it to 1, and when it reaches 0
    /// contentSV is cleared. While it stays 0, paintMessageFromServer knows nothing was loaded.
    /// </summary>
    private static int timeMess;

    private static int typeMess;

    private static int colorMess;

    private static bool paintBackgroundMess;

    /// <summary>
    /// Vector2.zero selects the top banner that slides in with cmYTopMenu. Any other value is a
    /// fixed position, with y already scaled by addMessFromSV.
    /// </summary>
    private static Vector2 posMess;

    /// <summary>
    /// How far the top banner has slid down, from 0 to MaxCmY, stepping one pixel per paint. The
    /// left menu button, the top-gift button and the DanceScr money bar are shifted down by it.
    /// </summary>
    public static int cmYTopMenu;

    public static int MaxCmY;

    /// <summary>
    /// The quick message on screen, or null. Later messages wait in listQuickMsg in arrival order.
    /// timePaintQuickMsg counts seconds shown, and after 4 the next message replaces this one.
    /// </summary>
    private static MyScreen.QuickMsgInfo curQuickMsg;

    private static MyVector listInfoSv = new MyVector();

    public static MyVector listQuickMsg = new MyVector();

    private static float timePaintQuickMsg = 0f;

    /// <summary>
    /// When false, updateFunction destroys any loaded music object instead of updating it.
    /// </summary>
    public static bool isEnableMusic;

    public bool isEnableSelfie;

    public bool isEnableMenuLeft;
    
    public bool isEnableMenuRight;

    /// <summary>
    /// The requested play or pause state. updateMusic applies it to the AudioSource each call, and
    /// playPauseMusic and the play button flip it.
    /// </summary>
    public static bool isPlayMusic = true;

    public bool isPaintMoney;
    
    public bool isPaintMoneyExtend;

    /// <summary>
    /// Frame (0 or 1) of the music toggle button. indexFocusMusic is -1 when no tab button is
    /// pressed, or 0 to 4 for the pressed one.
    /// </summary>
    public int indexMusic;

    public int indexFocusMusic = -1;

    /// <summary>
    /// Whether the music tab is open. A release on the music toggle button flips it.
    /// </summary>
    public static bool isPaintMusic;

    /// <summary>
    /// The instantiated object that carries the track's AudioSource. It is null while a track is
    /// waiting to load.
    /// </summary>
    public static GameObject music;

    public static MusicInfo mu;

    /// <summary>
    /// Position in GameData.listMusicInfo of the selected track. findMusicDownload reads entries
    /// with elementAt(idMusic).
    /// </summary>
    public static short idMusic = 0;

    public static string nameMusic = string.Empty;

    /// <summary>
    /// Set by updateMusic once timeDelay has run out. While it is set, updateMusic keeps trying to
    /// load mu from the bundle, and it is cleared once music exists. doActionMusic(10) only
    /// switches tracks while it is false.
    /// </summary>
    private bool isDown = false;

    private bool isTranKey = false;

    /// <summary>
    /// Marquee state for the track name in paintMusic: the current scroll offset, the measured name
    /// width, the step per call and a pause counter.
    /// </summary>
    private float curOffsetNameMusic = 0f;

    private float wNameMusic = 0f;

    private float dirName = 0.4f;

    private float timeStop = 0f;

    /// <summary>
    /// Index of the most recently played track, taken from the head of listPlayMusic in
    /// findMusicDownload.
    /// </summary>
    private short lastIDMusic = 0;
    /// <summary>
    /// Seconds to wait before loading the selected track. doActionMusic(10) resets it to 2.
    /// </summary>
    public static float timeDelay = 2f;

    /// <summary>
    /// How many music tab slots are live. With 4, buttons 1 to 3 are painted. With 5, a fifth hit
    /// area at x=337 is also active in updateKeyMusic.
    /// </summary>
    private int numButtonMusic = 4;

    /// <summary>
    /// When true, the corner menu buttons are neither handled in updateKey nor painted.
    /// </summary>
    public static bool offMenu = false;

    public static MyVector listAlreadyDownloadMusic = new MyVector();

    /// <summary>
    /// History of played track indices, newest first. findMusicDownload caps it at 10 entries.
    /// </summary>
    private static MyVector listPlayMusic = new MyVector();

    /// <summary>
    /// Set by playPauseMusic when something pauses the music temporarily. updateMusic counts
    /// timeReplayMusic down and turns playback back on when it goes below zero.
    /// </summary>
    private static bool needReplayMusic = false;

    private static float timeReplayMusic = 0f;

    public static bool isEnableChat = true;

    /// <summary>
    /// Parallel lists: the name in listChat at index i belongs to the TextChat in listChatContent
    /// at index i. Every add and remove must touch both lists at the same index.
    /// </summary>
    public static MyVector listChat = new MyVector();

    public static MyVector listChatContent = new MyVector();

    public static MyVector listChatHeight = new MyVector();

    /// <summary>
    /// Chat log scrolling. moveCameraChat clamps the target cmtoYChat to the range between
    /// cmYChatMin and cmYChatMax and eases cmYChat toward it. paintContentChat translates by
    /// cmYChat.
    /// </summary>
    private float cmtoYChat;

    private float cmYChat;

    private float cmYChatMax;

    private float cmYChatMin;

    /// <summary>
    /// Height of the chat panel at the last paint, the content height plus 20. updateContentChat
    /// uses it as the tap area.
    /// </summary>
    private int hChatLog;

    /// <summary>
    /// The single map-wide effect, created by onWeather with type 0. listWeather holds the other
    /// effects, each identified by its ID, position and time.
    /// </summary>
    public static WeatherEffect mainWeather;

    public static MyVector listWeather = new MyVector();

    /// <summary>
    /// Delayed-action queue. While isStartActionDelay is set, updateActionDelay adds frame time and
    /// flushes listDelayAction after 3 seconds.
    /// </summary>
    private static float timeActionDelay = 0f;

    public static bool isStartActionDelay = false;

    private static MyVector listDelayAction = new MyVector();

    /// <summary>
    /// Scratch mapping from emotion keys to placeholder tokens, rebuilt on every EditText call.
    /// </summary>
    private static MyVector listPaint = new MyVector();

    public virtual void show()
    {
        // Clears resources and the pending click before this screen becomes current, so the click
        // that opened it is not handled again here.
        Canvas.resetCLearResource();
        Canvas.setDelay(1f);
        Canvas.currentScreen = this;
        Canvas.isPointerClick = false;
        // Drops delayed actions queued for the previous screen.
        clearActionDelay();
        if (Canvas.avatar != null)
        {
            Canvas.avatar.currentY = 0f;
            Canvas.avatar.isRayCast = false;
            Canvas.avatar.resetMove();
        }
        Main.UnloadUnusedAssets();
        // The arrow images are static, so they load only once per run.
        if (imgDirection == null)
        {
            imgDirection = ResGame.CreateArrayImage(MyTT.getPath() + "Other/img_ArrowMap", 4);
        }

        // Selfie is enabled only on GameScr, HouseScr and WaitingRoomScr.
        if (this == GameScr.me || this == HouseScr.me || this == WaitingRoomScr.me)
        {
            isEnableSelfie = true;
        }
        else
        {
            isEnableSelfie = false;
        }

        // Leaving the selfie screen for any other screen clears its effects and the selfie flag.
        if (SeftfieScr.isSeftfie && this != SeftfieScr.gI())
        {
            SeftfieScr.gI().ClearAllEffect();
            SeftfieScr.isSeftfie = false;
        }
    }

    /// <summary>
    /// Same as show, except that it keeps queued delayed actions, leaves isEnableSelfie untouched
    /// and resets the avatar only while its action is MOVE_ACTION_CURRENT.
    /// </summary>
    public void showNoResetAvatar()
    {
        Canvas.resetCLearResource();
        Canvas.setDelay(1f);
        Canvas.currentScreen = this;
        Canvas.isPointerClick = false;
        if (Canvas.avatar != null && Canvas.avatar.action == Canvas.avatar.MOVE_ACTION_CURRENT)
        {
            Canvas.avatar.currentY = 0f;
            Canvas.avatar.isRayCast = false;
            Canvas.avatar.resetMove();
        }
        Main.UnloadUnusedAssets();
        if (imgDirection == null)
        {
            imgDirection = ResGame.CreateArrayImage(MyTT.getPath() + "Other/img_ArrowMap", 4);
        }

        if (SeftfieScr.isSeftfie && this != SeftfieScr.gI())
        {
            SeftfieScr.gI().ClearAllEffect();
            SeftfieScr.isSeftfie = false;
        }
    }

    /// <summary>
    /// Applies a stored join position once. Vector3.zero means nothing is pending, and the position
    /// is zeroed after use so later calls do nothing.
    /// </summary>
    public void checkPosJoin()
    {
        Out.Log("$$$ checkPosJoin " + Load.JOIN_POS_CUR);
        if (Load.JOIN_POS_CUR != Vector3.zero && Canvas.avatar != null &&
            Canvas.avatar.transform != null)
        {
            Canvas.avatar.transform.position = Load.JOIN_POS_CUR;
            MsgPopup.lastCharPos = Load.JOIN_POS_CUR;
            Load.JOIN_POS_CUR = Vector3.zero;
        }
    }

    public virtual void init(int iH)
    {
    }

    public virtual void update()
    {
    }

    /// <summary>
    /// Order each call: quick-message timer, base keys, corner menus, music controls, then the
    /// money area. Nothing runs during the help intro, so the quick-message timer also pauses
    /// there.
    /// </summary>
    public override void updateKey()
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }

        updateQuickMsg();
        base.updateKey();
        if (!offMenu)
        {
            if (isEnableMenuLeft)
            {
                setUpdateKeyMenuLeft();
            }
            if (isEnableMenuRight)
            {
                setUpdateKeyMenuRight();
            }
        }

        if (isEnableMusic && Canvas.currentScreen != HelpScr.me)
        {
            updateKeyMusic();
        }

        if (isPaintMoney || isPaintMoneyExtend)
        {
            if (Canvas.currentScreen != MoneyScr.me)
            {
                // The money hit area is the top-right strip, 60 pixels high and 300 wide, or 400
                // in extended mode. For example, with Canvas.w 1280 the extended area starts at
                // x=880.
                int wPaint = 300;
                if (isPaintMoneyExtend)
                {
                    wPaint += 100;
                }
                // Only a release without movement counts as a tap. Both pointer flags are consumed
                // so nothing else handles the same tap.
                if (Canvas.isPointerRelease && !Canvas.isPointerMove && Canvas.isPoint(Canvas.w - wPaint, 0, wPaint, 60))
                {
                    Canvas.isPointerClick = false;
                    Canvas.isPointerRelease = false;
                    MoneyScr.getListMoney();
                }
            }
        }
    }

    /// <summary>
    /// Advances the on-screen time of the current quick message. After more than 4 seconds it moves
    /// to the next queued message.
    /// </summary>
    public void updateQuickMsg()
    {
        if (curQuickMsg != null)
        {
            timePaintQuickMsg += Time.deltaTime;
            if (timePaintQuickMsg > 4f)
            {
                showNextQuickMsg();
            }
        }
    }

    /// <summary>
    /// Replaces the shared list with three buttons in this order: BT_MSG, BT_QUEST, BT_TOPSV. List
    /// order sets their x positions: 126, 206 and 286.
    /// </summary>
    public virtual void setTopButton()
    {
        listTopButton = new MyVector();
        TopFunction topFunction = new TopFunction();
        topFunction.imgIcon = ResGame.imgMSG;
        topFunction.type = BT_MSG;
        listTopButton.addElement(topFunction);
        topFunction = new TopFunction();
        topFunction.imgIcon = ResGame.imgQuest;
        topFunction.type = BT_QUEST;
        listTopButton.addElement(topFunction);
        topFunction = new TopFunction();
        topFunction.imgIcon = ResGame.imgTopServer;
        topFunction.type = BT_TOPSV;
        listTopButton.addElement(topFunction);
    }

    /// <summary>
    /// Works in two phases. A click marks the first button whose 70x70 area at 126+i*80 contains
    /// the point. Later frames track the press, and the release performs every button still marked.
    /// The 10-pixel gaps between buttons do not hit anything.
    /// </summary>
    public void updateKeyListButton()
    {
        if (listTopButton == null)
        {
            return;
        }

        // Top buttons ignore input while Load.isJoinBus is set.
        if (Load.isJoinBus)
        {
            return;
        }

        if (Canvas.isPointerClick)
        {
            if (Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI())
            {
                addCmY = cmYTopMenu;
            }
            else
            {
                addCmY = 0;
            }
            for (int i = 0; i < listTopButton.size(); i++)
            {
                TopFunction function = (TopFunction)listTopButton.elementAt(i);
                if (Canvas.isPoint(126 + i * 80, 0 + addCmY, 70, 70))
                {
                    Canvas.isPointerClick = false;
                    function.index = 1;
                    isClickButton = true;
                    break;
                }
            }
        }
        if (isClickButton)
        {
            if (Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI())
            {
                addCmY = cmYTopMenu;
            }
            else
            {
                addCmY = 0;
            }
            // While the pointer is held, any button the pointer has moved off is unmarked, so
            // releasing elsewhere performs nothing.
            if (Canvas.isPointerDown)
            {
                for (int j = 0; j < listTopButton.size(); j++)
                {
                    TopFunction function = (TopFunction)listTopButton.elementAt(j);
                    if (!Canvas.isPoint(126 + j * 80, 0 + addCmY, 70, 70))
                    {
                        function.index = 0;
                    }
                }
            }
            // The release is consumed and isClickButton cleared before doPerform runs. Each marked
            // button is reset to its normal frame first.
            if (Canvas.isPointerRelease)
            {
                Canvas.isPointerRelease = false;
                isClickButton = false;
                for (int k = 0; k < listTopButton.size(); k++)
                {
                    TopFunction function = (TopFunction)listTopButton.elementAt(k);
                    if (function.index == 1)
                    {
                        function.index = 0;
                        function.doPerform();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit areas: on WaitingRoomScr, chat is at (w-80, h-220) and voice at (w-80, h-300).
    /// Elsewhere, chat is bottom-right, voice is 80 pixels to its left, and mute is another 80 left
    /// on map 5. The top-gift or pet-arena button sits after the last top button on map 5, or on
    /// maps 2 and 3 in GameScr.
    /// </summary>
    public void updateKeyChatButton()
    {
        if (Canvas.isPointerClick)
        {
            if (Canvas.currentScreen == WaitingRoomScr.me)
            {
                if (Canvas.isPoint(Canvas.w - 80, Canvas.h - 220, 70, 70))
                {
                    Canvas.isPointerClick = false;
                    indexChat = 1;
                }
                else if (RecordPopup.serverChatVoice && Canvas.isPoint(Canvas.w - 80, Canvas.h - 300, 70, 70))
                {
                    Canvas.isPointerClick = false;
                    indexChatVoice = 1;
                }
            }
            else if (Canvas.isPoint(Canvas.w - 80, Canvas.h - 80, 70, 70))
            {
                Canvas.isPointerClick = false;
                indexChat = 1;
            }
            else if (RecordPopup.serverChatVoice && Canvas.isPoint(Canvas.w - 160, Canvas.h - 80, 70, 70))
            {
                Canvas.isPointerClick = false;
                indexChatVoice = 1;
            }
            else if (Load.mapCurrent == 5 && RecordPopup.serverChatVoice && Canvas.isPoint(Canvas.w - 240, Canvas.h - 80, 70, 70))
            {
                Canvas.isPointerClick = false;
                indexMuteVoice = 1;
            }
            else if (Load.mapCurrent == 5 || ((Load.mapCurrent == 2 || Load.mapCurrent == 3) && Canvas.currentScreen == GameScr.gI()))
            {
                if (Canvas.isPoint(126 + listTopButton.size() * 80, 0, 80, 80))
                {
                    Canvas.isPointerClick = false;
                    indexTopGift = 1;
                }
            }
        }
        // On every release the top-gift panel is closed first. Pressed buttons then act only if
        // the pointer did not move, and all four indices are reset at the end, so a drag cancels
        // any press.
        if (Canvas.isPointerRelease)
        {
            if (isShowTopGift)
            {
                isShowTopGift = false;
            }
            if (indexChat == 1 && !Canvas.isPointerMove)
            {
                doPerformButton(BT_CHAT);
                Canvas.isPointerClick = false;
                Canvas.isPointerRelease = false;
            }
            if (RecordPopup.serverChatVoice)
            {
                if (indexChatVoice == 1 && !Canvas.isPointerMove)
                {
                    doPerformButton(BT_RECORD);
                    Canvas.isPointerClick = false;
                    Canvas.isPointerRelease = false;
                }
                if (indexMuteVoice == 1 && !Canvas.isPointerMove)
                {
                    RecordPopup.isEnableVoice = !RecordPopup.isEnableVoice;
                    Canvas.isPointerClick = false;
                    Canvas.isPointerRelease = false;
                }
            }
            // Releasing on the top-gift button on map 5 sets isShowTopGift again right after it
            // was cleared above, so that tap keeps the panel open and any other release closes it.
            if (indexTopGift == 1 && !Canvas.isPointerMove)
            {
                if (Load.mapCurrent == 5)
                {
                    isShowTopGift = true;
                    Canvas.isPointerClick = false;
                    Canvas.isPointerRelease = false;
                }
                else if (Load.mapCurrent == 2 || Load.mapCurrent == 3)
                {
                    if (Canvas.currentScreen == GameScr.gI())
                    {
                        Out.Log("OPEN PET ARENA!");
                        GlobalService.gI().getPetArenaInfo(PetRacingScr.gI().IDracing);
                        Canvas.isPointerClick = false;
                        Canvas.isPointerRelease = false;
                    }
                }
            }
            indexChat = 0;
            indexChatVoice = 0;
            indexMuteVoice = 0;
            indexTopGift = 0;
        }
        // Voice-entry taps in the chat log are checked on every call, whatever happened above.
        updateContentChat();
    }

    public virtual void doPerformButton(int type)
    {
        // While the avatar is driven by an action and not following, only chat text (BT_CHAT) is
        // allowed. The types are the BT_ values.
        if (type != BT_CHAT && Canvas.avatar != null && !Canvas.avatar.isFollow &&
            Canvas.avatar.isControlByAction)
        {
            return;
        }
        switch (type)
        {
            case BT_MSG:
                ChatScreen.gI().start();
                break;
            case BT_CHAT:
                ChatTextField.gI().showTF();
                break;
            case BT_RECORD:
                // Starts a recording tagged with the local avatar's ID and name.
                RecordPopup.gI().startRecord(1, Canvas.avatar.ID, Canvas.avatar.name);
                break;
            case BT_TOPSV:
                TopScr.gI().OpenScreen();
                break;
            case BT_QUEST:
                GlobalService.gI().getQuest(0, 0, 0);
                Canvas.setDelay(1f);
                break;
        }
    }

    /// <summary>
    /// Each button's frame comes from its index field: 0 is normal, 1 is pressed. The BT_MSG button
    /// also gets a red circle and the numMess count when any messages are unread.
    /// </summary>
    public virtual void paintListButton(MyGraphics g)
    {
        if (listTopButton == null)
        {
            return;
        }
        Canvas.resetTrans(g);
        for (int i = 0; i < listTopButton.size(); i++)
        {
            TopFunction function = (TopFunction)listTopButton.elementAt(i);
            g.drawImage(function.imgIcon[function.index], 126 + i * 80, 0, 0);
            if (function.type == BT_MSG && numMess > 0)
            {
                g.drawImage(ResGame.imgRedCircle, 126 + i * 80 - 11, 35, 0);
                Canvas.text16.drawColorString(g, numMess.ToString(), 126 + i * 80 + 5, 43, 2, 16777215, 16777215);
            }
        }
        Canvas.resetTrans(g);
    }

    /// <summary>
    /// Positions match the hit areas in updateKeyChatButton. The top-gift and pet-arena images are
    /// drawn at cmYTopMenu so they move down with the sliding banner.
    /// </summary>
    public virtual void paintChatButton(MyGraphics g)
    {
        if (Canvas.currentScreen == WaitingRoomScr.me)
        {
            g.drawImage(ResGame.imgChat[indexChat], Canvas.w - 80, Canvas.h - 220, 0);
            if (RecordPopup.serverChatVoice)
            {
                g.drawImage(ResGame.imgRecord[indexChatVoice], Canvas.w - 80, Canvas.h - 300, 0);
            }
        }
        else
        {
            if (Load.mapCurrent == 5)
            {
                g.drawImage(ResGame.imgBtTopGift[indexTopGift], 126 + listTopButton.size() * 80, cmYTopMenu, 0);
            }
            else if (Load.mapCurrent == 2 || Load.mapCurrent == 3)
            {
                if (Canvas.currentScreen == GameScr.gI())
                {
                    g.drawImage(ResGame.imgBtnPetArena[indexTopGift], 126 + listTopButton.size() * 80, cmYTopMenu, 0);
                }
            }
            g.drawImage(ResGame.imgChat[indexChat], Canvas.w - 80, Canvas.h - 80, 0);
            if (RecordPopup.serverChatVoice)
            {
                g.drawImage(ResGame.imgRecord[indexChatVoice], Canvas.w - 160, Canvas.h - 80, 0);
                if (Load.mapCurrent == 5)
                {
                    // The voice toggle shows imgHear while voice is enabled and imgMute while it
                    // is off, each with the pressed frame from indexMuteVoice.
                    if (RecordPopup.isEnableVoice)
                    {
                        g.drawImage(ResGame.imgHear[indexMuteVoice], Canvas.w - 240, Canvas.h - 80, 0);
                    }
                    else
                    {
                        g.drawImage(ResGame.imgMute[indexMuteVoice], Canvas.w - 240, Canvas.h - 80, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Left menu button: the press area is 115x70 at the top-left. A release while still pressed
    /// opens MenuLeft.
    /// </summary>
    public void setUpdateKeyMenuLeft()
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }

        if (Load.isJoinBus)
        {
            return;
        }
        if (Canvas.isPointerClick && Canvas.isPoint(0, 0, 115, 70))
        {
            Canvas.isPointerClick = false;
            isTranKeyMenu = true;
            indexMenuLeft = 1;
        }
        if (isTranKeyMenu)
        {
            if (Canvas.isPointerDown && indexMenuLeft == 1 && !Canvas.isPoint(0, 0, 115, 70))
            {
                indexMenuLeft = 0;
            }
            if (Canvas.isPointerRelease)
            {
                Canvas.isPointerRelease = false;
                isTranKeyMenu = false;
                if (indexMenuLeft == 1)
                {
                    indexMenuLeft = 0;
                    Out.printLine("do menu left");
                    MenuLeft.gI().startAt();
                }
            }
        }
    }

    /// <summary>
    /// Right menu button: the press area is 80x90 starting 50 pixels from the right edge, so it
    /// reaches 30 pixels past the screen. A release while still pressed shows MenuIcon.
    /// </summary>
    public void setUpdateKeyMenuRight()
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }

        if (Load.isJoinBus)
        {
            return;
        }

        if (Canvas.isPointerClick && Canvas.isPoint(Canvas.w - 50, 100, 80, 90))
        {
            Canvas.isPointerClick = false;
            isTranKeyMenuR = true;
            indexMenuIcon = 1;
        }
        if (isTranKeyMenuR)
        {
            if (Canvas.isPointerDown && indexMenuIcon == 1 && !Canvas.isPoint(Canvas.w - 50, 100, 80, 90))
            {
                indexMenuIcon = 0;
            }
            if (Canvas.isPointerRelease)
            {
                Canvas.isPointerRelease = false;
                isTranKeyMenuR = false;
                if (indexMenuIcon == 1)
                {
                    indexMenuIcon = 0;
                    Out.printLine("do menu icon");
                    MenuIcon.gI().show();
                }
            }
        }
    }

    /// <summary>
    /// Per-call upkeep: counts down the type 1 banner timer, runs or tears down music depending on
    /// isEnableMusic, then updates weather.
    /// </summary>
    public virtual void updateFunction()
    {
        if (typeMess == 1 && vMess > 0f)
        {
            vMess -= Time.deltaTime;
        }
        if (isEnableMusic)
        {
            updateMusic();
        }
        else if (music != null)
        {
            deleteCurrentMusic();
        }
        updateWeather();
    }

    /// <summary>
    /// Layer order: money and exp bar, corner menus, music controls, chat log, base paint, and the
    /// top-gift panel last so it sits on top.
    /// </summary>
    public override void paint(MyGraphics g)
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }

        if (isPaintMoney)
        {
            // On DanceScr the money bar is shifted down by the banner offset. paintMenu resets the
            // translation afterwards.
            if (Canvas.currentScreen == DanceScr.me)
            {
                g.translate(0, cmYTopMenu);
            }
            ResGame.paintExpAndMoney(g);
        }
        else if (isPaintMoneyExtend)
        {
            ResGame.paintExpAndMoneyExtend(g);
        }
        if (Canvas.currentDialog == null && !offMenu && !HelpScr.isHelpBegin)
        {
            paintMenu(g);
        }
        if (isEnableMusic && Canvas.currentScreen != HelpScr.me)
        {
            paintMusic(g);
        }
        if (isEnableChat)
        {
            // The chat log area is inset from the tab image: x at 5, top 5 pixels below the image
            // top, width 10 less and height 15 less.
            paintContentChat(g, 5, Canvas.h - ResGame.imgTabChat.getHeight() + 5, ResGame.imgTabChat.getWidth() - 10, ResGame.imgTabChat.getHeight() - 15);
        }
        base.paint(g);
        Canvas.resetTrans(g);
        if (isShowTopGift)
        {
            TopIdolManager.paintTopGift(g);
        }
    }

    /// <summary>
    /// Paints an arrow toward a world position. It does nothing while checkHelpDirection returns
    /// -1, which is the value before any angle has been computed.
    /// </summary>
    public void paintDirection(MyGraphics g, Vector3 pos)
    {
        int ob = checkHelpDirection(pos);
        if (ob > -1)
        {
            paintDirection(g, ob);
        }
    }

    /// <summary>
    /// Blinking: the arrow is drawn only during the first 300 ms of each cycle, and a new cycle
    /// starts once more than 1000 ms have passed. For example, with the cycle starting at T, it
    /// draws at T+200, skips at T+500 and restarts at T+1001.
    /// </summary>
    public void paintDirection(MyGraphics g, int angle)
    {
        long CMTime = mSystem.currentTimeMillis();
        if (timeUpdatePaintDir == 0L)
        {
            timeUpdatePaintDir = CMTime;
        }
        if (CMTime - timeUpdatePaintDir > 1000L)
        {
            timeUpdatePaintDir = CMTime;
        }
        else if (CMTime - timeUpdatePaintDir > 300L)
        {
            return;
        }

        int slot = -1;
        // Angle to slot: 315 to 45 goes to slot 0 (top), 135 to 225 to slot 1 (bottom), above 225
        // and below 315 to slot 2 (left), and above 45 and below 135 to slot 3 (right).
        if (angle >= 315 || angle <= 45)
        {
            slot = 0;
        }
        else if (angle >= 135 && angle <= 225)
        {
            slot = 1;
        }
        else if (angle > 225 && angle < 315)
        {
            slot = 2;
        }
        else if (angle > 45 && angle < 135)
        {
            slot = 3;
        }
        int xasc = 0;
        int yasc = 0;
        // Edge inset in pixels for the arrow position.
        int w = 35;
        switch (slot)
        {
            case 0:
                xasc = Canvas.w / 2;
                yasc = w;
                break;
            case 1:
                xasc = Canvas.w / 2;
                yasc = Canvas.h - w;
                break;
            case 2:
                xasc = w;
                yasc = Canvas.h / 2;
                break;
            case 3:
                xasc = Canvas.w - w;
                yasc = Canvas.h / 2;
                break;
        }
        if (slot > -1)
        {
            g.drawImage(imgDirection[slot], xasc, yasc, 3);
        }
    }

    /// <summary>
    /// Returns the cached angle while the target is unchanged and fewer than 20 calls have passed
    /// since the last computation. Otherwise it projects the point to the screen and measures the
    /// angle from the screen centre.
    /// </summary>
    public int checkHelpDirection(Vector3 posTo)
    {
        timeUpdateHelpDir++;
        if (LastPosHelp == posTo && timeUpdateHelpDir < 20)
        {
            return lastDir;
        }
        timeUpdateHelpDir = 0;
        int dir = -1;
        Vector3 vectorSC = Camera.main.WorldToScreenPoint(posTo);
        // Unity screen coordinates start at the bottom-left, so y is flipped to grow downward. For
        // example, on a 1280x720 screen a point at (1000, 200) gives the vector (360, 160).
        Vector2 vectorX = new Vector2(vectorSC.x - Screen.width / 2, Screen.height - vectorSC.y - Screen.height / 2);
        dir = mSystem.getRotateAngle(vectorX);
        lastDir = dir;
        LastPosHelp = posTo;
        return dir;
    }

    /// <summary>
    /// Shorthand that uses the color value 16777215.
    /// </summary>
    public static void addQuickMsg(string text)
    {
        MyScreen.addQuickMsg(text, 16777215);
    }

    public static void addQuickMsg(string text, int textColor)
    {
        // Text is pre-split into lines no wider than 200*hd. If nothing is showing, the new
        // message shows at once with a fresh timer. Otherwise it waits at the end of the queue.
        string[] topInfo = Canvas.blueText25.splitFontBStrInLine(text, 200 * hd);
        QuickMsgInfo qInfo = new QuickMsgInfo();
        qInfo.textColor = textColor;
        qInfo.textInfo = topInfo;
        if (curQuickMsg == null)
        {
            curQuickMsg = qInfo;
            timePaintQuickMsg = 0f;
        }
        else
        {
            listQuickMsg.addElement(qInfo);
        }
    }

    public static void addQuickMsgNow(string text)
    {
        MyScreen.addQuickMsgNow(text, 16777215);
    }

    /// <summary>
    /// Replaces the current message straight away without touching the queue. The message it
    /// displaces is dropped, not re-queued.
    /// </summary>
    public static void addQuickMsgNow(string text, int textColor)
    {
        QuickMsgInfo qInfo = new QuickMsgInfo();
        qInfo.textColor = textColor;
        string[] topInfo = Canvas.blueText25.splitFontBStrInLine(text, 200 * hd);
        qInfo.textInfo = topInfo;
        curQuickMsg = qInfo;
        timePaintQuickMsg = 0f;
    }

    /// <summary>
    /// Pops the queue head into view. If the queue is empty, curQuickMsg stays null and the box
    /// disappears.
    /// </summary>
    public static void showNextQuickMsg()
    {
        curQuickMsg = null;
        timePaintQuickMsg = 0f;
        if (listQuickMsg.size() > 0)
        {
            curQuickMsg = (QuickMsgInfo)listQuickMsg.elementAt(0);
            listQuickMsg.removeElementAt(0);
        }
    }

    public static void clearAllQuickMsg()
    {
        curQuickMsg = null;
        timePaintQuickMsg = 0f;
        listQuickMsg.removeAllElements();
    }

    /// <summary>
    /// TimeMsg is raised to at least 20 and then divided by 10. For example, 5 becomes 2.0 and 35
    /// becomes 3.5. A color of 0 is replaced by 16777215.
    /// </summary>
    public static void addMessFromSV(string text, sbyte typeMsg, sbyte TimeMsg, int color, bool paintBackground, Vector2 PosMsg)
    {
        msgSV msg = new msgSV();
        msg.text = text;
        msg.typeMsg = typeMsg;
        msg.vMsg = TimeMsg;
        if (msg.vMsg < 20f)
        {
            msg.vMsg = 20f;
        }
        msg.vMsg /= 10f;
        msg.color = color;
        if (color == 0)
        {
            msg.color = 16777215;
        }
        msg.paintBackground = paintBackground;
        msg.PosMsg = PosMsg;
        // A non-zero position takes y as a percentage of the scaled screen height. With
        // Screen.height 1080 and ScaleGUI.scaleH 1, y=50 becomes 540.
        if (PosMsg != Vector2.zero)
        {
            msg.PosMsg.y *= (Screen.height / ScaleGUI.scaleH) / 100f;
        }
        listInfoSv.addElement(msg);
    }

    /// <summary>
    /// Only paintMessageFromServer calls this, and only while contentSV is empty, so the else
    /// branch runs when the queue is empty and clears the per-message fields. A loaded message gets
    /// one pass (timeMess 1), and a fixed-position message drops the top slide offset to 0.
    /// </summary>
    private static void setConteentSV()
    {
        if (contentSV.Equals(string.Empty) && listInfoSv.size() > 0)
        {
            msgSV msgInfo = (msgSV)listInfoSv.elementAt(0);
            contentSV = msgInfo.text;
            vMess = msgInfo.vMsg;
            posMess = msgInfo.PosMsg;
            typeMess = msgInfo.typeMsg;
            colorMess = msgInfo.color;
            paintBackgroundMess = msgInfo.paintBackground;
            listInfoSv.removeElementAt(0);
        }
        else
        {
            vMess = 0f;
            posMess = Vector2.zero;
            typeMess = 0;
            colorMess = 0;
            return;
        }
        if (posMess != Vector2.zero)
        {
            cmYTopMenu = 0;
        }
        delTainfo = Canvas.blueText25.getWidthVeryExact(contentSV);
        timeMess = 1;
        cmXInfo = 0f;
    }

    /// <summary>
    /// Lines are 25 pixels apart above the bottom edge. For example, with 2 lines on a 720-high
    /// screen the lines sit at y 570 and 595, and the box top is at 563.
    /// </summary>
    public static void paintQuickMsg(MyGraphics g)
    {
        if (Canvas.currentScreen == HelpScr.me)
        {
            return;
        }
        Canvas.resetTrans(g);
        if (curQuickMsg != null)
        {
            g.drawImageScale(ResGame.imgBackSv2, Canvas.w / 2 - 120 * hd, Canvas.h - 25 * curQuickMsg.textInfo.Length - 107, 240 * hd, 25 * curQuickMsg.textInfo.Length + 10 * hd, 0);
            for (int i = 0; i < curQuickMsg.textInfo.Length; i++)
            {
                Canvas.blueText25.drawColorString(g, curQuickMsg.textInfo[i], Canvas.w / 2, Canvas.h - 25 * curQuickMsg.textInfo.Length + 25 * i - 100, 2, curQuickMsg.textColor, curQuickMsg.textColor);
            }
        }
    }

    /// <summary>
    /// Called each paint. It loads the next banner when none is active, slides the top banner in or
    /// out one pixel per call, and draws either the scrolling (type 0) or centred (other types)
    /// text at the top, the bottom or a fixed position.
    /// </summary>
    public static void paintMessageFromServer(MyGraphics g)
    {
        if (Canvas.currentScreen == HelpScr.me)
        {
            return;
        }
        if (contentSV.Equals(string.Empty))
        {
            MyScreen.setConteentSV();
            // Nothing was loaded, so the banner slides back up one pixel per call until cmYTopMenu
            // is 0.
            if (timeMess == 0)
            {
                if (cmYTopMenu > 0)
                {
                    cmYTopMenu--;
                    if (cmYTopMenu <= 0)
                    {
                        cmYTopMenu = 0;
                    }
                }
                return;
            }
        }
        if (posMess == Vector2.zero)
        {
            g.translate(0, -cmYTopMenu);
            if (paintBackgroundMess)
            {
                g.drawImageScale(ResGame.imgBackSv, -2, cmYTopMenu - MaxCmY, Canvas.w + 4, ResGame.imgBackSv.h, 0);
            }
            // Text is drawn only after the banner has fully slid in. Until then each call only
            // advances the slide.
            if (cmYTopMenu < MaxCmY)
            {
                cmYTopMenu++;
                if (cmYTopMenu >= MaxCmY)
                {
                    cmYTopMenu = MaxCmY;
                }
            }
            else
            {
                g.setClip(0, 0, Canvas.w, ResGame.imgBackSv.h);
                // Type 0 starts the text at the right edge and moves it left by vMess per call.
                // The pass ends when cmXInfo reaches Canvas.w + delTainfo, when the text's right
                // end has cleared the left edge. For example, with w 1280, text 400 wide and vMess
                // 2, that takes 840 calls.
                if (typeMess == 0)
                {
                    g.translate(-cmXInfo, 0);
                    Canvas.blueText25.drawColorString(g, contentSV, Canvas.w, 3, 0, colorMess, colorMess);
                    if (cmXInfo < Canvas.w + delTainfo)
                    {
                        cmXInfo += vMess;
                    }
                    else
                    {
                        timeMess--;
                        cmXInfo = 0f;
                        if (timeMess <= 0)
                        {
                            contentSV = string.Empty;
                        }
                    }
                }
                else
                {
                    // Other types are centred and stay until vMess reaches 0. updateFunction
                    // counts it down only for type 1.
                    Canvas.blueText25.drawColorString(g, contentSV, Canvas.w / 2, 3, 2, colorMess, colorMess);
                    if (vMess <= 0f)
                    {
                        timeMess--;
                        cmXInfo = 0f;
                        if (timeMess <= 0)
                        {
                            contentSV = string.Empty;
                        }
                    }
                }
            }
        }
        else
        {
            float x = posMess.x;
            int y = (int)posMess.y;
            // A fixed y within 5 pixels of the bottom turns into a bottom banner, with the
            // background image drawn rotated 180 degrees.
            if (y >= Canvas.h - 5)
            {
                if (paintBackgroundMess)
                {
                    g.drawImage_ScaleRotate(ResGame.imgBackSv, Canvas.w / 2, Canvas.h - MaxCmY / 2, Canvas.w + 4, MaxCmY + 8, 3, 180f);
                }
                if (typeMess == 0)
                {
                    g.translate(-cmXInfo, 0);
                    Canvas.blueText25.drawColorString(g, contentSV, Canvas.w, Canvas.h - MaxCmY - 4, 0, colorMess, colorMess);
                    if (cmXInfo < Canvas.w + delTainfo)
                    {
                        cmXInfo += vMess;
                    }
                    else
                    {
                        timeMess--;
                        cmXInfo = 0f;
                        if (timeMess <= 0)
                        {
                            contentSV = string.Empty;
                        }
                    }
                }
                else
                {
                    Canvas.blueText25.drawColorString(g, contentSV, Canvas.w / 2, Canvas.h - MaxCmY - 4, 2, colorMess, colorMess);
                    if (vMess <= 0f)
                    {
                        timeMess--;
                        cmXInfo = 0f;
                        if (timeMess <= 0)
                        {
                            contentSV = string.Empty;
                        }
                    }
                }
                return;
            }
            if (paintBackgroundMess)
            {
                // An x of 0 gives a full-width background. Any other x insets both sides by x and
                // clips the text to that band.
                if (x == 0f)
                {
                    g.drawImageScale(ResGame.imgBackSv2, -2, y, Canvas.w + 4, ResGame.imgBackSv.h, 0);
                }
                else
                {
                    g.drawImageScale(ResGame.imgBackSv2, x, y, Canvas.w - x * 2f, ResGame.imgBackSv.h, 0);
                }
            }
            if (x != 0f)
            {
                g.setClip(x, y, Canvas.w - x * 2f, ResGame.imgBackSv.h);
            }
            if (typeMess == 0)
            {
                g.translate(-cmXInfo, 0);
                Canvas.blueText25.drawColorString(g, contentSV, Canvas.w, y + 2, 0, colorMess, colorMess);
                if (cmXInfo < Canvas.w + delTainfo)
                {
                    cmXInfo += vMess;
                }
                else
                {
                    timeMess--;
                    cmXInfo = 0f;
                    if (timeMess <= 0)
                    {
                        contentSV = string.Empty;
                    }
                }
            }
            else
            {
                Canvas.blueText25.drawColorString(g, contentSV, Canvas.w / 2, y + 2, 2, colorMess, colorMess);
                if (vMess <= 0f)
                {
                    timeMess--;
                    cmXInfo = 0f;
                    if (timeMess <= 0)
                    {
                        contentSV = string.Empty;
                    }
                }
            }
        }
        Canvas.resetTrans(g);
    }

    /// <summary>
    /// The left button moves down with the top banner and the right button stays at y=107. Each
    /// button is hidden while its own menu is open.
    /// </summary>
    public void paintMenu(MyGraphics g)
    {
        Canvas.resetTrans(g);
        if (isEnableMenuLeft && Canvas.currentMenu != MenuLeft.gI())
        {
            g.translate(0, cmYTopMenu);
            g.drawImage(ResGame.imgBtnMenu[indexMenuLeft], 0, 0, 0);
        }
        Canvas.resetTrans(g);
        if (isEnableMenuRight && Canvas.currentMenu != MenuIcon.gI())
        {
            g.drawImage(ResGame.imgButtonMenuRight[indexMenuIcon], Canvas.w - 38, 107, 0);
        }
    }

    /// <summary>
    /// If playback is requested but no usable clip is loaded, the object is discarded. MenuMusic
    /// then picks a track when mu is null.
    /// </summary>
    public void randomMusic()
    {
        if (isPlayMusic && (music == null || music.GetComponent<AudioSource>() == null || music.GetComponent<AudioSource>().clip == null))
        {
            deleteCurrentMusic();
        }

        if(mu == null)
        {
            MenuMusic.gI().playNextMusic();
        }
        Out.Log("randomMusic " + idMusic);
    }

    /// <summary>
    /// Draws the music tab and, when it is open, its buttons and the track name. Buttons 1 to 3 are
    /// centred at x=194, 250 and 306. Slot 1 uses imgMenuMusic[5] while isPlayMusic is set.
    /// </summary>
    public void paintMusic(MyGraphics g)
    {
        Canvas.resetTrans(g);
        if (isPaintMusic)
        {
            if (wNameMusic == 0f && nameMusic != string.Empty)
            {
                wNameMusic = Canvas.blueText25.getWidth(nameMusic);
            }
            if (Canvas.currentMenu == MenuMusic.me)
            {
                Canvas.iPaint.paintBoxBg(g, -20, 108, 366, 380);
            }
            else
            {
                g.drawImage(ResGame.imgTabMusic, 0, 107, 0);
            }
            for (int i = 1; i < 4; i++)
            {
                if (isPlayMusic && i == 1)
                {
                    g.drawImage(ResGame.imgMenuMusic[5], 82 + (i * 56) + 56, 107 + ResGame.imgTabMusic.getHeight() / 2, 3);
                }
                else if (i < numButtonMusic)
                {
                    g.drawImage(ResGame.imgMenuMusic[i], 82 + (i * 56) + 56, 107 + ResGame.imgTabMusic.getHeight() / 2, 3);
                }
                if (indexFocusMusic == i && i < numButtonMusic)
                {
                    g.drawImage(ResGame.imgFocusMusic, 82 + (i * 56) + 56, 107 + ResGame.imgTabMusic.getHeight() / 2, 3);
                }
            }
            // The name is painted only while SettingPopup.nhacnen is non-zero. updateMusic uses
            // that same value as the volume percentage.
            if (SettingPopup.nhacnen != 0)
            {
                int w = 0;
                if (Canvas.currentMenu != MenuMusic.me)
                {
                    g.setClip(50, 120, 112, 60);
                }
                else
                {
                    g.setClip(20, 120, 142, 60);
                    w = 30;
                }
                int wLoading = 0;
                if (music == null)
                {
                    wLoading = Canvas.blueText25.getWidth(MyTT.dangtai + "(  )");
                }
                float wText = wNameMusic + wLoading;
                // Marquee: a name wider than 110 (140 with MenuMusic open) scrolls 0.4 per call up
                // to MaxOffset, which is at least 20. It then pauses, holding until timeStop
                // passes 20, jumps back, and waits 20 calls before scrolling again. For example, a
                // 200-wide name with the menu closed scrolls 90 pixels over 225 calls.
                if (wText > 110 + w)
                {
                    if (timeStop < 0f)
                    {
                        timeStop++;
                    }
                    else if (timeStop == 0f)
                    {
                        curOffsetNameMusic += dirName;
                    }
                    float MaxOffset = wNameMusic + wLoading - (110 + w);
                    if (MaxOffset < 20f)
                    {
                        MaxOffset = 20f;
                    }
                    if (curOffsetNameMusic >= MaxOffset)
                    {
                        timeStop++;
                        if (timeStop > 20f)
                        {
                            curOffsetNameMusic = 0f;
                            timeStop = -20f;
                        }
                    }
                }
                else
                {
                    curOffsetNameMusic = 0f;
                    dirName = 0.4f;
                    timeStop = 0f;
                }
                // While music is still null, the name shows with MyTT.dangtai in brackets. The
                // width of that suffix is included in the marquee above.
                if (music == null)
                {
                    Canvas.blueText25.drawColorString(g, nameMusic + " (" + MyTT.dangtai + ")", 50 - (int)curOffsetNameMusic - w, 132, 0, 16777215, 16777215);
                }
                else
                {
                    Canvas.blueText25.drawColorString(g, nameMusic, 50 - (int)curOffsetNameMusic - w, 132, 0, 16777215, 16777215);
                }
                Canvas.resetTrans(g);
            }
        }
        if (Canvas.currentMenu != MenuMusic.me)
        {
            g.drawImage(ResGame.imgMusic[indexMusic], -12, 107, 0);
        }
    }

    /// <summary>
    /// Press areas: the toggle button at (0,100), then slot 0 over the name (57 to 169) and slots 1
    /// to 3 each 56 wide from 169. Held-pointer tracking and release dispatch follow the same
    /// pattern as the other buttons.
    /// </summary>
    public void updateKeyMusic()
    {
        if (Canvas.isPointerClick)
        {
            if (Canvas.currentMenu != MenuMusic.me && Canvas.isPoint(0, 100, ResGame.imgMusic[indexMusic].getWidth() - 15, ResGame.imgMusic[indexMusic].getHeight() + 20))
            {
                Canvas.isPointerClick = false;
                indexMusic = 1;
                isTranKey = true;
            }
            else if (isPaintMusic && Canvas.isPoint(57, 107, 112, ResGame.imgTabMusic.getHeight()))
            {
                Canvas.isPointerClick = false;
                indexFocusMusic = 0;
                isTranKey = true;
            }
            else if (isPaintMusic && Canvas.isPoint(169, 107, 56, ResGame.imgTabMusic.getHeight()))
            {
                Canvas.isPointerClick = false;
                indexFocusMusic = 1;
                isTranKey = true;
            }
            else if (isPaintMusic && Canvas.isPoint(225, 107, 56, ResGame.imgTabMusic.getHeight()))
            {
                Canvas.isPointerClick = false;
                indexFocusMusic = 2;
                isTranKey = true;
            }
            else if (isPaintMusic && Canvas.isPoint(281, 107, 56, ResGame.imgTabMusic.getHeight()))
            {
                Canvas.isPointerClick = false;
                indexFocusMusic = 3;
                isTranKey = true;
            }
            else if (numButtonMusic == 5 && isPaintMusic && Canvas.isPoint(337, 107, 56, ResGame.imgTabMusic.getHeight()))
            {
                Canvas.isPointerClick = false;
                indexFocusMusic = 4;
                isTranKey = true;
            }
        }
        if (isTranKey)
        {
            if (Canvas.isPointerDown)
            {
                if (!Canvas.isPoint(0, 100, ResGame.imgMusic[indexMusic].getWidth() - 15, ResGame.imgMusic[indexMusic].getHeight() + 20))
                {
                    indexMusic = 0;
                }
                if (isPaintMusic && !Canvas.isPoint(57, 107, 112, ResGame.imgTabMusic.getHeight()) && indexFocusMusic == 0)
                {
                    indexFocusMusic = -1;
                }
                if (isPaintMusic && !Canvas.isPoint(169, 107, 56, ResGame.imgTabMusic.getHeight()) && indexFocusMusic == 1)
                {
                    indexFocusMusic = -1;
                }
                if (isPaintMusic && !Canvas.isPoint(225, 107, 56, ResGame.imgTabMusic.getHeight()) && indexFocusMusic == 2)
                {
                    indexFocusMusic = -1;
                }
                if (isPaintMusic && !Canvas.isPoint(281, 107, 56, ResGame.imgTabMusic.getHeight()) && indexFocusMusic == 3)
                {
                    indexFocusMusic = -1;
                }
                if (numButtonMusic == 5 && isPaintMusic && !Canvas.isPoint(337, 107, 56, ResGame.imgTabMusic.getHeight()) && indexFocusMusic == 4)
                {
                    indexFocusMusic = -1;
                }
            }
            if (Canvas.isPointerRelease)
            {
                isTranKey = false;
                Canvas.isPointerRelease = false;
                // With MenuMusic open, the toggle press is dropped. Otherwise a toggle release
                // opens or closes the tab, and a slot release goes to doActionMusic.
                if (Canvas.currentMenu == MenuMusic.me)
                {
                    indexMusic = 0;
                }
                if (indexMusic == 1)
                {
                    indexMusic = 0;
                    isPaintMusic = !isPaintMusic;
                    if (Canvas.currentMenu == MenuMusic.me)
                    {
                        Canvas.currentMenu = null;
                    }
                }
                else if (indexFocusMusic != -1)
                {
                    doActionMusic(indexFocusMusic);
                    indexFocusMusic = -1;
                }
            }
        }
    }

    /// <summary>
    /// Every action first sets the music volume setting to 100. Index 0 opens MenuMusic, 1 toggles
    /// play (ignored when nothing is selected or loaded), 2 plays the next track, 3 takes a
    /// screenshot, 4 starts selfie mode, and 10 switches to idMusic.
    /// </summary>
    public void doActionMusic(int indexAction)
    {
        Out.printLine("doActionMusic" + indexAction);
        SettingPopup.nhacnen = 100;
        switch (indexAction)
        {
            case 0:
                if (Canvas.currentMenu != MenuMusic.me)
                {
                    MenuMusic.gI().show();
                }
                break;
            case 1:
                if (mu == null && music == null)
                {
                    return;
                }
                isPlayMusic = !isPlayMusic;
                break;
            case 2:
                MenuMusic.gI().playNextMusic();
                break;
            case 3:
                ScreenshotManager.captureScreenshot();
                break;
            case 4:
                SeftfieScr.gI().startSeftfie();
                break;
            case 10:
                // Ignored while a load is in progress. Otherwise it restarts the 2-second delay,
                // refreshes the name and its width, and destroys the old object so updateMusic
                // loads the new track.
                if (!isDown)
                {
                    MyScreen.timeDelay = 2f;
                    mu = GameData.getMusicInfo(idMusic);
                    nameMusic = mu.name;
                    curOffsetNameMusic = 0f;
                    wNameMusic = Canvas.blueText25.getWidth(nameMusic);
                    if (music != null)
                    {
                        UnityEngine.Object.Destroy(music);
                    }
                    music = null;
                }
                break;
        }
    }

    /// <summary>
    /// Going forward pushes the current track onto the history, capped at 10 entries, and starts
    /// from the last played index plus 1. Going back pops the history head. The loop then steps by
    /// PreNext, wrapping at both ends, and returns the first track with ID below 5000 that is
    /// downloaded. If no track qualifies, playback stops and it returns false.
    /// </summary>
    private bool findMusicDownload(short PreNext)
    {
        if (listPlayMusic.size() > 0)
        {
            lastIDMusic = (short)listPlayMusic.elementAt(0);
        }
        short curMusic = lastIDMusic;
        if (PreNext > 0)
        {
            listPlayMusic.insertElementAt(idMusic, 0);
            if (listPlayMusic.size() > 10)
            {
                listPlayMusic.removeElementAt(listPlayMusic.size() - 1);
            }
            curMusic += 1;
            Debug.Log("next music info: " + curMusic);
            if (curMusic == lastIDMusic)
            {
                curMusic += 1;
            }
            if (curMusic < 0)
            {
                curMusic = 0;
            }
            if (curMusic >= GameData.listMusicInfo.size())
            {
                curMusic = 0;
            }
            idMusic = curMusic;
        }
        else
        {
            // The loop below steps before checking, so going back from a history head of 3 sets
            // idMusic to 4 and checks 3 first. Going forward from 3 checks 5 first.
            idMusic = (short)(lastIDMusic + 1);
            if (listPlayMusic.size() > 0)
            {
                listPlayMusic.removeElementAt(0);
            }
        }
        for (int i = 0; i < GameData.listMusicInfo.size() + 1; i++)
        {
            idMusic += PreNext;
            if (PreNext > 0 && idMusic >= GameData.listMusicInfo.size())
            {
                idMusic = 0;
            }
            if (PreNext < 0 && idMusic < 0)
            {
                idMusic = (short)(GameData.listMusicInfo.size() - 1);
            }
            mu = (MusicInfo)GameData.listMusicInfo.elementAt(idMusic);
            Out.Log("check play MusicDownload " + idMusic + " " + mu.name + " " + mu.version);
            if (mu.ID < 5000 && mu.isDownload())
            {
                Out.Log("findMusicDownload " + idMusic);
                return true;
            }
        }
        isPlayMusic = false;
        return false;
    }

    /// <summary>
    /// Once timeDelay runs out, it keeps trying to load the selected track from the bundle until an
    /// object exists. It returns early while the object has no AudioSource or clip. After that it
    /// applies volume and play or pause.
    /// </summary>
    public void updateMusic()
    {
        if (timeDelay > 0f)
        {
            timeDelay -= Time.deltaTime;
        }
        else
        {
            isDown = true;
        }
        if (isDown)
        {
            if (mu.ID != -1 && music == null)
            {
                GameObject OO7 = LoadAssetFromBundle.main.getObjectBytes(-2, mu.ID + string.Empty, mu.ID + string.Empty);
                if (OO7 != null)
                {
                    // A copy of the bundle object is kept and the loaded template is destroyed.
                    music = UnityEngine.Object.Instantiate(OO7) as GameObject;
                    UnityEngine.Object.Destroy(OO7);
                }
            }
            if (music != null)
            {
                music.name = "Music" + mu.ID;
                if (!isPlayMusic && music.audio != null)
                {
                    music.audio.Pause();
                }
                isDown = false;
            }
        }
        if(music != null)
        {
            AudioSource source = music.GetComponent<AudioSource>();
            if(source == null)
            {
                return;
            }

            if(source.clip == null)
            {
                return;
            }
            music.name = "Nhac Nen";
        }

        if (isPlayMusic)
        {
            // Unity's bool test on an object is also false once the object has been destroyed. A
            // present object without audio skips to the next track.
            if (!music || music.audio == null)
            {
                if(music != null)
                {
                    if(music.audio == null || music.audio.clip == null)
                    {
                       doActionMusic(2);
                    }
                }
                return;
            }
            music.audio.volume = SettingPopup.nhacnen / 100f;
            if (!music.audio.isPlaying)
            {
                music.audio.Play();
            }
            else if (music.audio.time >= music.audio.clip.length - 0.1f)
            {
                doActionMusic(2);
                return;
            }
        }
        else
        {
            if (!music || music.audio == null)
            {
                return;
            }
            if (music.audio.isPlaying)
            {
                music.audio.Pause();
            }
            // Automatic resume: the countdown set by playPauseMusic runs only while playback is
            // paused.
            if (needReplayMusic)
            {
                MyScreen.timeReplayMusic -= Time.deltaTime;
                if (timeReplayMusic < 0f)
                {
                    timeReplayMusic = 0f;
                    needReplayMusic = false;
                    isPlayMusic = true;
                    Out.Log("Replay BG Music!");
                }
            }
        }
    }

    /// <summary>
    /// A pause request keeps the longer of the pending wait and time+1 seconds. For example, pauses
    /// of 3 and 5 seconds give a 6-second wait. A play request resumes only a pause made here,
    /// never one the player chose. A time of 0 or less leaves the wait unchanged.
    /// </summary>
    public static void playPauseMusic(bool isPlay, float time)
    {
        if (time > 0)
        {
            time += 1f;
        }
        
        Out.Log("playPauseMusic " + isPlay + " " + time);
        if (!isPlay && isPlayMusic)
        {
            isPlayMusic = false;
            needReplayMusic = true;
            if (timeReplayMusic < time)
            {
                timeReplayMusic = time;
            }
        }
        else if (isPlay && needReplayMusic)
        {
            isPlayMusic = true;
            needReplayMusic = false;
        }
    }

    /// <summary>
    /// Stops and destroys the object, deletes the bundle asset for mu.ID when mu is set, then
    /// unloads unused assets.
    /// </summary>
    public static void deleteCurrentMusic()
    {
        Out.Log("deleteCurrentMusic!");
        if (music != null)
        {
            if (music.audio != null)
            {
                music.audio.Stop();
            }
            UnityEngine.Object.Destroy(music);
            if (mu != null)
            {
                LoadAssetFromBundle.main.DeleteAsset(-2, mu.ID + string.Empty);
            }
        }
        music = null;
        Main.UnloadUnusedAssets();
    }

    /// <summary>
    /// Known users get their own name, padded with one space per 4 pixels of VIP badge width plus
    /// one, so a 40-pixel badge adds 11 spaces and the name clears the badge. They also get a voice
    /// ChatPopup, their colors and the badge. Every voice entry is 66 pixels tall.
    /// </summary>
    public static void onChatVoicePublic(int idUser, int IDvoice, string name)
    {
        Avatar pl = Load.getAvatar(idUser);
        if (pl != null)
        {
            name = pl.name;
            
            if (pl.imgVip != null)
            {
                int wASc = pl.imgVip.getWidth() / 4;
                for (int i = 0; i < wASc + 1; i++)
                {
                    name = " " + name;
                }
            }
            pl.chat = new ChatPopup(IDvoice);
            listChat.addElement(name);
            TextChat textchat = MyScreen.EditText(ResGame.imgTabChat.getWidth() - 40, name, "[" + MyTT.Chatvoice + "]");
            if (pl.imgVip != null)
            {
                textchat.imgVip = pl.imgVip;
            }
            if (pl.chatColor != 0)
            {
                textchat.textColor = pl.chatColor;
            }
            if (pl.nameColor != 0)
            {
                textchat.nameColor = pl.nameColor;
            }
            textchat.isVoiceChat = true;
            textchat.IDvoice = IDvoice;
            textchat.height = 66; 
            listChatContent.addElement(textchat);
        }
        else
        {
            listChat.addElement(name);
            TextChat textchat = MyScreen.EditText(ResGame.imgTabChat.getWidth() - 40, name, "[" + MyTT.Chatvoice + "]");
            textchat.isVoiceChat = true;
            textchat.IDvoice = IDvoice;
            textchat.height = 66; 
            listChatContent.addElement(textchat);
        }
    }

    public static void onChatPublic(int idUser, string text)
    {
        MyScreen.onChatPublic(idUser, text, string.Empty, 0);
    }

    /// <summary>
    /// Blank text is ignored. NPCs get only a speech bubble. Other known users also get a log entry
    /// and a line in ChatScreen's general channel, with the badge padding explained above. Unknown
    /// users use the passed name and the badge from IDimgVip.
    /// </summary>
    public static void onChatPublic(int idUser, string text, string name, short IDimgVip)
    {
        if (text.Trim().Length == 0)
        {
            return;
        }
        
        Avatar pl = Load.getAvatar(idUser);
        if (pl != null)
        {
            pl.chat = new ChatPopup(60 , text, 0);
            if (!pl.isNPC())
            {
                name = pl.name;
                if (pl.imgVip != null)
                {
                    int wASc = pl.imgVip.getWidth() / 4;
                    for (int i = 0; i < wASc + 1; i++)
                    {
                        name = " " + name;
                    }
                }
                TextChat textchat = MyScreen.EditText(ResGame.imgTabChat.getWidth() - 40, name, text);
                if (pl.imgVip != null)
                {
                    textchat.imgVip = pl.imgVip;
                }
                if (pl.chatColor != 0)
                {
                    textchat.textColor = pl.chatColor;
                }
                if (pl.nameColor != 0)
                {
                    textchat.nameColor = pl.nameColor;
                }
                ChatScreen.gI().addPlayer(-12, MyTT.chung, pl.name + ": " + text, false, null, 0);
                listChat.addElement(name);
                listChatContent.addElement(textchat);
            }
        }
        else
        {
            ChatScreen.gI().addPlayer(-12, MyTT.chung, name + ": " + text, false, null, 0);
            if (IDimgVip != 0)
            {
                Image imgv = ResGame.getImgOnNameChar(IDimgVip);
                if (imgv != null)
                {
                    int wASc = imgv.getWidth() / 4;
                    for (int i = 0; i < wASc + 1; i++)
                    {
                        name = " " + name;
                    }
                }
            }
            TextChat textchat = MyScreen.EditText(ResGame.imgTabChat.getWidth() - 40, name, text);
            if (IDimgVip != 0)
            {
                textchat.imgVip = ResGame.getImgOnNameChar(IDimgVip);
            }
            listChat.addElement(name);
            listChatContent.addElement(textchat);
        }
    }

    /// <summary>
    /// Each command is matched anywhere in the text, and its parameter is whatever remains after
    /// the command token is removed. Returning true makes onChatFromMe consume the text instead of
    /// sending it.
    /// </summary>
    public bool checkcommandAdmin(string text)
    {
        if (text.Contains("@testad"))
        {
            Out.Log("#Admin: testad");
            VServManager.Test();
            return true;
        }
        if (text.Contains(AdminCommand.adminDebug))
        {
            Out.showPhoneLog = !Out.showPhoneLog;
            Out.saveAdminCommand();
            Out.Log("#Admin: debug");
            return true;
        }
        if (text.Contains(AdminCommand.adminSV))
        {
            Canvas.isSVTest = !Canvas.isSVTest;
            Out.saveAdminCommand();
            Out.Log("#Admin: server");
            Main.doRestartApp();
            return true;
        }
        else if (text.Contains(AdminCommand.adminClearRMS))
        {
            string key = text.Replace(AdminCommand.adminClearRMS, string.Empty);
            try
            {
                // The remainder "all" or an empty remainder wipes all storage. Anything else is
                // treated as one key. Storage exceptions are swallowed.
                if (key == "all" || key == string.Empty)
                {
                    RMS.deleteAll();
                }
                else
                {
                    RMS.deleteKey(key);
                }
            }
            catch (Exception)
            {
            }
            return true;
        }
        else if (text.Contains(AdminCommand.adminOffsetMusic))
        {
            string numberOffset = text.Replace(AdminCommand.adminOffsetMusic, string.Empty);
            try
            {
                float offset = float.Parse(numberOffset);
                DanceScr.adminOffset = 0f;
                // Offsets are accepted only strictly between -10 and 10. Out-of-range values leave
                // the offset at 0, and unparsable input also sets it to 0.
                if (offset > -10f && offset < 10f)
                {
                    DanceScr.adminOffset = offset;
                    Out.Log("#Admin: Set offset: " + offset);
                }
            }
            catch (Exception)
            {
                DanceScr.adminOffset = 0f;
            }
            return true;
        }
        else if (text.Contains(AdminCommand.adminDelayMusic))
        {
            string numberDelay = text.Replace(AdminCommand.adminDelayMusic, string.Empty);
            try
            {
                float delay = float.Parse(numberDelay);
                if (delay > -10f && delay < 10f)
                {
                    DanceScr.DelayTouchTime = delay;
                    Out.Log("#Admin: Set Delay Touch Time: " + delay);
                }
            }
            catch (Exception)
            {
                DanceScr.adminOffset = 0f;
            }
            return true;
        }
        else if (text.Contains(AdminCommand.adminVRMode))
        {
            float m = 0;
            
            string stringOffset = text.Replace(AdminCommand.adminVRMode, string.Empty);
            if (stringOffset.Length > 0)
            {
                try
                {
                    m = float.Parse(stringOffset);
                }
                catch (Exception)
                {
                    m = 0f;
                }
            }
            Out.Log("#Admin: VR MODE! offset " + m);
            VRcam.changeVRmode(m);
            return true;
        }
        else if (text.Contains(AdminCommand.adminGyroMode))
        {
            if (GyroCamera.isEnable)
            {
                GyroCamera.isDestroy = true;
            }
            else
            {
                Camera.main.gameObject.AddComponent<GyroCamera>();
            }
        }
        else if (text.Contains(AdminCommand.adminCameraMode))
        {
            float m = 0;
            string stringOffset = text.Replace(AdminCommand.adminCameraMode, string.Empty);
            if (stringOffset.Length > 0)
            {
                try
                {
                    m = float.Parse(stringOffset);
                }
                catch (Exception)
                {
                    m = 0f;
                }
            }
            // The parameter 1 toggles hidden GUI, 2 the main character, 3 names, and 4 map items
            // (dynamic objects are reloaded when shown again). Any other value toggles camera
            // mode.
            if (m == 1)
            {
                Main.setCameraHideGui(!Main.HIDE_GUI);
            }
            else if (m == 2)
            {
                Main.setCameraHideMainChar(!Main.HIDE_MAINCHAR);
            }
            else if (m == 3)
            {
                Main.setCameraHideName(!Main.HIDE_NAMECHAR);
            }
            else if (m == 4)
            {
                Main.HIDE_ITEMMAP = !Main.HIDE_ITEMMAP;
                if (!Main.HIDE_ITEMMAP)
                {
                    Load.reloadDynamicObj();
                }
            }
            else
            {
                Main.activeCameraMode(!Main.CAMERA_MODE);
            }
            Out.Log("#Admin: CAMERA_MODE " + m);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty text, admin commands and a wedding MC's chat on WeddingScr are not sent.
    /// </summary>
    public void onChatFromMe(string text)
    {
        if (text == null || text == string.Empty)
        {
            return;
        }
        if (checkcommandAdmin(text))
        {
            return;
        }
        if (Canvas.currentScreen == WeddingScr.me && Canvas.avatar.ID == WeddingScr.gI().idMC)
        {
            return;
        }
        // Three copies are kept. sendLower is searched, sendOrigin keeps the original letter case,
        // and sendCheck ends as lowercase text with typed emotion codes removed. The first loop
        // strips every keyPass from all three at the same positions.
        string sendOrigin = text;
        string sendLower = sendOrigin.ToLower();
        string sendCheck = sendOrigin.ToLower();
        for (int i = 0; i < GameData.listEmotionInfo.size(); i++)
        {
            EmotionInfo einfo = (EmotionInfo)GameData.listEmotionInfo.elementAt(i);
            while (sendLower.Contains(einfo.keyPass))
            {
                int start = sendLower.IndexOf(einfo.keyPass);
                int end = sendLower.IndexOf(einfo.keyPass) + einfo.keyPass.Length;
                sendLower = sendLower.Substring(0, start) + sendLower.Substring(end, sendLower.Length - end);
                sendOrigin = sendOrigin.Substring(0, start) + sendOrigin.Substring(end, sendOrigin.Length - end);
                sendCheck = sendCheck.Substring(0, start) + sendCheck.Substring(end, sendCheck.Length - end);
            }
        }
        // For emotions the avatar owns, each DeviceKey becomes keyPass plus a space in sendLower
        // and sendOrigin only. For example, "Hi D" becomes "Hi P " in sendOrigin while sendCheck
        // stays "hi d".
        for (int i = 0; i < Canvas.avatar.listEmotion.size(); i++)
        {
            EmoInfo emoInfo = (EmoInfo)Canvas.avatar.listEmotion.elementAt(i);
            EmotionInfo emotionInfo = GameData.getEmotionInfo(emoInfo.id);
            while (sendLower.Contains(emotionInfo.DeviceKey))
            {
                int start = sendLower.IndexOf(emotionInfo.DeviceKey);
                int end = sendLower.IndexOf(emotionInfo.DeviceKey) + emotionInfo.DeviceKey.Length;
                sendLower = sendLower.Substring(0, start) + emotionInfo.keyPass + " " + sendLower.Substring(end, sendLower.Length - end);
                sendOrigin = sendOrigin.Substring(0, start) + emotionInfo.keyPass + " " + sendOrigin.Substring(end, sendOrigin.Length - end);
            }
        }
        // Whitespace-only input is not sent. The server receives the stripped lowercase text
        // together with the converted original-case text.
        if (text.Trim().Length > 0)
        {
            sendChat(sendCheck, sendOrigin);
        }
    }

    /// <summary>Sends a line from the chat line: publicly here; ChatScreen sends a player's conversation to that player.</summary>
    public virtual void sendChat(string text, string convertText)
    {
        GlobalService.gI().doChatPublic(text, convertText);
    }

    /// <summary>
    /// The first pass walks newest to oldest, takes frame time off each entry's timeOut, removes
    /// expired entries from both lists and adds up the heights. The second pass draws entries
    /// upward from the bottom edge.
    /// </summary>
    public void paintContentChat(MyGraphics g, int x, int y, int w, int h)
    {
        int hAsc = 0;
        Canvas.resetTrans(g);
        int vC = 0;
        g.translate(0, cmYChat - vC);
        for (int i = listChatContent.size() - 1; i >= 0; i--)
        {
            TextChat textc = (TextChat)listChatContent.elementAt(i);
            textc.timeOut -= Time.deltaTime;
            if (textc.timeOut < 0f)
            {
                listChatContent.removeElement(textc);
                listChat.removeElementAt(i);
            }
            else
            {
                hAsc += textc.height;
            }
            // When the total passes 200, the oldest entry is dropped and the pass ends with hAsc
            // at 0, so that frame draws no background. For example, seven 33-pixel entries (231)
            // shrink to six (198) on the next frame.
            if (hAsc > 200)
            {
                listChatContent.removeElementAt(0);
                listChat.removeElementAt(0);
                i = 0;
                hAsc = 0;
            }
        }
        if (hAsc > 0)
        {
            g.drawImageScale(ResGame.imgTabChat, 0, Canvas.h - hAsc - 20, ResGame.imgTabChat.getWidth(), hAsc + 20, 0);
            g.setClip(0, Canvas.h - hAsc - 20, ResGame.imgTabChat.getWidth(), hAsc + 20);
        }
        hChatLog = hAsc + 20;
        hAsc = 0;
        for (int i = listChatContent.size() - 1; i >= 0; i--)
        {
            TextChat textc = (TextChat)listChatContent.elementAt(i);
            hAsc += textc.height;
            if (!textc.isVoiceChat)
            {
                // Text lines sit 33 pixels apart. Emotions are drawn at their stored offsets, and
                // the name plus ":" is redrawn in nameColor over the start of the first line,
                // which EditText prefixed with the same name.
                for (int j = 0; j < textc.FixS.Length; j++)
                {
                    Canvas.blueText25.drawColorString(g, textc.FixS[j], x, Canvas.h - hAsc - 10 + j * 33, 0, textc.textColor, textc.textColor);
                    for (int k = 0; k < textc.listEmoztion.size(); k++)
                    {
                        EmoInfo emoInfo = (EmoInfo)textc.listEmoztion.elementAt(k);
                        EmotionInfo emInf = GameData.getEmotionInfo(emoInfo.id);
                        emInf.paint(g, x + emoInfo.x, Canvas.h - hAsc + 5 + emoInfo.y);
                    }
                }
                if (textc.imgVip != null)
                {
                    g.drawImage(textc.imgVip, x, Canvas.h - hAsc - 20, 0);
                }
                string nameCall = (string)listChat.elementAt(i);
                Canvas.blueText25.drawColorString(g, nameCall + ":", x, Canvas.h - hAsc - 10, 0, textc.nameColor, textc.nameColor);
            }
            else
            {
                // Voice entries show imgHear[0] when the record exists, with MyTT.dangtai while it
                // is fetching or MyTT.dangphat while it plays. They show imgHear[1] when the
                // record is missing.
                if (textc.imgVip != null)
                {
                    g.drawImage(textc.imgVip, x, Canvas.h - hAsc - 5, 0);
                }
                string nameCall = (string)listChat.elementAt(i);
                Canvas.blueText25.drawColorString(g, nameCall + ":", x, Canvas.h - hAsc + 5, 0, textc.nameColor, textc.nameColor);
                VoiceRecord voice = VoiceRecordManager.getVoiceRecord(textc.IDvoice);
                if (voice != null)
                {
                    g.drawImage(ResGame.imgHear[0], x + Canvas.blueText25.getWidth(nameCall) + 40, Canvas.h - hAsc + 20, 3);
                    if (voice.sendGetData)
                    {
                        Canvas.blueText25.drawColorString(g, MyTT.dangtai, x + Canvas.blueText25.getWidth(nameCall) + ResGame.imgHear[0].w + 5, Canvas.h - hAsc + 5, 0, 16775504, 16775504);
                    }
                    else if (VoiceRecordManager.currentPlayRecordID == textc.IDvoice)
                    {
                        Canvas.blueText25.drawColorString(g, MyTT.dangphat, x + Canvas.blueText25.getWidth(nameCall) + ResGame.imgHear[0].w + 5, Canvas.h - hAsc + 5, 0, 16775504, 16775504);
                    }
                }
                else
                {
                    g.drawImage(ResGame.imgHear[1], x + Canvas.blueText25.getWidth(nameCall) + 40, Canvas.h - hAsc + 20, 3);
                }
            }
        }
        // Scroll limits for moveCameraChat: content height minus the visible height, and 0.
        cmYChatMax = hAsc - h;
        cmYChatMin = 0f;
        Canvas.resetTrans(g);
    }

    /// <summary>
    /// A tap is a release without movement inside the last painted panel height. Entries are walked
    /// from the bottom, and a voice entry plays if the tap falls in the middle third of the tab
    /// width within that entry's rows.
    /// </summary>
    public void updateContentChat()
    {
        int hAsc = 0;
        if (Canvas.isPointerRelease && !Canvas.isPointerMove && Canvas.isPoint(0, Canvas.h - hChatLog, ResGame.imgTabChat.getWidth(), hChatLog))
        {
            for (int i = listChatContent.size() - 1; i >= 0; i--)
            {
                TextChat textc = (TextChat)listChatContent.elementAt(i);
                hAsc += textc.height;
                if (textc.isVoiceChat)
                {
                    if (Canvas.isPoint(ResGame.imgTabChat.getWidth() / 3, Canvas.h - hAsc, ResGame.imgTabChat.getWidth() / 3, textc.height))
                    {
                        VoiceRecordManager.playVoiceRecord(textc.IDvoice);
                        Canvas.isPointerClick = false;
                        Canvas.isPointerRelease = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clamps the target into range, then moves 20% of the remaining distance per call. For
    /// example, from 0 toward 100 it goes 20, 36, 48.8.
    /// </summary>
    private void moveCameraChat()
    {
        if (cmtoYChat > cmYChatMax)
        {
            cmtoYChat = cmYChatMax;
        }
        if (cmtoYChat < cmYChatMin)
        {
            cmtoYChat = cmYChatMin;
        }
        cmYChat = Mathf.Lerp(cmYChat, cmtoYChat, 0.2f);
    }

    /// <summary>
    /// Closes popups, dialogs and menus, tears down every player object and the map object, then
    /// empties the player list.
    /// </summary>
    public virtual void cleanAll()
    {
        Out.Log("MyScreen cleanAll");
        Canvas.currentPopup = null;
        Canvas.currentDialog = null;
        Canvas.currentMenu = null;
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar pl = (Avatar)Load.listPlayer.elementAt(i);
            pl.resetMove();
            pl.removePlayer();
            pl.desTroyCircleDance();
            pl.desTroyCircleWaitRoom();
        }
        Load.listPlayer.removeAllElements();
        if (Load.mapObject != null)
        {
            GameObject.Destroy(Load.mapObject);
        }
        Main.UnloadUnusedAssets();
    }

    /// <summary>
    /// Type 0 replaces the main effect. Any other type resets an existing effect with the same ID,
    /// position and lifetime instead of adding a duplicate.
    /// </summary>
    public static void onWeather(sbyte type, short ID, short number, short time, Vector3 position)
    {
        if (type == 0)
        {
            if (mainWeather != null)
            {
                mainWeather.desTroy();
                mainWeather = null;
            }
            mainWeather = new WeatherEffect(ID, number, time, position);
        }
        else
        {
            bool isGoOut = false;
            for (int i = 0; i < listWeather.size(); i++)
            {
                WeatherEffect weath = (WeatherEffect)listWeather.elementAt(i);
                if (weath.ID == ID && weath.position == position && weath.timeLive == time)
                {
                    isGoOut = true;
                    weath.reset();
                    break;
                }
            }
            if (!isGoOut)
            {
                WeatherEffect weath = new WeatherEffect(ID, number, time, position);
                listWeather.addElement(weath);
            }
        }
    }

    /// <summary>
    /// Destroys the objects of every effect. Timed effects (timeLive above 0) are removed, and
    /// untimed ones stay in the list. The i-- keeps the loop index valid after each removal.
    /// </summary>
    public static void reloadWeather()
    {
        if (mainWeather != null)
        {
            mainWeather.desTroy();
        }
        for (int i = 0; i < listWeather.size(); i++)
        {
            WeatherEffect weath = (WeatherEffect)listWeather.elementAt(i);
            weath.desTroy();
            if (weath.timeLive > 0f)
            {
                listWeather.removeElementAt(i);
                i--;
            }
        }
    }

    public static void clearWeather()
    {
        if (mainWeather != null)
        {
            mainWeather.desTroy();
            mainWeather = null;
        }
        for (int i = 0; i < listWeather.size(); i++)
        {
            WeatherEffect weath = (WeatherEffect)listWeather.elementAt(i);
            weath.desTroy();
        }
        listWeather.removeAllElements();
    }

    /// <summary>
    /// Removes and destroys only the timed effects. Untimed ones are kept.
    /// </summary>
    public static void clearWeatherTime()
    {
        for (int i = 0; i < listWeather.size(); i++)
        {
            WeatherEffect weath = (WeatherEffect)listWeather.elementAt(i);
            if (weath.timeLive > 0f)
            {
                weath.desTroy();
                listWeather.removeElementAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// The main effect updates only while updateMainWeather allows it. List effects that report
    /// isDestroy are destroyed and removed.
    /// </summary>
    public static void updateWeather()
    {
        if (mainWeather != null && MyScreen.updateMainWeather())
        {
            mainWeather.update();
            if (mainWeather.isDestroy)
            {
                mainWeather.desTroy();
            }
        }
        if (listWeather.size() > 0)
        {
            for (int i = 0; i < listWeather.size(); i++)
            {
                WeatherEffect weath = (WeatherEffect)listWeather.elementAt(i);
                weath.update();
                if (weath.isDestroy)
                {
                    weath.desTroy();
                    listWeather.removeElementAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Low graphics levels 1 and 2 disable the main effect. It is allowed on map 4, on maps 6 to 21
    /// except 7, 16 and 18, and in HouseScr on map IDs above 100 ending in 1, such as 101 or 111.
    /// Elsewhere it is destroyed.
    /// </summary>
    private static bool updateMainWeather()
    {
        if (SettingPopup.realLevelGraphics == 1 || SettingPopup.realLevelGraphics == 2)
        {
            if (mainWeather != null)
            {
                mainWeather.desTroy();
            }
            return false;
        }
        if (Load.mapCurrent == 4 || (Load.mapCurrent >= 6 && Load.mapCurrent <= 21 && Load.mapCurrent != 7 && Load.mapCurrent != 16 && Load.mapCurrent != 18))
        {
            return true;
        }
        if (Canvas.currentScreen == HouseScr.gI() && Load.mapCurrent > 100 && Load.mapCurrent % 10 == 1)
        {
            return true;
        }
        if (mainWeather != null)
        {
            mainWeather.desTroy();
        }
        return false;
    }

    /// <summary>
    /// Each addDelay method keeps at most one queued entry per type and source user. An earlier
    /// entry of the same type is removed before the new one is appended. Type 3 is a move.
    /// </summary>
    public static void addDelayMove(int idUser, Vector3 pos, short typeMove, short angle)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 3 && saveAc.ID1 == idUser)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 3;
        newSave.ID1 = idUser;
        newSave.pos = pos;
        newSave.action = typeMove;
        newSave.angle = angle;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 2 entries replay through GameScr.onAction.
    /// </summary>
    public static void addDelayActionFeelling(int idUser, short action, short angle)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 2 && saveAc.ID1 == idUser)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 2;
        newSave.ID1 = idUser;
        newSave.action = action;
        newSave.angle = angle;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 0 entries replay through onSetAction. The Vector2 position is stored in pos, and the
    /// dynamic object ID is stored in ID2.
    /// </summary>
    public static void addDelayAction(int idUser, short idAc, short index, short angle, Vector2 posExactly, int idDynamicObj)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 0 && saveAc.ID1 == idUser)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 0;
        newSave.ID1 = idUser;
        newSave.actionFrom = index;
        newSave.action = idAc;
        newSave.angle = angle;
        newSave.pos = posExactly;
        newSave.ID2 = idDynamicObj;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 1 entries replay through onActionInterract.
    /// </summary>
    public static void addDelayInteract(int idFrom, int idTo, short action, Vector3 pos_interact, short angle)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 1 && saveAc.ID1 == idFrom)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 1;
        newSave.ID1 = idFrom;
        newSave.ID2 = idTo;
        newSave.action = action;
        newSave.angle = angle;
        newSave.pos = pos_interact;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 4 entries replay through onSetInterract with setActionTo.
    /// </summary>
    public static void addDelaySetInteract(int idFrom, int idTo, short action, Vector3 pos_interact, short angle, short setActionTo)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 4 && saveAc.ID1 == idFrom)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 4;
        newSave.ID1 = idFrom;
        newSave.ID2 = idTo;
        newSave.action = action;
        newSave.angle = angle;
        newSave.pos = pos_interact;
        newSave.actionTo = setActionTo;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 5 entries replay through onClearInterract.
    /// </summary>
    public static void addDelayClearInteract(int idFrom, int idTo)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 5 && saveAc.ID1 == idFrom)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 5;
        newSave.ID1 = idFrom;
        newSave.ID2 = idTo;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Type 6 entries replay through onSetInteractNPC with both move types and save flags.
    /// </summary>
    public static void addDelaySetInteract(int idFrom, int idTo, short actionInteract, Vector3 posFrom, Vector3 posTo, short angleFrom, short angleTo, short endActionFrom, short endActionTo, short typeMoveFrom, short typeMoveTo, bool saveInfoFrom, bool saveInfoTo, short IDFlyObj)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 6 && saveAc.ID1 == idFrom)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 6;
        newSave.ID1 = idFrom;
        newSave.ID2 = idTo;
        newSave.action = actionInteract;
        newSave.actionFrom = endActionFrom;
        newSave.actionTo = endActionTo;
        newSave.angle = angleTo;
        newSave.angleFrom = angleFrom;
        newSave.pos = posTo;
        newSave.posFrom = posFrom;
        newSave.typeMoveFrom = typeMoveFrom;
        newSave.typeMoveTo = typeMoveTo;
        newSave.saveInfoFrom = saveInfoFrom;
        newSave.saveInfoTo = saveInfoTo;
        newSave.IDFlyObj = IDFlyObj;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// This overload creates type 7 entries, which replay through onActionInterractNPC and not
    /// through a set-interact call.
    /// </summary>
    public static void addDelaySetInteract(int idFrom, int idTo, short actionInteract, Vector3 posFrom, Vector3 posTo, short angleFrom, short angleTo, short endActionFrom, short endActionTo, short IDFlyObj)
    {
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.Type == 7 && saveAc.ID1 == idFrom)
            {
                listDelayAction.removeElementAt(i);
                break;
            }
        }
        SaveActionInfo newSave = new SaveActionInfo();
        newSave.Type = 7;
        newSave.ID1 = idFrom;
        newSave.ID2 = idTo;
        newSave.action = actionInteract;
        newSave.actionFrom = endActionFrom;
        newSave.actionTo = endActionTo;
        newSave.angle = angleTo;
        newSave.angleFrom = angleFrom;
        newSave.pos = posTo;
        newSave.posFrom = posFrom;
        newSave.IDFlyObj = IDFlyObj;
        listDelayAction.addElement(newSave);
    }

    /// <summary>
    /// Replays every queued entry in insertion order by type, then clears the queue and stops
    /// collecting.
    /// </summary>
    public static void doActionDelay()
    {
        isStartActionDelay = false;
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null)
            {
                if (saveAc.Type == 0)
                {
                    GameScr.gI().onSetAction(saveAc.ID1, saveAc.action, saveAc.actionFrom, saveAc.angle, saveAc.pos, saveAc.ID2);
                }
                else if (saveAc.Type == 1)
                {
                    GameScr.gI().onActionInterract(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.pos, saveAc.angle);
                }
                else if (saveAc.Type == 2)
                {
                    GameScr.gI().onAction(saveAc.ID1, saveAc.action, saveAc.angle);
                }
                else if (saveAc.Type == 3)
                {
                    GameScr.gI().onMove(saveAc.ID1, saveAc.pos, saveAc.action, saveAc.angle);
                }
                else if (saveAc.Type == 4)
                {
                    GameScr.gI().onSetInterract(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.pos, saveAc.angle, saveAc.actionTo);
                }
                else if (saveAc.Type == 5)
                {
                    GameScr.gI().onClearInterract(saveAc.ID1, saveAc.ID2);
                }
                else if (saveAc.Type == 6)
                {
                    GameScr.gI().onSetInteractNPC(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.posFrom, saveAc.pos, saveAc.angleFrom, saveAc.angle, saveAc.actionFrom, saveAc.actionTo, saveAc.typeMoveFrom, saveAc.typeMoveTo, saveAc.saveInfoFrom, saveAc.saveInfoTo, saveAc.IDFlyObj);
                }
                else if (saveAc.Type == 7)
                {
                    GameScr.gI().onActionInterractNPC(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.posFrom, saveAc.pos, saveAc.angleFrom, saveAc.angle, saveAc.actionFrom, saveAc.actionTo, saveAc.IDFlyObj);
                }
            }
        }
        clearActionDelay();
    }

    /// <summary>
    /// While collecting, it replays the queued type 0, 2 and 3 entries whose source is this user.
    /// The entries stay queued, so doActionDelay still dispatches them later.
    /// </summary>
    public static void checkPlayActionDelay(int IDuser)
    {
        if (!MyScreen.isStartActionDelay)
        {
            return;
        }
        for (int i = 0; i < listDelayAction.size(); i++)
        {
            SaveActionInfo saveAc = (SaveActionInfo)listDelayAction.elementAt(i);
            if (saveAc != null && saveAc.ID1 == IDuser)
            {
                if (saveAc.Type == 0 || saveAc.Type == 2 || saveAc.Type == 3)
                {
                    if (saveAc.ID1 == IDuser || saveAc.ID2 == IDuser)
                    {
                        if (saveAc.Type == 0)
                        {
                            GameScr.gI().onSetAction(saveAc.ID1, saveAc.action, saveAc.actionFrom, saveAc.angle, saveAc.pos, saveAc.ID2);
                        }
                        else if (saveAc.Type == 1)
                        {
                            GameScr.gI().onActionInterract(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.pos, saveAc.angle);
                        }
                        else if (saveAc.Type == 2)
                        {
                            GameScr.gI().onAction(saveAc.ID1, saveAc.action, saveAc.angle);
                        }
                        else if (saveAc.Type == 3)
                        {
                            GameScr.gI().onMove(saveAc.ID1, saveAc.pos, saveAc.action, saveAc.angle);
                        }
                        else if (saveAc.Type == 4)
                        {
                            GameScr.gI().onSetInterract(saveAc.ID1, saveAc.ID2, saveAc.action, saveAc.pos, saveAc.angle, saveAc.actionTo);
                        }
                        else if (saveAc.Type == 5)
                        {
                            GameScr.gI().onClearInterract(saveAc.ID1, saveAc.ID2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a fresh collection window. updateActionDelay flushes it once more than 3 seconds have
    /// passed.
    /// </summary>
    public static void startActionDelay()
    {
        Out.Log("startActionDelay!");
        listDelayAction.removeAllElements();
        MyScreen.timeActionDelay = 0f;
        MyScreen.isStartActionDelay = true;
    }

    /// <summary>
    /// Queuing is always on for WeddingScr. Elsewhere it is on only during a collection window, and
    /// not when isLoadAllPart is set.
    /// </summary>
    public static bool shouldAddActionDelay(bool isLoadAllPart)
    {
        if (Canvas.currentScreen == WeddingScr.me)
        {
            return true;
        }
        if (MyScreen.isStartActionDelay && !isLoadAllPart)
        {
            return true;
        }
        return false;
    }

    public static void updateActionDelay()
    {
        if (!MyScreen.isStartActionDelay)
        {
            return;
        }
        timeActionDelay += Time.deltaTime;
        if (timeActionDelay > 3f)
        {
            doActionDelay();
        }
    }

    public static void clearActionDelay()
    {
        isStartActionDelay = false;
        timeActionDelay = 0f;
        listDelayAction.removeAllElements();
    }

    /// <summary>
    /// Returns null when no emotion table is loaded. The content is prefixed with "name: ", each
    /// emotion key is replaced by a token plus a space (a repeated key reuses its token), and the
    /// text is split to width w.
    /// </summary>
    private static TextChat EditText(int w, string name, string content)
    {
        if (GameData.listEmotionInfo == null)
        {
            return null;
        }
        content = name + ": " + content;
        TextChat textc = new TextChat();
        listPaint = new MyVector();
        for (int i = 0; i < GameData.listEmotionInfo.size(); i++)
        {
            EmotionInfo einfor = (EmotionInfo)GameData.listEmotionInfo.elementAt(i);
            while (content.Contains(einfor.keyPass))
            {
                int start = content.IndexOf(einfor.keyPass);
                int end = content.IndexOf(einfor.keyPass) + einfor.keyPass.Length;
                AnchorKeyPaint anchor = new AnchorKeyPaint();
                bool isContain = false;
                for (int j = 0; j < listPaint.size() && !isContain;j++)
                {
                    AnchorKeyPaint existing = (AnchorKeyPaint)listPaint.elementAt(j);
                    if (existing.keyCompair == einfor.keyPass)
                    {
                        content = content.Substring(0, start) + existing.keyConvert + " " + content.Substring(end, content.Length - end);
                        isContain = true;
                    }
                }
                if (!isContain)
                {
                    // Tokens are "|!n|" for n below 10 and "|n|" otherwise. Both forms are four
                    // characters for n up to 99, for example "|!1|" and "|10|".
                    if (listPaint.size() + 1 < 10)
                    {
                        anchor.keyConvert = "|!" + (listPaint.size() + 1) + "|";
                    }
                    else
                    {
                        anchor.keyConvert = "|" + (listPaint.size() + 1) + "|";
                    }
                    anchor.idCompair = einfor.ID;
                    anchor.keyCompair = einfor.keyPass;
                    content = content.Substring(0, start) + anchor.keyConvert + " " + content.Substring(end, content.Length - end);

                    listPaint.addElement(anchor);
                }
            }
        }
        string[] textFix = Canvas.blueText25.splitFontBStrInLine(content, w);
        textc.FixS = new string[textFix.Length];
        textc.offsetAlign = new int[textFix.Length];
        for (int i = 0; i < textFix.Length; i++)
        {
            for (int j = 0; j < textFix[i].Length; j++)
            {
                string c = textFix[i][j].ToString();
                // A token is a "|" with its closing "|" fewer than 6 characters later. The
                // substring includes both bars.
                if (c == "|" && j < textFix[i].Length - 1)
                {
                    int start = textFix[i].IndexOf("|", j + 1);
                    if (start - j < 6)
                    {
                        string keyCompair = textFix[i].Substring(j, start - (j - 1));
                        for (int k = 0; k < listPaint.size(); k++)
                        {
                            AnchorKeyPaint anchor = (AnchorKeyPaint)listPaint.elementAt(k);
                            if (anchor.keyConvert == keyCompair)
                            {
                                EmotionInfo emo = GameData.getEmotionInfo(anchor.idCompair);
                                emo.loadImage();
                                int keyStart = textFix[i].IndexOf(keyCompair);
                                int keyEnd = textFix[i].IndexOf(keyCompair) + keyCompair.Length;
                                int wr = emo.img[0].w;
                                float wEmo = 0f;
                                float cWemo = 0f;
                                // The width of a space comes from comparing "a a" with "aa".
                                // Spaces are added until they cover the image, so a 30-pixel image
                                // with 7-pixel spaces gets 5 spaces (35 pixels).
                                wEmo = (Canvas.blueText25.getWidthVeryExact("a a") - Canvas.blueText25.getWidthVeryExact("aa"));
                                string spaceemo = string.Empty;
                                cWemo = 0;
                                while (cWemo < wr)
                                {
                                    spaceemo += " ";
                                    cWemo += wEmo;
                                }
                                EmoInfo ef = new EmoInfo();
                                // The emotion's x is the width of the text before the token plus
                                // half the gap. Measuring with a trailing "a" keeps any trailing
                                // spaces in the width. Its y is the entry height so far, which is
                                // 33 per earlier line.
                                int xeff = Canvas.blueText25.getWidthVeryExact(textFix[i].Substring(0, keyStart) + "a") + (int)cWemo / 2 - Canvas.blueText25.getWidthVeryExact("a");
                                ef.x = xeff;
                                ef.y = textc.height;
                                ef.id = emo.ID;
                                ef.row = i;
                                textc.listEmoztion.addElement(ef);
                                textFix[i] = textFix[i].Substring(0, keyStart) + spaceemo + textFix[i].Substring(keyEnd, textFix[i].Length - keyEnd);
                                // The scan restarts after each replacement because the line's
                                // length and indices have changed.
                                j = 0;
                                break;
                            }
                        }
                    }
                }
            }
            // The line width is measured between two "a" characters so leading and trailing spaces
            // count. offsetAlign centres against the widest line seen so far.
            int wB = Canvas.blueText25.getWidthVeryExact("a" + textFix[i] + "a") - Canvas.blueText25.getWidthVeryExact("aa");
            textc.FixS[i] = textFix[i];
            textc.height += 33;
            if (wB > textc.maxW)
            {
                textc.maxW = wB;
            }
            textc.offsetAlign[i] = (textc.maxW - wB) / 2;
        }
        return textc;
    }

    /// <summary>
    /// Resets delayed actions, weather, the unread message count, queued server banners and the
    /// current banner text.
    /// </summary>
    public static void clearData()
    {
        clearActionDelay();
        clearWeather();
        numMess = 0;
        listInfoSv.removeAllElements();
        contentSV = string.Empty;
    }

    /// <summary>
    /// A button that passes its type to the current screen's commandAction.
    /// </summary>
    public class ButtonScreen
    {
        public Image[] img;

        public int type;

        public void doAction()
        {
            Canvas.currentScreen.commandAction(this.type);
        }
    }

    /// <summary>
    /// A queued server banner. vMsg is already TimeMsg/10, with a floor of 2.0.
    /// </summary>
    private class msgSV
    {
        public string text;

        public sbyte typeMsg;

        public float vMsg;

        public int color;

        public bool paintBackground;

        public Vector2 PosMsg;
    }

    /// <summary>
    /// textInfo holds the lines already split by addQuickMsg. paintQuickMsg sizes its box from
    /// their count.
    /// </summary>
    public class QuickMsgInfo
    {
        public int textColor;

        public string[] textInfo;
    }
}
