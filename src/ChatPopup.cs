/// <summary>
/// The speech bubble over a player's head: wrapped text, or a voice-chat icon that can be tapped
/// to play the recording. It lasts timeLive frames; update() says whether it is still up.
/// </summary>
public class ChatPopup
{
	public string[] texts;

	public int timeLive;

	public int type;

	public bool isChatvoice;

	public int IDchatVoice;

	public ChatPopup(int timeLive, string text, int type)
	{
		this.timeLive = timeLive;
		this.type = type;
		texts = Canvas.blueText25.splitFontBStrInLine(text, 200);
	}

	/// <summary>
	/// A voice message: shown for 5 seconds.
	/// </summary>
	public ChatPopup(int IDvoice)
	{
		isChatvoice = true;
		IDchatVoice = IDvoice;
		timeLive = 150;
		texts = new string[0];
	}

	/// <summary>
	/// Counts one frame; false once the bubble has run out (its owner then drops it).
	/// </summary>
	public bool update()
	{
		timeLive--;
		return timeLive > 0;
	}

	/// <summary>
	/// (x, y) is the top of the head: the bubble's bottom centre.
	/// </summary>
	public void paint(MyGraphics g, int x, int y)
	{
		if (isChatvoice)
		{
			g.drawImage(ResGame.imgHear[0], x, y - 60, MyGraphics.HCENTER | MyGraphics.VCENTER);
			return;
		}
		int hLine = Canvas.blueText25.getHeight();
		int w = 0;
		for (int i = 0; i < texts.Length; i++)
		{
			int wi = Canvas.blueText25.getWidth(texts[i]);
			if (wi > w)
			{
				w = wi;
			}
		}
		int h = hLine * texts.Length + 16;
		w += 20;
		Canvas.iPaint.paintBoxBg(g, x - w / 2, y - h, w, h);
		for (int i = 0; i < texts.Length; i++)
		{
			Canvas.blueText25.drawColorString(g, texts[i], x, y - h + 8 + i * hLine, 2);
		}
	}
}
