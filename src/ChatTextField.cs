/// <summary>
/// The chat line at the bottom of the screen. While isShow it takes all keys (Canvas routes them
/// here first); Enter or the button sends the text to the screen that opened it.
/// </summary>
public class ChatTextField
{
	public static bool isShow;

	private static ChatTextField me;

	public TField tfChat;

	public IChatable parentScreen;

	private bool isPressSend;

	private class IActionSend : IAction
	{
		public void perform()
		{
			ChatTextField.gI().send();
		}
	}

	public ChatTextField()
	{
		tfChat = new TField();
		tfChat.maxTextLenght = 100;
		tfChat.action = new IActionSend();
	}

	public static ChatTextField gI()
	{
		if (me == null)
		{
			me = new ChatTextField();
		}
		return me;
	}

	private void layout()
	{
		tfChat.x = 10;
		tfChat.height = 60;
		tfChat.y = Canvas.h - tfChat.height - 10;
		tfChat.width = Canvas.w - MyScreen.wButtonShort - 30;
	}

	/// <summary>
	/// Opens an empty chat line for the current screen.
	/// </summary>
	public void showTF()
	{
		open(Canvas.currentScreen);
	}

	/// <summary>
	/// A character typed on a screen opens the chat line with it; other keys do nothing.
	/// </summary>
	public void startChat(int keyCode, IChatable parent)
	{
		if (isShow || keyCode < 33)
		{
			return;
		}
		open(parent);
		tfChat.keyPressed(keyCode);
	}

	private void open(IChatable parent)
	{
		parentScreen = parent;
		layout();
		tfChat.setText(string.Empty);
		tfChat.setFocus(true);
		isShow = true;
		Canvas.isPointerClick = false;
		ipKeyboard.openKeyBoard(tfChat);
	}

	public void close()
	{
		isShow = false;
		isPressSend = false;
		tfChat.setFocus(false);
		ipKeyboard.close();
	}

	public void send()
	{
		string text = tfChat.getText();
		close();
		if (parentScreen != null && text.Trim().Length > 0)
		{
			parentScreen.onChatFromMe(text);
		}
	}

	public void keyPressed(int keyCode)
	{
		tfChat.keyPressed(keyCode);
	}

	/// <summary>
	/// A release on the button sends; a tap outside the line and the button closes it.
	/// </summary>
	public void updateKey()
	{
		tfChat.update();
		int xButton = Canvas.w - MyScreen.wButtonShort - 10;
		if (Canvas.isPointerClick)
		{
			Canvas.isPointerClick = false;
			if (Canvas.isPoint(xButton, tfChat.y, MyScreen.wButtonShort, MyScreen.hButton))
			{
				isPressSend = true;
			}
			else if (!Canvas.isPoint(tfChat.x, tfChat.y, tfChat.width, tfChat.height))
			{
				close();
			}
		}
		if (Canvas.isPointerRelease && isPressSend)
		{
			Canvas.isPointerRelease = false;
			isPressSend = false;
			if (Canvas.isPoint(xButton, tfChat.y, MyScreen.wButtonShort, MyScreen.hButton))
			{
				send();
			}
		}
	}

	public void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintTextBox(g, tfChat.x, tfChat.y, tfChat.width, tfChat.height, tfChat, true, true, 0);
		Canvas.resetTrans(g);
		Canvas.iPaint.paintButtonShort(g, Canvas.w - MyScreen.wButtonShort / 2 - 10, tfChat.y, isPressSend ? 1 : 0, MyTT.chat);
	}
}
