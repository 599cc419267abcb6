/*
 * Holds static state and entry points for rejoining after a connection loss. checkReconnect sends
 * the player back to their own home and refreshes the top music and friend list. ReJoinPark marks
 * a reconnect and requests handler 1. doJoinPack later uses the stored JoinPark fields and then
 * clears the room and handler.
 */
using UnityEngine;

public class ReconnectInfo
{
	public static bool isJoinReconnect = false;

	public static int JoinHandler = 0;

	public static int JoinParkRoom = 0;

	public static int JoinParkBoard = 0;

	public static string JoinParkPass = string.Empty;

	public static Vector3 JoinParkPos = Vector3.zero;

	public static int TimeDisconnect = 0;

	public static RoomInfo InfoWaitingRoom;

	public static void checkReconnect()
	{
		// Canvas.avatar must already be set.
		ReJoinHome(Canvas.avatar.ID);
		GlobalService.gI().getTopMusic();
		ParkService.gI().requestFriendList();
	}

	public static void ReJoinHome(int IDUser)
	{
		Out.Log("doGoHome " + IDUser);
		MiniMapScr.gI().isJoin = false;
		GlobalService.gI().doGetHandler(2);
		// Own home passes 1 to getInfoHouse and a guest visit passes 0.
		FarmService.gI().getInfoHouse(1, IDUser);
		MsgPopup.startWaiting();
		// Clearing these drops any pending park rejoin.
		JoinParkRoom = 0;
		JoinHandler = 0;
	}

	public static void ReJoinHomeGuest(int IDUser)
	{
		Out.Log("doGoHomeGuest " + IDUser);
		MiniMapScr.gI().isJoin = false;
		Load.isBusMap = false;
		MiniMapScr.isFromMiniMap = false;
		GlobalService.gI().doGetHandler(2);
		FarmService.gI().getInfoHouse(0, IDUser);
		MsgPopup.startWaiting();
		JoinParkRoom = 0;
		JoinHandler = 0;
	}

	public static void ReJoinPark()
	{
		Out.Log("ReJoinPark!");
		isJoinReconnect = true;
		MiniMapScr.gI().isJoin = false;
		Load.isBusMap = false;
		MiniMapScr.isFromMiniMap = false;
		GlobalService.gI().doGetHandler(1);
		MsgPopup.startWaiting();
	}

	public static void doJoinPack()
	{
		// Rooms numbered 100 or higher with saved waiting-room info take the dance-room join with
		// its password; all others take the plain join.
		if (JoinParkRoom >= 100 && InfoWaitingRoom != null)
		{
			// The owner ID is read from the current room before InfoCurRoom is replaced, so these
			// two lines must stay in this order.
			WaitingRoomScr.gI().IDOwner = WaitingRoomScr.InfoCurRoom.IDOwner;
			WaitingRoomScr.InfoCurRoom = InfoWaitingRoom;
			ParkService.gI().doJoindDanceRoom(JoinParkRoom, JoinParkBoard, JoinParkPass, JoinParkPos);
		}
		else
		{
			ParkService.gI().doJoin(JoinParkRoom, JoinParkBoard, JoinParkPos);
		}
		JoinParkRoom = 0;
		JoinHandler = 0;
	}
}
