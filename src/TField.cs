/// <summary>
/// A one-line text box (J2ME TextField): keys edit the text at the caret; IPaint.paintTextBox
/// draws it from paintedText and offsetX. On a phone a tap opens the on-screen keyboard.
/// </summary>
public class TField
{
	public const int TEXT_GAP_X = 4;

	public const int INPUT_TYPE_NUMERIC = 1;

	public const int INPUT_TYPE_PASSWORD = 2;

	public int x;

	public int y;

	public int width;

	public int height;

	public int inputType;

	public int maxTextLenght = 500;

	public string sDefaust = string.Empty;

	// The text as shown: a password shows '*', except its last typed character for a moment
	// (keyInActiveState frames) in paintedText; paintedTextFC is always fully masked.
	public string paintedText = string.Empty;

	public string paintedTextFC = string.Empty;

	public int caretPos;

	// Scroll of the text, <= 0, so that the caret stays inside the box.
	public int offsetX;

	public int counter;

	public int showCaretCounter;

	public int keyInActiveState;

	// Performed on Enter (fire).
	public IAction action;

	private string text = string.Empty;

	private bool focused;

	public TField()
	{
	}

	public TField(int x, int y, int width, int height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool isFocused()
	{
		return focused;
	}

	public void setFocus(bool focus)
	{
		focused = focus;
		if (!focus)
		{
			keyInActiveState = 0;
			setPaintedText();
		}
	}

	public string getText()
	{
		return text;
	}

	public void setText(string s)
	{
		text = (s == null) ? string.Empty : s;
		if (text.Length > maxTextLenght)
		{
			text = text.Substring(0, maxTextLenght);
		}
		caretPos = text.Length;
		keyInActiveState = 0;
		setPaintedText();
	}

	/// <summary>
	/// true when the key was used: -8 deletes before the caret, -3/-4 move it, -5 performs action,
	/// a printable character is inserted (digits only when numeric).
	/// </summary>
	public bool keyPressed(int keyCode)
	{
		showCaretCounter = 10;
		switch (keyCode)
		{
			case -8:
				if (caretPos > 0)
				{
					text = text.Remove(caretPos - 1, 1);
					caretPos--;
				}
				keyInActiveState = 0;
				break;
			case -3:
				caretPos = (caretPos > 0) ? (caretPos - 1) : 0;
				keyInActiveState = 0;
				break;
			case -4:
				caretPos = (caretPos < text.Length) ? (caretPos + 1) : text.Length;
				keyInActiveState = 0;
				break;
			case -5:
				if (action != null)
				{
					action.perform();
				}
				return true;
			default:
				if (keyCode < 32 || text.Length >= maxTextLenght || (inputType == INPUT_TYPE_NUMERIC && (keyCode < '0' || keyCode > '9')))
				{
					return false;
				}
				text = text.Insert(caretPos, ((char)keyCode).ToString());
				caretPos++;
				keyInActiveState = (inputType == INPUT_TYPE_PASSWORD) ? 10 : 0;
				break;
		}
		setPaintedText();
		return true;
	}

	/// <summary>
	/// Every frame while shown: blinks the caret, ends the password reveal, and takes a tap on the
	/// box as focus.
	/// </summary>
	public void update()
	{
		counter++;
		if (showCaretCounter > 0)
		{
			showCaretCounter--;
		}
		if (keyInActiveState > 0 && --keyInActiveState == 0)
		{
			setPaintedText();
		}
		if (Canvas.isPointerClick && Canvas.isPoint(x, y, width, height))
		{
			Canvas.isPointerClick = false;
			setFocus(true);
			ipKeyboard.openKeyBoard(this);
		}
	}

	public void paint(MyGraphics g)
	{
		Canvas.iPaint.paintTextBox(g, x, y, width, height, this, focused, true, 0);
	}

	private void setPaintedText()
	{
		if (inputType == INPUT_TYPE_PASSWORD)
		{
			paintedTextFC = new string('*', text.Length);
			paintedText = (keyInActiveState > 0 && caretPos > 0) ? (paintedTextFC.Substring(0, caretPos - 1) + text[caretPos - 1] + paintedTextFC.Substring(caretPos)) : paintedTextFC;
		}
		else
		{
			paintedText = paintedTextFC = text;
		}
		if (Canvas.blueText25 == null)
		{
			return;
		}
		// Same measure as the caret in paintTextBox.
		int caretX = Canvas.blueText25.getWidth(paintedText.Substring(0, caretPos) + "a") - Canvas.blueText25.getWidth("a");
		int view = width - TEXT_GAP_X * 2 - 8;
		if (caretX + offsetX > view)
		{
			offsetX = view - caretX;
		}
		if (caretX + offsetX < 0)
		{
			offsetX = -caretX;
		}
	}
}
