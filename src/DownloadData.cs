using System;

/// <summary>
/// The data-download status kept across launches (record "statusDownload": the two completion
/// flags and the new-song list), and the data type codes that GameData's file paths and
/// LoadAssetFromBundle key on. The codes follow GameData.deleteData's cases (1 clothes, -1 anim,
/// -2 music, -3 particle, -4 house model, -5 house icon) and the -8 that Load.loadTextureHouse
/// passes for a particle texture; the other icon and texture kinds fill the free codes between.
/// </summary>
public class DownloadData
{
	public const sbyte TYPE_CLOTHES = 1;
	public const sbyte TYPE_ANIM = -1;
	public const sbyte TYPE_MUSIC_INFO = -2;
	public const sbyte TYPE_PARTICLE = -3;
	public const sbyte TYPE_HOUSE_MODEL = -4;
	public const sbyte TYPE_HOUSE_ICON = -5;
	public const sbyte TYPE_ICON_PARTICLE = -6;
	public const sbyte TYPE_TEX_FACE = -7;
	public const sbyte TYPE_TEX_PAR = -8;
	public const sbyte TYPE_ICON_CLAN = -9;

	public static bool isDownloadNewDataComplete = false;
	public static bool isDownloadFullDataComplete = false;
	/// <summary>IDs (short) of the songs the server lists as new.</summary>
	public static MyVector listMusicNew = new MyVector();

	private const string nameStatus = "statusDownload";
	private static DownloadData me;

	public static DownloadData gI()
	{
		if (me == null)
		{
			me = new DownloadData();
		}
		return me;
	}

	/// <summary>
	/// A missing or unreadable record leaves both downloads unfinished and the new-song list empty.
	/// </summary>
	public void loadStatusDownload()
	{
		isDownloadNewDataComplete = false;
		isDownloadFullDataComplete = false;
		listMusicNew.removeAllElements();
		sbyte[] arr = RMS.loadRMS(nameStatus);
		if (arr == null)
		{
			return;
		}
		try
		{
			DataInputStream dis = new DataInputStream(arr);
			bool newData = dis.readBoolean();
			bool fullData = dis.readBoolean();
			short size = dis.readShort();
			for (int i = 0; i < size; i++)
			{
				listMusicNew.addElement(dis.readShort());
			}
			isDownloadNewDataComplete = newData;
			isDownloadFullDataComplete = fullData;
		}
		catch (Exception)
		{
			listMusicNew.removeAllElements();
			Out.LogError("loadStatusDownload: bad record");
		}
	}

	public void saveStatusDownload()
	{
		DataOutputStream dos = new DataOutputStream();
		dos.writeBoolean(isDownloadNewDataComplete);
		dos.writeBoolean(isDownloadFullDataComplete);
		dos.writeShort((short)listMusicNew.size());
		for (int i = 0; i < listMusicNew.size(); i++)
		{
			dos.writeShort((short)listMusicNew.elementAt(i));
		}
		RMS.saveRMS(nameStatus, dos.toByteArray());
		dos.close();
	}

	public static bool isNewMusic(int IDmusic)
	{
		for (int i = 0; i < listMusicNew.size(); i++)
		{
			if ((short)listMusicNew.elementAt(i) == IDmusic)
			{
				return true;
			}
		}
		return false;
	}
}
