/// <summary>
/// Giving clothes to a friend (idFriend, nameFriend); back returns to the screen it came from.
/// </summary>
public class GiftClothScreen : MyScreen
{
	public static GiftClothScreen me;

	public int idFriend;

	public string nameFriend = string.Empty;

	public MyScreen lastScreen;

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
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		base.show();
	}

	public override void updateKey()
	{
		if (Canvas.isPointerRelease && Canvas.isPoint(0, 0, 120, 70))
		{
			Canvas.isPointerRelease = false;
			(lastScreen ?? GameScr.gI()).show();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x382030);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.tangquacho + " " + nameFriend, Canvas.w / 2, 20, 2);
	}
}
