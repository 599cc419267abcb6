/// <summary>
/// An NPC's question with one text box per answer (nameAnswer[i] labels it, sizeText[i] caps its
/// length). OK sends the answers to the server, or hands them to onOK for the client's own
/// question; cancel closes.
/// </summary>
public class TextFieldPopup : Popup
{
	public static TextFieldPopup me;

	private string[] texts = new string[0];

	private string[] nameAnswer = new string[0];

	private TField[] tfs = new TField[0];

	private int idNPC;

	private sbyte type;

	private int focus = -1;

	private System.Action<string[]> onOK;

	private const int W = 640;

	private const int H_ROW = 90;

	public static TextFieldPopup gI()
	{
		if (me == null)
		{
			me = new TextFieldPopup();
		}
		return me;
	}

	public void start(string text, sbyte[] sizeText, int idNPC, sbyte type, string[] nameAnswer)
	{
		// Clears onOK, so answers go to the server unless the other overload sets onOK again after
		// this call.
		onOK = null;
		this.idNPC = idNPC;
		this.type = type;
		this.nameAnswer = nameAnswer;
		texts = Canvas.blueText25.splitFontBStrInLine(text, W - 60);
		tfs = new TField[nameAnswer.Length];
		for (int i = 0; i < tfs.Length; i++)
		{
			tfs[i] = new TField();
			// sizeText needs at least as many entries as nameAnswer. A negative size makes
			// keyPressed reject every character, because the text length is already at or above
			// the cap.
			tfs[i].maxTextLenght = sizeText[i];
		}
		// Must run after tfs is filled, since it places the boxes.
		init(Canvas.h);
		if (tfs.Length > 0)
		{
			tfs[0].setFocus(true);
		}
		// -1 leaves both buttons unhighlighted; keys go to the first box.
		focus = -1;
		show();
	}

	/// <summary>The client's own question (title text, one box per label): OK hands the answers to onOK.</summary>
	public void start(string text, sbyte[] sizeText, string[] nameAnswer, System.Action<string[]> onOK)
	{
		// The order matters: the call first clears onOK, and only then is it set, so swapping the
		// two lines would send these answers to the server.
		start(text, sizeText, -1, 0, nameAnswer);
		this.onOK = onOK;
	}

	private int yTop;

	private int height()
	{
		// For example, 2 title lines of height 30, 2 boxes and hButton 60 gives 60 + 180 + 60 + 70
		// = 370.
		return texts.Length * Canvas.blueText25.getHeight() + tfs.Length * H_ROW + MyScreen.hButton + 70;
	}

	private int yButton()
	{
		return yTop + height() - MyScreen.hButton - 20;
	}

	private int xButton(int i)
	{
		return Canvas.w / 2 + ((i == 0) ? (-W / 4) : (W / 4));
	}

	public override void init(int ih)
	{
		// Centres the box vertically and pins it to the top when it is taller than the screen.
		yTop = (ih - height()) / 2;
		if (yTop < 0)
		{
			yTop = 0;
		}
		int y = yTop + 30 + texts.Length * Canvas.blueText25.getHeight();
		for (int i = 0; i < tfs.Length; i++)
		{
			tfs[i].x = (Canvas.w - W) / 2 + 30;
			// Each row is 90 pixels high. The box sits 30 pixels down the row, which leaves room
			// for its label drawn 30 pixels above it.
			tfs[i].y = y + i * H_ROW + 30;
			tfs[i].width = W - 60;
			tfs[i].height = 55;
		}
	}

	private void doOK()
	{
		// The answers are read before close() and keep the order of the boxes.
		string[] answers = new string[tfs.Length];
		for (int i = 0; i < tfs.Length; i++)
		{
			answers[i] = tfs[i].getText();
		}
		close();
		if (onOK != null)
		{
			onOK(answers);
			return;
		}
		GlobalService.gI().requestTextFieldPopup(idNPC, type, answers);
	}

	public override void keyPress(int keyCode)
	{
		// Only the first focused box gets the key. Fire (-5) in any box submits every answer.
		for (int i = 0; i < tfs.Length; i++)
		{
			if (tfs[i].isFocused())
			{
				if (keyCode == -5)
				{
					doOK();
				}
				else
				{
					tfs[i].keyPressed(keyCode);
				}
				return;
			}
		}
	}

	public override void updateKey()
	{
		if (Canvas.isPointerClick)
		{
			for (int i = 0; i < tfs.Length; i++)
			{
				// A tap on any box clears the focus of every box. The update loop below then
				// refocuses the tapped box through TField.update, so this clearing must come
				// first.
				if (Canvas.isPoint(tfs[i].x, tfs[i].y, tfs[i].width, tfs[i].height))
				{
					for (int j = 0; j < tfs.Length; j++)
					{
						tfs[j].setFocus(false);
					}
				}
			}
		}
		for (int i = 0; i < tfs.Length; i++)
		{
			tfs[i].update();
		}
		// 0 is OK and 1 is cancel; any other value does nothing.
		int b = InfoPopup.tapButtons(ref focus, 2, xButton(0), xButton(1), yButton());
		if (b == 0)
		{
			doOK();
		}
		else if (b == 1)
		{
			close();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, (Canvas.w - W) / 2, yTop, W, height());
		for (int i = 0; i < texts.Length; i++)
		{
			Canvas.blueText25.drawColorString(g, texts[i], Canvas.w / 2, yTop + 20 + i * Canvas.blueText25.getHeight(), 2);
		}
		for (int i = 0; i < tfs.Length; i++)
		{
			Canvas.blueText25.drawColorString(g, nameAnswer[i], tfs[i].x, tfs[i].y - 30, 0);
			tfs[i].paint(g);
			Canvas.resetTrans(g);
		}
		Canvas.iPaint.paintButton(g, xButton(0), yButton(), (focus == 0) ? 1 : 0, MyTT.OK);
		Canvas.iPaint.paintButton(g, xButton(1), yButton(), (focus == 1) ? 1 : 0, MyTT.cancel);
	}
}
