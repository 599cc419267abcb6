/// <summary>
/// Farm shop in the yard: a new plot, placed as a preview and bought at its cell (farm
/// sub-command 3, type 5), the trees, planted on the empty plot tapped to open the shop, else on
/// the first empty plot (sub-command 3, type 1), and the warehouse (its product list).
/// </summary>
public class FarmShopScr : HouseShopScr
{
	public static new FarmShopScr me;

	/// <summary>True while the list is hidden because a plot is being placed.</summary>
	public bool isCloseBuyFarmItem
	{
		get { return isCloseStoreShop; }
		set { isCloseStoreShop = value; }
	}

	/// <summary>The empty plot whose tap opened the shop; null when the farm button opened it.</summary>
	public CellFarm cellTap;

	public static new FarmShopScr gI()
	{
		if (me == null)
		{
			me = new FarmShopScr();
		}
		return me;
	}

	private static void sendFarm(int type, params int[] shorts)
	{
		Message m = new Message(0);
		m.writer().writeByte(3);
		m.writer().writeByte(type);
		for (int i = 0; i < shorts.Length; i++)
		{
			m.writer().writeShort(shorts[i]);
		}
		Session_ME.gI().sendMessage(m);
	}

	public void selectCell()
	{
		clearSelectItem();
		curItem = new CellFarm();
		curItem.price = priceCellFarm;
		startPlace();
	}

	/// <summary>Buys the previewed plot at its cell.</summary>
	public void getItem()
	{
		if (curItem == null || !canPay(priceCellFarm, priceCellFarmType))
		{
			return;
		}
		sendFarm(5, curItem.x, curItem.y, curItem.direction);
		clearSelectItem();
	}

	public void plantTree(TreeIFarmnfo tree)
	{
		if (!canPay(tree.price, 1))
		{
			return;
		}
		MyVector cells = HouseScr.gI().listTree;
		for (int i = 0; i < cells.size(); i++)
		{
			CellFarm cell = (CellFarm)cells.elementAt(i);
			if (cell.idTree == -1 && (cellTap == null || cell == cellTap))
			{
				Message m = new Message(0);
				m.writer().writeByte(3);
				m.writer().writeByte(1);
				m.writer().writeByte(cell.ID);
				m.writer().writeByte(tree.IDTree);
				Session_ME.gI().sendMessage(m);
				cellTap = null;
				return;
			}
		}
		InfoPopup.startOK(MyTT.KhongConChoTrong);
	}

	public void ClearData()
	{
		clearSelectItem();
	}

	public override void pick()
	{
		int i = boxAt((GameData.treeList != null) ? GameData.treeList.Length : 0, 20, 110, 0, 30, 400, 28);
		if (Canvas.isPoint(20, 80, 400, 28))
		{
			selectCell();
		}
		else if (Canvas.isPoint(Canvas.w - 300, 80, 280, 28))
		{
			FarmService.gI().getStoreProduct();
		}
		else if (i >= 0)
		{
			plantTree(GameData.treeList[i]);
		}
	}

	public override void paintList(MyGraphics g)
	{
		paintTop(g, -1, MyTT.lamvuon);
		Canvas.normal21.drawString(g, MyTT.odat + "  " + priceCellFarm, 30, 80, 0);
		Canvas.normal21.drawString(g, MyTT.KhoNongTrai, Canvas.w - 30, 80, 1);
		for (int i = 0; GameData.treeList != null && i < GameData.treeList.Length && 110 + i * 30 < Canvas.h; i++)
		{
			Canvas.normal21.drawString(g, GameData.treeList[i].name + "  " + GameData.treeList[i].price, 30, 110 + i * 30, 0);
		}
	}
}
