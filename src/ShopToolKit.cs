/// <summary>
/// Tool-kit shop: the support shop tabs the server marked as sold here
/// (ItemKitDiag.listIDTabSell), bought like SuportShopScr's.
/// </summary>
public class ShopToolKit : MyScreen
{
	public static ShopToolKit me;

	public MyVector listTab = new MyVector();

	public MyVector listShopId = new MyVector();

	public int indexTab;

	public MyScreen lastScreen;

	public static ShopToolKit gI()
	{
		if (me == null)
		{
			me = new ShopToolKit();
		}
		return me;
	}

	public static void clearData()
	{
		if (me != null)
		{
			me.listTab.removeAllElements();
			me.listShopId.removeAllElements();
			me.indexTab = 0;
		}
	}

	public override void show()
	{
		SuportShopScr.findTabs(ItemKitDiag.gI().listIDTabSell, listTab, listShopId);
		indexTab = 0;
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		base.show();
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		if (Canvas.isPoint(0, 0, 120, 55))
		{
			(lastScreen ?? GameScr.gI()).show();
			return;
		}
		SuportShopScr.updateKeyTabs(listTab, listShopId, ref indexTab);
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x303030);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.cuahang, Canvas.w / 2, 20, 2);
		SuportShopScr.paintTabs(g, listTab, indexTab, SuportShopScr.me);
	}
}
