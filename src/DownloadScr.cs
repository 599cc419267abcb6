using UnityEngine;

/// <summary>
/// First screen: data download progress, then the server list when more than one game server is
/// offered. Picking a server points Canvas.IP[1]/PORT[1] at it and logs in.
/// </summary>
public class DownloadScr : MyScreen
{
	public static DownloadScr me;

	/// <summary>Game servers from the server list; entry 0 of the list is the data server.</summary>
	public static MyVector listSV = new MyVector();

	public static InfoSV InfoSVDownload;

	/// <summary>Percent of the current catalogue step, 0..100.</summary>
	public static float perCurrent = 100;

	/// <summary>Seconds without download progress.</summary>
	public static float TimeNoSpeed;

	public int sizeDownload;

	public int curPart;

	public bool isShowListSV;

	public int indexSV;

	private GameObject musicDownload;

	public static DownloadScr gI()
	{
		if (me == null)
		{
			me = new DownloadScr();
		}
		return me;
	}

	public override void show()
	{
		isShowListSV = false;
		base.show();
	}

	public void setCur(int cur)
	{
		curPart = cur;
		if (GameData.totalPartSmall > 0)
		{
			perCurrent = cur * 100f / GameData.totalPartSmall;
		}
		TimeNoSpeed = 0;
	}

	public void resetPercent()
	{
		perCurrent = 0;
	}

	public void setSizeDownload(int size)
	{
		sizeDownload = size;
	}

	/// <summary>True once no queued file is still waiting to download.</summary>
	public bool isDownloadSizeComplete()
	{
		return Canvas.gamedata == null || Canvas.gamedata.listDownloadObject.size() == 0;
	}

	public void setListSV()
	{
		indexSV = 0;
		isShowListSV = listSV.size() > 1;
	}

	public void startMusic()
	{
		if (musicDownload != null)
		{
			return;
		}
		musicDownload = new GameObject("musicDownload");
		AudioSource audio = musicDownload.AddComponent<AudioSource>();
		audio.loop = true;
		audio.volume = SettingPopup.nhacnen / 100f;
		audio.Play();
	}

	public void stopMusic()
	{
		if (musicDownload != null)
		{
			Object.Destroy(musicDownload);
			musicDownload = null;
		}
	}

	private bool canSelectSV()
	{
		return isShowListSV && GameData.currentStepLogin == GameData.STEP_SELECT_SV;
	}

	/// <summary>The chosen server becomes the game server (IP[1]) and the login starts.</summary>
	public void selectSV(int index)
	{
		if (!canSelectSV() || index < 0 || index >= listSV.size())
		{
			return;
		}
		InfoSV info = (InfoSV)listSV.elementAt(index);
		Canvas.IP[1] = info.ip;
		Canvas.PORT[1] = info.port;
		isShowListSV = false;
		Canvas.gamedata.Login();
	}

	public override void update()
	{
		TimeNoSpeed += Time.deltaTime;
	}

	public override void updateKey()
	{
		int i = MiniMapScr.rowAt(new Vector3(Canvas.px, Canvas.py, 0f), 150, listSV.size());
		if (canSelectSV() && Canvas.isPointerRelease && i >= 0)
		{
			Canvas.isPointerRelease = false;
			selectSV(i);
		}
	}

	public override void keyPress(int keyCode)
	{
		// Digits pick a server by its number in the list, 1 first.
		selectSV(MiniMapScr.digitRow(keyCode));
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		if (canSelectSV())
		{
			Canvas.text32.drawString(g, "Server", Canvas.w / 2, 90, 2);
			for (int i = 0; i < listSV.size(); i++)
			{
				InfoSV info = (InfoSV)listSV.elementAt(i);
				string name = (MyTT.curLange == 0) ? info.nameViet : info.nameEng;
				MiniMapScr.paintRow(g, 150, i, (i == indexSV) ? 1 : 0, name);
			}
			return;
		}
		int y = Canvas.h - 120;
		if (GameData.textCur != null)
		{
			Canvas.normalWhiteFont.drawString(g, GameData.textCur.text, Canvas.w / 2, y - 40, 2);
		}
		int wBar = Canvas.w - 200;
		g.setColor(0x404040);
		g.fillRect(100, y, wBar, 16);
		g.setColor(0x00C0FF);
		g.fillRect(100, y, (int)(wBar * Mathf.Clamp(perCurrent, 0f, 100f) / 100f), 16);
		string progress = (int)perCurrent + "%  " + GameData.curPart + "/" + GameData.totalPart;
		if (sizeDownload > 0)
		{
			progress += "  " + (sizeDownload / 1024) + " KB";
		}
		Canvas.normalWhiteFont.drawString(g, progress, Canvas.w / 2, y + 24, 2);
	}
}
