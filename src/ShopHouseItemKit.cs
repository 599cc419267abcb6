/// <summary>
/// The custom shop (GameData.listShopTabInfo): its tabs and their items. Opening a tab and
/// picking an item are noted to the server (GlobalService.noteShop 0 and 1), which answers with
/// the offer.
/// </summary>
public class ShopHouseItemKit : MyScreen
{
	public static ShopHouseItemKit me;

	public int indexTab;

	public static ShopHouseItemKit gI()
	{
		if (me == null)
		{
			me = new ShopHouseItemKit();
		}
		return me;
	}

	public override void show()
	{
		base.show();
		selectTab(0);
	}

	public ShopItemTab getTab(int index)
	{
		MyVector tabs = GameData.listShopTabInfo;
		return (tabs != null && index >= 0 && index < tabs.size()) ? (ShopItemTab)tabs.elementAt(index) : null;
	}

	public void selectTab(int index)
	{
		ShopItemTab tab = getTab(index);
		if (tab != null)
		{
			indexTab = index;
			GlobalService.gI().noteShop(0, tab.IDshop, 0);
		}
	}

	public override void update()
	{
		Canvas.load.update();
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
			GameScr.gI().doJoin("exit");
			return;
		}
		for (int i = 0; getTab(i) != null; i++)
		{
			if (Canvas.isPoint(20 + i * 160, 60, 155, 40))
			{
				selectTab(i);
				return;
			}
		}
		ShopItemTab tab = getTab(indexTab);
		for (int i = 0; tab != null && i < tab.listItem.size(); i++)
		{
			if (Canvas.isPoint(20, 110 + i * 30, 600, 28))
			{
				GlobalService.gI().noteShop(1, tab.IDshop, (short)tab.listItem.elementAt(i));
				return;
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.load.paint(g);
		Canvas.resetTrans(g);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		for (int i = 0; getTab(i) != null; i++)
		{
			string name = getTab(i).NameShop;
			Canvas.normal21.drawString(g, (i == indexTab) ? "[" + name + "]" : name, 100 + i * 160, 65, 2);
		}
		ShopItemTab tab = getTab(indexTab);
		for (int i = 0; tab != null && i < tab.listItem.size() && 110 + i * 30 < Canvas.h; i++)
		{
			ShopItemInfo info = GameData.getShopItemInfo((short)tab.listItem.elementAt(i));
			if (info != null)
			{
				Canvas.normal21.drawString(g, info.name + "  " + info.money + "  " + info.timeUse, 30, 110 + i * 30, 0);
			}
		}
	}
}
