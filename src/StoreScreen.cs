/// <summary>
/// Gift opening results. A gift's price to open (onOpenGift) is offered; accepting opens it
/// (GlobalService.openGift 1). What a gift gave (money, parts, materials, further gifts) is listed
/// on this screen.
/// </summary>
public class StoreScreen : BackScr
{
	public static StoreScreen me;

	public MyVector listResult = new MyVector();

	public static StoreScreen gI()
	{
		if (me == null)
		{
			me = new StoreScreen();
		}
		return me;
	}

	/// <summary>
	/// Appends the line, then calls show() only when keepLast() returns true; the line is kept in
	/// listResult either way, so results that arrive before the screen opens are still listed.
	/// </summary>
	private void addResult(string text)
	{
		listResult.addElement(text);
		if (keepLast())
		{
			show();
		}
	}

	public void onOpenGift(short idGift, sbyte typeGift, int coin, int gem)
	{
		// A zero amount is left out. For example, coin 100 and gem 5 gives "100 xu 5 gem" (using
		// the MyTT words), coin 0 and gem 5 gives only "5 gem", and both zero leaves the price
		// empty.
		string price = ((coin > 0) ? coin + " " + MyTT.xu + " " : string.Empty) + ((gem > 0) ? gem + " " + MyTT.gem : string.Empty);
		InfoPopup.startYesNo(MyTT.doYouWantOpenGift + " " + price, new Command(MyTT.yes, new IActionOpen(idGift)));
	}

	public void onOpenGiftSuccess(short idGift)
	{
		InventoryScr.isOpen = false;
		MyScreen.addQuickMsg(MyTT.opened);
	}

	public void onGetMoneyFromGift(string nameGift, sbyte type, int money)
	{
		string[] names = new string[] { MyTT.xu, MyTT.luong, MyTT.luongkhoa, MyTT.gem };
		// A type outside 0..3 falls back to index 0, so type 7 is shown with the MyTT.xu name.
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

	public override void back()
	{
		// Clears the results before leaving, so the next opening starts with an empty list.
		listResult.removeAllElements();
		base.back();
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x302838, MyTT.nhanqua);
		// Rows are 30 pixels apart starting at y 80, and drawing stops at the screen bottom. With
		// Canvas.h 720 the last row is at 710, which is i 21, so 22 rows are shown.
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
			// Closes the yes/no popup before asking the server to open the gift with the value 1.
			InfoPopup.end();
			GlobalService.gI().openGift(1, idGift);
		}
	}
}
