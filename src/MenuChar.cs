/// <summary>
/// The list of things to do with a player or pet that was tapped, shown next to it as
/// Canvas.currentMenu. A tap on a line performs it; a tap elsewhere closes the menu.
/// </summary>
public class MenuChar : MenuMain
{
	public static MenuChar me;

	/// <summary>
	/// Each startAt or addActionDynamic call rebuilds this list, and open() sizes the menu from its
	/// count.
	/// </summary>
	public MyVector listCmd = new MyVector();

	private int xMenu;

	private int yMenu;

	private int wMenu = 260;

	private int hItem = 50;

	/// <summary>
	/// The row under the pointer since the last click, or -1; a release always resets it.
	/// </summary>
	private int focus = -1;

	/// <summary>
	/// Keeps only the player id, taken when the menu is built.
	/// </summary>
	private class IActionProfile : IAction
	{
		private int id;

		public IActionProfile(int id)
		{
			this.id = id;
		}

		public void perform()
		{
			ParkService.gI().requestProfileAvatar(id);
		}
	}

	private class IActionVisitHome : IAction
	{
		private int id;

		public IActionVisitHome(int id)
		{
			this.id = id;
		}

		public void perform()
		{
			GameScr.doGoHome(id);
		}
	}

	private class IActionGift : IAction
	{
		/// <summary>
		/// Keeps the Base itself, so ID, name and gender are read when the gift is chosen.
		/// </summary>
		private Base ava;

		public IActionGift(Base ava)
		{
			this.ava = ava;
		}

		public void perform()
		{
			GiftClothScreen.gI().start(ava.ID, ava.name, ava.gender);
		}
	}

	private class IActionPetInfo : IAction
	{
		private Pet pet;

		public IActionPetInfo(Pet pet)
		{
			this.pet = pet;
		}

		public void perform()
		{
			GlobalService.gI().getStatusPet(pet.IDPlayer, pet.ID);
		}
	}

	/// <summary>The player's own profile, as the pet profile (feeding, the pet shop).</summary>
	private class IActionFoodPet : IAction
	{
		public void perform()
		{
			// The flag is set before the profile request is sent.
			ProfileScr.isFoodPet = true;
			ParkService.gI().requestProfileAvatar(Canvas.avatar.ID);
		}
	}

	private class IActionDynamic : IAction
	{
		private short idAction;

		public IActionDynamic(short idAction)
		{
			this.idAction = idAction;
		}

		public void perform()
		{
			Canvas.avatar.doFeelingAction(idAction);
		}
	}

	public static MenuChar gI()
	{
		if (me == null)
		{
			me = new MenuChar();
		}
		return me;
	}

	/// <summary>
	/// A player: profile, a visit to their home, a gift, and GameScr's hit (0) and kiss (1).
	/// </summary>
	public void startAt(Base ava)
	{
		listCmd.removeAllElements();
		listCmd.addElement(new Command(MyTT.thongtin, new IActionProfile(ava.ID)));
		listCmd.addElement(new Command(MyTT.thamnhaban, new IActionVisitHome(ava.ID)));
		listCmd.addElement(new Command(MyTT.tangquacho + ava.name, new IActionGift(ava)));
		// addActionCommand skips an action with no info or no current screen, so a player's menu
		// has 3 to 5 entries.
		addActionCommand(Base.HIT, 0);
		addActionCommand(Base.HON, 1);
		open(ava.xTop, ava.yTop);
	}

	public void startAt(Pet pet)
	{
		listCmd.removeAllElements();
		listCmd.addElement(new Command(MyTT.thongtin, new IActionPetInfo(pet)));
		// The feeding entry is added only for the player's own pet.
		if (pet.IDPlayer == Canvas.avatar.ID)
		{
			listCmd.addElement(new Command(MyTT.ChoAn, new IActionFoodPet()));
		}
		open(pet.xHip, pet.yHip - 80);
	}

	/// <summary>
	/// The actions the server offers on a dynamic object the player uses (MyActionInfo).
	/// </summary>
	public void addActionDynamic(int idDynamic, MyVector actions)
	{
		listCmd.removeAllElements();
		for (int i = 0; i < actions.size(); i++)
		{
			MyActionInfo info = (MyActionInfo)actions.elementAt(i);
			listCmd.addElement(new Command(info.name, new IActionDynamic(info.IDAction)));
		}
		// With no actions or no avatar, the list is still cleared but the menu is not opened.
		if (listCmd.size() > 0 && Canvas.avatar != null)
		{
			open(Canvas.avatar.xTop, Canvas.avatar.yTop);
		}
	}

	private void addActionCommand(short idAction, int index)
	{
		ActionInfo info = GameData.getActionInfo(idAction);
		if (info != null && Canvas.currentScreen != null)
		{
			// Unlike the IAction entries, these pass index 0 or 1 together with
			// Canvas.currentScreen.
			listCmd.addElement(new Command(info.name, index, Canvas.currentScreen));
		}
	}

	private void open(int x, int y)
	{
		int h = listCmd.size() * hItem;
		// Example: with wMenu 260 and Canvas.w 1280, x 1200 gives 1240, which is clamped to 1020.
		xMenu = clamp(x + 40, 0, Canvas.w - wMenu);
		// The menu is centred on y; with 5 rows h is 250, so y 100 gives -25, which is clamped to
		// 0. If h is larger than Canvas.h, max is negative and any non-negative y ends up at that
		// negative max.
		yMenu = clamp(y - h / 2, 0, Canvas.h - h);
		focus = -1;
		show();
	}

	private static int clamp(int v, int min, int max)
	{
		return (v < min) ? min : ((v > max) ? max : v);
	}

	public override void update()
	{
	}

	public override void updateKey()
	{
		int h = listCmd.size() * hItem;
		if (Canvas.isPointerClick)
		{
			Canvas.isPointerClick = false;
			// Row from the pointer: yMenu 100 and py 230 give 130 / 50 = row 2.
			focus = Canvas.isPoint(xMenu, yMenu, wMenu, h) ? ((Canvas.py - yMenu) / hItem) : -1;
			if (focus < 0)
			{
				Canvas.currentMenu = null;
			}
		}
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			// The release must fall in the same row that was clicked; a drag to another row
			// performs nothing.
			if (focus > -1 && focus < listCmd.size() && Canvas.isPoint(xMenu, yMenu + focus * hItem, wMenu, hItem))
			{
				Canvas.currentMenu = null;
				((Command)listCmd.elementAt(focus)).perform();
			}
			focus = -1;
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, xMenu, yMenu, wMenu, listCmd.size() * hItem);
		for (int i = 0; i < listCmd.size(); i++)
		{
			Command cmd = (Command)listCmd.elementAt(i);
			int color = (i == focus) ? 16768518 : 16777215;
			// The text is centred in its row: the row top plus (hItem minus the text height) / 2.
			Canvas.blueText25.drawColorString(g, cmd.caption, xMenu + wMenu / 2, yMenu + i * hItem + (hItem - Canvas.blueText25.getHeight()) / 2, 2, color, color);
		}
	}
}
