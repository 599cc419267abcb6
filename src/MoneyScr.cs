/// <summary>
/// Money top-up offers in three lists (coins, gems, the third kind). getListMoney asks the server
/// (command -48); its reply fills the lists and opens the screen. A tapped offer shows its text.
/// </summary>
public class MoneyScr : MyScreen
{
	public static MoneyScr me;

	public MyVector[] listMoney = new MyVector[] { new MyVector(), new MyVector(), new MyVector() };

	public int indexTab;

	public MyScreen lastScreen;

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
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		show();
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
		for (int i = 0; i < 3; i++)
		{
			if (Canvas.isPoint(150 + i * 170, 60, 160, 40))
			{
				indexTab = i;
				return;
			}
		}
		MyVector list = listMoney[indexTab];
		for (int i = 0; i < list.size(); i++)
		{
			if (Canvas.isPoint(20, 110 + i * 32, Canvas.w - 40, 30))
			{
				InfoPopup.startOK(((MoneyItem)list.elementAt(i)).msg);
				return;
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x383020);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		string[] tabs = new string[] { MyTT.xu, MyTT.luong, MyTT.Gem };
		for (int i = 0; i < 3; i++)
		{
			Canvas.normal21.drawString(g, (i == indexTab) ? "[" + tabs[i] + "]" : tabs[i], 230 + i * 170, 65, 2);
		}
		MyVector list = listMoney[indexTab];
		for (int i = 0; i < list.size(); i++)
		{
			MoneyItem m = (MoneyItem)list.elementAt(i);
			Canvas.normal21.drawString(g, m.name + "  " + m.priceMoney + "  " + m.time + "  " + m.info, 30, 110 + i * 32, 0);
		}
	}
}
