/// <summary>
/// Giving clothes to a friend (nameFriend); back returns to the screen it came from.
/// </summary>
public class GiftClothScreen : BackScr
{
	public static GiftClothScreen me;

	public string nameFriend = string.Empty;

	public static GiftClothScreen gI()
	{
		if (me == null)
		{
			me = new GiftClothScreen();
		}
		return me;
	}

	public override void show()
	{
		keepLast();
		base.show();
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x382030, MyTT.tangquacho + " " + nameFriend);
	}
}
