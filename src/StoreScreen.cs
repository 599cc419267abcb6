/// <summary>
/// Gift opening results. A gift's price to open (onOpenGift) is offered; accepting opens it
/// (GlobalService.openGift 1). What a gift gave (money, parts, materials, further gifts) is listed
/// on this screen.
/// </summary>
public class StoreScreen : MyScreen
{
	public static StoreScreen me;

	public MyVector listResult = new MyVector();

	public MyScreen lastScreen;

	public static StoreScreen gI()
	{
		if (me == null)
		{
			me = new StoreScreen();
		}
		return me;
	}

	private void addResult(string text)
	{
		listResult.addElement(text);
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
			show();
		}
	}

	public void onOpenGift(short idGift, sbyte typeGift, int coin, int gem)
	{
		string price = ((coin > 0) ? coin + " " + MyTT.xu + " " : string.Empty) + ((gem > 0) ? gem + " " + MyTT.gem : string.Empty);
		InfoPopup.startYesNo(MyTT.doYouWantOpenGift + " " + price, new Command(MyTT.yes, new IActionOpen(idGift)));
	}

	public void onOpenGiftSuccess(short idGift)
	{
		MyScreen.addQuickMsg(MyTT.opened);
	}

	public void onGetMoneyFromGift(string nameGift, sbyte type, int money)
	{
		string[] names = new string[] { MyTT.xu, MyTT.luong, MyTT.luongkhoa, MyTT.gem };
		addResult(nameGift + ": " + MyTT.BanNhanDuoc + money + " " + names[(type >= 0 && type < 4) ? type : 0]);
	}

	public void onGetItemFromGift(string nameGift, short idPart, string nameItem)
	{
		addResult(nameGift + ": " + MyTT.BanNhanDuoc + nameItem);
	}

	public void onGetMaterial(sbyte type, string nameGift, short idMat, short count, string nameMaterial)
	{
		addResult(nameGift + ": " + MyTT.BanNhanDuoc + count + " " + nameMaterial);
	}

	public void onGetGiftOpen(string nameGift, short idGift, string nameGiftGet)
	{
		addResult(nameGift + ": " + MyTT.BanNhanDuoc + nameGiftGet);
	}

	public override void updateKey()
	{
		if (Canvas.isPointerRelease && Canvas.isPoint(0, 0, 120, 70))
		{
			Canvas.isPointerRelease = false;
			listResult.removeAllElements();
			(lastScreen ?? GameScr.gI()).show();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x302838);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.nhanqua, Canvas.w / 2, 20, 2);
		for (int i = 0; i < listResult.size() && 80 + i * 30 < Canvas.h; i++)
		{
			Canvas.normal21.drawString(g, (string)listResult.elementAt(i), 40, 80 + i * 30, 0);
		}
	}

	public class IActionOpen : IAction
	{
		private short idGift;

		public IActionOpen(short idGift)
		{
			this.idGift = idGift;
		}

		public void perform()
		{
			GlobalService.gI().openGift(1, idGift);
		}
	}
}
