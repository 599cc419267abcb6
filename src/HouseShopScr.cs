using UnityEngine;

/// <summary>
/// Furniture shop over the house: the items of the current side (yard or rooms). A picked item is
/// placed as a preview; its OK button asks to buy it at the previewed cell (farm sub-command 4 in
/// the yard, 6 inside, type 1, as the replies come back). While an item is placed it takes the
/// keys and the list is hidden; back returns to the house. FarmShopScr is one with another list.
/// </summary>
public class HouseShopScr : BackScr
{
	public static HouseShopScr me;

	public static int priceCellFarm;

	public static sbyte priceCellFarmType;

	/// <summary>True while the list is hidden because an item is being placed.</summary>
	public bool isCloseStoreShop;

	public HouseItem curItem;

	public static HouseShopScr gI()
	{
		if (me == null)
		{
			me = new HouseShopScr();
		}
		return me;
	}

	public HouseItemInfo[] getList()
	{
		return (HouseScr.gI().Area == 0) ? GameData.houseItemListOutSide : GameData.houseItemList;
	}

	public void selectItem(HouseItemInfo info)
	{
		clearSelectItem();
		curItem = new HouseItem();
		curItem.IDInfo = info.IDInfo;
		curItem.KindInOut = (sbyte)((HouseScr.gI().Area == 0) ? 2 : 1);
		curItem.name = info.name;
		curItem.IDModel = info.IDModel;
		curItem.IDIcon = info.IDIcon;
		curItem.price = info.price;
		curItem.w = curItem.dirW = info.w;
		curItem.h = curItem.dirH = info.h;
		curItem.TYPE = info.TYPE;
		curItem.TAB = info.TAB;
		startPlace();
	}

	/// <summary>The picked item's preview on its cell, tinted by whether it fits there.</summary>
	public void startPlace()
	{
		curItem.loadObj();
		curItem.setState(1);
		curItem.tempX = curItem.x;
		curItem.tempY = curItem.y;
		curItem.checkStateCurrentPos();
		isCloseStoreShop = true;
	}

	/// <summary>
	/// False, after the not-enough-money popup (MyTT.bankodutien), when the price can't be paid: money type 2 is the
	/// dance money (money2), 3 gems (money3), others coins (money1), as the login reads them.
	/// </summary>
	public static bool canPay(int price, int type)
	{
		if (price > ((type == 3) ? Canvas.avatar.money3 : (type == 2) ? Canvas.avatar.money2 : Canvas.avatar.money1))
		{
			InfoPopup.startOK(MyTT.bankodutien);
			return false;
		}
		return true;
	}

	public void askBuyItem()
	{
		if (curItem == null || !canPay(curItem.price, GameData.getHouseItemInfo(curItem.IDInfo, curItem.KindInOut).moneyType))
		{
			return;
		}
		InfoPopup.startYesNo(MyTT.bancomuonmua + " " + curItem.name + " " + MyTT.voigia + " " + curItem.price, new Command(MyTT.yes, new IActionBuy()));
	}

	public void doBuy()
	{
		if (curItem == null)
		{
			return;
		}
		Message m = new Message(0);
		m.writer().writeByte((curItem.KindInOut == 2) ? 4 : 6);
		m.writer().writeByte(1);
		m.writer().writeShort(curItem.IDInfo);
		m.writer().writeShort(curItem.x);
		m.writer().writeShort(curItem.y);
		m.writer().writeShort(curItem.direction);
		Session_ME.gI().sendMessage(m);
		clearSelectItem();
	}

	public void clearSelectItem()
	{
		if (curItem != null)
		{
			curItem.destroy();
			curItem = null;
		}
		isCloseStoreShop = false;
	}

	/// <summary>Over the house with the house-editing camera (CameraPlayer.Type_EditHouse), panning within the house from its middle.</summary>
	public override void show()
	{
		base.show();
		HouseScr h = HouseScr.gI();
		Main.myCamera.setCamera(CameraPlayer.Type_EditHouse);
		if (h.grid != null)
		{
			int w = (int)(h.grid[0].Length * h.wCell);
			int d = (int)(h.grid.Length * h.hCell);
			Main.myCamera.setHouseCamera((int)h.xMap, (int)h.yMap, w, d, (int)h.wCell);
			// The view turns to the middle of the house.
			CameraPlayer.objDirect.transform.position = new Vector3(h.xMap - w / 2, 0f, h.yMap + d / 2);
		}
	}

	public override void back()
	{
		HouseScr.gI().show();
	}

	/// <summary>The keypad's 2, 4, 6 and 8 move the preview a cell up, left, right or down on the screen.</summary>
	public override void keyPress(int keyCode)
	{
		int dx = (keyCode == '6') ? 1 : ((keyCode == '4') ? -1 : 0);
		int dy = (keyCode == '8') ? 1 : ((keyCode == '2') ? -1 : 0);
		if (curItem != null && (dx != 0 || dy != 0))
		{
			curItem.setTempPosition(curItem.tempX + dx, curItem.tempY + dy);
		}
	}

	public override void update()
	{
		HouseScr.gI().update();
		if (curItem != null)
		{
			curItem.update();
		}
	}

	public override void updateKey()
	{
		if (curItem != null)
		{
			curItem.updateKey();
		}
		else if (tap(70))
		{
			pick();
		}
	}

	/// <summary>A tap on the list.</summary>
	public virtual void pick()
	{
		HouseItemInfo[] list = getList();
		int i = boxAt((list != null) ? list.Length : 0, 20, 80, 0, 30, 400, 28);
		if (i >= 0)
		{
			selectItem(list[i]);
		}
	}

	public override void paint(MyGraphics g)
	{
		if (curItem == null)
		{
			paintList(g);
			return;
		}
		Canvas.load.paint(g);
		Canvas.resetTrans(g);
		curItem.paint(g);
	}

	public virtual void paintList(MyGraphics g)
	{
		paintTop(g, -1, MyTT.cuahang);
		HouseItemInfo[] list = getList();
		for (int i = 0; list != null && i < list.Length && 80 + i * 30 < Canvas.h; i++)
		{
			Canvas.normal21.drawString(g, list[i].name + "  " + list[i].price, 30, 80 + i * 30, 0);
		}
	}

	public class IActionBuy : IAction
	{
		public void perform()
		{
			InfoPopup.end();
			gI().doBuy();
		}
	}
}
