/// <summary>
/// Support shop: the tabs and items of a SuportShop; an item is bought through
/// GlobalService.buySuportItem. listBlockItem holds the items whose stock is limited (id, count
/// left). Also the tab lookup and buying shared by ShopToolKit, ItemKitDiag and FoodShopPopup.
/// </summary>
public class SuportShopScr : BackScr
{
	public static SuportShopScr me;

	public MyVector listBlockItem = new MyVector();

	/// <summary>Shown tabs (SuportTabItem) and, at the same index, their shop id (sbyte).</summary>
	public MyVector listTab = new MyVector();

	public MyVector listShopId = new MyVector();

	public int indexTab;

	public static SuportShopScr gI()
	{
		if (me == null)
		{
			me = new SuportShopScr();
		}
		return me;
	}

	/// <summary>Collects the tabs whose id is in idTabs (sbyte ids) from every support shop.</summary>
	public static void findTabs(MyVector idTabs, MyVector tabs, MyVector shopIds)
	{
		tabs.removeAllElements();
		shopIds.removeAllElements();
		for (int i = 0; GameData.listSuportShopInfo != null && i < GameData.listSuportShopInfo.size(); i++)
		{
			SuportShop shop = (SuportShop)GameData.listSuportShopInfo.elementAt(i);
			for (int j = 0; j < shop.listTab.size(); j++)
			{
				SuportTabItem tab = (SuportTabItem)shop.listTab.elementAt(j);
				for (int k = 0; idTabs != null && k < idTabs.size(); k++)
				{
					if ((sbyte)idTabs.elementAt(k) == tab.idTab)
					{
						tabs.addElement(tab);
						shopIds.addElement(shop.ID);
						break;
					}
				}
			}
		}
	}

	public static void buy(SuportItem item, sbyte idShop)
	{
		MyVector list = new MyVector();
		list.addElement(item);
		GlobalService.gI().buySuportItem(list, idShop);
	}

	public static void askBuy(SuportItem item, sbyte idShop)
	{
		InfoPopup.startYesNo(MyTT.bancomuonmua + " " + item.name + " " + MyTT.voigia + " " + ((item.SaleOffMoney > 0) ? item.SaleOffMoney : item.money), new Command(MyTT.yes, new IActionBuy(item, idShop)));
	}

	public void OpenShop(sbyte idShop)
	{
		listTab.removeAllElements();
		listShopId.removeAllElements();
		SuportShop shop = GameData.getSuportShopInfo(idShop);
		for (int i = 0; shop != null && i < shop.listTab.size(); i++)
		{
			listTab.addElement(shop.listTab.elementAt(i));
			listShopId.addElement(idShop);
		}
		indexTab = 0;
		keepLast();
		show();
	}

	public int getBlockCount(short id)
	{
		for (int i = 0; i < listBlockItem.size(); i++)
		{
			BlockItem b = (BlockItem)listBlockItem.elementAt(i);
			if (b.id == id)
			{
				return b.count;
			}
		}
		return -1;
	}

	/// <summary>Tab row at the top, items below; a tapped item asks to be bought.</summary>
	public static bool updateKeyTabs(MyVector tabs, MyVector shopIds, ref int indexTab)
	{
		int tab = boxAt(tabs.size(), 20, 60, 130, 0, 125, 40);
		if (tab >= 0)
		{
			indexTab = tab;
			return true;
		}
		if (indexTab >= tabs.size())
		{
			return false;
		}
		MyVector items = ((SuportTabItem)tabs.elementAt(indexTab)).listItem;
		int i = boxAt(items.size(), 20, 110, 0, 30, 600, 28);
		if (i >= 0)
		{
			askBuy((SuportItem)items.elementAt(i), (sbyte)shopIds.elementAt(indexTab));
		}
		return i >= 0;
	}

	public static void paintTabs(MyGraphics g, MyVector tabs, int indexTab, SuportShopScr blocks)
	{
		for (int i = 0; i < tabs.size(); i++)
		{
			paintTab(g, MyTT.cuahang + " " + ((SuportTabItem)tabs.elementAt(i)).idTab, i == indexTab, 80 + i * 130);
		}
		if (indexTab >= tabs.size())
		{
			return;
		}
		MyVector items = ((SuportTabItem)tabs.elementAt(indexTab)).listItem;
		for (int i = 0; i < items.size() && 110 + i * 30 < Canvas.h; i++)
		{
			SuportItem item = (SuportItem)items.elementAt(i);
			int left = (blocks != null) ? blocks.getBlockCount(item.ID) : -1;
			Canvas.normal21.drawString(g, item.name + "  " + ((item.SaleOffMoney > 0) ? item.SaleOffMoney : item.money) + ((left >= 0) ? "  (" + left + ")" : string.Empty), 30, 110 + i * 30, 0);
		}
	}

	public override void updateKey()
	{
		if (tap(55))
		{
			updateKeyTabs(listTab, listShopId, ref indexTab);
		}
	}

	/// <summary>The limited stock shown is SuportShopScr's, also on ShopToolKit.</summary>
	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x303030, MyTT.cuahang);
		paintTabs(g, listTab, indexTab, me);
	}

	public class IActionBuy : IAction
	{
		private SuportItem item;

		private sbyte idShop;

		public IActionBuy(SuportItem item, sbyte idShop)
		{
			this.item = item;
			this.idShop = idShop;
		}

		public void perform()
		{
			buy(item, idShop);
		}
	}
}
