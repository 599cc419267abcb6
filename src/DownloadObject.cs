/// <summary>
/// One file queued in GameData.listDownloadObject. The type is the sub-command the server knows the
/// file by; anims are named by file name, all others by ID. newVersion (and newVersion2, the info
/// version of a song) is what the entry is saved with once its data arrives.
/// </summary>
public class DownloadObject
{
	public const sbyte TYPE_CLOTHES = 1, TYPE_MUSIC = 2, TYPE_PARTICLE = 3, TYPE_ICON_PARTICLE = 5, TYPE_HOUSE_ICON = 9, TYPE_HOUSE_MODEL = 10, TYPE_ANIM = 11, TYPE_ACTION = 12, TYPE_TEX_FACE = 13, TYPE_TEX_PAR = 14, TYPE_MUSIC_INFO = 15, TYPE_ICON_CLAN = 21;

	public sbyte type;
	public short ID;
	public string fileName;
	public short newVersion;
	public short newVersion2;
	public bool isStartDownload;

	public DownloadObject(sbyte type, short ID, short newVersion)
	{
		this.type = type;
		this.ID = ID;
		this.newVersion = newVersion;
	}

	public DownloadObject(sbyte type, string fileName, short newVersion)
	{
		this.type = type;
		this.fileName = fileName;
		this.newVersion = newVersion;
	}

	public DownloadObject(sbyte type, short ID, short newVersion, short newVersion2) : this(type, ID, newVersion)
	{
		this.newVersion2 = newVersion2;
	}

	/// <summary>
	/// Asks the server for the file: clothes by command -26, anims by name, every other type by
	/// its sub-command of -15.
	/// </summary>
	public void startDownload()
	{
		isStartDownload = true;
		if (type == TYPE_CLOTHES)
		{
			GlobalService.gI().getObjectBytes(type, ID);
		}
		else if (type == TYPE_ANIM)
		{
			GlobalService.gI().getAnimData(fileName);
		}
		else
		{
			GlobalService.gI().getMusicData(type, ID);
		}
	}
}
