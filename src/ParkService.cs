using UnityEngine;

/// <summary>
/// Park requests, in GlobalService's style. Each request uses the command of the reply it asks
/// for (join 50, move 54, action 57, set action 59, hit 61, interaction 72, dynamic object 73,
/// play-action invite 79, wedding 81, friends -18/-21, gift -43, profile -37, inventory -35,
/// emulator check -58). Positions go as shorts, truncated like GlobalService's.
/// </summary>
public class ParkService : Cmd_Message
{
	protected static ParkService instance;

	public static ParkService gI()
	{
		if (instance == null)
		{
			instance = new ParkService();
		}
		return instance;
	}

	private void writePos(Vector3 pos)
	{
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		writeShort((short)pos.z);
	}

	public void doJoin(int roomID, int boardID, Vector3 pos)
	{
		Out.Log("doJoin " + roomID + " " + boardID);
		init(50);
		writeShort(roomID);
		writeShort(boardID);
		writePos(pos);
		send();
	}

	/// <summary>
	/// A join of a dance room: the join with the room's password after it.
	/// </summary>
	public void doJoindDanceRoom(int roomID, int boardID, string pass, Vector3 pos)
	{
		Out.Log("doJoindDanceRoom " + roomID + " " + boardID);
		init(50);
		writeShort(roomID);
		writeShort(boardID);
		writePos(pos);
		writeUTF(pass);
		send();
	}

	public void changeArea(int roomID)
	{
		init(60);
		writeShort(roomID);
		send();
	}

	/// <summary>
	/// direct and angle are -1 when not given.
	/// </summary>
	public void doMove(Vector3 pos, int direct = -1, float angle = -1f)
	{
		init(54);
		writePos(pos);
		writeByte(direct);
		writeShort((short)angle);
		send();
	}

	public void doAction(short action, short idModel)
	{
		init(57);
		writeShort(action);
		writeShort(idModel);
		send();
	}

	public void setAction(short idChair, short indexChair, float direct, Vector2 pos)
	{
		init(59);
		writeShort(idChair);
		writeShort(indexChair);
		writeShort((short)direct);
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		send();
	}

	/// <summary>
	/// setAction on an item that goes with a dynamic object, and the invited partner (-1 none).
	/// </summary>
	public void setActionInteract(short idChair, short indexChair, float direct, Vector2 pos, int idObj, int idInvite)
	{
		init(59);
		writeShort(idChair);
		writeShort(indexChair);
		writeShort((short)direct);
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		writeInt(idObj);
		writeInt(idInvite);
		send();
	}

	public void doHitTo(int idTo, short action, Vector3 pos, short angle)
	{
		init(61);
		writeInt(idTo);
		writeShort(action);
		writePos(pos);
		writeShort(angle);
		send();
	}

	public void clearInteract(int idTo)
	{
		init(72);
		writeByte(0);
		writeInt(idTo);
		send();
	}

	public void setInteract(sbyte type, int idTo, short action, Vector3 pos, short angle, sbyte typeMove, short actionTo)
	{
		init(72);
		writeByte(type);
		writeInt(idTo);
		writeShort(action);
		writePos(pos);
		writeShort(angle);
		writeByte(typeMove);
		writeShort(actionTo);
		send();
	}

	/// <summary>
	/// Sub-command 3 of 73 is the catching state.
	/// </summary>
	public void catchDynamicObj(int idObj)
	{
		init(73);
		writeInt(idObj);
		writeByte(3);
		send();
	}

	public void sendInvitePlayAction(int idObj, int idTo, short idChair, short indexChair)
	{
		init(79);
		writeByte(0);
		writeInt(idObj);
		writeInt(idTo);
		writeShort(idChair);
		writeShort(indexChair);
		send();
	}

	public void getInfoWedding(sbyte type)
	{
		init(81);
		writeByte(type);
		send();
	}

	public void acceptInviteToHome(int idUser)
	{
		init(-42);
		writeInt(idUser);
		send();
	}

	public void requestFriendList()
	{
		init(-18);
		send();
	}

	public void requestAddFriend(int idUser)
	{
		init(-21);
		writeInt(idUser);
		send();
	}

	/// <summary>A part given to a player (receiver, part), as the -43 reply names them.</summary>
	public void sendGift(int idReceiver, short idPart)
	{
		init(-43);
		writeInt(idReceiver);
		writeShort(idPart);
		send();
	}

	public void requestProfileAvatar(int idUser)
	{
		init(-37);
		writeInt(idUser);
		send();
	}

	public void openContain(sbyte type)
	{
		init(-35);
		writeByte(type);
		send();
	}

	public void sendCheckEmulator(sbyte type)
	{
		init(-58);
		writeByte(type);
		send();
	}

	/// <summary>
	/// The answer to the server's check 10.
	/// </summary>
	public void sendCheckEmulator2()
	{
		init(-58);
		writeByte(10);
		send();
	}
}
