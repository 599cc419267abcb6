using System.Collections.Generic;

/// <summary>
/// The results of a dance round: one row a dancer (rank, name, score, perfect/good/bad/miss,
/// combo, exp, gold) and an add-friend button for dancers who are not friends yet. The record
/// button left of Close saves a live round for replay (DanceScr.saveRecord); the confirmation's
/// OK comes back here. Closing it leaves the round: back to the waiting room, or out of a replay.
/// </summary>
public class ScoreScreenPopUp : Popup, IAction
{
	public static ScoreScreenPopUp me = new ScoreScreenPopUp();

	public int mode;

	public List<ScorePlayer> list = new List<ScorePlayer>();

	public string info = string.Empty;

	public int x;

	public int y;

	public int w = 800;

	public int h;

	private const int ROW = 46;

	/// <summary>
	/// mode is the DanceMode: 0 ranks by score, 1 (couple) by team, others keep the server's order.
	/// </summary>
	public void setUpPaint(int mode, List<ScorePlayer> list, string info)
	{
		this.mode = mode;
		this.list = list;
		this.info = info == null ? string.Empty : info;
		if (mode == 0)
		{
			list.Sort(delegate(ScorePlayer a, ScorePlayer b) { return b.newScores.CompareTo(a.newScores); });
		}
		else if (mode == 1)
		{
			list.Sort(delegate(ScorePlayer a, ScorePlayer b) { return a.TeamCouple.CompareTo(b.TeamCouple); });
		}
		h = 150 + list.Count * ROW;
		x = (Canvas.w - w) / 2;
		y = (Canvas.h - h) / 2;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].cmdAddFriend != null)
			{
				list[i].cmdAddFriend.x = x + w - 50;
				list[i].cmdAddFriend.y = y + 90 + i * ROW;
			}
		}
	}

	private bool canAddFriend(ScorePlayer sc)
	{
		return !sc.isFriend && sc.cmdAddFriend != null && sc.id != Canvas.avatar.ID;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, x, y, w, h);
		Canvas.blueText25.drawColorString(g, info, x + w / 2, y + 15, 2);
		int ty = y + 55;
		Canvas.text21.drawColorString(g, MyTT.hang, x + 30, ty, 2);
		Canvas.text21.drawColorString(g, MyTT.ten, x + 70, ty);
		Canvas.text21.drawColorString(g, MyTT.diem, x + 330, ty, 2);
		Canvas.text21.drawColorString(g, "P/G/B/M", x + 460, ty, 2);
		Canvas.text21.drawColorString(g, MyTT.kinhnghiem, x + 590, ty, 2);
		Canvas.text21.drawColorString(g, MyTT.vang, x + 680, ty, 2);
		for (int i = 0; i < list.Count; i++)
		{
			ScorePlayer sc = list[i];
			int ry = y + 90 + i * ROW;
			// The own line is red, as on the score board.
			int color = sc.id == Canvas.avatar.ID ? 0xC70000 : 0xFFFFFF;
			int rank = mode == 1 ? sc.TeamCouple + 1 : i + 1;
			Canvas.text21.drawColorString(g, rank.ToString(), x + 30, ry, 2, color, color);
			Canvas.text21.drawColorString(g, sc.name, x + 70, ry, 0, color, color);
			Canvas.text21.drawColorString(g, sc.newScores.ToString(), x + 330, ry, 2, color, color);
			Canvas.text21.drawColorString(g, sc.numPerfect + "/" + sc.numGood + "/" + sc.numBad + "/" + sc.numMiss + " x" + sc.numStreak, x + 460, ry, 2, color, color);
			Canvas.text21.drawColorString(g, "+" + sc.exp, x + 590, ry, 2, color, color);
			Canvas.text21.drawColorString(g, "+" + sc.gold, x + 680, ry, 2, color, color);
			if (canAddFriend(sc))
			{
				Canvas.text21.drawColorString(g, "[+]", sc.cmdAddFriend.x, ry, 2, 0xFFFF00, 0xFFFF00);
			}
		}
		Canvas.iPaint.paintButton(g, x + w / 2, y + h - MyScreen.hButton - 15, 0, MyTT.dong);
		if (canSave())
		{
			g.drawImage(ResGame.imgRecord[DanceScr.me.isSaveRecord ? 1 : 0], xSave(), y + h - MyScreen.hButton - 15, 0);
		}
	}

	private bool canSave()
	{
		return DanceScr.me != null && !DanceScr.me.isREPLAY;
	}

	private int xSave()
	{
		return x + w / 2 - MyScreen.wButton / 2 - ResGame.imgRecord[0].w - 20;
	}

	/// <summary>The saved confirmation's OK: the results again.</summary>
	public void perform()
	{
		show();
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerClick)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			ScorePlayer sc = list[i];
			if (canAddFriend(sc) && Canvas.isPoint(sc.cmdAddFriend.x - 25, sc.cmdAddFriend.y - 5, 50, ROW - 10))
			{
				Canvas.isPointerClick = false;
				sc.cmdAddFriend.perform();
				// Asked once a row: the button goes away after the request.
				sc.cmdAddFriend = null;
				MyScreen.addQuickMsg(MyTT.DaGuiyeuCauKetBan);
				return;
			}
		}
		if (canSave() && Canvas.isPoint(xSave(), y + h - MyScreen.hButton - 15, ResGame.imgRecord[0].w, ResGame.imgRecord[0].h))
		{
			Canvas.isPointerClick = false;
			DanceScr.me.saveRecord();
			InfoPopup.gI().center = new Command(MyTT.OK, this);
			return;
		}
		if (Canvas.isPoint(x + w / 2 - MyScreen.wButton / 2, y + h - MyScreen.hButton - 15, MyScreen.wButton, MyScreen.hButton))
		{
			Canvas.isPointerClick = false;
			close();
			if (DanceScr.me == null)
			{
				return;
			}
			if (DanceScr.me.isREPLAY)
			{
				DanceScr.me.doBackReplay();
			}
			else
			{
				DanceScr.me.doEndGameNow();
			}
		}
	}
}
