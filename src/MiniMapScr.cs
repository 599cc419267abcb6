using UnityEngine;

/// <summary>
/// The city map shown after leaving a park: home and the parks. Picking a park asks for the park
/// handler and, once it serves the player, joins the park (isJoin marks that pending join).
/// </summary>
public class MiniMapScr : MyScreen
{
	public static MiniMapScr me;

	public static bool isFromMiniMap;

	public bool isJoin;

	public int idJoin;

	/// <summary>Park ids beside their names in NAME_MAP; -1 is home.</summary>
	private static readonly int[] places = new int[] { -1, 9, 12, 13, 14, 8, 5, 20, 21 };

	public static MiniMapScr gI()
	{
		if (me == null)
		{
			me = new MiniMapScr();
		}
		return me;
	}

	public override void show()
	{
		isJoin = false;
		base.show();
		MsgPopup.end();
		Main.myCamera.setCamera(CameraPlayer.Type_MiniMap);
	}

	private static string getName(int i)
	{
		return (places[i] < 0) ? MyTT.thamnhaban : Load.NAME_MAP[places[i]];
	}

	public void select(int i)
	{
		if (isJoin || i < 0 || i >= places.Length)
		{
			return;
		}
		isFromMiniMap = true;
		if (places[i] < 0)
		{
			GameScr.doGoHome(Canvas.avatar.ID);
			return;
		}
		isJoin = true;
		idJoin = places[i];
		GlobalService.gI().doGetHandler(1);
		MsgPopup.startWaiting();
	}

	/// <summary>Of n numbered buttons down the middle from y (also DownloadScr's server list), the one
	/// at pos, or -1.</summary>
	public static int rowAt(Vector3 pos, int y, int n)
	{
		for (int i = 0; i < n; i++)
		{
			if (pos.x >= Canvas.w / 2 - 200 && pos.x <= Canvas.w / 2 + 200 && pos.y >= y + i * 50 && pos.y <= y + 45 + i * 50)
			{
				return i;
			}
		}
		return -1;
	}

	public static void paintRow(MyGraphics g, int y, int i, int focus, string name)
	{
		Canvas.iPaint.paintButton(g, Canvas.w / 2, y + i * 50, focus, (i + 1) + ". " + name);
	}

	/// <summary>The button a digit key picks, 1 the first, or -1.</summary>
	public static int digitRow(int keyCode)
	{
		return (keyCode >= '1' && keyCode <= '9') ? keyCode - '1' : -1;
	}

	/// <summary>A gamepad click at a screen position.</summary>
	public void click(Vector3 pos)
	{
		select(rowAt(pos, 80, places.Length));
	}

	public override void update()
	{
		if (isJoin && GlobalMessageHandler.gI().miniGameMessageHandler == ParkMessageHandler.gI())
		{
			isJoin = false;
			ParkService.gI().doJoin(idJoin, -1, Vector3.zero);
		}
	}

	public override void updateKey()
	{
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			click(new Vector3(Canvas.px, Canvas.py, 0f));
		}
	}

	public override void keyPress(int keyCode)
	{
		select(digitRow(keyCode));
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x1C3048);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		for (int i = 0; i < places.Length; i++)
		{
			paintRow(g, 80, i, 0, getName(i));
		}
	}
}
