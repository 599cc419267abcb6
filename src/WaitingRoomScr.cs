using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dance waiting room: the room's players and their ready and download state, the chosen song,
/// mode and style; START_DANCE moves everyone to DanceScr.
/// </summary>
public class WaitingRoomScr : MyScreen
{
	public static WaitingRoomScr me;

	public static RoomInfo InfoCurRoom;

	public static bool isDance;

	public static bool isStartDance;

	/// <summary>Dance style names, indexed by newKieu.</summary>
	public static string[] kieu
	{
		get { return new string[] { MyTT.k4, MyTT.bongbong }; }
	}

	/// <summary>Dance mode names, indexed by newMode.</summary>
	public static string[] modeNhay
	{
		get { return new string[] { MyTT.nhaydon, MyTT.nhaycapdoi, MyTT.nhaynhom }; }
	}

	public int IDOwner;

	public bool isBackWaitingRoom;

	public int newKieu;

	public int newMode;

	public int selectedMusic;

	public sbyte level;

	public sbyte secondAvaibleDance;

	public sbyte musicCD;

	public bool isReady;

	public Dictionary<int, int> listDownload = new Dictionary<int, int>();

	public static WaitingRoomScr gI()
	{
		if (me == null)
		{
			me = new WaitingRoomScr();
		}
		return me;
	}

	public override void show()
	{
		isDance = true;
		isStartDance = false;
		isReady = false;
		// Back from a round: doEndGameNow's wait ends here.
		if (isBackWaitingRoom)
		{
			MsgPopup.end();
		}
		isBackWaitingRoom = false;
		MyScreen.isEnableChat = true;
		// InfoCurRoom keeps the last dance room joined: a wedding's waiting screen has no owner from it.
		IDOwner = (InfoCurRoom != null && isDanceRoom()) ? InfoCurRoom.IDOwner : -1;
		if (InfoCurRoom != null)
		{
			newMode = Mathf.Clamp(InfoCurRoom.DanceMode, 0, 2);
		}
		base.show();
		Main.myCamera.setCamera(CameraPlayer.Type_WaitRom);
	}

	public bool checkCanMoveCamera()
	{
		return !isStartDance;
	}

	/// <summary>START_DANCE: the selected song starts on map idMap with the listed dancers.</summary>
	public void Start(short idMap, byte[] data, int[] listPlayerId, Message msg)
	{
		isStartDance = true;
		int waitMap = (InfoCurRoom != null) ? InfoCurRoom.Type : 0;
		// The round's mode and difficulty: LoadDataDance records indexDokho and lays out by DanceMode.
		DanceScr.gI().DanceMode = newMode;
		DanceScr.gI().indexDokho = level;
		// The player dances only when named among the round's players (else a spectator).
		Canvas.avatar.isPlay = System.Array.IndexOf(listPlayerId, Canvas.avatar.ID) >= 0;
		DanceScr.gI().LoadDataDance((short)selectedMusic, data, msg, idMap, waitMap, listPlayerId);
		DanceScr.gI().show();
	}

	/// <summary>Kicked by the host: back to the room list, or to the park from room 103 (as DanceScr.beKickByHost).</summary>
	public void beKickByHost()
	{
		isDance = false;
		isStartDance = false;
		MsgPopup.startWaiting();
		if (InfoCurRoom.IDRoom == 103)
		{
			FindRoomScreen.isBeKickByHost = false;
			ParkService.gI().doJoin(Load.isBeachMap ? 21 : 17, -1, Vector3.zero);
		}
		else
		{
			DanceService.gI().getListRoom();
		}
	}

	/// <summary>A dance room (100-199 in GameScr.onJoin); a wedding's waiting screen (200-499, or 500+) has no back.</summary>
	public static bool isDanceRoom()
	{
		return GameScr.gI().roomID >= 100 && GameScr.gI().roomID < 200;
	}

	/// <summary>Back (the button or the back key, in a dance room only): out of the room as a kick goes.</summary>
	public void back()
	{
		beKickByHost();
	}

	/// <summary>Asks to toggle ready (command 62, as its reply); the reply sets the state.</summary>
	public void doReady()
	{
		Message m = new Message(62);
		m.writer().writeBoolean(!isReady);
		Session_ME.gI().sendMessage(m);
	}

	public void onReady(int id, bool onReady)
	{
		Avatar ava = (id == Canvas.avatar.ID) ? Canvas.avatar : Load.getAvatar(id);
		if (ava != null)
		{
			ava.isReady = onReady;
		}
		if (id == Canvas.avatar.ID)
		{
			isReady = onReady;
		}
	}

	public void onAnyJoin(Avatar ava)
	{
		if (Load.getAvatar(ava.ID) == null && ava.ID != Canvas.avatar.ID)
		{
			ava.createBody();
			ava.transform.position = ava.position;
			Load.listPlayer.addElement(ava);
		}
	}

	public void onAddPlayerToBoard(MyVector listPlayer)
	{
		InviteFriendPopup.gI().show(listPlayer);
	}

	public void onChangeStatusDance(int roomId, int[] listId, bool[] listFirstStatus, bool[] listSecondStatus)
	{
		for (int i = 0; i < listId.Length; i++)
		{
			onReady(listId[i], listFirstStatus[i]);
		}
	}

	public void onChangeStatusDownload(int id, bool onDownload, short percentDownload)
	{
		if (onDownload)
		{
			listDownload[id] = percentDownload;
		}
		else
		{
			listDownload.Remove(id);
		}
	}

	public void onQuickPlay(short idRoom, short idBoard, string nameBoard, RoomInfo newRoom)
	{
		InfoCurRoom = newRoom;
		ReconnectInfo.InfoWaitingRoom = newRoom;
		ParkService.gI().doJoindDanceRoom(idRoom, idBoard, string.Empty, default(Vector3));
	}

	public void onRequestPlayerToBoard(int playerID, string nameRequest, short idRoom, short idBoard, string boardName, RoomInfo roomInfo)
	{
		InfoPopup.startYesNo(nameRequest + " " + MyTT.moivaophongnhay + " " + boardName, new Command(MyTT.yes, new IActionJoinRoom(roomInfo)));
	}

	public void onSelectedMusic(short idMusic, sbyte level, sbyte secondAvaibleDance, sbyte musicCD, sbyte level2)
	{
		selectedMusic = idMusic;
		this.level = level;
		this.secondAvaibleDance = secondAvaibleDance;
		this.musicCD = musicCD;
	}

	public override void update()
	{
		Canvas.load.update();
	}

	public override void updateKey()
	{
		base.updateKey();
		if (isDanceRoom() && Canvas.isPointerRelease && Canvas.isPoint(5, 5, ResGame.imgBack[0].w, ResGame.imgBack[0].h))
		{
			Canvas.isPointerRelease = false;
			back();
			return;
		}
		if (Canvas.isPointerRelease && Canvas.isPoint(Canvas.w - 220, Canvas.h - 90, 200, 70))
		{
			Canvas.isPointerRelease = false;
			doReady();
			return;
		}
		if (Canvas.isPointerRelease && Canvas.isPoint(Canvas.w - 440, Canvas.h - 90, 200, 70))
		{
			// Asks for the players that may be invited (command 103, as its reply).
			Canvas.isPointerRelease = false;
			Session_ME.gI().sendMessage(new Message(103));
			return;
		}
		updateKeyChatButton();
		Canvas.load.updateKey();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.load.paint(g);
		base.paint(g);
		Canvas.resetTrans(g);
		if (isDanceRoom())
		{
			g.drawImage(ResGame.imgBack[0], 5f, 5);
		}
		if (InfoCurRoom != null && isDanceRoom())
		{
			Canvas.text32.drawString(g, MyTT.phong + " " + InfoCurRoom.IDBoard + ": " + InfoCurRoom.name, Canvas.w / 2, 10, 2);
		}
		MusicInfo music = GameData.getMusicInfo((short)selectedMusic);
		Canvas.normal25.drawString(g, MyTT.baihat + ": " + ((music != null) ? music.name : string.Empty) + "  " + MyTT.chedo + ": " + modeNhay[newMode] + "  " + MyTT.kieu + ": " + kieu[newKieu], Canvas.w / 2, 50, 2);
		int y = 90;
		for (int i = 0; i < Load.listPlayer.size(); i++)
		{
			Avatar ava = (Avatar)Load.listPlayer.elementAt(i);
			string state = ava.isReady ? MyTT.Sansang : string.Empty;
			if (listDownload.ContainsKey(ava.ID))
			{
				state = MyTT.dangtai + " " + listDownload[ava.ID] + "%";
			}
			Canvas.normal21.drawString(g, ava.name + ((ava.ID == IDOwner) ? " *" : string.Empty) + "  " + state, 20, y, 0);
			y += 28;
		}
		Canvas.iPaint.paintButton(g, Canvas.w - 120, Canvas.h - 90, isReady ? 1 : 0, MyTT.Sansang);
		Canvas.iPaint.paintButton(g, Canvas.w - 340, Canvas.h - 90, 0, MyTT.invite);
		paintChatButton(g);
	}

	/// <summary>Accepting an invitation joins the inviter's room.</summary>
	public class IActionJoinRoom : IAction
	{
		private RoomInfo room;

		public IActionJoinRoom(RoomInfo room)
		{
			this.room = room;
		}

		public void perform()
		{
			InfoCurRoom = room;
			ParkService.gI().doJoindDanceRoom(room.IDRoom, room.IDBoard, string.Empty, default(Vector3));
		}
	}
}
