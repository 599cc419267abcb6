using UnityEngine;

/// <summary>
/// The dance hall's room list (reply 100), open rooms first. A tapped room is joined, after asking
/// for its password if it has one; Create opens CreateRoomPopUp, whose new room (reply 101) is
/// joined at once, as is a quick-play arena room (106). isBeKickByHost marks a kick by the room's host
/// until the next park join reports it. The saved rounds (ReplayDanceScr) open from here, where a
/// replay comes back to.
/// </summary>
public class FindRoomScreen : BackScr
{
	public static FindRoomScreen me;

	public static bool isBeKickByHost;

	public MyVector listRoom = new MyVector();

	public static FindRoomScreen gI()
	{
		if (me == null)
		{
			me = new FindRoomScreen();
		}
		return me;
	}

	/// <summary>Rooms not playing come first, then by board number.</summary>
	public void sortFilterListRoom(MyVector list)
	{
		listRoom = new MyVector();
		for (int i = 0; i < list.size(); i++)
		{
			RoomInfo r = (RoomInfo)list.elementAt(i);
			int j = listRoom.size();
			while (j > 0 && isBefore(r, (RoomInfo)listRoom.elementAt(j - 1)))
			{
				j--;
			}
			listRoom.insertElementAt(r, j);
		}
		MsgPopup.end();
		if (Canvas.currentScreen != this)
		{
			show();
		}
	}

	private static bool isBefore(RoomInfo a, RoomInfo b)
	{
		if (a.isPlay != b.isPlay)
		{
			return !a.isPlay;
		}
		return a.IDBoard < b.IDBoard;
	}

	public void joinRoom(RoomInfo room, string pass)
	{
		WaitingRoomScr.InfoCurRoom = room;
		ReconnectInfo.InfoWaitingRoom = room;
		ReconnectInfo.JoinParkPass = pass;
		ParkService.gI().doJoindDanceRoom(room.IDRoom, room.IDBoard, pass, Vector3.zero);
		MsgPopup.startWaiting();
	}

	public void onCreateRoom(RoomInfo room)
	{
		joinRoom(room, CreateRoomPopUp.rememPass);
	}

	public void onRoomArena(RoomInfo room)
	{
		joinRoom(room, string.Empty);
	}

	public override void updateKey()
	{
		if (!tap(70))
		{
			return;
		}
		int i = boxAt(listRoom.size(), 20, 80, 0, 34, Canvas.w - 40, 32);
		if (Canvas.isPoint(Canvas.w - 440, Canvas.h - 90, 200, 70))
		{
			CreateRoomPopUp.gI().show();
		}
		else if (Canvas.isPoint(Canvas.w - 220, Canvas.h - 90, 200, 70))
		{
			DanceService.gI().getListRoom();
		}
		else if (Canvas.isPoint(Canvas.w - 660, Canvas.h - 90, 200, 70))
		{
			ReplayDanceScr.gI().show();
		}
		else if (i >= 0)
		{
			RoomInfo r = (RoomInfo)listRoom.elementAt(i);
			if (!r.isPass)
			{
				joinRoom(r, string.Empty);
				return;
			}
			TextFieldPopup.gI().start(MyTT.matkhau, new sbyte[] { 10 }, new string[] { MyTT.matkhau }, delegate(string[] s)
			{
				if (s[0] != string.Empty)
				{
					joinRoom(r, s[0]);
				}
			});
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x281838, MyTT.phongcho);
		for (int i = 0; i < listRoom.size() && 80 + i * 34 < Canvas.h - 100; i++)
		{
			RoomInfo r = (RoomInfo)listRoom.elementAt(i);
			string mode = (r.DanceMode >= 0 && r.DanceMode < 3) ? WaitingRoomScr.modeNhay[r.DanceMode] : string.Empty;
			int players = (r.arrPlayer != null) ? r.arrPlayer.Length : 0;
			Canvas.normal21.drawString(g, r.IDBoard + ". " + r.name + " (" + r.nameOwner + ")  " + mode + "  " + players + (r.isPass ? "  [" + MyTT.matkhau + "]" : string.Empty) + (r.isPlay ? "  ..." : string.Empty), 30, 80 + i * 34, 0);
		}
		Canvas.iPaint.paintButton(g, Canvas.w - 340, Canvas.h - 90, 0, "+ " + MyTT.phong);
		Canvas.iPaint.paintButton(g, Canvas.w - 120, Canvas.h - 90, 0, MyTT.danhsach);
		Canvas.iPaint.paintButton(g, Canvas.w - 560, Canvas.h - 90, 0, MyTT.DaLuuVanNhay);
	}
}
