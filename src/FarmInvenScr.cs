/// <summary>
/// The farm store: products held (HouseScr.listProduct) against the store capacity. level is the
/// store's upgrade level; an upgrade adds the difference of subCapacity to emptyCapacity.
/// </summary>
public class FarmInvenScr : MyScreen
{
	public static FarmInvenScr me;

	public static int emptyCapacity;

	public static int subCapacity;

	public static int level = 1;

	public MyScreen lastScreen;

	public static FarmInvenScr gI()
	{
		if (me == null)
		{
			me = new FarmInvenScr();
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
			(lastScreen ?? HouseScr.gI()).show();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x283828);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.KhoNongTrai, Canvas.w / 2, 20, 2);
		Canvas.normal21.drawString(g, MyTT.capdo + " " + level + "  " + MyTT.conlai + ": " + emptyCapacity + "/" + subCapacity, Canvas.w / 2, 60, 2);
		MyVector list = HouseScr.gI().listProduct;
		for (int i = 0; i < list.size(); i++)
		{
			ProductItem p = (ProductItem)list.elementAt(i);
			Canvas.normal21.drawString(g, p.name + " x" + p.countProduct + "  (" + p.price + ")", 40, 100 + i * 28, 0);
		}
	}
}
