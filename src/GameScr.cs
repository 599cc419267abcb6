/*
 * Drives the main park screen. It turns server callbacks about players joining, leaving, moving,
 * chatting, acting, sitting and interacting into changes on avatars held by Load, and turns local
 * choices such as portal names, shop entries and home invites into service requests. gI() lazily
 * creates a shared instance kept in me, so roomID, posJoin, indexJoin and the join flags persist
 * between calls. onJoin loads the map chosen by the roomID range, spawns the listed avatars, and
 * then shows this screen or a waiting-room or wedding screen. Interaction handlers store each
 * avatar's previous action, position and yaw in lastAction, lastPosition and lastAngle, and
 * onClearInterract restores them. While MyScreen's action delay is active, the move, action and
 * interaction handlers hand their arguments to MyScreen's addDelay methods instead of applying
 * them.
 */
using System;
using UnityEngine;
public class GameScr : MyScreen
{
    /// <summary>
    /// Command callback that sets isExit and requests global handler 0. The "exit" case of
    /// doJoinFadeOut runs the same pair of steps but also opens a waiting popup first.
    /// </summary>
    private class IActionBack : IAction
    {
        public IActionBack()
        {
        }
        public void perform()
        {
            GameScr.gI().isExit = true;
            GlobalService.gI().doGetHandler(0);
        }
    }
    /// <summary>
    /// Deferred join that holds a portal name. doJoin passes it to FadeInOutScr.startFadeIn, and
    /// when perform is called the stored name goes to doJoinFadeOut.
    /// </summary>
    private class IActionJoin : IAction
    {
        private string name = string.Empty;
        public IActionJoin(string nameAction)
        {
            this.name = nameAction;
        }
        public void perform()
        {
            GameScr.gI().doJoinFadeOut(this.name);
        }
    }
    /// <summary>
    /// Yes-command for home invites. When the stored id belongs to another user, acceptance is sent
    /// to ParkService before doGoHome requests that user's house. When the id is the local avatar's
    /// own, as in step 1 of InviteToHome, no acceptance is sent and the local house is requested.
    /// The popup is closed last.
    /// </summary>
    private class IActionAcceptToHome : IAction
    {
        private int idUser;
        private RoomInfo room;
        public IActionAcceptToHome(int idUser)
        {
            this.idUser = idUser;
        }
        public void perform()
        {
            if (this.idUser != Canvas.avatar.ID)
            {
                ParkService.gI().acceptInviteToHome(this.idUser);
            }
            GameScr.doGoHome(this.idUser);
            InfoPopup.end();
        }
    }
    /// <summary>
    /// Yes-command built by onInvitePlayAction. It tries to seat the local avatar on the inviter's
    /// action-item chair, next to the seat index the inviter named.
    /// </summary>
    private class IActionAccept2 : IAction
    {
        private int IDinvite;
        private int IDInteract;
        private int IDchair;
        private short indexChair;
        public IActionAccept2(int IDinvite, int IDInteract, int IDchair, short indexChair)
        {
            this.IDinvite = IDinvite;
            this.IDInteract = IDInteract;
            this.IDchair = IDchair;
            this.indexChair = indexChair;
        }
        public void perform()
        {
            // The popup is closed before any check, so it also goes away when no seat is found and
            // the OK popup replaces it.
            InfoPopup.end();
            // IDchair indexes Load.listChairs directly. onInvitePlayAction has already checked
            // that it is within the list size and that the element is an action item with a game
            // object.
            ChairObj chairobj = (ChairObj)Load.listChairs.elementAt(this.IDchair);
            // The seat starts as the free index that getIndexAbleItemHouse reports. It is then
            // replaced by the seat just after the inviter's, or failing that the seat just before.
            // Example: inviter on seat 2 gives 3 if it can be sat on, else 1, else the reported
            // free index.
            int seatIndex = chairobj.getIndexAbleItemHouse();
            if (chairobj.checkCanSit(this.indexChair + 1))
            {
                seatIndex = this.indexChair + 1;
            }
            else
            {
                if (chairobj.checkCanSit(this.indexChair - 1))
                {
                    seatIndex = this.indexChair - 1;
                }
            }
            // 100 is the same value that doInteractDynamicObj rejects from getIndexAbleItemHouse.
            // Here it leads to an OK popup, and no request is sent.
            if (seatIndex == 100)
            {
                InfoPopup.startOK(MyTT.KhongConChoTrong);
                return;
            }
            // The interact id and inviter id are passed to Load.setActionItem together with the
            // chosen seat. Chairs that are not action items get no request at this step.
            if (chairobj.isActionItem)
            {
                Load.setActionItem(chairobj, chairobj.gameObj, true, this.IDInteract, this.IDinvite, seatIndex);
            }
        }
    }
    /// <summary>
    /// No-command for the play-action invite. It only closes the popup.
    /// </summary>
    private class IActionEnd2 : IAction
    {
        public IActionEnd2()
        {
        }
        public void perform()
        {
            InfoPopup.end();
        }
    }
    /// <summary>
    /// commandAction switches on A_HIT and A_HON and also sends the same value as the action to
    /// doHitTo. commandAction has no case for A_BAT_TAY.
    /// </summary>
    public const short A_HIT = 0;
    public const short A_HON = 1;
    public const short A_BAT_TAY = 2;
    /// <summary>
    /// onJoin chooses a loader from this value: 500 and above loads a server map, 200 to 499 a
    /// wedding map, 100 to 199 a waiting room, and below 100 a regular map. show and showChangeArea
    /// reposition the avatar only when it is below 100.
    /// </summary>
    public int roomID;
    /// <summary>
    /// Stored by onJoin and copied into ReconnectInfo.JoinParkBoard.
    /// </summary>
    public int boardID;
    /// <summary>
    /// Distance between the two avatars when one stands next to the other for an interaction.
    /// onSetInterract and onActionInterract use it to offset stand positions from the interaction
    /// point.
    /// </summary>
    private float disInteract = 10f;
    /// <summary>
    /// Set by IActionBack and by the "exit" portal just before handler 0 is requested.
    /// </summary>
    public bool isExit;
    /// <summary>
    /// Blocks doJoinFadeOut from sending another shop or shopCustom request while this flag is
    /// true. It is only set in this code.
    /// </summary>
    public bool isJoinShop;
    /// <summary>
    /// Records which shop was asked for: 0 for "shop", 1 for "shopCustom". onJoinMap reads it to
    /// decide between ShopScr and ShopHouseItemKit.
    /// </summary>
    public sbyte indexJoin = 0;
    public int selectedStore = 0;
    /// <summary>
    /// x and y are the offset that paint applies to the graphics origin when isOpenStore is set.
    /// </summary>
    public int x;
    public int y;
    public static bool isMove;
    /// <summary>
    /// Read only by paint, which then shifts the graphics by x, y.
    /// </summary>
    private bool isOpenStore;
    /// <summary>
    /// When true, onJoin calls showChangeArea instead of show, and resets the flag at the end of
    /// the join.
    /// </summary>
    public bool isChangeArea;
    /// <summary>
    /// Position saved before leaving for a shop, dance or arena. show and showChangeArea use it
    /// once to put the avatar back near that spot, then reset it. Vector3.zero means no position is
    /// saved.
    /// </summary>
    public Vector3 posJoin = Vector3.zero;
    /// <summary>
    /// New screens enable both side menus and money painting.
    /// </summary>
    public GameScr()
    {
        this.isEnableMenuLeft = true;
        this.isEnableMenuRight = true;
        this.isPaintMoney = true;
    }
    public static GameScr me = null;
    /// <summary>
    /// Creates the instance on first call and stores it in me. Every later call returns that same
    /// object, and this code reaches its own screen state through it.
    /// </summary>
    public static GameScr gI()
    {
        return GameScr.me = ((GameScr.me != null) ? GameScr.me : new GameScr());
    }
    /// <summary>
    /// Shows the park screen. Music and chat are enabled and the base screen is shown before the
    /// avatar is placed. The camera is set up after placement, and the top buttons are built last.
    /// </summary>
    public override void show()
    {
        this.randomMusic();
        MyScreen.isEnableMusic = true;
        MyScreen.isEnableChat = true;
        base.show();
        this.checkPosJoin();
        // The body is created first because the next step falls back to playerObj.transform when
        // the avatar has no transform yet.
        if (Canvas.avatar.playerObj == null)
        {
            Canvas.avatar.createBody();
        }
        if (Canvas.avatar.transform == null)
        {
            Canvas.avatar.transform = Canvas.avatar.playerObj.transform;
        }
        // Only for regular rooms with a saved point. y is flattened to 0, and x and z are each
        // drawn at random within 10 units of the saved value. Example: saved (50, 3, 80) lands
        // somewhere in (40..60, 0, 70..90). posJoin is then cleared, so later shows leave the
        // avatar where it is.
        if (this.roomID < 100 && this.posJoin != Vector3.zero)
        {
            this.posJoin.y = 0f;
            this.posJoin.x = UnityEngine.Random.Range(this.posJoin.x - 10f, this.posJoin.x + 10f);
            this.posJoin.z = UnityEngine.Random.Range(this.posJoin.z - 10f, this.posJoin.z + 10f);
            Canvas.avatar.transform.position = this.posJoin;
            this.posJoin = Vector3.zero;
        }
        // Camera mode 1 is set before the bus override, so the bus branch changes the view from
        // that mode.
        Main.myCamera.setCamera(1);
        // On a bus join, the camera is put 150 above and 100 along z from the avatar's current
        // position, with rotation (60, 180, 0). Only after that is the avatar moved to the origin,
        // so the view uses the position it had before the move.
        if (Load.isJoinBus)
        {
            Main.myCamera.changeCameraView(new Vector3(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.y + 150f, Canvas.avatar.transform.position.z + 100f), new Vector3(60f, 180f, 0f));
            Canvas.avatar.transform.position = new Vector3(0f, 0f, 0f);
        }
        setTopButton();
    }

    /// <summary>
    /// Lighter version of show used by onJoin when isChangeArea is set. It skips checkPosJoin, body
    /// creation, camera setup and top buttons, and only repositions the avatar in rooms below 100.
    /// </summary>
    public void showChangeArea()
    {
        this.randomMusic();
        MyScreen.isEnableMusic = true;
        MyScreen.isEnableChat = true;
        base.show();
        if (this.roomID < 100)
        {
            // The saved point gets the same ±10 jitter on x and z as in show, but its y is kept.
            // The point is cleared after use.
            if (this.posJoin != Vector3.zero)
            {
                this.posJoin.x = UnityEngine.Random.Range(this.posJoin.x - 10f, this.posJoin.x + 10f);
                this.posJoin.z = UnityEngine.Random.Range(this.posJoin.z - 10f, this.posJoin.z + 10f);
                Canvas.avatar.transform.position = this.posJoin;
                this.posJoin = Vector3.zero;
            }
            else
            {
                // With no saved point, room 7 alone gets a fixed spawn position. Other rooms leave
                // the avatar where it already is.
                if(this.roomID == 7)
                {
                    Canvas.avatar.transform.position = new Vector3(-285f, 0f, 458f);
                }
            }
        }
    }

    /// <summary>
    /// The map loader updates every frame. Queued delayed actions are processed only after Load
    /// reports that all dynamic objects are loaded.
    /// </summary>
    public override void update()
    {
        Canvas.load.update();
        if (Load.isLoadAllDynamicObj)
        {
            MyScreen.updateActionDelay();
        }
    }
    /// <summary>
    /// Draws nothing during the first-time help. Otherwise it draws the map, then the base screen,
    /// then server messages and the top buttons moved down by the top-menu offset.
    /// </summary>
    public override void paint(MyGraphics g)
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }
        Canvas.load.paint(g);
        base.paint(g);

        g.translate(0f, MyScreen.cmYTopMenu);
        MyScreen.paintMessageFromServer(g);
        paintListButton(g);
        g.translate(0f, MyScreen.cmYTopMenu);
        Canvas.resetTrans(g);
        if (this.isOpenStore)
        {
            g.translate((float)this.x, (float)this.y);
        }
    }
    /// <summary>
    /// Draws one icon per top button, 80 pixels apart from x 126, so button i sits at 126 + 80i. A
    /// type 0 button with unread messages also gets a red badge 11 pixels to its left and the count
    /// text 5 pixels to its right. Example: the first button is drawn at 126, its badge at 115 and
    /// its count at 131. Returns at once when there is no button list.
    /// </summary>
    public override void paintListButton(MyGraphics g)
    {
        if (MyScreen.listTopButton == null)
        {
            return;
        }
        Canvas.resetTrans(g);
        g.translate(0f, MyScreen.cmYTopMenu);
        for (int i = 0; i < MyScreen.listTopButton.size(); i++)
        {
            TopFunction topFunction = (TopFunction)MyScreen.listTopButton.elementAt(i);
            // imgIcon is indexed by the button's own index field, which selects the icon image to
            // draw.
            g.drawImage(topFunction.imgIcon[topFunction.index], (float)(126 + i * 80), 0f, 0);
            if (topFunction.type == 0 && MyScreen.numMess > 0)
            {
                g.drawImage(ResGame.imgRedCircle, (float)(126 + i * 80 - 11), 35f, 0);
                Canvas.text16.drawColorString(g, MyScreen.numMess.ToString() + "", 126 + i * 80 + 5, 43, 2, 16777215, 16777215);
            }
        }
        Canvas.resetTrans(g);
        // The transform is reset before the chat button is painted, so the top-menu offset does
        // not apply to it.
        paintChatButton(g);
    }
    /// <summary>
    /// Every key press goes to the chat field before the base screen handles it.
    /// </summary>
    public override void keyPress(int keyCode)
    {
        ChatTextField.gI().startChat(keyCode, this);
        base.keyPress(keyCode);
    }
    /// <summary>
    /// During the first-time help only the map loader reads input, so the base keys, top buttons
    /// and chat button do not respond.
    /// </summary>
    public override void updateKey()
    {
        if (HelpScr.isHelpBegin)
        {
            Canvas.load.updateKey();
            return;
        }
        base.updateKey();
        updateKeyListButton();
        updateKeyChatButton();
        Canvas.load.updateKey();
    }
    /// <summary>
    /// Server reply to a join. It stores the room and board, records reconnect data, loads the map
    /// by roomID range, spawns the listed avatars, shows the matching screen, reports the local
    /// position with doMove, and clears leftover actions. isChangeArea must be set before this call
    /// if the lighter showChangeArea is wanted.
    /// </summary>
    public void onJoin(int roomID, int boardID, MyVector listP, Vector3 posJoinQuick, sbyte typeMap, bool isBeachMap, bool isBusmap, bool isRotateMap, short IDnightMap)
    {
        this.roomID = roomID;
        this.boardID = boardID;
        // Idol data is cleared on every join, before the map loads.
        TopIdolManager.clearData();

        // Handler 1, the room, board, quick position and current waiting-room info go into
        // ReconnectInfo. onMove keeps JoinParkPos up to date afterwards from the local avatar's
        // own move echoes.
        ReconnectInfo.JoinHandler = 1;
        ReconnectInfo.JoinParkRoom = roomID;
        ReconnectInfo.JoinParkBoard = boardID;
        ReconnectInfo.JoinParkPos = posJoinQuick;
        Out.Log("JoinParkPos  " + posJoinQuick);
        ReconnectInfo.InfoWaitingRoom = WaitingRoomScr.InfoCurRoom;

        // Map loader by range. Example: roomID 150 is below 500 and 200 but at least 100, so
        // loadMapWait gets the current waiting room's Type. isDance is cleared only for server
        // maps and regular maps.
        if (roomID >= 500)
        {
            WaitingRoomScr.isDance = false;
            Canvas.load.loadMapSV(roomID, isBeachMap, isBusmap, isRotateMap, IDnightMap);
        }
        else
        {
            if (roomID >= 200)
            {
                Canvas.load.loadMapWedding(WeddingScr.gI().MapID);
            }
            else
            {
                if (roomID >= 100)
                {
                    Canvas.load.loadMapWait(WaitingRoomScr.InfoCurRoom.Type);
                }
                else
                {
                    WaitingRoomScr.isDance = false;
                    Canvas.load.loadMap(roomID);
                }
            }
        }
        // Each listed avatar that Load does not know yet, other than the local one, gets a body at
        // its sent position and is then snapped to the ground. currentY is preset to 1000,
        // RayCastToY may overwrite it, and y is replaced only when the value changed. An entry
        // whose id Load already knows is only logged. The local avatar is skipped without a log.
        for (int i = 0; i < listP.size(); i++)
        {
            Avatar avatar = (Avatar)listP.elementAt(i);
            Out.Log("onJoin ava " + avatar.ID);
            if (Load.getAvatar(avatar.ID) == null)
            {
                if (avatar.ID != Canvas.avatar.ID)
                {
                    avatar.createBody();
                    avatar.transform.position = avatar.position;
                    avatar.currentY = 1000f;
                    avatar.RayCastToY();
                    Vector3 position = avatar.transform.position;
                    if (avatar.currentY != 1000f)
                    {
                        position.y = avatar.currentY;
                    }
                    avatar.transform.position = position;
                    // Both the avatar's transform and its playerObj transform get the grounded
                    // position before the avatar is added to Load.listPlayer.
                    avatar.playerObj.transform.position = position;
                    Load.listPlayer.addElement(avatar);
                }
            }
            else
            {
                Out.Log("PLAYER SAME ID: " + avatar.ID);
            }
        }
        // Regular rooms show the park screen here, before the position override and doMove below.
        // On a reconnect, the jittered spot that show picked is therefore overwritten by
        // posJoinQuick.
        if (roomID < 100)
        {
            if(!isChangeArea)
            {
                GameScr.gI().show();
            }else
            {
                showChangeArea();
            }
        }
        // On a reconnect, or in a server map, the server's quick position replaces any local
        // placement. The resulting position is then reported with doMove, passing -1 for both
        // extra arguments.
        if (ReconnectInfo.isJoinReconnect || roomID >= 500)
        {
            Canvas.avatar.transform.position = posJoinQuick;
        }
        ParkService.gI().doMove(Canvas.avatar.transform.position, -1, -1);
        // The wedding flag is cleared here. It is set again below only for typeMap 2 or rooms 200
        // to 499.
        WeddingScr.isOnWedding = false;
        // Screen choice for server maps depends on typeMap. 0 shows the park screen, using
        // showChangeArea if isChangeArea is set. 1 shows the waiting room with music 0. 2 is a
        // wedding: stateWedding 3 uses the waiting room, anything else the park screen. Other
        // typeMap values do not switch screens here.
        if (roomID >= 500)
        {
            if (typeMap == 0)
            {
                if(!isChangeArea)
                {
                    GameScr.gI().show();
                }else
                {
                    showChangeArea();
                }
            }
            else
            {
                if (typeMap == 1)
                {
                    WaitingRoomScr.gI().selectedMusic = 0;
                    WaitingRoomScr.gI().show();
                }
                else
                {
                    if (typeMap == 2)
                    {
                        WeddingScr.isOnWedding = true;
                        if (WeddingScr.gI().stateWedding == 3)
                        {
                            WaitingRoomScr.gI().selectedMusic = 0;
                            WaitingRoomScr.gI().show();
                        }
                        else
                        {
                            GameScr.gI().show();
                        }
                    }
                }
            }
        }
        else
        {
            // Rooms 200 to 499 follow the same wedding rule as typeMap 2. Rooms 100 to 199 show
            // the waiting room with music 0. Rooms below 100 were already handled above.
            if (roomID >= 200)
            {
                WeddingScr.isOnWedding = true;
                if (WeddingScr.gI().stateWedding == 3)
                {
                    WaitingRoomScr.gI().selectedMusic = 0;
                    WaitingRoomScr.gI().show();
                }
                else
                {
                    GameScr.gI().show();
                }
            }
            else
            {
                if (roomID >= 100)
                {
                    WaitingRoomScr.gI().selectedMusic = 0;
                    WaitingRoomScr.gI().show();
                }
            }
        }
        // After the new screen is up, the local avatar's action is reset and its dance and
        // waiting-room circles are destroyed.
        if (Canvas.avatar != null)
        {
            Canvas.avatar.resetAction();
            Canvas.avatar.desTroyCircleDance();
            Canvas.avatar.desTroyCircleWaitRoom();
        }

        // In the first-time help the helper is placed relative to the avatar. Subtracting (-30, 0,
        // 0) puts it 30 units further along x, and the help then moves to its next step.
        if (HelpScr.isHelpBegin)
        {
            HelpScr.gI().setPositionHelper(Canvas.avatar.playerObj.transform.position - new Vector3(-30f, 0f, 0f));
            HelpScr.gI().doNextStepHelpBegin();
        }
        // The waiting popup closes and isChangeArea resets, so the next join calls show unless the
        // flag is set again. The action delay starts last, so the handlers below queue incoming
        // events while its conditions hold.
        MsgPopup.end();
        isChangeArea = false;
        MyScreen.startActionDelay();
    }
    /// <summary>
    /// On the wedding screen, public chat from the wedding's idMC is dropped. Other known avatars
    /// get a chat bubble with the text, and unknown ids are ignored.
    /// </summary>
    public void onChatPublic(int idUser, string text)
    {
        if (Canvas.currentScreen == WeddingScr.me && idUser == WeddingScr.gI().idMC)
        {
            return;
        }
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar != null)
        {
            avatar.chat = new ChatPopup(200, text, 0);
        }
    }
    /// <summary>
    /// Applies a move from the server. Nothing happens while a dance is running. The local avatar's
    /// own echo only updates the reconnect position. Other avatars are queued while the delay
    /// applies to them, turned when DesAngle is not -1, and otherwise moved according to typeMove.
    /// </summary>
    public void onMove(int idUser, Vector3 posTo, short typeMove, short DesAngle)
    {
        if (DanceScr.isStartDance())
        {
            return;
        }
        if (Canvas.avatar.ID == idUser)
        {
            ReconnectInfo.JoinParkPos = posTo;
            return;
        }
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar != null && avatar.ID != Canvas.avatar.ID)
        {
            if (MyScreen.shouldAddActionDelay(avatar.isLoadAllPart))
            {
                MyScreen.addDelayMove(idUser, posTo, typeMove, DesAngle);
                return;
            }
            // A turn-only message. If the avatar is walking toward a pending target, the yaw is
            // stored on that target with direct 0. Otherwise lookRotation is set directly. Setting
            // eulerAngles replaces the whole zero quaternion built on the line before.
            if (DesAngle > -1)
            {
                if (avatar.posTo != null && avatar.action == avatar.MOVE_ACTION_CURRENT)
                {
                    Quaternion angle = new Quaternion(0f, 0f, 0f, 0f);
                    angle.eulerAngles = new Vector3(0f, (float)DesAngle, 0f);
                    avatar.posTo.angle = angle;
                    avatar.posTo.direct = 0;
                }
                else
                {
                    avatar.lookRotation.eulerAngles = new UnityEngine.Vector3(0, (float)DesAngle, 0);
                }
            }
            else
            {
                // The first move after an avatar joins teleports it and clears isJoin. Avatars in
                // smooth-position mode get the point appended to listMove instead. typeMove 1
                // walks to the point and records its exact xz, -1 sets the position at once, and
                // any other value walks without an exact target.
                if (avatar.isJoin)
                {
                    avatar.isJoin = false;
                    avatar.transform.position = posTo;
                }
                else
                {
                    if (avatar.isSetPositionSmooth)
                    {
                        avatar.listMove.addElement(new PointMove(posTo.x, posTo.y, posTo.z));
                        return;
                    }
                    if (typeMove == 1)
                    {
                        avatar.setPosTo(posTo.x, posTo.z, -1);
                        if (avatar.posTo != null)
                        {
                            avatar.posTo.posExactly = new Vector2(posTo.x, posTo.z);
                        }
                    }
                    else
                    {
                        if (typeMove == -1)
                        {
                            avatar.setPosition(posTo);
                        }
                        else
                        {
                            avatar.setPosTo(posTo.x, posTo.z, -1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Another player entered the room. The avatar gets a body and its first-join position, and is
    /// added to Load.listPlayer.
    /// </summary>
    public void onAnyJoin(Avatar avaJoin)
    {
        Out.Log("onAnyJoin ava " + avaJoin.ID);
        avaJoin.createBody();
        avaJoin.setPosFirtTimeJoin();
        Load.listPlayer.addElement(avaJoin);
    }
    /// <summary>
    /// Removes a player who left. The local id is only logged. The player's pet is deleted before
    /// the avatar is looked up.
    /// </summary>
    public void onPlayerLeave(int idUser)
    {
        Out.Log("onPlayerLeave " + idUser);

        if (idUser == Canvas.avatar.ID)
        {
            Out.Log("MAINCHAR LEAVE????");
            return;
        }
        PetManager.deletePet(idUser);
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar != null)
        {
            // During a dance, or on the wedding screen, the avatar stays in Load and its id is
            // added to ListPlayerLeaveDance. On the dance screen, each matching dancer has its
            // circle destroyed and DanceScr is told. This branch returns before the follow check
            // below.
            if (DanceScr.isStartDance() || Canvas.currentScreen == WeddingScr.me)
            {
                Load.ListPlayerLeaveDance.addElement(idUser);
                if (DanceScr.me != null && Canvas.currentScreen == DanceScr.me)
                {
                    for (int i = 0; i < DanceScr.gI().listDancer.size(); i++)
                    {
                        Avatar dancer = (Avatar)DanceScr.gI().listDancer.elementAt(i);
                        if (dancer.ID == avatar.ID)
                        {
                            dancer.desTroyCircleDance();
                            DanceScr.gI().onPlayerLeave(idUser);
                        }
                    }
                }
                return;
            }
            else
            {
                // Outside dance and wedding, the avatar is removed from Load and
                // Canvas.numPlayerLeave is increased.
                Load.removePlayer(avatar);
                Canvas.numPlayerLeave++;

            }
        }
        // If the local avatar was interacting with the leaving player, it stops following. This
        // check runs even when Load no longer had the avatar.
        if (Canvas.avatar.IDInteract == idUser)
        {
            Canvas.avatar.endFollow();
        }
    }
    /// <summary>
    /// Plays a single-avatar action from the server: a quest action, a face animation, or a queued
    /// body action. The message popup is closed for every call, including calls for unknown
    /// avatars.
    /// </summary>
    public void onAction(int idUser, short action, short angle)
    {
        if (idUser == Canvas.avatar.ID)
        {
            Out.Log("onAction:  " + idUser + "   " + action + "      " + angle);
        }
        MsgPopup.end();
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar != null)
        {
            // An event is queued only when the delay is active, the avatar has not loaded all its
            // parts, and the current screen is not the wedding screen.
            if (MyScreen.isStartActionDelay && !avatar.isLoadAllPart && Canvas.currentScreen != WeddingScr.me)
            {
                MyScreen.addDelayActionFeelling(idUser, action, angle);
                return;
            }
            ActionInfo actionInfo = GameData.getActionInfo(action);
            // For quest actions sent about other avatars, a non -1 angle is passed to addPartFood
            // and food use is marked before the quest action is set.
            if (actionInfo.type == ActionInfo.Type_Quest)
            {
                if (angle != -1 && avatar.ID != Canvas.avatar.ID)
                {
                    avatar.subMenu.isUseFood = true;
                    avatar.addPartFood(angle);
                }
                avatar.setActionQuest(action);
            }
            else
            {
                // Face actions play IDTextureBefore only when it is positive. On the dance screen
                // they are also passed to DanceScr.onAction.
                if (actionInfo.type == ActionInfo.Type_Face)
                {
                    if (actionInfo.IDTextureBefore > 0)
                    {
                        avatar.playFaceAni(actionInfo.IDTextureBefore);
                    }
                    if (Canvas.currentScreen == DanceScr.me)
                    {
                        DanceScr.gI().onAction(idUser, action);
                    }
                }
                else
                {
                    // For the local avatar, selfie actions open the selfie screen when angle is -1
                    // and that screen is not already showing. They then return without being
                    // queued. Other local actions set a Canvas delay first.
                    if (idUser == Canvas.avatar.ID)
                    {
                        if (ActionManager.checkActionSelfie(action))
                        {
                            if (angle == -1 && Canvas.currentScreen != SeftfieScr.me)
                            {
                                SeftfieScr.gI().openSelfie(action);
                            }
                            return;
                        }
                        Canvas.setDelay();
                    }
                    // The action and angle are appended to listMove, after any moves already
                    // queued for that avatar.
                    PointMove pointMove = new PointMove();
                    pointMove.action = action;
                    pointMove.angle = angle;
                    avatar.listMove.addElement(pointMove);
                }
            }
        }
    }
    /// <summary>
    /// "bus" runs straight away. Any other name starts a fade-in whose IActionJoin later calls
    /// doJoinFadeOut with the same name.
    /// </summary>
    public void doJoin(string name)
    {
        Out.printLine("GameScr doJoin: " + name);
       
        if (name.Equals("bus"))
        {
            doJoinFadeOut(name);
        }
        else
        {
            FadeInOutScr.gI().startFadeIn(new GameScr.IActionJoin(name));
        }
    }
    /// <summary>
    /// Turns a portal name into a request. Most cases send ParkService.doJoin with a room id, -1
    /// and the origin, and open a waiting popup. Unknown names do nothing.
    /// </summary>
    public void doJoinFadeOut(string name)
    {
        // "mapsv" names carry a room id. Every "mapsv" is removed and the rest is parsed, so
        // "mapsv512" joins room 512, saves the last map position and opens a waiting popup. A
        // parse failure is caught and the call does nothing.
        if (name.Contains("mapsv"))
        {
            try
            {
                name = name.Replace("mapsv", string.Empty);
                int idPark = int.Parse(name);
                ParkService.gI().doJoin(idPark, -1, new Vector3(0f, 0f, 0f));
                Load.saveLastPosMap();
                MsgPopup.startWaiting();
            }
            catch (Exception)
            {
            }
            return;
        }
        switch (name)
        {
            // indexJoin is set even when a shop join is already pending. Only the first request
            // sets isJoinShop, saves the position outside map 16, and requests handler 0 with a
            // waiting popup.
            case "shopCustom":
                {
                    this.indexJoin = 1;
                    if (this.isJoinShop)
                    {
                        break;
                    }
                    this.isJoinShop = true;
                    if (Load.mapCurrent != 16)
                    {
                        this.posJoin = Canvas.avatar.transform.position;
                    }
                    GlobalService.gI().doGetHandler(0);
                    MsgPopup.startWaiting();
                    break;
                }
            case "shop":
                {
                    this.indexJoin = 0;
                    if (this.isJoinShop)
                    {
                        break;
                    }
                    this.isJoinShop = true;
                    if (Load.mapCurrent != 16)
                    {
                        this.posJoin = Canvas.avatar.transform.position;
                    }
                    GlobalService.gI().doGetHandler(0);
                    MsgPopup.startWaiting();
                    break;
                }
            // Dance and arena save the current position first, so show can return the avatar near
            // it later.
            case "dance":
                this.posJoin = Canvas.avatar.transform.position;
                DanceService.gI().getListRoom();
                MsgPopup.startWaiting();
                break;
            case "arena":
                this.posJoin = Canvas.avatar.transform.position;
                DanceService.gI().doQuickPlayArena();
                MsgPopup.startWaiting();
                break;
            // Same steps as IActionBack, with a waiting popup opened first.
            case "exit":
                MsgPopup.startWaiting();
                GameScr.gI().isExit = true;
                GlobalService.gI().doGetHandler(0);
                break;
            case "cafe":
                MsgPopup.startWaiting();
                ParkService.gI().doJoin(8, -1, new Vector3(0f, 0f, 0f));
                break;
            // "backCafe" and "giaiTri" both join room 17.
            case "backCafe":
            case "giaiTri":
                MsgPopup.startWaiting();
               ParkService.gI().doJoin(17, -1, new Vector3(0f, 0f, 0f));
                break;
            // The bus loads locally, with no server request and no waiting popup.
            case "bus":
                Load.loadBus(1);
                break;
            case "waterPark":
                ParkService.gI().doJoin(12, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "lovePark":
                ParkService.gI().doJoin(14, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "mainPark":
                ParkService.gI().doJoin(9, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "pathPark":
                ParkService.gI().doJoin(13, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "airPort":
                ParkService.gI().doJoin(20, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "beach":
                ParkService.gI().doJoin(21, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "wedding1":
                ParkService.gI().doJoin(6, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "wedding2":
                ParkService.gI().getInfoWedding(0);
                MsgPopup.startWaiting();
                break;
            // Each MapHouse case asks FarmService for the house at that index, for the user stored
            // in HouseScr.HouseOnwer.
            case "MapHouse0":
                FarmService.gI().getInfoHouse(0, HouseScr.gI().HouseOnwer);
                MsgPopup.startWaiting();
                break;
            case "MapHouse1":
                FarmService.gI().getInfoHouse(1, HouseScr.gI().HouseOnwer);
                MsgPopup.startWaiting();
                break;
            case "MapHouse2":
                FarmService.gI().getInfoHouse(2, HouseScr.gI().HouseOnwer);
                MsgPopup.startWaiting();
                break;
            case "MapHouse3":
                FarmService.gI().getInfoHouse(3, HouseScr.gI().HouseOnwer);
                MsgPopup.startWaiting();
                break;
            // Requests house index 0 of the local avatar and marks HouseScr.isJoinChangeHouse
            // before waiting.
            case "ChangHouse":
                FarmService.gI().getInfoHouse(0, Canvas.avatar.ID);
                HouseScr.gI().isJoinChangeHouse = true;
                MsgPopup.startWaiting();
                break;
            case "outSide":
                ParkService.gI().doJoin(4, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "mapHall":
                ParkService.gI().doJoin(5, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
            case "petArena":
                ParkService.gI().doJoin(3, -1, new Vector3(0f, 0f, 0f));
                MsgPopup.startWaiting();
                break;
        }
    }
    /// <summary>
    /// Opens the shop that doJoinFadeOut recorded in indexJoin and sets roomID to 0. Other
    /// indexJoin values do nothing.
    /// </summary>
    public void onJoinMap()
    {
        switch (indexJoin)
        {
            case 0:
                gI().roomID = 0;
                ShopScr.gI().show();
                break;
            case 1:
                gI().roomID = 0;
                ShopHouseItemKit.gI().show();
                break;
        }
    }
    /// <summary>
    /// Adds a part to an avatar. Unknown avatars and part ids that GameData does not know are
    /// ignored.
    /// </summary>
    public void onChangePart(int idUser, short idPart)
    {
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar != null)
        {
            ItemPart part = GameData.getPart(idPart);
            if (part != null)
            {
                avatar.addNewSeriPart(part);
            }
        }
    }
    /// <summary>
    /// Ignored during the first-time help. The focus is stored first, so commandAction can target
    /// this avatar later. IDs above 2000000000 open the NPC menu, and all others open the character
    /// menu.
    /// </summary>
    public void doSelectedPlayer(Avatar ava)
    {
        if (HelpScr.isHelpBegin)
        {
            return;
        }
        Load.focusPlayer = ava;
        if (ava.ID > 2000000000)
        {
            MenuNPC.gI().startInteractNPC(ava);
        }
        else
        {
            MenuChar.gI().startAt(ava);
        }
    }
    public override void commandAction(int index)
    {
        // The indexes are A_HIT (0) and A_HON (1). Nothing is sent when no player is focused.
        switch (index)
        {
            case A_HIT:
                if (Load.focusPlayer != null)
                {
                    ParkService.gI().doHitTo(Load.focusPlayer.ID, A_HIT, Vector3.zero, -1);
                }
                break;
            case A_HON:
                if (Load.focusPlayer != null)
                {
                    ParkService.gI().doHitTo(Load.focusPlayer.ID, A_HON, Vector3.zero, -1);
                }
                break;
        }
    }
    /// <summary>
    /// First step of a player-to-player interaction. It checks that the local target's state allows
    /// the action, freezes both avatars, and, when the local avatar started the interaction, walks
    /// it to a stand position near the target. onActionInterract later places both avatars.
    /// </summary>
    public void onSetInterract(int idFrom, int idTo, short action, Vector3 pos_interact, short angle, short setActionTo)
    {
        if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
        {
            Out.Log(string.Concat(new object[]
            {
                "onSetInterract idFrom ",
                idFrom,
                " idTo ",
                idTo,
                " action ",
                action,
                " ",
                pos_interact,
                " setActionTo ",
                setActionTo
            }));
        }
        // Nothing happens during a dance or for action 0, before the help check.
        if (DanceScr.isStartDance() || action == 0)
        {
            return;
        }
        // During the first-time help, any interaction that involves the local avatar is cleared
        // with the other party and not applied.
        if (HelpScr.isHelpBegin)
        {
            if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
            {
                if(idFrom == Canvas.avatar.ID)
                {
                    ParkService.gI().clearInteract(idTo);
                }else
                {
                    ParkService.gI().clearInteract(idFrom);
                }
                return;
            }
        }

        Avatar avatar = Load.getAvatar(idFrom);
        Avatar avaTo = Load.getAvatar(idTo);
        // Both avatars must be present in Load, otherwise the call is dropped before any queueing.
        if (avatar == null || avaTo == null)
        {
            return;
        }
        // This queue test does not check loaded parts, unlike onMove and onAction.
        if (MyScreen.isStartActionDelay)
        {
            MyScreen.addDelaySetInteract(idFrom, idTo, action, pos_interact, angle, setActionTo);
            return;
        }
        ActionInfo actionInfo = GameData.getActionInfo(action);
        if (actionInfo != null)
        {
            Out.Log(string.Concat(new object[]
            {
                "act SetInterract ",
                actionInfo.IDAction,
                " ",
                actionInfo.IDAnim,
                " ",
                actionInfo.IDAnim2
            }));
        }
        // When the local avatar is the target of a player, not an NPC, the interaction is cleared
        // in four cases: setActionTo is neither stand nor the current action; stand is required
        // but the avatar is neither standing nor moving; a chair action while not SIT; a bed
        // action while not NAM_GIUONG. Example: a local avatar sitting with SIT and setActionTo
        // SIT passes the first two checks and the chair check.
        if (idTo == Canvas.avatar.ID && !avatar.isNPC())
        {
            if (setActionTo != Canvas.avatar.STAND_ACTION_CURRENT && setActionTo != Canvas.avatar.action)
            {
                ParkService.gI().clearInteract(idFrom);
                return;
            }
            if (setActionTo == Canvas.avatar.STAND_ACTION_CURRENT && Canvas.avatar.action != Canvas.avatar.STAND_ACTION_CURRENT && Canvas.avatar.action != Canvas.avatar.MOVE_ACTION_CURRENT)
            {
                ParkService.gI().clearInteract(idFrom);
                return;
            }
            if (Canvas.avatar.action != Base.SIT)
            {
                if (actionInfo.type == ActionInfo.Type_TT_Ghe1 || actionInfo.type == ActionInfo.Type_TT_Ghe2)
                {
                    ParkService.gI().clearInteract(idFrom);
                    return;
                }
            }
            if (Canvas.avatar.action != Base.NAM_GIUONG)
            {
                if (actionInfo.type == ActionInfo.Type_TT_Giuong1 || actionInfo.type == ActionInfo.Type_TT_Giuong2)
                {
                    ParkService.gI().clearInteract(idFrom);
                    return;
                }
            }
        }
        // The initiator's action is kept in lastAction only when it was not standing or moving.
        // After the reset, action is set to lastAction, which is -1 when nothing was kept.
        avatar.lastAction = -1;
        if (avatar.action != avatar.STAND_ACTION_CURRENT && avatar.action != avatar.MOVE_ACTION_CURRENT)
        {
            avatar.lastAction = avatar.action;
        }
        avatar.resetMove();
        avatar.removeAction();
        avatar.isWaitForAction = true;
        avatar.TimeInteract = 0f;
        avatar.action = avatar.lastAction;
        // The target keeps setActionTo as lastAction only when it is positive, not stand, and the
        // target is not moving. The target is then frozen, given setActionTo, and placed at
        // pos_interact with the given angle.
        avaTo.lastAction = -1;
        if (setActionTo > 0 && setActionTo != avaTo.STAND_ACTION_CURRENT && avaTo.action != avaTo.MOVE_ACTION_CURRENT)
        {
            avaTo.lastAction = setActionTo;
        }
        avaTo.resetMove();
        avaTo.removeAction();
        avaTo.isWaitForAction = true;
        avaTo.TimeInteract = 0f;
        avaTo.action = setActionTo;
        avaTo.setPosition(pos_interact);
        avaTo.setRotateAngle(angle);
        // IDInteract links the local avatar to the other party, whichever side it is on.
        // isFromInteract marks that it started the interaction.
        if (idTo == Canvas.avatar.ID)
        {
            Canvas.avatar.IDInteract = idFrom;
        }
        if (idFrom == Canvas.avatar.ID)
        {
            Canvas.avatar.IDInteract = idTo;
            Canvas.avatar.isFromInteract = true;
            // When both avatars are on the same chair, no walk is needed, so the hit is sent at
            // once.
            if (avatar.IDChair != -1 && avatar.IDChair == avaTo.IDChair)
            {
                ParkService.gI().doHitTo(idTo, action, pos_interact, angle);
                return;
            }
            // By default the stand point is disInteract in front of the target. For Type_TT_Stand
            // it lies on the line from the interaction point toward the local avatar. Example:
            // pos_interact (0,0,0), avatar at (30,0,0), disInteract 10 gives (10,0,0). The test
            // compares the full position with a copy that only has y replaced, so it matches only
            // when x and z are equal.
            Vector3 standPos = pos_interact + avaTo.transform.forward.normalized * this.disInteract;
            if (actionInfo.type == ActionInfo.Type_TT_Stand)
            {
                Vector3 targetPos = pos_interact;
                targetPos.y = Canvas.avatar.transform.position.y;
                if (Canvas.avatar.transform.position != targetPos)
                {
                    standPos = pos_interact - (pos_interact - Canvas.avatar.transform.position).normalized * this.disInteract;
                }
            }
            // If the stand point is blocked, front, right, left and back of the target are tried
            // in that order, each disInteract away. The first walkable one is used, and if none is
            // walkable the blocked point is kept.
            if (!Load.checkCanMove(standPos))
            {
                bool found = false;
                Vector3 tryPos = pos_interact + avaTo.transform.forward.normalized * this.disInteract;
                if (Load.checkCanMove(tryPos))
                {
                    standPos = tryPos;
                    found = true;
                }
                if (!found)
                {
                    tryPos = pos_interact + avaTo.transform.right.normalized * this.disInteract;
                    if (Load.checkCanMove(tryPos))
                    {
                        standPos = tryPos;
                        found = true;
                    }
                }
                if (!found)
                {
                    tryPos = pos_interact + -1f * avaTo.transform.right.normalized * this.disInteract;
                    if (Load.checkCanMove(tryPos))
                    {
                        standPos = tryPos;
                        found = true;
                    }
                }
                if (!found)
                {
                    tryPos = pos_interact + -1f * avaTo.transform.forward.normalized * this.disInteract;
                    if (Load.checkCanMove(tryPos))
                    {
                        standPos = tryPos;
                        found = true;
                    }
                }
            }
            // Food delivery always stands to the target's right, even if that point was found
            // blocked above.
            if (action == ActionInfo.ACTION_SENDFOOD)
            {
                standPos = pos_interact + avaTo.transform.right.normalized * this.disInteract;
            }
            // The move is announced with doMove and set as the local walk target. posTo also
            // records the action, exact xz, target id, angle and interaction point.
            ParkService.gI().doMove(standPos, 1);
            Canvas.avatar.setPosTo(standPos.x, standPos.z, -1);
            Canvas.avatar.posTo.action = action;
            Canvas.avatar.posTo.posExactly = new Vector2(standPos.x, standPos.z);
            Canvas.avatar.posTo.IDuser2 = idTo;
            Canvas.avatar.posTo.angle_interact = angle;
            Canvas.avatar.posTo.Pos_Interact = pos_interact;
        }
    }
    /// <summary>
    /// Undoes an interaction for both avatars. It drops follow links or detaches parents, releases
    /// wait flags, and restores saved actions, angles and positions when the current action loops
    /// or a follow ended. It is queued while the delay is active.
    /// </summary>
    public void onClearInterract(int idFrom, int idTo)
    {
        if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
        {
            Out.Log("onClearInterract idFrom " + idFrom + " idTo " + idTo);
        }
        if (MyScreen.isStartActionDelay)
        {
            MyScreen.addDelayClearInteract(idFrom, idTo);
            return;
        }
        Avatar avatar = Load.getAvatar(idFrom);
        if (avatar != null)
        {
            // A follow is cleared through clearFollow. Otherwise the avatar is detached from its
            // parent unless it is on an action item or dynamic object, and its target avatar is
            // cleared.
            bool wasFollowing = avatar.isFollow;
            if (wasFollowing)
            {
                avatar.clearFollow();
            }
            else
            {
                if (avatar.playerObj != null && !avatar.isOnActionItem && !avatar.isOnDynamicObj)
                {
                    avatar.playerObj.transform.parent = null;
                }
                avatar.targetAva = null;
            }
            // The wait flag is released for other avatars and for a local avatar that was
            // following. A local avatar that was not following keeps the flag at this step.
            if (avatar.isWaitForAction)
            {
                if (idFrom != Canvas.avatar.ID || wasFollowing)
                {
                    avatar.isWaitForAction = false;
                    avatar.isControlByAction = false;
                }
            }
            if (avatar.IDInteract == idTo)
            {
                avatar.isPlayer2 = false;
            }
            // Saved state is restored only when the current action loops or a follow ended.
            // lastAction wins when it is set. Otherwise the avatar stands unless it is in SIT or
            // NAM_GIUONG. A saved angle or position is applied only when the resulting action is
            // not stand, and each saved value is reset to its empty value (-1, zero) afterwards.
            ActionInfo actionInfo = GameData.getActionInfo(avatar.action);
            if ((actionInfo != null && actionInfo.loop == 1) || wasFollowing)
            {
                if (avatar.isWaitForAction)
                {
                    avatar.isWaitForAction = false;
                    avatar.isControlByAction = false;
                }
                if (avatar.lastAction != -1)
                {
                    avatar.action = avatar.lastAction;
                    avatar.lastAction = -1;
                }
                else
                {
                    if (avatar.action != Base.SIT && avatar.action != Base.NAM_GIUONG)
                    {
                        avatar.action = avatar.STAND_ACTION_CURRENT;
                    }
                }
                if (avatar.lastAngle != -1f)
                {
                    if (avatar.action != avatar.STAND_ACTION_CURRENT)
                    {
                        avatar.setRotateAngle(avatar.lastAngle);
                    }
                    avatar.lastAngle = -1f;
                }
                if (avatar.lastPosition != Vector3.zero)
                {
                    if (avatar.action != avatar.STAND_ACTION_CURRENT)
                    {
                        avatar.setPosition(avatar.lastPosition);
                    }
                    avatar.lastPosition = Vector3.zero;
                }
                if (avatar.SAVE_ID_MOVE_STAND != -1)
                {
                    avatar.setMoveStandAction(avatar.SAVE_ID_MOVE_STAND);
                    avatar.SAVE_ID_MOVE_STAND = -1;
                }
            }
        }
        // The same release and restore steps for the target, with idFrom and idTo swapped.
        Avatar avaTo = Load.getAvatar(idTo);
        if (avaTo != null)
        {
            bool toWasFollowing = avaTo.isFollow;
            if (toWasFollowing)
            {
                avaTo.clearFollow();
            }
            else
            {
                if (avaTo.playerObj != null && !avaTo.isOnActionItem && !avaTo.isOnDynamicObj)
                {
                    avaTo.playerObj.transform.parent = null;
                }
                avaTo.targetAva = null;
            }
            if (avaTo.isWaitForAction)
            {
                if (idTo != Canvas.avatar.ID || toWasFollowing)
                {
                    avaTo.isWaitForAction = false;
                    avaTo.isControlByAction = false;
                }
            }
            if (avaTo.IDInteract == idFrom)
            {
                avaTo.isPlayer2 = false;
            }
            ActionInfo actionInfoTo = GameData.getActionInfo(avaTo.action);
            if ((actionInfoTo != null && actionInfoTo.loop == 1) || toWasFollowing)
            {
                if (avaTo.isWaitForAction)
                {
                    avaTo.isWaitForAction = false;
                    avaTo.isControlByAction = false;
                }
                if (avaTo.lastAction != -1)
                {
                    avaTo.action = avaTo.lastAction;
                    avaTo.lastAction = -1;
                }
                else
                {
                    if (avaTo.action != Base.SIT && avaTo.action != Base.NAM_GIUONG)
                    {
                        avaTo.action = avaTo.STAND_ACTION_CURRENT;
                    }
                }
                if (avaTo.lastAngle != -1f)
                {
                    if (avaTo.action != avaTo.STAND_ACTION_CURRENT)
                    {
                        avaTo.setRotateAngle(avaTo.lastAngle);
                    }
                    avaTo.lastAngle = -1f;
                }
                if (avaTo.lastPosition != Vector3.zero)
                {
                    if (avaTo.action != avaTo.STAND_ACTION_CURRENT)
                    {
                        avaTo.setPosition(avaTo.lastPosition);
                    }
                    avaTo.lastPosition = Vector3.zero;
                }
                if (avaTo.SAVE_ID_MOVE_STAND != -1)
                {
                    avaTo.setMoveStandAction(avaTo.SAVE_ID_MOVE_STAND);
                    avaTo.SAVE_ID_MOVE_STAND = -1;
                }
            }
        }
    }
    /// <summary>
    /// Second step of an interaction: both avatars are placed, rotated and put into the shared
    /// action, follow links and parents are set, and selfie or food side effects run. Later lines
    /// read actionInfo.type and the avatars' playerObj.
    /// </summary>
    public void onActionInterract(int idFrom, int idTo, short action, Vector3 pos_interact, short angle)
    {
        if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
        {
            Out.Log(string.Concat(new object[]
            {
                "onActionInterract ",
                action,
                " idFrom ",
                idFrom,
                " idTo ",
                idTo,
                " ",
                pos_interact
            }));
        }
        if (DanceScr.isStartDance() || action == 0)
        {
            return;
        }
        if (HelpScr.isHelpBegin)
        {
            if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
            {
                return;
            }
        }
        if (MyScreen.isStartActionDelay)
        {
            MyScreen.addDelayInteract(idFrom, idTo, action, pos_interact, angle);
            return;
        }
        ActionInfo actionInfo = GameData.getActionInfo(action);
        // For a local target, chair actions are cleared unless it is in SIT, and bed actions
        // unless it is in NAM_GIUONG, as in onSetInterract.
        if (idTo == Canvas.avatar.ID && Canvas.avatar.action != Base.SIT)
        {
            if (actionInfo.type == ActionInfo.Type_TT_Ghe1 || actionInfo.type == ActionInfo.Type_TT_Ghe2)
            {
                ParkService.gI().clearInteract(idFrom);
                return;
            }
        }
        if (idTo == Canvas.avatar.ID && Canvas.avatar.action != Base.NAM_GIUONG)
        {
            if (actionInfo.type == ActionInfo.Type_TT_Giuong1 || actionInfo.type == ActionInfo.Type_TT_Giuong2)
            {
                ParkService.gI().clearInteract(idFrom);
                return;
            }
        }
        if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
        {
            Canvas.setDelay();
        }
        // A food delivery to the local avatar goes ahead only if it ordered food. Otherwise the
        // whole handler returns. On delivery, deliverFood is sent and the order state is cleared.
        if (action == ActionInfo.ACTION_SENDFOOD && Canvas.avatar.ID == idTo)
        {
            if (!Canvas.avatar.isOrderFood())
            {
                return;
            }
            GlobalService.gI().deliverFood(idFrom, 1, 1);
            Canvas.avatar.subMenu.curAction = null;
            Canvas.avatar.subMenu.isOrderFood = false;
        }
        // For every delivery, the target gets its model food part if one is set. If the local
        // avatar is now using food, it starts actionAnimLoop, sent with the model food when one is
        // set and played as a feeling otherwise, then records the loop as its quest action.
        if (action == ActionInfo.ACTION_SENDFOOD)
        {
            Avatar avatar = Load.getAvatar(idTo);
            if (avatar != null && avatar.subMenu != null && avatar.subMenu.idModelFood != -1)
            {
                avatar.addPartFood(avatar.subMenu.idModelFood);
            }
            if (Canvas.avatar.ID == idTo)
            {
                Canvas.avatar.subMenu.isUseFood = true;
            }
            if (Canvas.avatar.subMenu.isUseFood)
            {
                if (Canvas.avatar.subMenu != null && Canvas.avatar.subMenu.idModelFood != -1)
                {
                    ParkService.gI().doAction(Canvas.avatar.subMenu.actionAnimLoop, Canvas.avatar.subMenu.idModelFood);
                }
                else
                {
                    Canvas.avatar.doFeelingAction(Canvas.avatar.subMenu.actionAnimLoop);
                }
                Canvas.avatar.setActionQuest(Canvas.avatar.subMenu.actionAnimLoop);
            }
        }
        Avatar avaFrom = Load.getAvatar(idFrom);
        Avatar avaTo = Load.getAvatar(idTo);
        if (avaFrom != null && avaFrom.playerObj != null && avaTo != null && avaTo.playerObj != null)
        {
            // A zero position with angle 0 means no placement was sent. The point and facing then
            // come from the initiator when its gender is 1, otherwise from the target. The facing
            // is that avatar's FirstDirection + 180, or its yaw + 180. Example: yaw 90 gives 270.
            if (pos_interact == Vector3.zero && angle == 0)
            {
                if (avaFrom.gender == 1)
                {
                    pos_interact = avaFrom.position;
                    if (avaFrom.FirstDirection != -1)
                    {
                        angle = (short)(avaFrom.FirstDirection + 180);
                    }
                    else
                    {
                        angle = (short)(avaFrom.lookRotation.eulerAngles.y + 180f);
                    }
                }
                else
                {
                    pos_interact = avaTo.position;
                    if (avaTo.FirstDirection != -1)
                    {
                        angle = (short)(avaTo.FirstDirection + 180);
                    }
                    else
                    {
                        angle = (short)(avaTo.lookRotation.eulerAngles.y + 180f);
                    }
                }
            }
            // A non-idle action is saved with position and yaw, so onClearInterract can restore
            // them. Otherwise the empty values -1, zero and -1 are stored.
            if (avaTo.action > 0 && avaTo.action != avaTo.STAND_ACTION_CURRENT && avaTo.action != avaTo.MOVE_ACTION_CURRENT)
            {
                avaTo.lastAction = avaTo.action;
                avaTo.lastPosition = avaTo.transform.position;
                avaTo.lastAngle = avaTo.lookRotation.eulerAngles.y;
            }
            else
            {
                avaTo.lastAction = -1;
                avaTo.lastPosition = Vector3.zero;
                avaTo.lastAngle = -1f;
            }
            avaTo.resetMove();
            avaTo.removeAction();
            avaTo.isWaitForAction = true;
            avaTo.TimeInteract = 0f;
            // The target is placed on the interaction point, rotated unless the type is
            // Type_TT_Stand, given the action, and marked isPlayer2.
            avaTo.setPosition(pos_interact);
            if (actionInfo.type != ActionInfo.Type_TT_Stand)
            {
                avaTo.setRotateAngle(angle);
            }
            avaTo.action = action;
            avaTo.isPlayer2 = true;
            // Same save and freeze steps for the initiator, which gets the action with isPlayer2
            // false.
            if (avaFrom.action > 0 && avaFrom.action != avaFrom.STAND_ACTION_CURRENT && avaFrom.action != avaFrom.MOVE_ACTION_CURRENT)
            {
                avaFrom.lastAction = avaFrom.action;
                avaFrom.lastPosition = avaFrom.transform.position;
                avaFrom.lastAngle = avaFrom.lookRotation.eulerAngles.y;
            }
            else
            {
                avaFrom.lastAction = -1;
                avaFrom.lastPosition = Vector3.zero;
                avaFrom.lastAngle = -1f;
            }
            avaFrom.resetMove();
            avaFrom.removeAction();
            avaFrom.isWaitForAction = true;
            avaFrom.TimeInteract = 0f;
            avaFrom.action = action;
            avaFrom.isPlayer2 = false;
            if (idTo == Canvas.avatar.ID)
            {
                Canvas.avatar.IDInteract = idFrom;
            }
            else
            {
                if (idFrom == Canvas.avatar.ID)
                {
                    Canvas.avatar.IDInteract = idTo;
                }
            }
            // Initiator placement. For food it stands disInteract to the target's right at the
            // point's height and turns to angle − 60, and a -1 angle is replaced by the target's
            // yaw first. For bed types it shares the point. Otherwise it stands in front of the
            // target, or for Type_TT_Stand on the line toward where it was.
            if (action == ActionInfo.ACTION_SENDFOOD)
            {
                Vector3 senderPos = pos_interact + avaTo.transform.right.normalized * this.disInteract;
                senderPos.y = pos_interact.y;
                avaFrom.setPosition(senderPos);
                if (angle != -1)
                {
                    avaTo.setRotateAngle(angle);
                }
                else
                {
                    angle = (short)avaTo.lookRotation.eulerAngles.y;
                }
                avaFrom.setRotateAngle(angle - 60);
            }
            else
            {
                if (actionInfo.type == ActionInfo.Type_TT_Giuong1 || actionInfo.type == ActionInfo.Type_TT_Giuong2)
                {
                    avaFrom.setPosition(pos_interact);
                }
                else
                {
                    Vector3 standPos = pos_interact + avaTo.transform.forward.normalized * this.disInteract;
                    if (actionInfo.type == ActionInfo.Type_TT_Stand)
                    {
                        Vector3 targetPos = pos_interact;
                        targetPos.y = avaFrom.transform.position.y;
                        if (avaFrom.playerObj.transform.position != targetPos)
                        {
                            standPos = pos_interact - (pos_interact - avaFrom.playerObj.transform.position).normalized * this.disInteract;
                        }
                    }
                    avaFrom.setPosition(standPos);
                }
            }
            // Rotation. Bed types copy the angle. Chair types give the two avatars opposite
            // facings: when the target's gender is not 1, the two also swap places, so the target
            // moves to the initiator's spot and the initiator moves to the point. Other types,
            // except food, make each avatar face the other.
            if (actionInfo.type == ActionInfo.Type_TT_Giuong1 || actionInfo.type == ActionInfo.Type_TT_Giuong2)
            {
                avaFrom.setRotateAngle(angle);
            }
            else
            {
                if (actionInfo.type == ActionInfo.Type_TT_Ghe1 || actionInfo.type == ActionInfo.Type_TT_Ghe2)
                {
                    if (avaTo.gender == 1)
                    {
                        avaFrom.setRotateAngle(angle);
                        avaTo.setRotateAngle(angle + 180);
                    }
                    else
                    {
                        avaTo.setRotateAngle(angle);
                        avaTo.setPosition(avaFrom.transform.position);
                        avaFrom.setRotateAngle(angle + 180);
                        avaFrom.setPosition(pos_interact);
                    }
                }
                else
                {
                    if (action != ActionInfo.ACTION_SENDFOOD)
                    {
                        avaFrom.setFirDirect(avaTo.transform.position);
                        avaTo.setFirDirect(avaFrom.transform.position);
                    }
                }
            }
            // For the follow types, setFollowSomeOne and isPlayer2 go to the initiator only when
            // the type is Type_Follow and the initiator's gender is 2. In every other case they go
            // to the target, and the other avatar gets setSomeOneFollow with isPlayer2 false.
            if (actionInfo.type == ActionInfo.Type_Follow || actionInfo.type == ActionInfo.Type_Follow_Normal || actionInfo.type == ActionInfo.Type_Follow_Fly || actionInfo.type == ActionInfo.Type_Follow_Swim)
            {
                if(actionInfo.type == ActionInfo.Type_Follow && avaFrom.gender == 2)
                {
                    avaFrom.setFollowSomeOne(avaTo, action);
                    avaFrom.isPlayer2 = true;
                    avaTo.setSomeOneFollow(avaFrom, action);
                    avaTo.isPlayer2 = false;
                }else
                {
                    avaFrom.setSomeOneFollow(avaTo, action);
                    avaFrom.isPlayer2 = false;
                    avaTo.setFollowSomeOne(avaFrom, action);
                    avaTo.isPlayer2 = true;
                }
            }
            // A free initiator takes the target's parent transform, so in Unity both move with the
            // same object.
            if (!avaFrom.isOnActionItem && !avaFrom.isOnDynamicObj && avaFrom.playerObj.transform.parent == null && avaTo.playerObj.transform.parent != null)
            {
                avaFrom.playerObj.transform.parent = avaTo.playerObj.transform.parent;
            }
            if (avaFrom.ID == Canvas.avatar.ID || avaTo.ID == Canvas.avatar.ID)
            {
                MsgPopup.end();
            }
            if (idFrom == Canvas.avatar.ID && ActionManager.checkActionSelfie(action) && Canvas.currentScreen != SeftfieScr.me)
            {
                SeftfieScr.gI().openSelfie(action);
            }
            // When the action has no animation in either IDAnim or IDAnim2 (empty or "0"), both
            // wait flags are cleared at once.
            if (actionInfo.IDAnim == string.Empty || actionInfo.IDAnim == "0")
            {
                if (actionInfo.IDAnim2 == string.Empty || actionInfo.IDAnim2 == "0")
                {
                    avaFrom.isWaitForAction = false;
                    avaTo.isWaitForAction = false;
                }
            }
            Out.Log(idFrom + " IDChair " + avaFrom.IDChair);
            Out.Log(idTo + " IDChair " + avaTo.IDChair);
        }
    }
    /// <summary>
    /// Entry point for server messages. It always applies the delay check.
    /// </summary>
    public void onSetAction(int idUser, short idAc, short index, short angle, Vector2 posExactly, int idDynamicObj)
    {
        onSetAction(idUser, idAc, index, angle, posExactly, idDynamicObj, true);
    }
    /// <summary>
    /// Sets or clears a seat action. idAc 100 and 101 take their own path. -1, or any value past
    /// the chair list, stands the avatar up. Any other value is an index into Load.listChairs,
    /// split into action items and regular chairs. doInteractDynamicObj calls this with checkDelay
    /// false to apply a seat at once.
    /// </summary>
    public void onSetAction(int idUser, short idAc, short index, short angle, Vector2 posExactly, int idDynamicObj, bool checkDelay)
    {
        if (idUser == Canvas.avatar.ID)
        {
            Out.Log(string.Concat(new object[]
            {
                "onSetAction: ",
                idUser,
                "  ",
                idAc,
                "  ",
                index,
                "  ",
                angle," pos ",posExactly," ",idDynamicObj," ",checkDelay
            }));
        }
        if (DanceScr.isStartDance())
        {
            return;
        }
        Avatar avatar = Load.getAvatar(idUser);
        if (avatar == null)
        {
            return;
        }
        if (checkDelay && MyScreen.shouldAddActionDelay(avatar.isLoadAllPart))
        {
            MyScreen.addDelayAction(idUser, idAc, index, angle, posExactly, idDynamicObj);
            return;
        }
        // action keeps the state from before this call for the regular-chair test below. The local
        // avatar gets a 1 second delay, while others are reset.
        avatar.IDInvite = -1;
        short action = avatar.action;
        if (idUser == Canvas.avatar.ID)
        {
            Canvas.setDelay(1f);
        }
        else
        {
            avatar.resetMove();
            avatar.removeAction();
        }
        if (angle != -1)
        {
            avatar.lookRotation.eulerAngles = new Vector3(0f, (float)angle, 0f);
        }
        // For other avatars the step is queued with index as its action when positive, and IDChair
        // becomes idAc. The local avatar takes index as its action, clears its chair, slides to
        // posExactly when given, and uses move-stand 1 for 100 or LAST_ID_MOVE_STAND for 101.
        if (idAc == 100 || idAc == 101)
        {
            if (avatar.ID != Canvas.avatar.ID)
            {
                PointMove pointMove = new PointMove();
                if (index > 0)
                {
                    pointMove.action = index;
                }
                pointMove.angle = angle;
                pointMove.posExactly = posExactly;
                avatar.listMove.addElement(pointMove);
                avatar.IDChair = idAc;
                avatar.indexChair = -1;
            }
            else
            {
                if (index > 0)
                {
                    avatar.action = index;
                }
                avatar.IDChair = -1;
                avatar.indexChair = -1;
                if (posExactly != Vector2.zero)
                {
                    avatar.posTo = null;
                    avatar.setPositionSmooth(new Vector3(posExactly.x, avatar.transform.position.y, posExactly.y));
                }
                if (idAc == 100)
                {
                    avatar.setMoveStandAction(1);
                }
                else
                {
                    avatar.setMoveStandAction(avatar.LAST_ID_MOVE_STAND);
                }
                avatar.currentAction = -1;
            }
            // When a position was given and a main pet is set, the pet is fetched if needed and
            // moved to posExactly at y 0 with ray casting off. If the pet cannot be found,
            // IDmainPet is reset to 0.
            if (posExactly != Vector2.zero && avatar.IDmainPet != 0)
            {
                if (avatar.mainPet == null)
                {
                    avatar.mainPet = PetManager.getPet(avatar.ID, avatar.IDmainPet);
                }
                if (avatar.mainPet == null)
                {
                    avatar.IDmainPet = 0;
                }
                else
                {
                    avatar.mainPet.resetPos();
                    avatar.mainPet.setPosition(new Vector3(posExactly.x, 0f, posExactly.y));
                    avatar.mainPet.isRayCast = false;
                }
            }
        }
        else
        {
            // Stand up: every seat and interaction field is cleared, food and quest action are
            // removed, and the avatar is detached. Only the local avatar has isWaitChair cleared
            // here.
            if (idAc == -1 || idAc >= Load.listChairs.size())
            {
                avatar.action = avatar.STAND_ACTION_CURRENT;
                if (avatar.ID == Canvas.avatar.ID)
                {
                    avatar.isWaitChair = false;
                }
                avatar.IDChair = -1;
                avatar.IDObjInteract = -1;
                avatar.isOnActionItem = false;
                avatar.isOnDynamicObj = false;
                avatar.removePartFood();
                avatar.setActionQuest(-1);
                if (avatar.playerObj != null)
                {
                    avatar.playerObj.transform.parent = null;
                }
            }
            else
            {
                ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(idAc);
                if (chairObj == null)
                {
                    return;
                }
                // Action item. Angle -1 means getting off: the avatar stands, is detached, slides
                // to posExactly at y 0, the seat index is freed, and the local camera is reset.
                // Any other angle needs a seat transform, and without one the call stops and
                // releases the local wait.
                if (chairObj.isActionItem)
                {
                    Out.Log("onAction9");
                    if (angle == -1)
                    {
                        avatar.action = avatar.STAND_ACTION_CURRENT;
                        avatar.IDChair = -1;
                        avatar.IDObjInteract = -1;
                        avatar.playerObj.transform.parent = null;
                        avatar.setPositionSmooth(new Vector3(posExactly.x, 0f, posExactly.y));
                        avatar.isOnActionItem = false;
                        avatar.isOnDynamicObj = false;
                        if (avatar.ID == Canvas.avatar.ID)
                        {
                            Main.myCamera.resetMoveCamera();
                        }
                        chairObj.setIndexAble(index, false);
                        Out.Log("222222222");
                    }
                    else
                    {
                        Transform transform = chairObj.getPosSitObj(index);
                        if (transform == null)
                        {
                            if (avatar.ID == Canvas.avatar.ID)
                            {
                                avatar.isWaitChair = false;
                            }
                            return;
                        }
                        // Other avatars get a queued step parented to the seat. The local avatar
                        // is seated directly only while it is waiting for a chair: it is parented
                        // with zero rotation, given the chair's action, the seat is marked taken,
                        // and dynamic chairs set isOnDynamicObj.
                        if (avatar.ID != Canvas.avatar.ID)
                        {
                            PointMove itemSeatMove = new PointMove();
                            itemSeatMove.action = chairObj.action;
                            itemSeatMove.angle = angle;
                            itemSeatMove.posExactly = posExactly;
                            itemSeatMove.parent = transform;
                            avatar.listMove.addElement(itemSeatMove);
                            avatar.IDChair = idAc;
                            avatar.indexChair = index;
                            chairObj.setIndexAble(index, true);
                        }
                        else
                        {
                            if (avatar.isWaitChair)
                            {
                                if (posExactly != Vector2.zero)
                                {
                                    avatar.xToWait = (int)posExactly.x;
                                    avatar.yToWait = (int)posExactly.y;
                                }
                                avatar.playerObj.transform.parent = transform;
                                avatar.playerObj.transform.localEulerAngles = Vector3.zero;
                                avatar.lookRotation.eulerAngles = Vector3.zero;
                                avatar.action = chairObj.action;
                                avatar.IDChair = idAc;
                                avatar.indexChair = index;
                                chairObj.setIndexAble(index, true);
                                avatar.isOnActionItem = true;
                                if (chairObj.isDynamicObj)
                                {
                                    avatar.isOnDynamicObj = true;
                                }
                                avatar.isWaitChair = false;
                                Main.myCamera.resetMoveCamera();
                            }
                        }
                    }
                }
                else
                {
                    // Regular chair. If the avatar was in NAM_GIUONG before this call, or an angle
                    // was sent, it slides to posExactly at its current height.
                    if (action == Base.NAM_GIUONG || angle != -1)
                    {
                        if (posExactly != Vector2.zero)
                        {
                            avatar.posTo = null;
                            avatar.setPositionSmooth(new Vector3(posExactly.x, avatar.transform.position.y, posExactly.y));
                        }
                    }
                    // Standing up is chosen when the avatar is currently in SIT, GHE_CAO or
                    // NAM_GIUONG, or when the angle is -1. Food, quest and order state are cleared
                    // and the seat index is freed.
                    if (avatar.action == Base.SIT || avatar.action == Base.GHE_CAO || avatar.action == Base.NAM_GIUONG || angle == -1)
                    {
                        avatar.removePartFood();
                        avatar.setActionQuest(-1);
                        avatar.subMenu.isUseFood = false;
                        if (avatar.subMenu != null && avatar.subMenu.isOrderFood)
                        {
                            avatar.subMenu.isOrderFood = false;
                            avatar.subMenu.curAction = null;
                        }
                        avatar.action = avatar.STAND_ACTION_CURRENT;
                        avatar.currentAction = -1;
                        chairObj.setIndexAble(index, false);
                        avatar.IDChair = -1;
                        avatar.IDObjInteract = -1;
                        avatar.isOnActionItem = false;
                        avatar.isOnDynamicObj = false;
                        if (avatar.playerObj != null)
                        {
                            avatar.playerObj.transform.parent = null;
                        }
                    }
                    else
                    {
                        // Sitting down. Other avatars get a queued step and are marked on the
                        // seat. The local avatar takes the seat only while isWaitChair is set.
                        if (avatar.ID != Canvas.avatar.ID)
                        {
                            PointMove chairSeatMove = new PointMove();
                            chairSeatMove.action = chairObj.action;
                            chairSeatMove.angle = angle;
                            chairSeatMove.posExactly = posExactly;
                            avatar.listMove.addElement(chairSeatMove);
                            avatar.action = chairObj.action;
                            avatar.IDChair = idAc;
                            avatar.indexChair = index;
                            chairObj.setIndexAble(index, true);
                        }
                        else
                        {
                            if (avatar.isWaitChair)
                            {
                                avatar.action = chairObj.action;
                                avatar.IDChair = idAc;
                                avatar.indexChair = index;
                                chairObj.setIndexAble(index, true);
                                sbyte type = 2;
                                // On the park screen in room 8, sitting on a SIT chair also
                                // requests shop info with 1, 2 and 0.
                                if (Canvas.currentScreen == GameScr.me && roomID == 8 && chairObj.action == Base.SIT)
                                {
                                    GlobalService.gI().getInfoShopSupItem(1, type, 0);
                                }
                                avatar.isWaitChair = false;
                            }
                        }
                    }
                    // The local wait flag is cleared after any regular-chair case.
                    if (avatar.ID == Canvas.avatar.ID)
                    {
                        avatar.isWaitChair = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles home invites. For Type 0, step 0 is an invite from another user and step 1 is a
    /// notice with a popup that leads home. Type 1 with step 0 sends the local avatar to another
    /// user's house as a guest. Nothing happens during a dance or the first-time help, and a step 0
    /// invite is dropped unless House, Game, WaitingRoom or Chat is the current screen.
    /// </summary>
    public void InviteToHome(sbyte Type, sbyte step, int idUser, string name)
    {
        if (DanceScr.isStartDance())
        {
            return;
        }
        if (HelpScr.isHelpBegin)
        {
            return;
        }
        if (Type == 0 && step == 0 && Canvas.currentScreen != HouseScr.me && Canvas.currentScreen != GameScr.me && Canvas.currentScreen != WaitingRoomScr.me && Canvas.currentScreen != ChatScreen.me)
        {
            return;
        }
        if (Type == 0)
        {
            // If the inviter is in the room, the invite is added to its avatar's sub-menu.
            // Otherwise a yes/no popup appears, unless SettingPopup.indexPriv4 is 1.
            if (step == 0 && idUser != Canvas.avatar.ID)
            {
                Avatar avatar = Load.getAvatar(idUser);
                if (avatar != null)
                {
                    avatar.subMenu.addElementMenu(1, 0, avatar.ID);
                }
                else
                {
                    if (SettingPopup.indexPriv4 != 1)
                    {
                        InfoPopup.startYesNo(name + MyTT.MuonMoiBanVeNha, new Command (MyTT.yes, new GameScr.IActionAcceptToHome(idUser)));
                    }
                }
            }
            if (step == 1 && idUser != Canvas.avatar.ID)
            {
                InfoPopup.startYesNo(name + MyTT.DaVeNhaBan, new Command (MyTT.yes, new GameScr.IActionAcceptToHome(Canvas.avatar.ID)));
            }
        }
        else
        {
            if (Type == 1 && step == 0 && idUser != Canvas.avatar.ID)
            {
                GameScr.doGoHomeGuest(idUser);
            }
        }
    }
    /// <summary>
    /// Leaves for the house of IDUser. Actions are cleared, handler 2 is requested unless HouseScr
    /// is already showing, house info index 1 is asked for, any dialog is dropped, and a waiting
    /// popup opens.
    /// </summary>
    public static void doGoHome(int IDUser)
    {
        Canvas.avatar.clearAllAction();
        Canvas.avatar.resetAction();
        MiniMapScr.gI().isJoin = false;
        if (Canvas.currentScreen != HouseScr.gI())
        {
            GlobalService.gI().doGetHandler(2);
        }
        FarmService.gI().getInfoHouse(1, IDUser);
        Canvas.currentDialog = null;
        MsgPopup.startWaiting();
    }
    /// <summary>
    /// Same as doGoHome, except it also sets Load.isBusMap and MiniMapScr.isFromMiniMap and asks
    /// for house index 0.
    /// </summary>
    public static void doGoHomeGuest(int IDUser)
    {
        Canvas.avatar.clearAllAction();
        Canvas.avatar.resetAction();
        MiniMapScr.gI().isJoin = false;
        Load.isBusMap = true;
        MiniMapScr.isFromMiniMap = true;
        if (Canvas.currentScreen != HouseScr.gI())
        {
            GlobalService.gI().doGetHandler(2);
        }
        FarmService.gI().getInfoHouse(0, IDUser);
        Canvas.currentDialog = null;
        MsgPopup.startWaiting();
    }
    /// <summary>
    /// Level change. The level action plays only when the avatar is standing and no dance runs. A
    /// level-up particle is created for typeLV, and non-empty info text flies above the avatar. The
    /// local avatar and others follow the same steps.
    /// </summary>
    public void onChangeLV(int idUser, sbyte typeLV, short lvChange, short action, string info)
    {
        if (idUser == Canvas.avatar.ID)
        {
            if (action > 0 && Canvas.avatar.action == Canvas.avatar.STAND_ACTION_CURRENT && !DanceScr.isStartDance())
            {
                gI().onAction(idUser, action, -1);
            }
            if (Canvas.avatar.playerObj != null)
            {
                string path = "Particle/lvUp";
                if (typeLV == 2)
                {
                    path += 2;
                }
                else
                {
                    path += 1;
                }
                Canvas.avatar.CreateLevelUpParticle(0, 0, typeLV, true, 0);
            }
            if (info != string.Empty)
            {
                Canvas.avatar.addInfoFly(info);
            }
        }
        else
        {
            Avatar avatar = Load.getAvatar(idUser);
            if (avatar == null)
            {
                return;
            }
            if (action > 0 && avatar.action == avatar.STAND_ACTION_CURRENT && !DanceScr.isStartDance())
            {
                gI().onAction(idUser, action, -1);
            }
            if (avatar.playerObj != null)
            {
                string path = "Particle/lvUp";
                if (typeLV == 2)
                {
                    path += 2;
                }
                else
                {
                    path += 1;
                }
                avatar.CreateLevelUpParticle(0, 0, typeLV, true, 0);
            }
            if (info != string.Empty)
            {
                avatar.addInfoFly(info);
            }
        }
    }
    /// <summary>
    /// Play-action invite. It is ignored when the local avatar is already on a chair, when IDchair
    /// is out of range, or when the chair has no game object or is not an action item. Otherwise a
    /// yes/no popup runs IActionAccept2 or IActionEnd2.
    /// </summary>
    public void onInvitePlayAction(int IDinvite, int IDInteract, int IDchair, short indexChair, string info)
    {
        if (Canvas.avatar.IDChair != -1)
        {
            return;
        }
        if (IDchair < 0 || IDchair >= Load.listChairs.size())
        {
            return;
        }
        ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(IDchair);
        if (chairObj == null || chairObj.gameObj == null || !chairObj.isActionItem)
        {
            return;
        }
        InfoPopup.gI().start(info, new Command(MyTT.yes, new GameScr.IActionAccept2(IDinvite, IDInteract, IDchair, indexChair)), new Command(MyTT.no, new GameScr.IActionEnd2()));
    }
    /// <summary>
    /// Only the serving player's client acts. It asks the server to start a food interaction toward
    /// the ordering player, using that player's position, yaw and current action, then waits up to
    /// 10 seconds.
    /// </summary>
    public void doTransferFood(int idServicePlayer, int idOrderFoodPlayer)
    {
        Avatar avatar = Load.getAvatar(idOrderFoodPlayer);
        if (avatar == null)
        {
            return;
        }
        if (Canvas.avatar.ID == idServicePlayer)
        {
            Vector3 posSelf = avatar.transform.position;
            short angle = (short)avatar.lookRotation.eulerAngles.y;
            short actionTo = avatar.action;
            sbyte typeMove = 7;
            ParkService.gI().setInteract(1, avatar.ID, ActionInfo.ACTION_SENDFOOD, posSelf, angle, typeMove, actionTo);
            Canvas.setDelay(10f);
        }
    }
    /// <summary>
    /// If the local avatar ordered food, it is frozen in its current action. The point 10 units to
    /// its right and its local yaw are then sent as the delivery spot.
    /// </summary>
    public void getInfoNPCSendFood()
    {
        if (Canvas.avatar.isOrderFood())
        {
            Canvas.avatar.lastAction = Canvas.avatar.action;
            Canvas.avatar.resetMove();
            Canvas.avatar.removeAction();
            Canvas.avatar.isWaitForAction = true;
            Canvas.avatar.TimeInteract = 0f;
            Canvas.avatar.action = Canvas.avatar.lastAction;
        }
        Vector3 posTo = Canvas.avatar.transform.position + Canvas.avatar.transform.right.normalized * 10f;
        short direction = (short)Canvas.avatar.playerObj.transform.localEulerAngles.y;
        GlobalService.gI().sendInfoDeliverFood(posTo, direction);
    }
    /// <summary>
    /// The NPC gets a step toward the player's current position with the given action and angle,
    /// and the player's id is stored in posExactly.x. The player is frozen in its current action.
    /// </summary>
    public void onNPCSendFood(int idNPC, int idPlayer, short angle, short actionNPC)
    {
        Avatar avatar = Load.getAvatar(idNPC);
        if (avatar == null || avatar.playerObj == null)
        {
            return;
        }
        Avatar player = Load.getAvatar(idPlayer);
        if (idPlayer == Canvas.avatar.ID)
        {
            player = Canvas.avatar;
        }
        if (player == null || player.playerObj == null)
        {
            return;
        }
        PointMove pointMove = new PointMove();
        pointMove.action = actionNPC;
        pointMove.angle = angle;
        pointMove.x = player.transform.position.x;
        pointMove.y = player.transform.position.y;
        pointMove.z = player.transform.position.z;
        pointMove.posExactly.x = (float)idPlayer;
        avatar.listMove.addElement(pointMove);
        player.lastAction = player.action;
        player.resetMove();
        player.removeAction();
        player.isWaitForAction = true;
        player.TimeInteract = 0f;
        player.action = player.lastAction;
    }
    /// <summary>
    /// Answers the server's request for an NPC interaction point. A missing avatar answers with the
    /// origin and -1 values. lockChar freezes the avatar, and a positive IDuser2 turns it to face
    /// that user.
    /// </summary>
    public void getInfoNPCInteract(int IDuser, int IDuser2, sbyte direct, float distance, bool lockChar)
    {
        Avatar avatar = Load.getAvatar(IDuser);
        if (IDuser == Canvas.avatar.ID)
        {
            avatar = Canvas.avatar;
        }
        if (avatar == null || avatar.playerObj == null)
        {
            GlobalService.gI().sendInfoNPCInteract(IDuser, Vector3.zero, -1, -1);
            return;
        }
        if (lockChar)
        {
            avatar.lastAction = avatar.action;
            avatar.resetMove();
            avatar.removeAction();
            avatar.isWaitForAction = true;
            avatar.TimeInteract = 0f;
            avatar.action = avatar.lastAction;
        }
        Transform transform = avatar.transform;
        if (IDuser2 > 0)
        {
            Avatar avaTarget = Load.getAvatar(IDuser2);
            if (IDuser2 == Canvas.avatar.ID)
            {
                avaTarget = Canvas.avatar;
            }
            if (avaTarget != null && avatar.transform != null)
            {
                Quaternion rotation = Quaternion.LookRotation(avaTarget.transform.position - transform.position, Vector3.up);
                transform.rotation = rotation;
            }
        }
        // With a positive distance, the offset is forward by default and for direct 1, backward
        // for 2, right for 3 and left for 4. Example: right = (1,0,0), distance 5, direct 4 gives
        // (-5,0,0). Without a positive distance the avatar's own position is sent.
        Vector3 offset = Vector3.zero;
        if (distance > 0f)
        {
            offset = transform.forward.normalized * distance;
            if (direct == 1)
            {
                offset = transform.forward.normalized * distance;
            }
            else
            {
                if (direct == 2)
                {
                    offset = -1f * offset;
                }
                else
                {
                    if (direct == 3)
                    {
                        offset = transform.right.normalized * distance;
                    }
                    else
                    {
                        if (direct == 4)
                        {
                            offset = -1f * transform.right.normalized * distance;
                        }
                    }
                }
            }
        }
        Vector3 posFrom = transform.position + offset;
        short angleFrom = (short)transform.localEulerAngles.y;
        // The reply names IDuser2 together with the computed point, the avatar's local yaw and its
        // action.
        GlobalService.gI().sendInfoNPCInteract(IDuser2, posFrom, angleFrom, avatar.action);
    }
    /// <summary>
    /// Queues an NPC interaction as walk steps instead of placing avatars. The target, if any, gets
    /// a walk to posTo. The initiator gets a step carrying both positions and angles, both end
    /// actions and the fly object id. The event is queued while the delay is active.
    /// </summary>
    public void onSetInteractNPC(int idFrom, int idTo, short actionInteract, Vector3 posFrom, Vector3 posTo, short angleFrom, short angleTo, short endActionFrom, short endActionTo, short typeMoveFrom, short typeMoveTo, bool saveInfoFrom, bool saveInfoTo, short IDFlyObj)
    {
        Out.Log(string.Concat(new object[]
        {
            "onSetInteractNPC ",
            idFrom,
            " idNPC ",
            idTo,
            " actionInteract ",
            actionInteract,
            " endActionFrom ",
            endActionFrom,
            " endActionTo ",
            endActionTo
        }));
        if (DanceScr.isStartDance() || actionInteract == 0)
        {
            return;
        }
        if (MyScreen.isStartActionDelay)
        {
            MyScreen.addDelaySetInteract(idFrom, idTo, actionInteract, posFrom, posTo, angleFrom, angleTo, endActionFrom, endActionTo, typeMoveFrom, typeMoveTo, saveInfoFrom, saveInfoTo, IDFlyObj);
            return;
        }
        Avatar avatar = Load.getAvatar(idFrom);
        if (idFrom == Canvas.avatar.ID)
        {
            avatar = Canvas.avatar;
        }
        if (avatar == null || avatar.playerObj == null)
        {
            return;
        }
        if (idTo != 0)
        {
            Avatar avaTo = Load.getAvatar(idTo);
            if (idTo == Canvas.avatar.ID)
            {
                avaTo = Canvas.avatar;
            }
            if (avaTo != null && avaTo.playerObj != null)
            {
                // saveInfoTo keeps the target's position and yaw, and its action when not idle. A
                // positive endActionTo that is not stand or move then replaces lastAction.
                if (saveInfoTo)
                {
                    if (avaTo.action > 0 && avaTo.action != avaTo.STAND_ACTION_CURRENT && avaTo.action != avaTo.MOVE_ACTION_CURRENT)
                    {
                        avaTo.lastAction = avaTo.action;
                    }
                    avaTo.lastPosition = avaTo.transform.position;
                    avaTo.lastAngle = avaTo.lookRotation.eulerAngles.y;
                }
                else
                {
                    avaTo.lastAction = -1;
                    avaTo.lastPosition = Vector3.zero;
                    avaTo.lastAngle = -1f;
                }
                if (endActionTo > 0 && endActionTo != avaTo.STAND_ACTION_CURRENT && endActionTo != avaTo.MOVE_ACTION_CURRENT)
                {
                    avaTo.lastAction = endActionTo;
                }
                avaTo.resetMove();
                avaTo.removeAction();
                avaTo.isWaitForAction = true;
                avaTo.TimeInteract = 0f;
                PointMove pointMove = new PointMove();
                pointMove.isNPCInteract = true;
                pointMove.setPosMove(posTo);
                pointMove.Pos_Interact = posTo;
                pointMove.typeMove = typeMoveTo;
                if (angleTo != -1)
                {
                    pointMove.angle_interact = angleTo;
                }
                avaTo.listMove.addElement(pointMove);
            }
        }
        // Same save rules for the initiator. NPC initiators are not put into the wait state.
        if (saveInfoFrom)
        {
            if (avatar.action > 0 && avatar.action != avatar.STAND_ACTION_CURRENT && avatar.action != avatar.MOVE_ACTION_CURRENT)
            {
                avatar.lastAction = avatar.action;
            }
            avatar.lastPosition = avatar.transform.position;
            avatar.lastAngle = avatar.lookRotation.eulerAngles.y;
        }
        else
        {
            avatar.lastAction = -1;
            avatar.lastPosition = Vector3.zero;
            avatar.lastAngle = -1f;
        }
        if (endActionFrom > 0 && endActionFrom != avatar.STAND_ACTION_CURRENT && endActionFrom != avatar.MOVE_ACTION_CURRENT)
        {
            avatar.lastAction = endActionFrom;
        }
        avatar.resetMove();
        avatar.removeAction();
        if (!avatar.isNPC())
        {
            avatar.isWaitForAction = true;
        }
        avatar.TimeInteract = 0f;
        PointMove fromMove = new PointMove();
        fromMove.action = actionInteract;
        fromMove.setPosMove(posFrom);
        fromMove.typeMove = typeMoveFrom;
        fromMove.IDuser2 = idTo;
        fromMove.angle_interact = angleFrom;
        fromMove.Pos_Interact = posFrom;
        fromMove.Pos_Interact2 = posTo;
        fromMove.angle_interact = angleFrom;
        fromMove.angle_interact2 = angleTo;
        fromMove.endActionFrom = endActionFrom;
        fromMove.endActionTo = endActionTo;
        fromMove.IDFlyObj = IDFlyObj;
        fromMove.isNPCInteract = true;
        avatar.listMove.addElement(fromMove);
    }
    /// <summary>
    /// Applies an NPC interaction at once. Non-zero positions and angles are set unless a full
    /// smooth move is running, both avatars get the action, IDInteract links are set, follow roles
    /// and parents are applied, and an optional fly object is spawned. A non-zero idTo whose avatar
    /// is missing stops the call.
    /// </summary>
    public void onActionInterractNPC(int idFrom, int idTo, short action, Vector3 posFrom, Vector3 posTo, short angleFrom, short angleTo, short endActionFrom, short endActionTo, short IDFlyObj)
    {
        Out.Log(string.Concat(new object[]
        {
            "onActionInterractNPC ",
            action,
            " idFrom ",
            idFrom,
            " idTo ",
            idTo,
            " ",
            posFrom,
            " ",
            posTo,
            " ",
            IDFlyObj
        }));
        if (DanceScr.isStartDance() || action == 0)
        {
            return;
        }
        if (HelpScr.isHelpBegin)
        {
            if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
            {
                return;
            }
        }
        if (MyScreen.isStartActionDelay)
        {
            MyScreen.addDelaySetInteract(idFrom, idTo, action, posFrom, posTo, angleFrom, angleTo, endActionFrom, endActionTo, IDFlyObj);
            return;
        }
        ActionInfo actionInfo = GameData.getActionInfo(action);
        // When the local avatar is involved, it gets a delay, its food order state is cleared, and
        // the popup closes.
        if (idFrom == Canvas.avatar.ID || idTo == Canvas.avatar.ID)
        {
            Canvas.setDelay();
            Canvas.avatar.subMenu.curAction = null;
            Canvas.avatar.subMenu.isOrderFood = false;
            MsgPopup.end();
        }
        Avatar avatar = Load.getAvatar(idFrom);
        Avatar avaTo = Load.getAvatar(idTo);
        if (idTo != 0)
        {
            if (avaTo == null || avaTo.playerObj == null)
            {
                return;
            }
        }
        if (avatar != null && avatar.playerObj != null)
        {
            if (avaTo != null && avaTo.playerObj != null)
            {
                if (endActionTo > 0 && endActionTo != avaTo.STAND_ACTION_CURRENT && endActionTo != avaTo.MOVE_ACTION_CURRENT)
                {
                    avaTo.lastAction = endActionTo;
                }
                avaTo.resetMove();
                avaTo.removeAction();
                avaTo.isWaitForAction = true;
                avaTo.TimeInteract = 0f;
                if (posTo != Vector3.zero && !avaTo.isSetPositionSmoothFull)
                {
                    avaTo.setPosition(posTo);
                }
                if (angleTo != -1)
                {
                    avaTo.setRotateAngle(angleTo);
                }
                avaTo.action = action;
                avaTo.isPlayer2 = true;
            }
            if (endActionFrom > 0 && endActionFrom != avatar.STAND_ACTION_CURRENT && endActionFrom != avatar.MOVE_ACTION_CURRENT)
            {
                avatar.lastAction = endActionFrom;
            }
            avatar.resetMove();
            avatar.removeAction();
            avatar.isWaitForAction = true;
            avatar.TimeInteract = 0f;
            if (posFrom != Vector3.zero && !avatar.isSetPositionSmoothFull)
            {
                avatar.setPosition(posFrom);
            }
            if (angleFrom != -1)
            {
                avatar.setRotateAngle(angleFrom);
            }
            avatar.action = action;
            if (idTo == Canvas.avatar.ID)
            {
                Canvas.avatar.IDInteract = idFrom;
                // An NPC on the other side gets an IDInteract link back to the local avatar.
                if (avatar.isNPC())
                {
                    avatar.IDInteract = idTo;
                }
            }
            else
            {
                if (idFrom == Canvas.avatar.ID)
                {
                    Canvas.avatar.IDInteract = idTo;
                    if (avaTo != null && avaTo.isNPC())
                    {
                        avaTo.IDInteract = idFrom;
                    }
                }
            }
            if (avaTo != null)
            {
                if (actionInfo.type == ActionInfo.Type_Follow || actionInfo.type == ActionInfo.Type_Follow_Normal || actionInfo.type == ActionInfo.Type_Follow_Fly || actionInfo.type == ActionInfo.Type_Follow_Swim)
                {
                    if (actionInfo.type == ActionInfo.Type_Follow && avatar.gender == 2)
                    {
                        avatar.setFollowSomeOne(avaTo, action);
                        avatar.isPlayer2 = true;
                        avaTo.setSomeOneFollow(avatar, action);
                        avaTo.isPlayer2 = false;
                    }
                    else
                    {
                        avatar.setSomeOneFollow(avaTo, action);
                        avatar.isPlayer2 = false;
                        avaTo.setFollowSomeOne(avatar, action);
                        avaTo.isPlayer2 = true;
                    }
                }
            }
            // The idTo check keeps avaTo from being read when there is no target.
            if (idTo != 0 && !avatar.isOnActionItem && !avatar.isOnDynamicObj && avatar.playerObj.transform.parent == null && avaTo.playerObj.transform.parent != null)
            {
                avatar.playerObj.transform.parent = avaTo.playerObj.transform.parent;
            }
            // Missing endpoints are filled from the avatars' transforms. When the fly object
            // spawns, its end actions go to FlyObjControl and lastAction is cleared on both
            // avatars.
            if (IDFlyObj > 0)
            {
                if (posFrom == Vector3.zero)
                {
                    posFrom = avatar.transform.position;
                }
                if (avaTo != null && posTo == Vector3.zero)
                {
                    posTo = avaTo.transform.position;
                }
                if (posFrom != Vector3.zero && posTo != Vector3.zero)
                {
                    GameObject gameObject = this.addFlyObj(IDFlyObj, posFrom, posTo, idFrom, idTo, endActionFrom, endActionTo);
                    if (gameObject != null)
                    {
                        avatar.lastAction = -1;
                        if (avaTo != null)
                        {
                            avaTo.lastAction = -1;
                        }
                    }
                }
            }
            if (idFrom == Canvas.avatar.ID)
            {
                if (ActionManager.checkActionSelfie(action) && Canvas.currentScreen != SeftfieScr.me)
                {
                    SeftfieScr.gI().openSelfie(action);
                }
            }
        }
    }

    /// <summary>
    /// Loads fly object IDFlyObj from the bundle and sets up its FlyObjControl with both positions,
    /// ids and end actions. An object without that component is destroyed and null is returned. A
    /// failed load also returns null.
    /// </summary>
    public GameObject addFlyObj(int IDFlyObj, Vector3 posFrom, Vector3 posTo, int idFrom, int idTo, short endActionFrom, short endActionTo)
    {
        GameObject gameObject = LoadAssetFromBundle.main.getObjectBytesNOW(-3, IDFlyObj + string.Empty);
        if (gameObject != null)
        {
            FlyObjControl flyObjControl = gameObject.GetComponentInChildren<FlyObjControl>();
            if (flyObjControl != null)
            {
                flyObjControl.setPos(posFrom, posTo);
                flyObjControl.setAction(idFrom, idTo, endActionFrom, endActionTo);
                return gameObject;
            }
            UnityEngine.Object.Destroy(gameObject);
        }
        return null;
    }
    /// <summary>
    /// Seats an avatar on the first free seat of the action-item chair linked to a dynamic object.
    /// A missing avatar, object or chair, a free index of 100, or a missing seat transform stops
    /// the call. Chairs that are not action items do nothing.
    /// </summary>
    public void doInteractDynamicObj(int idPlayer, int IDdynamicObj, bool move, bool sendToServer)
    {
        Out.Log(string.Concat(new object[]
        {
            "doInteractDynamicObj ",
            idPlayer,
            " ",
            IDdynamicObj,
            " ",
            move,
            " ",
            sendToServer
        }));
        Avatar avatar = Load.getAvatar(idPlayer);
        if (avatar == null)
        {
            return;
        }
        DynamicObject dynamicObj = Load.getDynamicObj(IDdynamicObj);
        if (dynamicObj == null)
        {
            return;
        }
        ChairObj chairObj = Load.getChairObj(dynamicObj.idChair);
        if (chairObj == null)
        {
            return;
        }
        int indexAbleItemHouse = chairObj.getIndexAbleItemHouse();
        if (indexAbleItemHouse == 100)
        {
            return;
        }
        Transform transform = chairObj.getPosSitObj(indexAbleItemHouse);
        if (transform == null)
        {
            return;
        }
        if (chairObj.isActionItem)
        {
            avatar.isWaitChair = true;
            avatar.IDObjInteract = IDdynamicObj;
            Vector3 posTo = chairObj.getPosTo(indexAbleItemHouse);
            Vector3 posSit = chairObj.getPosSit(indexAbleItemHouse);
            // When the local player sends the request, move lets Load.setActionItem walk there,
            // and no move sends setActionInteract straight away with the seat, yaw and target xz.
            if (sendToServer && Canvas.avatar.ID == idPlayer)
            {
                if (move)
                {
                    Load.setActionItem(chairObj, dynamicObj.modelObj, true, IDdynamicObj, -1, indexAbleItemHouse);
                }
                else
                {
                    ParkService.gI().setActionInteract(chairObj.ID, (short)indexAbleItemHouse, (short)avatar.lookRotation.eulerAngles.y, new Vector2(posTo.x, posTo.z), IDdynamicObj, -1);
                }
            }
            else
            {
                // Without sending, move walks to the seat's approach point. For the local avatar a
                // seat step is then queued and the seat claimed. Any other case seats at once
                // through onSetAction, skipping the delay check.
                if (move)
                {
                    avatar.setPosTo(posTo.x, posTo.z, -1);
                }
                if (move && idPlayer == Canvas.avatar.ID)
                {
                    PointMove pointMove = new PointMove();
                    pointMove.action = chairObj.action;
                    pointMove.angle = (short)avatar.lookRotation.eulerAngles.y;
                    pointMove.posExactly = new Vector2(posSit.x, posSit.z);
                    pointMove.parent = transform;
                    avatar.listMove.addElement(pointMove);
                    avatar.IDChair = chairObj.ID;
                    avatar.indexChair = (short)indexAbleItemHouse;
                    chairObj.setIndexAble(indexAbleItemHouse, true);
                }
                else
                {
                    onSetAction(idPlayer, chairObj.ID, (short)indexAbleItemHouse, (short)avatar.lookRotation.eulerAngles.y, new Vector2(posSit.x, posSit.z), IDdynamicObj, false);
                }
            }
            // When the local avatar is not moving, its pending target and wait coordinates are set
            // to the seat's xz.
            if (Canvas.avatar.ID == idPlayer && !move)
            {
                if (Canvas.avatar.posTo != null)
                {
                    Canvas.avatar.posTo.posExactly = new Vector2(posSit.x, posSit.z);
                }
                Canvas.avatar.xToWait = (int)posSit.x;
                Canvas.avatar.yToWait = (int)posSit.z;
            }
        }
    }

    /// <summary>
    /// Pet interaction from the server. It logs calls from the local avatar, and returns during a
    /// dance or for action 0 before looking up the avatar.
    /// </summary>
    public void onSetInterractPet(int idFrom, int idPet, short action, Vector3 pos_interact, short angle)
    {
        if (idFrom == Canvas.avatar.ID)
        {
            Out.Log(string.Concat(new object[]
            {
                "onSetInterractPet idFrom ",
                idFrom,
                " idPet ",
                idPet,
                " action ",
                action,
                " ",
                pos_interact
            }));
        }
        if (DanceScr.isStartDance() || action == 0)
        {
            return;
        }
        Avatar avatar = Load.getAvatar(idFrom);
    }
}
