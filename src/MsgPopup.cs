using UnityEngine;

/// <summary>
/// The wait shown while the server is asked something: typeLoading 0 is a "please wait" box over
/// the screen, 1 a loading screen that hides it (Canvas then doesn't paint the screen). It takes
/// every key. end() keeps it up for at least MIN_TIME seconds so it doesn't flicker; endNoWait()
/// closes it now.
/// </summary>
public class MsgPopup : Popup
{
	public const float MIN_TIME = 0.5f;

	public static MsgPopup me;

	public static bool isOpen;

	public static int typeLoading;

	// Where the player stood when the wait for a map began.
	public static Vector3 lastCharPos;

	private float timeShow;

	private bool isEnding;

	public static MsgPopup gI()
	{
		if (me == null)
		{
			me = new MsgPopup();
		}
		return me;
	}

	public static void startWaiting()
	{
		gI().start(0);
	}

	public static void startLoading()
	{
		gI().start(1);
	}

	private void start(int type)
	{
		typeLoading = type;
		timeShow = 0f;
		isEnding = false;
		isOpen = true;
		show();
	}

	public static void end()
	{
		if (me != null && isOpen)
		{
			me.isEnding = true;
		}
	}

	public static void endNoWait()
	{
		isOpen = false;
		typeLoading = 0;
		if (me != null)
		{
			me.isEnding = false;
			me.close();
		}
	}

	public override void update()
	{
		timeShow += Time.deltaTime;
		if (isEnding && timeShow >= MIN_TIME)
		{
			endNoWait();
		}
	}

	public override void updateKey()
	{
		Canvas.isPointerClick = Canvas.isPointerRelease = false;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		if (typeLoading == 1)
		{
			g.setColor(0);
			g.fillRect(0, 0, Canvas.w, Canvas.h);
			Canvas.blueText25.drawColorString(g, MyTT.dangtai, Canvas.w / 2, Canvas.h / 2 + 50, 2, 16777215, 16777215);
		}
		else
		{
			Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 150, Canvas.h / 2 - 90, 300, 180);
			Canvas.blueText25.drawColorString(g, MyTT.pleaseWait, Canvas.w / 2, Canvas.h / 2 + 30, 2);
		}
		g.drawImage_Rotate(ResGame.imgWifi, Canvas.w / 2, Canvas.h / 2 - 20, 3, ResGame.timeWifiLoading);
	}
}
