/// <summary>
/// An item or pet card: its name, picture and info lines; any tap closes it.
/// </summary>
public class InfoItemPopup : Popup
{
	public static InfoItemPopup me;

	public string name = string.Empty;

	public Image img;

	public int type;

	public MyVector listInfo = new MyVector();

	public static InfoItemPopup gI()
	{
		if (me == null)
		{
			me = new InfoItemPopup();
		}
		return me;
	}

	/// <summary>
	/// Keeps the caller's list itself rather than a copy, so lines the caller adds later show on
	/// the next paint.
	/// </summary>
	public void startBoxItemInfoPet(string name, Image img, int type, MyVector listInfo)
	{
		this.name = name;
		this.img = img;
		this.type = type;
		this.listInfo = listInfo;
		show();
	}

	public override void updateKey()
	{
		// A release anywhere closes the card, and clearing the flag makes that release count only
		// once.
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			close();
		}
	}

	public override void keyPress(int keyCode)
	{
		close();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		// The box is 140 high plus 28 per info line and is centred vertically. For example, 3
		// lines give h 224 and y = Canvas.h / 2 - 112.
		int h = 140 + listInfo.size() * 28;
		int y = Canvas.h / 2 - h / 2;
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 220, y, 440, h);
		Canvas.text32.drawString(g, name, Canvas.w / 2, y + 15, 2);
		if (img != null)
		{
			g.drawImage(img, Canvas.w / 2 - 190, y + 60, 0);
		}
		for (int i = 0; i < listInfo.size(); i++)
		{
			Canvas.normal21.drawString(g, (string)listInfo.elementAt(i), Canvas.w / 2 - 80, y + 60 + i * 28, 0);
		}
	}
}
