/// <summary>
/// Dance room requests, in GlobalService's style, each under the command of its reply (room list
/// 100, arena 106, state 65, loaded 66, couple invite 76, finish 69). The key record has no reply
/// of its own and uses 68.
/// </summary>
public class DanceService : Cmd_Message
{
	protected static DanceService instance;

	public static DanceService gI()
	{
		if (instance == null)
		{
			instance = new DanceService();
		}
		return instance;
	}

	public void getListRoom()
	{
		init(100);
		send();
	}

	public void doQuickPlayArena()
	{
		init(106);
		send();
	}

	public void doLoaded(sbyte type)
	{
		init(66);
		writeByte(type);
		send();
	}

	public void doState(sbyte state, short index)
	{
		init(65);
		writeByte(state);
		writeShort(index);
		send();
	}

	/// <summary>
	/// doState with the touch result of each bubble of the step (count 0 for none).
	/// </summary>
	public void doStateBubble(sbyte state, short index, BubbleInfo[] listBubble)
	{
		init(65);
		writeByte(state);
		writeShort(index);
		int count = (listBubble == null) ? 0 : listBubble.Length;
		writeByte(count);
		for (int i = 0; i < count; i++)
		{
			writeByte(listBubble[i].touchResult);
		}
		send();
	}

	public void inviteDance(int idUser)
	{
		init(76);
		writeByte(1);
		writeInt(idUser);
		send();
	}

	public void sendRecordKey(int indexAnim)
	{
		init(68);
		writeShort(indexAnim);
		send();
	}

	/// <summary>
	/// The main character's recorded keys (ReplayDanceScr.RecordKeyMain), sent when the round ends.
	/// </summary>
	public void sendRecordDance(MyVector listKey, int danceStyle)
	{
		init(69);
		writeByte(danceStyle);
		writeShort(listKey.size());
		for (int i = 0; i < listKey.size(); i++)
		{
			ReplayDanceScr.RecordKeyMain key = (ReplayDanceScr.RecordKeyMain)listKey.elementAt(i);
			writeInt(key.timeKey);
			writeByte(key.keyState);
			writeShort(key.x);
			writeShort(key.y);
			writeByte(key.fingerId);
			writeByte(key.dir);
		}
		send();
	}
}
