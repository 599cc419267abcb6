/// <summary>
/// Money top-up offers in three lists (coins, gems, the third kind). getListMoney asks the server
/// (command -48); its reply fills the lists and opens the screen. A tapped offer starts its store
/// purchase (InAppManager.buyProduct).
/// </summary>
public class MoneyScr : BackScr
{
	public static MoneyScr me;

	public MyVector[] listMoney = new MyVector[] { new MyVector(), new MyVector(), new MyVector() };

	public int indexTab;

	public static MoneyScr gI()
	{
		if (me == null)
		{
			me = new MoneyScr();
		}
		return me;
	}

	public static void getListMoney()
	{
		Session_ME.gI().sendMessage(new Message(-48));
		MsgPopup.startWaiting();
	}

	public void setListMoney(MyVector listCoin, MyVector listGem, MyVector listGemVnd)
	{
		listMoney = new MyVector[] { listCoin, listGem, listGemVnd };
		indexTab = 0;
		MsgPopup.end();
		keepLast();
		show();
	}

	public override void updateKey()
	{
		if (!tap(55))
		{
			return;
		}
		int tab = boxAt(3, 150, 60, 170, 0, 160, 40);
		MyVector list = listMoney[indexTab];
		int i = boxAt(list.size(), 20, 110, 0, 32, Canvas.w - 40, 30);
		if (tab >= 0)
		{
			indexTab = tab;
		}
		else if (i >= 0)
		{
			// The offer's name is its store product.
			InAppManager.buyProduct(((MoneyItem)list.elementAt(i)).name);
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x383020, null);
		string[] tabs = new string[] { MyTT.xu, MyTT.luong, MyTT.Gem };
		for (int i = 0; i < 3; i++)
		{
			paintTab(g, tabs[i], i == indexTab, 230 + i * 170);
		}
		MyVector list = listMoney[indexTab];
		for (int i = 0; i < list.size(); i++)
		{
			MoneyItem m = (MoneyItem)list.elementAt(i);
			Canvas.normal21.drawString(g, m.name + "  " + m.priceMoney + "  " + m.time + "  " + m.info, 30, 110 + i * 32, 0);
		}
	}
}
