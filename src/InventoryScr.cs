/// <summary>
/// The inventory (ParkService.openContain's answer): parts worn and owned, each with its text,
/// and the items (typeItem 0 item, 1 NPC item, 2 timed gift). A tapped owned part is put on
/// (GlobalService.doChangePart); a tapped item shows its text.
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
		isOpen = true;
		if (isRefeshInven)
		{
			isRefeshInven = false;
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
		int i = boxAt(count(), 20, 110, 0, 30, Canvas.w - 40, 28);
		if (tab >= 0)
		{
			indexTab = tab;
		}
		else if (i >= 0 && indexTab == 0)
		{
			GlobalService.gI().doChangePart(listPart[i].idPart);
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
	}
}
