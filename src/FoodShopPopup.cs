/// <summary>
/// Food shop over the map: the support shop tabs in listIDTabSell (sbyte tab ids), opened on tab
/// numTab; a tapped item asks to be bought.
/// </summary>
public class FoodShopPopup : Popup
{
	public static FoodShopPopup me;

	public MyVector listIDTabSell = new MyVector();

	public MyVector listTab = new MyVector();

	public MyVector listShopId = new MyVector();

	public int indexTab;

	public static FoodShopPopup gI()
	{
		if (me == null)
		{
			me = new FoodShopPopup();
		}
		return me;
	}

	public void start(sbyte numTab)
	{
		SuportShopScr.findTabs(listIDTabSell, listTab, listShopId);
		indexTab = (numTab >= 0 && numTab < listTab.size()) ? numTab : 0;
		show();
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		if (!SuportShopScr.updateKeyTabs(listTab, listShopId, ref indexTab))
		{
			close();
		}
	}

	public override void keyPress(int keyCode)
	{
		close();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, 10, 10, Canvas.w - 20, Canvas.h - 20);
		Canvas.text32.drawString(g, MyTT.cuahang, Canvas.w / 2, 20, 2);
		SuportShopScr.paintTabs(g, listTab, indexTab, SuportShopScr.me);
	}
}
