/// <summary>
/// Clothes shop: the parts sold in shop typeShop (ItemPart.shop) for the player's gender. A part
/// is bought with command -31 (its id); the reply adds the parts to the buyer.
/// </summary>
public class ShopScr : BackScr
{
	public static ShopScr me;

	public static int typeShop;

	public MyVector listItem = new MyVector();

	public int indexSelect;

	public static ShopScr gI()
	{
		if (me == null)
		{
			me = new ShopScr();
		}
		return me;
	}

	public static void setTypeShop(int type)
	{
		typeShop = type;
	}

	public static void clearData()
	{
		if (me != null)
		{
			me.listItem.removeAllElements();
			me.indexSelect = 0;
		}
	}

	public override void show()
	{
		listItem.removeAllElements();
		for (int i = 0; GameData.listPart != null && i < GameData.listPart.Length; i++)
		{
			ItemPart part = GameData.listPart[i];
			// A part's gender is GameData.GIRL 0, BOY 1 or 2 for both; an avatar's is 1 boy, 2 girl.
			if (part.shop == typeShop && (Canvas.avatar == null || part.gender == (gender() == 1 ? GameData.BOY : GameData.GIRL) || part.gender == 2))
			{
				listItem.addElement(part);
			}
		}
		indexSelect = 0;
		base.show();
		MsgPopup.end();
	}

	public void doBuy(ItemPart part)
	{
		Message m = new Message(-31);
		m.writer().writeShort(part.ID);
		Session_ME.gI().sendMessage(m);
	}

	public void onBuyPart(int idPlayer, int value, short[] idParts, short[] partValues, short[] idInfos, string[] infos)
	{
		Avatar ava = (Canvas.avatar != null && idPlayer == Canvas.avatar.ID) ? Canvas.avatar : Load.getAvatar(idPlayer);
		if (ava == null)
		{
			return;
		}
		// The price is taken from the money the (first) bought part is sold for.
		ItemPart bought = (idParts.Length > 0) ? GameData.getPart(idParts[0]) : null;
		if (ava == Canvas.avatar && bought != null)
		{
			ava.AddMoney(bought.moneytype, -value);
		}
		for (int i = 0; i < idParts.Length; i++)
		{
			ItemPart part = GameData.getPart(idParts[i]);
			if (part != null)
			{
				ava.addNewSeriPart(part);
			}
		}
		if (ava == Canvas.avatar)
		{
			InventoryScr.isOpen = false;
			InfoPopup.startOK((infos.Length > 0) ? string.Join("\n", infos) : MyTT.banDaMuaVatPhamThanhCong);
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
		int i = tap(70) ? boxAt(listItem.size(), 20, 80, 0, 30, 500, 28) : -1;
		if (i >= 0 && indexSelect == i)
		{
			ItemPart part = (ItemPart)listItem.elementAt(i);
			pick(part);
		}
		if (i >= 0)
		{
			indexSelect = i;
		}
	}

	/// <summary>A second tap on the selected part: asks to buy it (GiftClothScreen: to give it).</summary>
	public virtual void pick(ItemPart part)
	{
		InfoPopup.startYesNo(MyTT.bancomuonmua + " " + part.name, new Command(MyTT.yes, new IActionBuy(part)));
	}

	public virtual string title()
	{
		return MyTT.cuahang;
	}

	/// <summary>The gender whose parts are listed: the player's (GiftClothScreen: the receiver's).</summary>
	public virtual sbyte gender()
	{
		return Canvas.avatar.gender;
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, -1, title());
		// moneytype 1, 2 and 3 name money1, money2 and money3, and each its own slot of price; a
		// part of another type shows its first price alone.
		string[] money = new string[] { MyTT.xu, MyTT.luong, MyTT.gem };
		for (int i = 0; i < listItem.size() && 80 + i * 30 < Canvas.h; i++)
		{
			ItemPart part = (ItemPart)listItem.elementAt(i);
			string price = (part.moneytype >= 1 && part.moneytype <= 3) ? part.price[part.moneytype - 1] + " " + money[part.moneytype - 1] : part.price[0] + string.Empty;
			Canvas.normal21.drawString(g, ((i == indexSelect) ? "> " : string.Empty) + part.name + "  " + price, 30, 80 + i * 30, 0);
		}
	}

	public class IActionBuy : IAction
	{
		private ItemPart part;

		public IActionBuy(ItemPart part)
		{
			this.part = part;
		}

		public void perform()
		{
			InfoPopup.end();
			gI().doBuy(part);
		}
	}
}
