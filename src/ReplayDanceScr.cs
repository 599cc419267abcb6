/*
 * A RecordDance is filled through its add methods while a round plays, and write then serializes
 * it field by field for saveRecordDance. show calls read on each stored index to parse the same
 * layout back, and a tap hands the record to DanceScr.startReplay. RecordCouple, RecordKeyMain,
 * RecordKey and RecordAction are the entries a record holds; RecordCouple writes and reads its own
 * part of the stream. RecordKeyCurrent is a separate static list that addResutMainCharBubble also
 * feeds and that is cleared per step or all at once. write and read use one fixed order and fixed
 * widths, so a change to either must be matched in the other.
 */
using UnityEngine;

/// <summary>
/// Saved dance rounds. A RecordDance holds what a round needs to be played again: the dance data
/// and START_DANCE message, the dancers and their clothes, each dancer's results, the local
/// player's keys and touches (by music sample), the others' actions and the couple changes.
/// saveRecordDance keeps it in RMS as "replayDance" + n, n counting up in "replayDanceNum".
/// The screen lists the saved rounds (read back from RMS when shown); a tap replays one.
/// </summary>
public class ReplayDanceScr : BackScr
{
	public static ReplayDanceScr me;

	public MyVector listRecord = new MyVector();

	public static ReplayDanceScr gI()
	{
		if (me == null)
		{
			me = new ReplayDanceScr();
		}
		return me;
	}

	/// <summary>
	/// Gives 0 when "replayDanceNum" is missing or is not a number; int.TryParse leaves count at 0
	/// on failure.
	/// </summary>
	private static int numRecord()
	{
		int count = 0;
		string saved = RMS.loadRMSString("replayDanceNum");
		if (saved != null)
		{
			int.TryParse(saved, out count);
		}
		return count;
	}

	public override void show()
	{
		keepLast();
		listRecord = new MyVector();
		// Indexes whose record can't be loaded are skipped. A listRecord position can therefore
		// differ from the "replayDance" number it came from.
		for (int i = 0; i < numRecord(); i++)
		{
			sbyte[] data = RMS.loadRMS("replayDance" + i);
			if (data != null)
			{
				RecordDance record = new RecordDance();
				record.read(new DataInputStream(data));
				listRecord.addElement(record);
			}
		}
		base.show();
	}

	public override void updateKey()
	{
		if (!tap(70))
		{
			return;
		}
		// Rows are 64 pixels apart from y 80, the same spacing paint uses.
		int i = boxAt(listRecord.size(), 20, 80, 0, 64, Canvas.w - 40, 60);
		if (i >= 0)
		{
			DanceScr.gI().startReplay((RecordDance)listRecord.elementAt(i));
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x281838, MyTT.DaLuuVanNhay);
		// Rows stop before Canvas.h - 60. With Canvas.h 720, rows 0 to 9 (y 80 to 656) are drawn.
		for (int i = 0; i < listRecord.size() && 80 + i * 64 < Canvas.h - 60; i++)
		{
			RecordDance r = (RecordDance)listRecord.elementAt(i);
			Canvas.normal21.drawString(g, r.musicName, 30, 80 + i * 64, 0);
			Canvas.normal21.drawString(g, r.name, 30, 108 + i * 64, 0);
		}
	}

	public void saveRecordDance(RecordDance record)
	{
		// The new record takes the next free index, and the count is raised right after.
		// RMS.loadRMS looks at saves still pending first, so numRecord sees the new count even
		// before RMS.update writes it to disk.
		int index = numRecord();
		DataOutputStream dos = new DataOutputStream();
		record.write(dos);
		RMS.saveRMS("replayDance" + index, dos.getData());
		RMS.saveRMSString("replayDanceNum", (index + 1).ToString());
	}

	public class RecordDance
	{
		public string name = string.Empty;

		public string musicName = string.Empty;

		public byte level;

		public short idM;

		/// <summary>
		/// The dance data block. It is written with its length, 0 when null, so reading back a null
		/// gives an empty array.
		/// </summary>
		public byte[] arr;

		/// <summary>
		/// Stored as its command and the bytes msg.getDataReader returns. read always builds a new
		/// Message from them, with command 0 and no bytes when none was saved.
		/// </summary>
		public Message msg;

		public int danceMapIndex;

		public int waitMapIndex;

		public bool isBeachMap;

		public int DanceStyle;

		/// <summary>
		/// idUser, genderUser, nameUser, listPart and listResut are parallel per dancer. write
		/// walks idUser.Length and indexes the others at the same position, so they must be at
		/// least as long.
		/// </summary>
		public int[] idUser = new int[0];

		public sbyte[] genderUser = new sbyte[0];

		public string[] nameUser = new string[0];

		// Per dancer: the part ids worn (short).
		public MyVector[] listPart = new MyVector[0];

		// Per dancer: the RecordKey results the server sent.
		public MyVector[] listResut = new MyVector[0];

		public MyVector listKeyMainChar = new MyVector();

		public MyVector listCapcha = new MyVector();

		public MyVector listRecordAction = new MyVector();

		public MyVector listCoupleInfo = new MyVector();

		public ParkMessageHandler.DetailDanceInfo[] finishDetail;

		public string infoFinish = string.Empty;

		private static RecordKeyMain newKey(int timeKey, sbyte keyState, int x, int y, int fingerId, int anim, int result, int dir, int pos)
		{
			RecordKeyMain key = new RecordKeyMain();
			key.timeKey = timeKey;
			key.keyState = keyState;
			key.x = x;
			key.y = y;
			key.fingerId = fingerId;
			key.anim = anim;
			key.result = result;
			key.dir = dir;
			key.pos = pos;
			return key;
		}

		/// <summary>
		/// A key press or touch of the local player; it is also kept for the step's key report.
		/// </summary>
		public void addResutMainCharBubble(int timeKey, sbyte keyState, int x, int y, int fingerId, int anim, int result, int dir, int pos)
		{
			RecordKeyMain key = newKey(timeKey, keyState, x, y, fingerId, anim, result, dir, pos);
			// The same key object goes into this round and into RecordKeyCurrent. Clearing the
			// current list after a step's report does not remove it from the round.
			listKeyMainChar.addElement(key);
			RecordKeyCurrent.addRecord(key);
		}

		public void addCapchaInfo(int timeKey, sbyte keyState, int x, int y, int fingerId, int anim, int result, int dir, int pos)
		{
			listCapcha.addElement(newKey(timeKey, keyState, x, y, fingerId, anim, result, dir, pos));
		}

		/// <summary>
		/// The result goes to the first dancer slot with this id. It is dropped when no slot
		/// matches or that slot's list is null.
		/// </summary>
		public void addResut(int idUser, sbyte state, short nhip, int score, short numPerfect, int scoreHeart, short idBonusImg, short numberBonus, sbyte typeBonus)
		{
			for (int i = 0; i < this.idUser.Length; i++)
			{
				if (this.idUser[i] == idUser && listResut[i] != null)
				{
					RecordKey key = new RecordKey();
					key.IDuser = idUser;
					key.State = state;
					key.Key = nhip;
					key.score = score;
					key.numPerfect = numPerfect;
					key.scoreHeart = scoreHeart;
					key.idBonusImg = idBonusImg;
					key.numberBonus = numberBonus;
					key.typeBonus = typeBonus;
					listResut[i].addElement(key);
					return;
				}
			}
		}

		public void addResutFinish(ParkMessageHandler.DetailDanceInfo[] detail, string info)
		{
			finishDetail = detail;
			infoFinish = info;
		}

		public void addRecordAction(int IDuser, int timeKey, short action)
		{
			RecordAction rec = new RecordAction();
			rec.IDUser = IDuser;
			rec.timeKey = timeKey;
			rec.action = action;
			listRecordAction.addElement(rec);
		}

		/// <summary>
		/// Kept as the action -99, which the replay turns back into the player leaving.
		/// </summary>
		public void addPlayerLeave(int IDuser, int timeKey)
		{
			addRecordAction(IDuser, timeKey, -99);
		}

		public void addResutCouple(RecordCouple couple)
		{
			listCoupleInfo.addElement(couple);
		}

		public void write(DataOutputStream dos)
		{
			dos.writeUTF(name);
			dos.writeUTF(musicName);
			dos.writeShort(idM);
			dos.writeByte(level);
			dos.writeInt(danceMapIndex);
			dos.writeInt(waitMapIndex);
			dos.writeBoolean(isBeachMap);
			dos.writeByte(DanceStyle);
			dos.writeInt(arr == null ? 0 : arr.Length);
			if (arr != null)
			{
				dos.write(arr);
			}
			byte[] data = msg == null ? new byte[0] : mSystem.convetToByte(msg.getDataReader());
			dos.writeInt(msg == null ? 0 : msg.command);
			dos.writeInt(data.Length);
			dos.write(data);
			// The dancer count and, further on, the couple and finish counts are written as single
			// bytes. Key and action counts are ints, and part and result counts are shorts.
			dos.writeByte(idUser.Length);
			for (int i = 0; i < idUser.Length; i++)
			{
				dos.writeInt(idUser[i]);
				dos.writeByte(genderUser[i]);
				dos.writeUTF(nameUser[i] == null ? string.Empty : nameUser[i]);
				// A null part or result list is written as empty, so read gives an empty MyVector
				// rather than null.
				MyVector parts = listPart[i] == null ? new MyVector() : listPart[i];
				dos.writeShort(parts.size());
				for (int j = 0; j < parts.size(); j++)
				{
					// The cast unboxes, so every element must be a boxed short. Any other boxed
					// type makes the cast throw.
					dos.writeShort((short)parts.elementAt(j));
				}
				MyVector results = listResut[i] == null ? new MyVector() : listResut[i];
				dos.writeShort(results.size());
				for (int j = 0; j < results.size(); j++)
				{
					RecordKey k = (RecordKey)results.elementAt(j);
					dos.writeInt(k.IDuser);
					dos.writeByte(k.State);
					dos.writeShort(k.Key);
					dos.writeInt(k.score);
					dos.writeShort(k.numPerfect);
					dos.writeInt(k.scoreHeart);
					dos.writeShort(k.idBonusImg);
					dos.writeShort(k.numberBonus);
					dos.writeByte(k.typeBonus);
				}
			}
			dos.writeInt(listKeyMainChar.size());
			for (int i = 0; i < listKeyMainChar.size(); i++)
			{
				RecordKeyMain k = (RecordKeyMain)listKeyMainChar.elementAt(i);
				dos.writeInt(k.timeKey);
				dos.writeByte(k.keyState);
				// x, y, anim and pos are written as shorts, and result and dir as single bytes.
				// Values outside those widths are cut to their low bits.
				dos.writeShort(k.x);
				dos.writeShort(k.y);
				dos.writeInt(k.fingerId);
				dos.writeShort(k.anim);
				dos.writeByte(k.result);
				dos.writeByte(k.dir);
				dos.writeShort(k.pos);
			}
			dos.writeInt(listRecordAction.size());
			for (int i = 0; i < listRecordAction.size(); i++)
			{
				RecordAction a = (RecordAction)listRecordAction.elementAt(i);
				dos.writeInt(a.IDUser);
				dos.writeInt(a.timeKey);
				dos.writeShort(a.action);
			}
			dos.writeByte(listCoupleInfo.size());
			for (int i = 0; i < listCoupleInfo.size(); i++)
			{
				((RecordCouple)listCoupleInfo.elementAt(i)).write(dos);
			}
			dos.writeByte(finishDetail == null ? 0 : finishDetail.Length);
			for (int i = 0; finishDetail != null && i < finishDetail.Length; i++)
			{
				ParkMessageHandler.DetailDanceInfo d = finishDetail[i];
				dos.writeInt(d.idUser);
				dos.writeInt(d.price);
				dos.writeInt(d.exp);
				dos.writeInt(d.xu);
				dos.writeInt(d.tropy);
				dos.writeByte(d.rankReputation);
				dos.writeShort(d.perfect);
				dos.writeShort(d.good);
				dos.writeShort(d.bad);
				dos.writeShort(d.miss);
				dos.writeShort(d.combo);
				dos.writeInt(d.scoreHeart);
			}
			dos.writeUTF(infoFinish == null ? string.Empty : infoFinish);
		}

		private static RecordKeyMain readKey(DataInputStream dis)
		{
			// C# evaluates arguments left to right, so the fields are read in exactly the order
			// write put them: time, state, x, y, finger, anim, result, dir, pos.
			return newKey(dis.readInt(), dis.readByte(), dis.readShort(), dis.readShort(), dis.readInt(), dis.readShort(), dis.readByte(), dis.readByte(), dis.readShort());
		}

		/// <summary>Reads back what write wrote.</summary>
		public void read(DataInputStream dis)
		{
			name = dis.readUTF();
			musicName = dis.readUTF();
			idM = dis.readShort();
			// readByte gives a signed byte, and the unchecked cast restores 0 to 255. For example,
			// level 200 is stored as 0xC8, read as -56 and cast back to 200.
			level = (byte)dis.readByte();
			danceMapIndex = dis.readInt();
			waitMapIndex = dis.readInt();
			isBeachMap = dis.readBoolean();
			// DanceStyle keeps the signed value, so a style above 127 comes back negative.
			DanceStyle = dis.readByte();
			sbyte[] data = new sbyte[dis.readInt()];
			dis.read(ref data);
			arr = mSystem.convetToByte(data);
			int command = dis.readInt();
			data = new sbyte[dis.readInt()];
			dis.read(ref data);
			msg = new Message(command, data);
			// The same single-byte count write produced sizes all five per-dancer arrays.
			int n = dis.readByte();
			idUser = new int[n];
			genderUser = new sbyte[n];
			nameUser = new string[n];
			listPart = new MyVector[n];
			listResut = new MyVector[n];
			for (int i = 0; i < n; i++)
			{
				idUser[i] = dis.readInt();
				genderUser[i] = dis.readByte();
				nameUser[i] = dis.readUTF();
				listPart[i] = new MyVector();
				// Each count loop runs down from the stored size, and a count of 0 reads nothing.
				for (int j = dis.readShort(); j > 0; j--)
				{
					listPart[i].addElement(dis.readShort());
				}
				listResut[i] = new MyVector();
				for (int j = dis.readShort(); j > 0; j--)
				{
					RecordKey k = new RecordKey();
					k.IDuser = dis.readInt();
					k.State = dis.readByte();
					k.Key = dis.readShort();
					k.score = dis.readInt();
					k.numPerfect = dis.readShort();
					k.scoreHeart = dis.readInt();
					k.idBonusImg = dis.readShort();
					k.numberBonus = dis.readShort();
					k.typeBonus = dis.readByte();
					listResut[i].addElement(k);
				}
			}
			for (int j = dis.readInt(); j > 0; j--)
			{
				listKeyMainChar.addElement(readKey(dis));
			}
			for (int j = dis.readInt(); j > 0; j--)
			{
				// Rebuilt through addRecordAction. Its three arguments are read in order: user id,
				// time, action.
				addRecordAction(dis.readInt(), dis.readInt(), dis.readShort());
			}
			for (int j = dis.readByte(); j > 0; j--)
			{
				RecordCouple couple = new RecordCouple();
				couple.read(dis);
				listCoupleInfo.addElement(couple);
			}
			// After read, finishDetail is never null, though it may be empty. Before a first write
			// it can still be null.
			finishDetail = new ParkMessageHandler.DetailDanceInfo[dis.readByte()];
			for (int i = 0; i < finishDetail.Length; i++)
			{
				ParkMessageHandler.DetailDanceInfo d = new ParkMessageHandler.DetailDanceInfo();
				d.idUser = dis.readInt();
				d.price = dis.readInt();
				d.exp = dis.readInt();
				d.xu = dis.readInt();
				d.tropy = dis.readInt();
				d.rankReputation = dis.readByte();
				d.perfect = dis.readShort();
				d.good = dis.readShort();
				d.bad = dis.readShort();
				d.miss = dis.readShort();
				d.combo = dis.readShort();
				d.scoreHeart = dis.readInt();
				finishDetail[i] = d;
			}
			infoFinish = dis.readUTF();
		}
	}

	/// <summary>
	/// A couple change: the invites (x from, y to) made before it, the new pairs and their hearts.
	/// </summary>
	public class RecordCouple
	{
		public MyVector idInviteDance = new MyVector();

		public int[] idCoupleChange = new int[0];

		public int[] heartScore = new int[0];

		public void addInviteDance(Vector2 invite)
		{
			idInviteDance.addElement(invite);
		}

		/// <summary>
		/// Plays the recorded invite index again on the dance screen, or all of them for -1.
		/// </summary>
		public void doInviteDance(int index)
		{
			// With index -1 every stored invite is replayed in order. Otherwise only the one at
			// that index is, and an index out of range replays nothing.
			for (int i = 0; i < idInviteDance.size(); i++)
			{
				if (index == -1 || index == i)
				{
					Vector2 v = (Vector2)idInviteDance.elementAt(i);
					DanceScr.gI().onInviteDance((int)v.x, (int)v.y);
				}
			}
		}

		public void write(DataOutputStream dos)
		{
			dos.writeShort(idInviteDance.size());
			for (int i = 0; i < idInviteDance.size(); i++)
			{
				Vector2 v = (Vector2)idInviteDance.elementAt(i);
				dos.writeInt((int)v.x);
				dos.writeInt((int)v.y);
			}
			// The pair count and the heart count are single bytes, and each value is an int.
			dos.writeByte(idCoupleChange.Length);
			for (int i = 0; i < idCoupleChange.Length; i++)
			{
				dos.writeInt(idCoupleChange[i]);
			}
			dos.writeByte(heartScore.Length);
			for (int i = 0; i < heartScore.Length; i++)
			{
				dos.writeInt(heartScore[i]);
			}
		}

		public void read(DataInputStream dis)
		{
			for (int i = dis.readShort(); i > 0; i--)
			{
				addInviteDance(new Vector2(dis.readInt(), dis.readInt()));
			}
			idCoupleChange = new int[dis.readByte()];
			for (int i = 0; i < idCoupleChange.Length; i++)
			{
				idCoupleChange[i] = dis.readInt();
			}
			heartScore = new int[dis.readByte()];
			for (int i = 0; i < heartScore.Length; i++)
			{
				heartScore[i] = dis.readInt();
			}
		}
	}

	/// <summary>
	/// A key press or touch of the local player. keyState: 0..4 the buttons (0 enter), 10 move,
	/// 11 down, 12 up, 13 tap, 14 hold and 15 swipe results. timeKey is the music sample.
	/// </summary>
	public class RecordKeyMain
	{
		public int timeKey;

		public sbyte keyState;

		public int x;

		public int y;

		public int fingerId;

		public int anim;

		public int result;

		public int dir;

		public int pos;
	}

	/// <summary>
	/// A result the server sent for a dancer (onState).
	/// </summary>
	public class RecordKey
	{
		public int IDuser;

		public sbyte State;

		public short Key;

		public int score;

		public short numPerfect;

		public int scoreHeart;

		public short idBonusImg;

		public short numberBonus;

		public sbyte typeBonus;
	}

	/// <summary>
	/// Another dancer's action at music sample timeKey; -99 means the dancer left.
	/// </summary>
	public class RecordAction
	{
		public int IDUser;

		public int timeKey;

		public short action;
	}

	/// <summary>
	/// The local player's keys of the steps not reported yet, for the server's key check.
	/// </summary>
	public class RecordKeyCurrent
	{
		/// <summary>
		/// Static and shared across rounds; addRecord appends to it and the two clear methods empty
		/// it.
		/// </summary>
		public static MyVector listRecord = new MyVector();

		public static void addRecord(RecordKeyMain key)
		{
			listRecord.addElement(key);
		}

		public static void clearRecord(int anim)
		{
			// Walks backward so that removing an entry does not skip the one after it. Every key
			// of that anim is removed, not just the first.
			for (int i = listRecord.size() - 1; i >= 0; i--)
			{
				if (((RecordKeyMain)listRecord.elementAt(i)).anim == anim)
				{
					listRecord.removeElementAt(i);
				}
			}
		}

		public static void clearAllRecord()
		{
			listRecord.removeAllElements();
		}
	}
}
