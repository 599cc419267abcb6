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

	/// <summary>A gamepad click at a screen position.</summary>
	public void click(Vector3 pos)
	{
		for (int i = 0; i < places.Length; i++)
		{
			if (pos.x >= Canvas.w / 2 - 200 && pos.x <= Canvas.w / 2 + 200 && pos.y >= 80 + i * 50 && pos.y <= 125 + i * 50)
			{
				select(i);
				return;
			}
		}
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
		if (keyCode >= '1' && keyCode <= '9')
		{
			select(keyCode - '1');
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x1C3048);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		for (int i = 0; i < places.Length; i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w / 2, 80 + i * 50, 0, (i + 1) + ". " + getName(i));
		}
	}
}
