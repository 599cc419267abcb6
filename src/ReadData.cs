using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a dance's data. Loading takes the dance block of START_DANCE and the rest of its message
/// (big-endian, as DataInputStream):
///   block: short bpm, short offset (ms), short key123go (the countdown step), short steps, then
///     per step: short clip id, byte beats, short IDmodel, byte numberOfKey, byte flags
///     (1 finish key, 2 couple change, 4 end of the couple change);
///   message rest, per step while bytes remain: byte encryKey, byte n + n key codes, short cap_ID
///     (-1 none; else byte cap_Pos, short cap_ID_Pass, byte cap_Dir), byte n + n bubbles of
///     (byte type, short x, short y, byte dir, short start ms, short length ms).
/// GetLyric and GetCamera read UTF-8 text, one entry a line: "start|end|text" and
/// "start|cameraID", times in seconds.
/// </summary>
public class ReadData
{
	public int tempo;

	public float offset;

	public short key123go;

	public MyVector lyricList = new MyVector();

	public MyVector timeStart = new MyVector();

	public MyVector timeEnd = new MyVector();

	public List<AnimateClip> Loading(byte[] arr, Message msg)
	{
		List<AnimateClip> list = new List<AnimateClip>();
		DataInputStream dis = new DataInputStream(mSystem.convertToSbyte(arr));
		tempo = dis.readShort();
		offset = dis.readShort() / 1000f;
		key123go = dis.readShort();
		short steps = dis.readShort();
		for (int i = 0; i < steps; i++)
		{
			AnimateClip clip = new AnimateClip();
			clip.id = dis.readShort();
			clip.beat = dis.readByte();
			clip.IDmodel = dis.readShort();
			clip.numberOfKey = dis.readByte();
			sbyte flags = dis.readByte();
			clip.isKeyFn = (flags & 1) != 0;
			clip.isKeyChangeCouble = (flags & 2) != 0;
			clip.isKeyEndChangeCouble = (flags & 4) != 0;
			list.Add(clip);
		}
		DataInputStream r = msg == null ? null : msg.reader();
		for (int i = 0; i < list.Count && r != null && r.available() > 0; i++)
		{
			AnimateClip clip = list[i];
			clip.encryKey = r.readByte();
			clip.keyboard = new sbyte[r.readByte()];
			for (int j = 0; j < clip.keyboard.Length; j++)
			{
				clip.keyboard[j] = r.readByte();
			}
			clip.cap_ID = r.readShort();
			if (clip.cap_ID != -1)
			{
				clip.cap_Pos = r.readByte();
				clip.cap_ID_Pass = r.readShort();
				clip.cap_Dir = r.readByte();
			}
			sbyte numBubble = r.readByte();
			if (numBubble > 0)
			{
				clip.listBubble = new BubbleInfo[numBubble];
				for (int j = 0; j < numBubble; j++)
				{
					BubbleInfo bub = new BubbleInfo();
					bub.type = r.readByte();
					bub.x = r.readShort();
					bub.y = r.readShort();
					bub.dir = r.readByte();
					bub.timeStart = r.readShort() / 1000f;
					bub.timeEnd = r.readShort() / 1000f;
					clip.listBubble[j] = bub;
				}
			}
		}
		return list;
	}

	public ReadData GetLyric(byte[] data)
	{
		foreach (string[] part in split(data, 3))
		{
			// Kept as floats: DanceScr reads them back with float.Parse(ToString()) in one culture.
			timeStart.addElement(float.Parse(part[0], CultureInfo.InvariantCulture));
			timeEnd.addElement(float.Parse(part[1], CultureInfo.InvariantCulture));
			lyricList.addElement(part[2]);
		}
		// No line is no lyric: DanceScr.paintLyrics reads the last line of any lyric it has.
		return lyricList.size() > 0 ? this : null;
	}

	public MyVector GetCamera(byte[] data)
	{
		MyVector list = new MyVector();
		foreach (string[] part in split(data, 2))
		{
			CameraInfo cam = new CameraInfo();
			cam.timeStart = float.Parse(part[0], CultureInfo.InvariantCulture);
			cam.cameraID = int.Parse(part[1]);
			list.addElement(cam);
		}
		return list;
	}

	// Lines of at least n fields separated by '|'; the last field keeps any further '|'.
	private static List<string[]> split(byte[] data, int n)
	{
		List<string[]> list = new List<string[]>();
		string[] lines = System.Text.Encoding.UTF8.GetString(data).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] part = lines[i].TrimEnd('\r').Split(new char[] { '|' }, n);
			if (part.Length == n)
			{
				list.Add(part);
			}
		}
		return list;
	}
}
