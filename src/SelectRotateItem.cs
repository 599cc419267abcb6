/// <summary>
/// Choosing the part to play the lucky wheel for: the offered parts with their text, colour and
/// price. Picking one asks the server for its wheel (requestRotateRandomGift step 0).
/// </summary>
public class SelectRotateItem : MyScreen
{
	public static SelectRotateItem me;

	public SeriPart[] seriParts = new SeriPart[0];

	public string[] desPart = new string[0];

	public string[] colorName = new string[0];

	public string[] price = new string[0];

	public int indexSelect;

	public MyScreen lastScreen;

	public static SelectRotateItem gI()
	{
		if (me == null)
		{
			me = new SelectRotateItem();
		}
		return me;
	}

	public void StartSelectItem(SeriPart[] seriParts, string[] desPart, string[] colorName, string[] price)
	{
		this.seriParts = seriParts;
		this.desPart = desPart;
		this.colorName = colorName;
		this.price = price;
		indexSelect = 0;
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		show();
	}

	public void clearData()
	{
		seriParts = new SeriPart[0];
		desPart = colorName = price = new string[0];
		indexSelect = 0;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		if (Canvas.isPoint(0, 0, 120, 70))
		{
			(lastScreen ?? GameScr.gI()).show();
			return;
		}
		for (int i = 0; i < seriParts.Length; i++)
		{
			if (Canvas.isPoint(20, 80 + i * 40, Canvas.w - 40, 38))
			{
				if (indexSelect == i)
				{
					GlobalService.gI().requestRotateRandomGift(0, seriParts[i].idPart);
				}
				indexSelect = i;
				return;
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x301830);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.QuaySoMayMan, Canvas.w / 2, 20, 2);
		for (int i = 0; i < seriParts.Length; i++)
		{
			ItemPart part = GameData.getPart(seriParts[i].idPart);
			string name = (part != null) ? part.name : seriParts[i].idPart.ToString();
			Canvas.normal21.drawString(g, ((i == indexSelect) ? "> " : string.Empty) + name + "  " + colorName[i] + "  " + price[i] + "  " + desPart[i], 30, 80 + i * 40, 0);
		}
	}
}
