/// <summary>
/// Tool-kit shop: the support shop tabs the server marked as sold here
/// (ItemKitDiag.listIDTabSell), shown and bought like SuportShopScr's.
/// </summary>
public class ShopToolKit : SuportShopScr
{
	public static new ShopToolKit me;

	public static new ShopToolKit gI()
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
		findTabs(ItemKitDiag.gI().listIDTabSell, listTab, listShopId);
		indexTab = 0;
		keepLast();
		base.show();
	}
}
