/// <summary>
/// A song of the catalogue. version is the song file's and versionInfo its info's; -1 means not
/// on the device.
/// </summary>
public class MusicInfo
{
	public short ID;
	public short version = -1;
	public short versionInfo = -1;
	public string name = string.Empty;
	public string nameSinger = string.Empty;
	public string nameSongConvert;
	public string nameSingerConvert;
	public short bmp;
	public short time;
	public int sizeData;
	public bool isNewMusic;
	public sbyte typeEvent;
	public string infoEvent;
	public sbyte[] idFilter;

	public MusicInfo()
	{
	}

	public MusicInfo(short ID)
	{
		this.ID = ID;
	}

	/// <summary>
	/// True when the song file is held: a version was saved and the file is on the device.
	/// </summary>
	public bool isDownload()
	{
		return version != -1 && Canvas.gamedata.checkPartData(ID + string.Empty, DownloadData.TYPE_MUSIC_INFO);
	}
}
