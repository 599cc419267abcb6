using UnityEngine;

/// <summary>
/// Lucky wheel: the prize icons (each a Vector2 of icon type and item id) around a wheel. Spinning
/// asks the server (requestRotateRandomGift step 1); the result names the winning slot, where the
/// wheel stops. commandAction: 0 leaves, 1 spins, 2 toggles auto spin.
/// </summary>
public class RotateItemScr : BackScr
{
	public static RotateItemScr me;

	public Image[] imgIcon;

	public Vector2[] listItem;

	public bool isRotateItem;

	public bool isAuto;

	public bool isEnableSpin = true;

	public int indexCurse;

	public float angleWheel;

	public string textResult = string.Empty;

	public Image imgResult;

	public static RotateItemScr gI()
	{
		if (me == null)
		{
			me = new RotateItemScr();
		}
		return me;
	}

	public void open(Image[] imgIcon, Vector2[] listItem)
	{
		this.imgIcon = imgIcon;
		this.listItem = listItem;
		textResult = string.Empty;
		imgResult = null;
		isRotateItem = false;
		RecoverButtonSpin();
		keepLast();
		show();
	}

	public void RecoverButtonSpin()
	{
		isEnableSpin = true;
	}

	public void showRotateGiftForPlayer(sbyte idItemCurse, string text, Image img, short idItemNote)
	{
		indexCurse = idItemCurse;
		textResult = text;
		imgResult = img;
		isRotateItem = false;
		if (listItem != null && listItem.Length > 0)
		{
			// Puts the winning slot at the top, because paint subtracts angleWheel from each
			// slot's angle. For example, slot 3 of 12 gives 90 degrees, and slot 3's drawing angle
			// becomes 0, which is straight above the centre.
			angleWheel = 360f * indexCurse / listItem.Length;
		}
		RecoverButtonSpin();
		if (isAuto)
		{
			// In auto mode each result starts the next spin at once.
			commandAction(1);
		}
	}

	public override void commandAction(int index)
	{
		switch (index)
		{
		case 0:
			// Auto spin is cleared first, so a result arriving after leaving does not start
			// another spin.
			isAuto = false;
			isRotateItem = false;
			base.back();
			break;
		case 1:
			// While a request is pending nothing more is sent. isEnableSpin comes back only with a
			// result or on open.
			if (isEnableSpin && !isRotateItem)
			{
				isEnableSpin = false;
				isRotateItem = true;
				textResult = string.Empty;
				GlobalService.gI().requestRotateRandomGift(1, 0);
			}
			break;
		case 2:
			isAuto = !isAuto;
			if (isAuto)
			{
				commandAction(1);
			}
			break;
		}
	}

	public void clearData()
	{
		imgIcon = null;
		listItem = null;
		isAuto = isRotateItem = false;
		textResult = string.Empty;
		imgResult = null;
	}

	public override void update()
	{
		if (isRotateItem)
		{
			// The wheel turns 720 degrees (two turns) a second while it waits. The modulo keeps
			// the angle in [0, 360).
			angleWheel = (angleWheel + Time.deltaTime * 720f) % 360f;
		}
	}

	public override void back()
	{
		commandAction(0);
	}

	public override void updateKey()
	{
		if (!tap(70))
		{
			return;
		}
		// The hit boxes are 240 wide around the buttons painted at w/2 - 130 and w/2 + 130. For
		// example, the spin box runs from w/2 - 250 to w/2 - 10.
		if (Canvas.isPoint(Canvas.w / 2 - 250, Canvas.h - 100, 240, 70))
		{
			commandAction(1);
		}
		else if (Canvas.isPoint(Canvas.w / 2 + 10, Canvas.h - 100, 240, 70))
		{
			commandAction(2);
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x301818, MyTT.QuaySoMayMan);
		int n = (imgIcon != null) ? imgIcon.Length : 0;
		for (int i = 0; i < n; i++)
		{
			float a = (360f * i / n - angleWheel) * Mathf.Deg2Rad;
			if (imgIcon[i] != null)
			{
				g.drawImage(imgIcon[i], Canvas.w / 2 + 180 * Mathf.Sin(a), Canvas.h / 2 - 180 * Mathf.Cos(a), 3);
			}
		}
		if (textResult != string.Empty)
		{
			Canvas.normal25.drawString(g, textResult, Canvas.w / 2, Canvas.h / 2, 2);
		}
		Canvas.iPaint.paintButton(g, Canvas.w / 2 - 130, Canvas.h - 100, isEnableSpin ? 0 : 2, MyTT.QuaySoMayMan);
		Canvas.iPaint.paintButton(g, Canvas.w / 2 + 130, Canvas.h - 100, isAuto ? 1 : 0, MyTT.tudong);
	}
}
