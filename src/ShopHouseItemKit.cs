/// <summary>
/// The custom shop (GameData.listShopTabInfo): its tabs and their items. Opening a tab and
/// picking an item are noted to the server (GlobalService.noteShop 0 and 1), which answers with
/// the offer.
/// </summary>
public class ShopHouseItemKit : BackScr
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
		MsgPopup.end();
		// Opening always notes the first tab to the server, so the shop starts on tab 0.
		selectTab(0);
	}

	public ShopItemTab getTab(int index)
	{
		MyVector tabs = GameData.listShopTabInfo;
		// Null when the list is absent or index is outside it; paint stops listing tabs at the
		// first null.
		return (tabs != null && index >= 0 && index < tabs.size()) ? (ShopItemTab)tabs.elementAt(index) : null;
	}

	public void selectTab(int index)
	{
		ShopItemTab tab = getTab(index);
		// An unknown index keeps the current tab and sends nothing.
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

	/// <summary>Back leaves the shop's park.</summary>
	public override void back()
	{
		GameScr.gI().doJoin("exit");
	}

	public override void updateKey()
	{
		if (!tap(55))
		{
			return;
		}
		MyVector tabs = GameData.listShopTabInfo;
		// t is a tapped tab (boxes 160 apart along y 60), i a tapped item row (30 apart from y
		// 110). A tab hit wins over an item hit.
		int t = boxAt((tabs != null) ? tabs.size() : 0, 20, 60, 160, 0, 155, 40);
		ShopItemTab tab = getTab(indexTab);
		int i = (tab != null) ? boxAt(tab.listItem.size(), 20, 110, 0, 30, 600, 28) : -1;
		if (t >= 0)
		{
			selectTab(t);
		}
		else if (i >= 0)
		{
			// listItem holds boxed shorts, the item IDs; the tab note above sends 0 in this slot.
			GlobalService.gI().noteShop(1, tab.IDshop, (short)tab.listItem.elementAt(i));
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, -1, null);
		for (int i = 0; getTab(i) != null; i++)
		{
			paintTab(g, getTab(i).NameShop, i == indexTab, 100 + i * 160);
		}
		ShopItemTab tab = getTab(indexTab);
		for (int i = 0; tab != null && i < tab.listItem.size() && 110 + i * 30 < Canvas.h; i++)
		{
			// An ID without info leaves its row blank, so drawn rows keep the same positions as
			// the tapped ones.
			ShopItemInfo info = GameData.getShopItemInfo((short)tab.listItem.elementAt(i));
			if (info != null)
			{
				Canvas.normal21.drawString(g, info.name + "  " + info.money + "  " + info.timeUse, 30, 110 + i * 30, 0);
			}
		}
	}
}
