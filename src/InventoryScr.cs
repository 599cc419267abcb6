/// <summary>
/// The inventory (ParkService.openContain's answer): parts owned and (right) worn, each with its
/// text, and the items (typeItem 0 item, 1 material, 2 timed gift). A tapped owned part is put on
/// (GlobalService.doChangePart); a tapped gift asks its price to open; another item shows its text.
/// </summary>
public class InventoryScr : BackScr
{
	public static InventoryScr me;

	/// <summary>Cleared when the held items changed and must be asked for again.</summary>
	public static bool isOpen;

	/// <summary>Set when the answer only refreshes an inventory already shown.</summary>
	public static bool isRefeshInven;

	public SeriPart[] listPartWear = new SeriPart[0];

	public string[] infoPartWear = new string[0];

	public SeriPart[] listPart = new SeriPart[0];

	public string[] infoPart = new string[0];

	public MyVector listItem = new MyVector();

	public int indexTab;

	public static InventoryScr gI()
	{
		if (me == null)
		{
			me = new InventoryScr();
		}
		return me;
	}

	public ItemInventory getItemInventoryByIDINfo(short idInfo, int typeItem)
	{
		for (int i = 0; i < listItem.size(); i++)
		{
			ItemInventory item = (ItemInventory)listItem.elementAt(i);
			if (item.IDInfo == idInfo && item.typeItem == typeItem)
			{
				return item;
			}
		}
		return null;
	}

	public void openContain(SeriPart[] partWear, string[] infoWear, SeriPart[] parts, string[] infoParts, MyVector items)
	{
		listPartWear = partWear;
		infoPartWear = infoWear;
		listPart = parts;
		infoPart = infoParts;
		listItem = items;
		// Materials (typeItem 1) and gifts (2) come without names: their catalogues give them.
		for (int i = 0; i < items.size(); i++)
		{
			ItemInventory item = (ItemInventory)items.elementAt(i);
			materialUpdateInfo mat = (item.typeItem == 1) ? GameData.getMaterialUpdateInfo(item.IDInfo) : null;
			DataGiftInfo gift = (item.typeItem == 2) ? GameData.getDataGiftInfo(item.IDInfo) : null;
			if (mat != null)
			{
				item.name = mat.name;
				item.info = mat.info;
			}
			else if (gift != null)
			{
				item.name = gift.name;
			}
		}
		isOpen = true;
		if (isRefeshInven)
		{
			isRefeshInven = false;
			return;
		}
		keepLast();
		show();
	}

	/// <summary>The inventory entry of the left menu: asks for the inventory unless it is held.</summary>
	public void open()
	{
		if (!isOpen)
		{
			ParkService.gI().openContain(0);
			return;
		}
		keepLast();
		show();
	}

	private int count()
	{
		return (indexTab == 0) ? listPart.Length : listItem.size();
	}

	public override void updateKey()
	{
		if (!tap(55))
		{
			return;
		}
		int tab = boxAt(2, 150, 60, 200, 0, 190, 40);
		int i = boxAt(count(), 20, 110, 0, 30, Canvas.w / 2 - 40, 28);
		if (tab >= 0)
		{
			indexTab = tab;
		}
		else if (i >= 0 && indexTab == 0)
		{
			GlobalService.gI().doChangePart(listPart[i].idPart);
		}
		else if (i >= 0 && ((ItemInventory)listItem.elementAt(i)).typeItem == 2)
		{
			// A gift: its price to open is asked for (answered to StoreScreen.onOpenGift).
			GlobalService.gI().openGift(0, ((ItemInventory)listItem.elementAt(i)).ID);
		}
		else if (i >= 0)
		{
			ItemInventory item = (ItemInventory)listItem.elementAt(i);
			InfoPopup.startOK(item.name + ": " + item.info);
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x302820, MyTT.RuongDo);
		paintTab(g, MyTT.trangphuc, indexTab == 0, 245);
		paintTab(g, MyTT.RuongDo, indexTab == 1, 445);
		for (int i = 0; i < count() && 110 + i * 30 < Canvas.h; i++)
		{
			string text;
			if (indexTab == 0)
			{
				ItemPart part = GameData.getPart(listPart[i].idPart);
				text = ((part != null) ? part.name : listPart[i].idPart.ToString()) + "  " + infoPart[i];
			}
			else
			{
				ItemInventory item = (ItemInventory)listItem.elementAt(i);
				text = item.name + "  x" + item.count + "  " + item.leftTime;
			}
			Canvas.normal21.drawString(g, text, 30, 110 + i * 30, 0);
		}
		// The worn parts beside the owned ones.
		for (int i = 0; indexTab == 0 && i < listPartWear.Length && 110 + i * 30 < Canvas.h; i++)
		{
			ItemPart part = GameData.getPart(listPartWear[i].idPart);
			Canvas.normal21.drawString(g, ((part != null) ? part.name : listPartWear[i].idPart.ToString()) + "  " + infoPartWear[i], Canvas.w / 2 + 30, 110 + i * 30, 0);
		}
	}
}
