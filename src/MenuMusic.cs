/// <summary>
/// The background music list: the downloaded songs (ID below 5000). A picked song, or the next
/// one, becomes MyScreen.idMusic and the current screen loads it (doActionMusic 10).
/// </summary>
public class MenuMusic : MenuMain
{
	public static MenuMusic me;

	public MyVector listMusic = new MyVector();

	public int index = -1;

	public static MenuMusic gI()
	{
		if (me == null)
		{
			me = new MenuMusic();
			me.getListMusic();
		}
		return me;
	}

	public void getListMusic()
	{
		listMusic.removeAllElements();
		for (int i = 0; GameData.listMusicInfo != null && i < GameData.listMusicInfo.size(); i++)
		{
			MusicInfo mu = (MusicInfo)GameData.listMusicInfo.elementAt(i);
			if (mu.ID < 5000 && mu.isDownload())
			{
				listMusic.addElement(mu);
			}
		}
	}

	public void play(int i)
	{
		if (i < 0 || i >= listMusic.size())
		{
			return;
		}
		index = i;
		MyScreen.idMusic = ((MusicInfo)listMusic.elementAt(i)).ID;
		MyScreen.isPlayMusic = true;
		if (Canvas.currentScreen != null)
		{
			Canvas.currentScreen.doActionMusic(10);
		}
	}

	public void playNextMusic()
	{
		if (listMusic.size() == 0)
		{
			getListMusic();
		}
		if (listMusic.size() == 0)
		{
			// No song: MyScreen.updateMusic reads an ID of -1 as nothing to load.
			MyScreen.mu = new MusicInfo(-1);
			MyScreen.isPlayMusic = false;
			return;
		}
		play((index + 1) % listMusic.size());
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		for (int i = 0; i < listMusic.size(); i++)
		{
			if (Canvas.isPoint(0, 130 + i * 34, 340, 32))
			{
				Canvas.isPointerRelease = false;
				play(i);
				return;
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		for (int i = 0; i < listMusic.size() && i < 10; i++)
		{
			MusicInfo mu = (MusicInfo)listMusic.elementAt(i);
			Canvas.normal21.drawString(g, ((i == index) ? "> " : string.Empty) + mu.name + " - " + mu.nameSinger, 10, 130 + i * 34, 0);
		}
	}
}
