/// <summary>
/// Language picker of the first launch. The choice is saved through MyTT.changeLange and the start
/// goes on to Canvas.updateIP, which MyTT.init skips while no language is saved.
/// </summary>
public class SelectLangePopup : Popup
{
	public static SelectLangePopup me;

	public int index = 1;

	public static SelectLangePopup gI()
	{
		if (me == null)
		{
			me = new SelectLangePopup();
		}
		return me;
	}

	public override void show()
	{
		index = (MyTT.curLange >= 0 && MyTT.curLange < MyTT.langeStr.Length) ? MyTT.curLange : 1;
		base.show();
	}

	public void select(int lange)
	{
		if (lange < 0 || lange >= MyTT.langeStr.Length)
		{
			return;
		}
		close();
		// changeLange saves a new choice and, isStartGame being false, loads its texts; keeping the
		// English default saves nothing there, so it is saved here.
		if (!MyTT.changeLange(lange))
		{
			MyTT.saveLange(lange);
		}
		ResGame.loadImageGlobal();
		SettingPopup.gI().loadDataLange();
		// Step 0 is the first launch, where nothing has asked for the server list yet; a restart
		// (Main.restartGame) asks for it itself.
		if (GameData.currentStepLogin == 0)
		{
			Canvas.updateIP();
		}
	}

	private int yItem(int i)
	{
		return Canvas.h / 2 - 60 + i * 70;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		for (int i = 0; i < MyTT.langeStr.Length; i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 150, yItem(i), 300, 60))
			{
				Canvas.isPointerRelease = false;
				select(i);
				return;
			}
		}
	}

	public override void keyPress(int keyCode)
	{
		// Digit keys pick an entry by its number, 1 first; Enter keeps the marked one.
		if (keyCode >= '1' && keyCode < '1' + MyTT.langeStr.Length)
		{
			select(keyCode - '1');
		}
		else if (keyCode == -5)
		{
			select(index);
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 200, Canvas.h / 2 - 140, 400, 320);
		Canvas.text32.drawString(g, "Language", Canvas.w / 2, Canvas.h / 2 - 120, 2);
		for (int i = 0; i < MyTT.langeStr.Length; i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w / 2, yItem(i), (i == index) ? 1 : 0, (i + 1) + ". " + MyTT.langeStr[i]);
		}
	}
}
