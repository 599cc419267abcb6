using System;
using UnityEngine;

/// <summary>
/// Voice chat messages received from the server (command -81). The server announces a message
/// (task 2); the player taps it, and its data is asked for and arrives in packets (task 3), then
/// it plays. On the idol stage (map 5) with voice on (RecordPopup.isEnableVoice), each message is
/// fetched and played as it comes. A message is dropped after the time the server set for its
/// kind: chat screen, area or clan (listChatVoiceInfo, in that order).
/// Samples are signed 8-bit mono at the kind's frequency, as RecordPopup sends them.
/// </summary>
public class VoiceRecordManager
{
	public static MyVector listChatVoiceInfo = new MyVector();
	public static MyVector listVoiceRecord = new MyVector();
	public static int TIME_DESTROY_CHATSCREEN = 300;
	public static int TIME_DESTROY_AREA = 300;
	public static int TIME_DESTROY_CLAN = 300;
	public static int currentPlayRecordID = -1;
	private static int IDwaitPlay = -1;
	private static AudioSource source;

	/// <summary>
	/// Called after login: asks for the voice settings (answered by task 1).
	/// </summary>
	public static void init()
	{
		stopPlay();
		listVoiceRecord.removeAllElements();
		IDwaitPlay = -1;
		GlobalService.gI().getInfoChatVoice();
	}

	public static void addChatVoiceInfo(sbyte type, sbyte typeUser, int idAvatar, int id, string name, int idA, string nameA, short idIcon, int sizeData)
	{
		Out.Log("addChatVoiceInfo " + type + " " + id + " from " + idAvatar + " " + name + " size " + sizeData);
		if (sizeData <= 0 || getVoiceRecord(id) != null)
		{
			return;
		}
		VoiceRecord v = new VoiceRecord();
		v.ID = id;
		v.type = type;
		v.IDuser = idAvatar;
		v.sizeData = sizeData;
		v.data = new sbyte[sizeData];
		listVoiceRecord.addElement(v);
		MyScreen.onChatVoicePublic(idAvatar, id, name);
		if (Load.mapCurrent == 5 && RecordPopup.isEnableVoice && (Canvas.avatar == null || idAvatar != Canvas.avatar.ID))
		{
			playVoiceRecord(id);
		}
	}

	/// <summary>
	/// Packets are appended in the order they come; data beyond the announced size is dropped.
	/// </summary>
	public static void addChatVoiceData(int id, short currentPacket, sbyte[] data)
	{
		VoiceRecord v = getVoiceRecord(id);
		if (v == null || data == null)
		{
			return;
		}
		int len = Math.Min(data.Length, v.sizeData - v.countData);
		Array.Copy(data, 0, v.data, v.countData, len);
		v.countData += len;
		if (v.countData >= v.sizeData)
		{
			v.sendGetData = false;
			if (IDwaitPlay == id)
			{
				IDwaitPlay = -1;
				play(v);
			}
		}
	}

	public static void DeleteVoiceRecord(int id)
	{
		VoiceRecord v = getVoiceRecord(id);
		if (v == null)
		{
			return;
		}
		if (currentPlayRecordID == id)
		{
			stopPlay();
		}
		listVoiceRecord.removeElement(v);
	}

	public static VoiceRecord getVoiceRecord(int id)
	{
		for (int i = 0; i < listVoiceRecord.size(); i++)
		{
			VoiceRecord v = (VoiceRecord)listVoiceRecord.elementAt(i);
			if (v.ID == id)
			{
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// Plays a complete message at once; otherwise its data is asked for once and it plays when
	/// the last packet is in. The message playing is stopped first.
	/// </summary>
	public static void playVoiceRecord(int id)
	{
		VoiceRecord v = getVoiceRecord(id);
		if (v == null)
		{
			return;
		}
		stopPlay();
		if (v.countData >= v.sizeData)
		{
			play(v);
			return;
		}
		IDwaitPlay = id;
		if (!v.sendGetData)
		{
			v.sendGetData = true;
			GlobalService.gI().getDataChatVoice(id, v.IDuser);
		}
	}

	/// <summary>
	/// Ages the messages and drops expired ones; clears currentPlayRecordID when playback ends.
	/// </summary>
	public static void update()
	{
		if (currentPlayRecordID != -1 && (source == null || !source.isPlaying))
		{
			currentPlayRecordID = -1;
		}
		for (int i = listVoiceRecord.size() - 1; i >= 0; i--)
		{
			VoiceRecord v = (VoiceRecord)listVoiceRecord.elementAt(i);
			v.timeLive += Time.deltaTime;
			int timeDestroy = v.type == 0 ? TIME_DESTROY_CHATSCREEN : (v.type == 1 ? TIME_DESTROY_AREA : TIME_DESTROY_CLAN);
			if (v.timeLive > timeDestroy && currentPlayRecordID != v.ID)
			{
				listVoiceRecord.removeElementAt(i);
			}
		}
	}

	private static void play(VoiceRecord v)
	{
		int frequency = 8000;
		for (int i = 0; i < listChatVoiceInfo.size(); i++)
		{
			VoiceRecordInfo info = (VoiceRecordInfo)listChatVoiceInfo.elementAt(i);
			if (info.type == v.type && info.frequency > 0)
			{
				frequency = info.frequency;
			}
		}
		float[] samples = new float[v.sizeData];
		for (int i = 0; i < samples.Length; i++)
		{
			samples[i] = v.data[i] / 128f;
		}
		AudioClip clip = AudioClip.Create("voice" + v.ID, samples.Length, 1, frequency, false, false);
		clip.SetData(samples, 0);
		if (source == null)
		{
			source = new GameObject("VoiceRecord").AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.Play();
		currentPlayRecordID = v.ID;
	}

	private static void stopPlay()
	{
		if (source != null && source.isPlaying)
		{
			source.Stop();
		}
		currentPlayRecordID = -1;
	}
}
