using UnityEngine;

/// <summary>
/// Overlay painted over every screen: when a requested song has arrived (it joins
/// MyScreen.listAlreadyDownloadMusic), its name is shown for a few seconds.
/// </summary>
public class DownloadMusicScr
{
	private static DownloadMusicScr me;

	public int countDone;

	public string text = string.Empty;

	public float timeShow;

	public static DownloadMusicScr gI()
	{
		if (me == null)
		{
			me = new DownloadMusicScr();
		}
		return me;
	}

	public void update()
	{
		int n = MyScreen.listAlreadyDownloadMusic.size();
		if (n > countDone)
		{
			MusicInfo mu = GameData.getMusicInfo((short)MyScreen.listAlreadyDownloadMusic.elementAt(n - 1));
			text = (mu != null) ? mu.name : string.Empty;
			timeShow = 3f;
		}
		countDone = n;
		if (timeShow > 0f)
		{
			timeShow -= Time.deltaTime;
		}
	}

	public void paint(MyGraphics g)
	{
		if (timeShow <= 0f || text == string.Empty)
		{
			return;
		}
		Canvas.resetTrans(g);
		Canvas.normal21.drawString(g, MyTT.baihat + ": " + text + " - " + MyTT.thanhcong, Canvas.w / 2, Canvas.h - 150, 2);
	}
}
