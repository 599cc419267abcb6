/// <summary>
/// Location quest compass: the quest NPC's text and the items placed at real-world coordinates.
/// Tapping an item reports it (GlobalService.sendTouchLocationItem) and makes it the current one;
/// closing, where allowed, ends the quest (sendEndLocationQuest) and returns.
/// </summary>
public class CompassScr : BackScr
{
	public static CompassScr me;

	public static MyVector listLocationItem = new MyVector();

	public int curLocationItem;

	public short idNPC;

	public sbyte angle;

	public string textNPC = string.Empty;

	public string textName = string.Empty;

	public bool ableClose;

	public short delay;

	public short moveZoom;

	public static CompassScr gI()
	{
		if (me == null)
		{
			me = new CompassScr();
		}
		return me;
	}

	public void Open(short idNPC, sbyte angle, string textNPC, string textName, bool ableClose, short delay, short moveZoom)
	{
		this.idNPC = idNPC;
		this.angle = angle;
		this.textNPC = textNPC;
		this.textName = textName;
		this.ableClose = ableClose;
		this.delay = delay;
		this.moveZoom = moveZoom;
		curLocationItem = 0;
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			((LocationItem)listLocationItem.elementAt(i)).loadItem();
		}
		keepLast();
		show();
	}

	public void close()
	{
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			((LocationItem)listLocationItem.elementAt(i)).delete();
		}
		listLocationItem.removeAllElements();
		curLocationItem = 0;
		base.back();
	}

	/// <summary>Closing, where allowed, ends the quest.</summary>
	public override void back()
	{
		if (ableClose)
		{
			GlobalService.gI().sendEndLocationQuest(idNPC, 0);
			close();
		}
	}

	public override void updateKey()
	{
		int i = tap(70) ? boxAt(listLocationItem.size(), 20, 140, 0, 32, Canvas.w - 40, 30) : -1;
		if (i >= 0)
		{
			LocationItem item = (LocationItem)listLocationItem.elementAt(i);
			curLocationItem = item.IDitem;
			GlobalService.gI().sendTouchLocationItem(idNPC, 0, item.IDitem);
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x183028);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		if (ableClose)
		{
			Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		}
		Canvas.text32.drawString(g, textName, Canvas.w / 2, 20, 2);
		Canvas.normal21.drawString(g, textNPC, Canvas.w / 2, 80, 2);
		for (int i = 0; i < listLocationItem.size(); i++)
		{
			LocationItem item = (LocationItem)listLocationItem.elementAt(i);
			Canvas.normal21.drawString(g, ((item.IDitem == curLocationItem) ? "> " : string.Empty) + item.nameItem + "  (" + item.latitude + ", " + item.longtitude + ")", 30, 140 + i * 32, 0);
		}
	}
}
