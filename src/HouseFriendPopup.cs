/// <summary>
/// At the owner's house gate: the houses the player may go to, its own and those of the friends
/// who made it an admin (listAdminHouse, asked with getInfoAdminHouse 2). A pick changes house.
/// </summary>
public class HouseFriendPopup : Popup
{
	public static HouseFriendPopup me;

	public static MyVector listAdminHouse;

	public static HouseFriendPopup gI()
	{
		if (me == null)
		{
			me = new HouseFriendPopup();
		}
		return me;
	}

	public void start()
	{
		if (listAdminHouse == null)
		{
			GlobalService.gI().getInfoAdminHouse(2);
		}
		show();
	}

	private int count()
	{
		return 1 + ((listAdminHouse != null) ? listAdminHouse.size() : 0);
	}

	private string getName(int i)
	{
		return (i == 0) ? Canvas.avatar.name : ((Friend)listAdminHouse.elementAt(i - 1)).name;
	}

	public void select(int i)
	{
		close();
		int id = (i == 0) ? Canvas.avatar.ID : ((Friend)listAdminHouse.elementAt(i - 1)).id;
		HouseScr.gI().isJoinChangeHouse = true;
		FarmService.gI().getInfoHouse(0, id);
		MsgPopup.startWaiting();
	}

	private int yItem(int i)
	{
		return Canvas.h / 2 - count() * 28 + i * 56;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < count(); i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 200, yItem(i), 400, 52))
			{
				select(i);
				return;
			}
		}
		close();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 220, yItem(0) - 70, 440, count() * 56 + 90);
		Canvas.text32.drawString(g, MyTT.thamnhaban, Canvas.w / 2, yItem(0) - 55, 2);
		for (int i = 0; i < count(); i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w / 2, yItem(i), 0, getName(i));
		}
	}
}
