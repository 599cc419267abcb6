/*
 * Shows a timed notice box at the top of the screen through one shared instance. start wraps the
 * text and resets the timer; update counts timeLeft down each frame and closes the box at zero.
 * updateKey arms the button on press and acts only if the release also lands on it. height()
 * drives both paint and the button hit test.
 */
using UnityEngine;

/// <summary>
/// A notice at the top of the screen that goes away by itself after timeWait seconds. The screen
/// keeps its keys; a tap on the button (for a quest notice, idQuest != -1) opens the quest.
/// </summary>
public class AutoHidePopup : Popup
{
	public static AutoHidePopup me;

	private int idQuest;

	private sbyte typeQuest;

	private string[] texts = new string[0];

	private string btnText;

	private float timeLeft;

	private bool isPress;

	private const int W = 600;

	public static AutoHidePopup gI()
	{
		if (me == null)
		{
			me = new AutoHidePopup();
		}
		return me;
	}

	public void start(int idQuest, sbyte typeQuest, string text, string btnText, float timeWait)
	{
		this.idQuest = idQuest;
		this.typeQuest = typeQuest;
		this.btnText = btnText;
		// Wraps at W - 40 to leave margins inside the box.
		texts = Canvas.blueText25.splitFontBStrInLine(text, W - 40);
		timeLeft = timeWait;
		isPress = false;
		show();
	}

	private int height()
	{
		// For example, 2 lines of height 30 with hButton 50 give 60 + 40 + 50 = 150.
		return texts.Length * Canvas.blueText25.getHeight() + 40 + MyScreen.hButton;
	}

	private bool isPointButton()
	{
		return Canvas.isPoint(Canvas.w / 2 - MyScreen.wButton / 2, 20 + height() - MyScreen.hButton - 10, MyScreen.wButton, MyScreen.hButton);
	}

	public override void update()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
		{
			close();
		}
	}

	public override void updateKey()
	{
		if (Canvas.isPointerClick && isPointButton())
		{
			// Clearing the flag stops later handlers from also taking this click.
			Canvas.isPointerClick = false;
			isPress = true;
		}
		if (isPress && Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			isPress = false;
			if (isPointButton())
			{
				close();
				// -1 marks a plain notice, where the button only closes it.
				if (idQuest != -1)
				{
					GlobalService.gI().getQuest(1, typeQuest, (short)idQuest);
				}
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		int h = height();
		Canvas.iPaint.paintBoxBg(g, (Canvas.w - W) / 2, 20, W, h);
		for (int i = 0; i < texts.Length; i++)
		{
			Canvas.blueText25.drawColorString(g, texts[i], Canvas.w / 2, 35 + i * Canvas.blueText25.getHeight(), 2);
		}
		Canvas.iPaint.paintButton(g, Canvas.w / 2, 20 + h - MyScreen.hButton - 10, isPress ? 1 : 0, btnText);
	}
}
