using UnityEngine;

/// <summary>
/// The menu of an NPC, a map object or a house item. Touching one asks the server for its menu
/// (getInfoNPC type 0 NPC, 1 object; getInfoHouseItem type 2); the reply (startAt) lists the
/// entries, and a picked entry goes back as actionWithNPC.
/// </summary>
public class MenuNPC : MenuMain
{
	public static MenuNPC me;

	public int idNPC;

	public sbyte typeMenu;

	public short idItem = -1;

	public short idInfo = -1;

	public MyVector items = new MyVector();

	public GameObject objFocus;

	public static MenuNPC gI()
	{
		if (me == null)
		{
			me = new MenuNPC();
		}
		return me;
	}

	public void startInteractNPC(Avatar ava)
	{
		idNPC = ava.ID;
		idItem = idInfo = -1;
		objFocus = ava.playerObj;
		GlobalService.gI().getInfoNPC(ava.ID, 0);
	}

	public void startInteractObj(int id, GameObject obj)
	{
		idNPC = id;
		idItem = idInfo = -1;
		objFocus = obj;
		GlobalService.gI().getInfoNPC(id, 1);
	}

	public void startInteractHouseItem(HouseItem item, GameObject obj)
	{
		idNPC = HouseScr.gI().HouseOnwer;
		idItem = item.ID;
		idInfo = item.IDInfo;
		objFocus = obj;
		GlobalService.gI().getInfoHouseItem(idNPC, idItem, idInfo);
	}

	/// <summary>The server's menu: items are ItemInventory entries (id and caption).</summary>
	public void startAt(int idNPC, MyVector items, sbyte typeMenu, sbyte length)
	{
		this.idNPC = idNPC;
		this.items = items;
		this.typeMenu = typeMenu;
		show();
	}

	public void openRoateGiftScr(Image[] imgIcon, Vector2[] listItem)
	{
		RotateItemScr.gI().open(imgIcon, listItem);
	}

	public void select(int index)
	{
		Canvas.currentMenu = null;
		if (index < 0 || index >= items.size())
		{
			return;
		}
		ItemInventory item = (ItemInventory)items.elementAt(index);
		GlobalService.gI().actionWithNPC(idNPC, (sbyte)item.ID, (sbyte)index, typeMenu, idItem, idInfo);
	}

	private int yItem(int i)
	{
		return Canvas.h / 2 - items.size() * 30 + i * 60;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < items.size(); i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 150, yItem(i), 300, 55))
			{
				select(i);
				return;
			}
		}
		Canvas.currentMenu = null;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		for (int i = 0; i < items.size(); i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w / 2, yItem(i), 0, ((ItemInventory)items.elementAt(i)).name);
		}
	}
}
