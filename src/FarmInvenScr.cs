/// <summary>
/// The farm store: products held (HouseScr.listProduct) against the store capacity. level is the
/// store's upgrade level; an upgrade adds the difference of subCapacity to emptyCapacity. A product
/// is sold from here.
/// </summary>
public class FarmInvenScr : BackScr
{
	public static FarmInvenScr me;

	public static int emptyCapacity;

	public static int subCapacity;

	public static int level = 1;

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
		keepLast();
		base.show();
	}

	public override void back()
	{
		(lastScreen ?? HouseScr.gI()).show();
	}

	/// <summary>A tap on a product asks whether to sell all of it.</summary>
	public override void updateKey()
	{
		MyVector list = HouseScr.gI().listProduct;
		int i = tap(70) ? boxAt(list.size(), 40, 100, 0, 28, 600, 28) : -1;
		if (i >= 0 && ((ProductItem)list.elementAt(i)).countProduct > 0)
		{
			InfoPopup.startRequestSellProduct((ProductItem)list.elementAt(i));
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x283828, MyTT.KhoNongTrai);
		Canvas.normal21.drawString(g, MyTT.capdo + " " + level + "  " + MyTT.conlai + ": " + emptyCapacity + "/" + subCapacity, Canvas.w / 2, 60, 2);
		MyVector list = HouseScr.gI().listProduct;
		for (int i = 0; i < list.size(); i++)
		{
			ProductItem p = (ProductItem)list.elementAt(i);
			Canvas.normal21.drawString(g, p.name + " x" + p.countProduct + "  (" + p.price + ")", 40, 100 + i * 28, 0);
		}
	}
}
