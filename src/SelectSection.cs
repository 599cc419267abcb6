using UnityEngine;

/// <summary>
/// Area picker of a park or a house: one entry per area with its load (2 free, 1 busy, 0 full).
/// A free or busy area is joined: in a park the same room on that board, in a house that area.
/// </summary>
public class SelectSection : Popup
{
	public static SelectSection me;

	public sbyte[] listArea = new sbyte[0];

	public static SelectSection gI()
	{
		if (me == null)
		{
			me = new SelectSection();
		}
		return me;
	}

	public void Start(sbyte[] listArea)
	{
		this.listArea = listArea;
		show();
	}

	public void select(int i)
	{
		if (i < 0 || i >= listArea.Length)
		{
			return;
		}
		if (listArea[i] <= 0)
		{
			InfoPopup.startOK(MyTT.KhongConChoTrong);
			return;
		}
		close();
		if (Canvas.currentScreen == HouseScr.me)
		{
			FarmService.gI().getInfoHouse(i, HouseScr.gI().HouseOnwer);
		}
		else
		{
			GameScr.gI().isChangeArea = true;
			ParkService.gI().doJoin(GameScr.gI().roomID, i, Vector3.zero);
		}
		MsgPopup.startWaiting();
	}

	private int xItem(int i)
	{
		return Canvas.w / 2 - 240 + (i % 4) * 160;
	}

	private int yItem(int i)
	{
		return Canvas.h / 2 - 60 + (i / 4) * 70;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < listArea.Length; i++)
		{
			if (Canvas.isPoint(xItem(i) - 75, yItem(i), 150, 60))
			{
				select(i);
				return;
			}
		}
		close();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 330, Canvas.h / 2 - 130, 660, 100 + ((listArea.Length + 3) / 4) * 70);
		Canvas.text32.drawString(g, MyTT.chon, Canvas.w / 2, Canvas.h / 2 - 115, 2);
		for (int i = 0; i < listArea.Length; i++)
		{
			Canvas.iPaint.paintButton(g, xItem(i), yItem(i), (listArea[i] <= 0) ? 2 : 0, (i + 1) + ((listArea[i] == 2) ? "" : (listArea[i] == 1) ? " *" : " x"));
		}
	}
}
