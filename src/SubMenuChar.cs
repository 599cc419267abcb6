/// <summary>
/// The bubble over a player's head offering one thing to do with them (curAction, the first of
/// listAction): 0 deliver the food they ordered (for a waiter), 1 accept their home invitation,
/// 2 accept their friend request, other types come from the server and are sent back to it.
/// Load presses it (indexAction 1) and calls doAction on release.
/// </summary>
public class SubMenuChar
{
	public class ActionMenu
	{
		public sbyte type;

		public int idIcon;

		public int idAvatar;

		public short idAction;

		public short index;

		public short time;

		public bool isLoop;

		// 1 while pressed.
		public int indexAction;
	}

	public MyVector listAction = new MyVector();

	public ActionMenu curAction;

	public bool isFoodSer;

	public bool isOrderFood;

	public bool isUseFood;

	public short idModelFood = -1;

	public sbyte actionAnimLoop;

	public void addElementMenu(sbyte type, int idIcon, int idAvatar)
	{
		addElementMenu(type, idIcon, idAvatar, -1, 0, 0, false);
	}

	/// <summary>
	/// An entry of the same type and action replaces the old one.
	/// </summary>
	public void addElementMenu(sbyte type, int idIcon, int idAvatar, short idAction, short index, short time, bool isLoop)
	{
		removeElementMenu(type, idAction, false);
		ActionMenu a = new ActionMenu();
		a.type = type;
		a.idIcon = idIcon;
		a.idAvatar = idAvatar;
		a.idAction = idAction;
		a.index = index;
		a.time = time;
		a.isLoop = isLoop;
		listAction.addElement(a);
		if (type == 0)
		{
			isOrderFood = true;
		}
		curAction = (ActionMenu)listAction.elementAt(0);
	}

	/// <summary>
	/// Removes the entries of that type with that action, or of that type whatever the action
	/// when all is set.
	/// </summary>
	public void removeElementMenu(sbyte type, short idAction, bool all)
	{
		for (int i = listAction.size() - 1; i >= 0; i--)
		{
			ActionMenu a = (ActionMenu)listAction.elementAt(i);
			if (a.type == type && (all || a.idAction == idAction))
			{
				listAction.removeElementAt(i);
			}
		}
		curAction = (listAction.size() > 0) ? ((ActionMenu)listAction.elementAt(0)) : null;
	}

	private static int wBubble()
	{
		return (ResGame.imgBuble != null && ResGame.imgBuble.w > 0) ? ResGame.imgBuble.w : 60;
	}

	private static int hBubble()
	{
		return (ResGame.imgBuble != null && ResGame.imgBuble.h > 0) ? ResGame.imgBuble.h : 60;
	}

	/// <summary>
	/// Whether the pointer is on the bubble over the head at (xTop, yTop).
	/// </summary>
	public bool isPoint(int xTop, int yTop)
	{
		return Canvas.isPoint(xTop - wBubble() / 2, yTop - 40 - hBubble() / 2, wBubble(), hBubble());
	}

	public void doAction()
	{
		ActionMenu a = curAction;
		if (a == null)
		{
			return;
		}
		listAction.removeElement(a);
		curAction = (listAction.size() > 0) ? ((ActionMenu)listAction.elementAt(0)) : null;
		switch (a.type)
		{
			case 0:
				GlobalService.gI().deliverFood(a.idAvatar, 0, 0);
				break;
			case 1:
				ParkService.gI().acceptInviteToHome(a.idAvatar);
				GameScr.doGoHome(a.idAvatar);
				break;
			case 2:
				ParkService.gI().requestAddFriend(a.idAvatar);
				break;
			default:
				GlobalService.gI().doActionSubMenu(a.idAvatar, a.type, a.idAction, a.index);
				if (a.isLoop)
				{
					listAction.addElement(a);
					curAction = (ActionMenu)listAction.elementAt(0);
				}
				break;
		}
	}

	public void paint(MyGraphics g, int xTop, int yTop)
	{
		if (curAction == null)
		{
			return;
		}
		int y = yTop - 40;
		g.drawImage(ResGame.imgBuble, xTop, y, 3);
		Image icon = (curAction.idIcon > 0) ? ResGame.getImgOnNameChar(curAction.idIcon) : null;
		if (icon != null)
		{
			g.drawImage(icon, xTop, y, 3);
			return;
		}
		string text = (curAction.type == 1) ? MyTT.invite : "+";
		int color = (curAction.indexAction == 1) ? 16768518 : 16777215;
		Canvas.text21.drawColorString(g, text, xTop, y - Canvas.text21.getHeight() / 2, 2, color, color);
	}
}
