/// <summary>
/// Choosing the part to play the lucky wheel for: the offered parts with their text, colour and
/// price. Picking one asks the server for its wheel (requestRotateRandomGift step 0).
/// </summary>
public class SelectRotateItem : BackScr
{
	public static SelectRotateItem me;

	public SeriPart[] seriParts = new SeriPart[0];

	public string[] desPart = new string[0];

	public string[] colorName = new string[0];

	public string[] price = new string[0];

	public int indexSelect;

	public static SelectRotateItem gI()
	{
		if (me == null)
		{
			me = new SelectRotateItem();
		}
		return me;
	}

	/// <summary>
	/// The four arrays are parallel: entry i of desPart, colorName and price belongs to
	/// seriParts[i], and paint reads all of them for every i below seriParts.Length, so none may be
	/// shorter. The first entry starts marked.
	/// </summary>
	public void StartSelectItem(SeriPart[] seriParts, string[] desPart, string[] colorName, string[] price)
	{
		this.seriParts = seriParts;
		this.desPart = desPart;
		this.colorName = colorName;
		this.price = price;
		indexSelect = 0;
		keepLast();
		show();
	}

	public void clearData()
	{
		seriParts = new SeriPart[0];
		// The three fields share one empty array, which is harmless since they are only ever
		// replaced, never filled.
		desPart = colorName = price = new string[0];
		indexSelect = 0;
	}

	public override void updateKey()
	{
		// i is the tapped row, or -1; rows start at y 80 and sit 40 apart, matching the rows drawn
		// by paint.
		int i = tap(70) ? boxAt(seriParts.Length, 20, 80, 0, 40, Canvas.w - 40, 38) : -1;
		// This test runs before indexSelect moves, so a first tap only marks a row and a second
		// tap on the marked row asks for its wheel.
		if (i >= 0 && indexSelect == i)
		{
			GlobalService.gI().requestRotateRandomGift(0, seriParts[i].idPart);
		}
		if (i >= 0)
		{
			indexSelect = i;
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x301830, MyTT.QuaySoMayMan);
		for (int i = 0; i < seriParts.Length; i++)
		{
			ItemPart part = GameData.getPart(seriParts[i].idPart);
			// A part missing from the catalogue is shown by its number.
			string name = (part != null) ? part.name : seriParts[i].idPart.ToString();
			Canvas.normal21.drawString(g, ((i == indexSelect) ? "> " : string.Empty) + name + "  " + colorName[i] + "  " + price[i] + "  " + desPart[i], 30, 80 + i * 40, 0);
		}
	}
}
