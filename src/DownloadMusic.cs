/// <summary>
/// A song fetched on request (server data -15/17): its bundle is written where GameData keeps the
/// music files (GameData.ReadPartData's music path), the song stops counting as new, and its ID
/// joins MyScreen.listAlreadyDownloadMusic.
/// </summary>
public class DownloadMusic
{
	private static DownloadMusic me;

	public static DownloadMusic gI()
	{
		if (me == null)
		{
			me = new DownloadMusic();
		}
		return me;
	}

	public void onDataAnimMusicDownload(short IDmusic, byte[] data)
	{
		Out.Log("onDataAnimMusicDownload " + IDmusic + " " + (data == null ? 0 : data.Length));
		if (data == null || data.Length == 0 || !GameData.writeFile(GameData.pathDataMusic + IDmusic + ".m3", data))
		{
			return;
		}
		MusicInfo m = GameData.getMusicInfo(IDmusic);
		if (m != null && m.isNewMusic)
		{
			m.isNewMusic = false;
			GameData.saveMusicInfo();
		}
		for (int i = 0; i < MyScreen.listAlreadyDownloadMusic.size(); i++)
		{
			if ((short)MyScreen.listAlreadyDownloadMusic.elementAt(i) == IDmusic)
			{
				return;
			}
		}
		MyScreen.listAlreadyDownloadMusic.addElement(IDmusic);
	}
}
