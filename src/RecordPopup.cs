using UnityEngine;

/// <summary>
/// Voice chat recorder: a tap starts recording from the device's microphone, a second tap (or 10
/// seconds) stops it and sends the recording (GlobalService.sendDataChatVoice, 8 kHz signed 8-bit
/// samples); a tap outside while idle closes it. serverChatVoice says the server offers voice
/// chat, isEnableVoice that voices play.
/// </summary>
public class RecordPopup : Popup
{
	public static RecordPopup me;

	public static bool serverChatVoice;

	public static bool isEnableVoice = true;

	public const int FREQUENCY = 8000;

	public const float MAX_TIME = 10f;

	public sbyte type;

	public int idUser;

	public string name = string.Empty;

	public bool isRecord;

	public bool isDone;

	public float timeRecord;

	/// <summary>The recording's samples, as sent.</summary>
	public sbyte[] data = new sbyte[0];

	/// <summary>The microphone's clip while recording.</summary>
	public AudioClip clip;

	public static RecordPopup gI()
	{
		if (me == null)
		{
			me = new RecordPopup();
		}
		return me;
	}

	public void startRecord(int type, int idUser, string name)
	{
		this.type = (sbyte)type;
		this.idUser = idUser;
		this.name = name;
		isRecord = isDone = false;
		timeRecord = 0f;
		data = new sbyte[0];
		show();
	}

	public void stopRecord()
	{
		isRecord = false;
		isDone = true;
		Microphone.End(null);
		float[] samples = new float[Mathf.Min(clip.samples, (int)(timeRecord * FREQUENCY))];
		clip.GetData(samples, 0);
		data = new sbyte[samples.Length];
		for (int i = 0; i < samples.Length; i++)
		{
			data[i] = (sbyte)(samples[i] * 127f);
		}
		GlobalService.gI().sendDataChatVoice(type, idUser, FREQUENCY, (short)Mathf.CeilToInt(timeRecord), data);
	}

	public override void update()
	{
		if (isRecord)
		{
			timeRecord += Time.deltaTime;
			if (timeRecord >= MAX_TIME)
			{
				stopRecord();
			}
		}
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		if (!Canvas.isPoint(Canvas.w / 2 - 150, Canvas.h / 2 - 100, 300, 200) || isDone)
		{
			if (!isRecord)
			{
				close();
			}
		}
		else if (isRecord)
		{
			stopRecord();
		}
		else
		{
			isRecord = true;
			timeRecord = 0f;
			clip = Microphone.Start(null, false, (int)MAX_TIME, FREQUENCY);
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 150, Canvas.h / 2 - 100, 300, 200);
		Canvas.text32.drawString(g, MyTT.Chatvoice, Canvas.w / 2, Canvas.h / 2 - 85, 2);
		string state = isDone ? MyTT.DaGhiAm : (isRecord ? MyTT.DangGhiAm + " " + (int)timeRecord + "s" : MyTT.Sansang);
		Canvas.normal25.drawString(g, state, Canvas.w / 2, Canvas.h / 2, 2);
	}
}
