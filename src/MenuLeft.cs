/// <summary>
/// Left menu. Server entries for the current map come first, followed by 6 fixed rows: clan,
/// profile, homepage, settings, leave-map and inventory.
/// </summary>
public class MenuLeft : MenuMain
{
	/// <summary>
	/// All server menu entries; listCurMapSVmenu holds the subset for the current map that paint
	/// and doClick use.
	/// </summary>
	public static MyVector listSVmenu = new MyVector();

	private static MyVector listCurMapSVmenu = new MyVector();

	/// <summary>
	/// Row under the pointer: server rows come first, then the six fixed rows.
	/// </summary>
	private int index = -1;

	public static MenuLeft me;

	private Image[] imgBg;

	/// <summary>
	/// Six fixed rows with two images each; image 1 marks the highlighted row.
	/// </summary>
	public Image[][] imgIcon;

	private int x;

	private int y;

	private int w;

	private int h;

	private int hCell;

	private int hSub;

	public static MyScreen oldScreen;

	private bool isTranKey;

	public int addCmY;

	private bool isAddEP;

	/// <summary>
	/// Map the filtered list was built for, compared with the int map id.
	/// </summary>
	private static float curMapSVmenu;

	/// <summary>
	/// Number of filtered server rows, added above the fixed rows in hit-testing and painting.
	/// </summary>
	private static int numSVmenu;

	public MenuLeft()
	{
		this.imgBg = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Street/imgbgBlue", 2);
		this.imgIcon = new Image[6][];
		for (int i = 0; i < 6; i++)
		{
			this.imgIcon[i] = new Image[2];
			for (int j = 0; j < 2; j++)
			{
				this.imgIcon[i][j] = Image.createImagePNG(string.Concat(new object[]
				{
					MyTT.getPath(),
					"ResImg/Street/imgMenu",
					i + 1,
					string.Empty,
					j
				}));
			}
		}
		this.y = 38;
		this.w = this.imgBg[0].w;
		this.h = 90;
		// Centres the panel under the menu button.
		this.x = ResGame.imgBtnMenu[MyScreen.indexMenuLeft].w / 2 - this.w / 2;
		this.hCell = 85;
		// The hit area for the fixed rows is 6 × 85 − 16 = 494 px.
		this.hSub = this.hCell * 6 - 16;
	}

	public static MenuLeft gI()
	{
		MenuLeft result;
		if (MenuLeft.me == null)
		{
			MenuLeft.me = new MenuLeft();
			result = MenuLeft.me;
		}
		else
		{
			result = MenuLeft.me;
		}
		return result;
	}

	public void startAt()
	{
		// Filters the server entries for the current map before showing, so the row count is
		// right.
		this.getSVMenu(0, Load.mapCurrent);
		this.show();
		this.index = -1;
	}

	public override void updateKey()
	{
		if (Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI())
		{
			// Matches the top-menu offset that paint adds on the game and house screens.
			this.addCmY = MyScreen.cmYTopMenu + 20;
		}
		else
		{
			this.addCmY = 20;
		}
		if (Canvas.isPointerClick)
		{
			// The hit area starts 5 px above the panel and covers the fixed rows plus one hCell
			// for each server row.
			if (Canvas.isPoint(this.x, this.y + this.addCmY - 5, this.w, this.hSub + this.hCell * MenuLeft.numSVmenu))
			{
				this.isTranKey = true;
				Canvas.isPointerClick = false;
				UnityEngine.Debug.Log("x0: " + (Canvas.py - this.y));
				// Example: y 38 and addCmY 20 put the top at 53; py 250 gives (250 − 53) / 85 = 2.
				int row = (Canvas.py - (this.y + this.addCmY - 5)) / this.hCell;
				if (row >= 0 && row < 6 + MenuLeft.numSVmenu)
				{
					this.index = row;
				}
			}
		}
		if (this.isTranKey)
		{
			if (Canvas.isPointerDown && (CRes.abs(Canvas.dx()) > 10 || CRes.abs(Canvas.dy()) > 10))
			{
				this.index = -1;
			}
			if (Canvas.isPointerRelease)
			{
				Canvas.isPointerRelease = (this.isTranKey = false);
				// The row acts only on release, and not while joining the bus.
				if (this.index != -1 && !Load.isJoinBus)
				{
					this.doClick();
				}
				this.index = -1;
				Canvas.currentMenu = null;
			}
		}
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = (Canvas.isPointerClick = false);
			Canvas.currentMenu = null;
		}
	}

	private void doClick()
	{
		if (MenuLeft.numSVmenu > 0 && this.index < MenuLeft.numSVmenu)
		{
			SVmenuInfo sVmenuInfo = (SVmenuInfo)MenuLeft.listCurMapSVmenu.elementAt(this.index);
			GlobalService.gI().doSVmenu((sbyte)sVmenuInfo.type, sVmenuInfo.IDmenu);
			return;
		}
		// Shifts the index so fixed rows start at 0. Example: with 2 server rows, index 5 becomes
		// 3, settings.
		this.index -= MenuLeft.numSVmenu;
		switch (this.index)
		{
		case 0:
			// The clan list is requested only while it is null or empty.
			if (ClanScr.listClan == null || (ClanScr.listClan != null && ClanScr.listClan.size() == 0))
			{
				GlobalService.gI().requestClan(2, 0, 0, 0);
			}
			ClanScr.gI().openScreen();
			if (VRcam.VRmode)
			{
				Main.HideGui = true;
			}
			break;
		case 1:
			// Remembers the screen to go back to, unless the profile screen is already shown.
			if (Canvas.currentScreen != ProfileScr.me)
			{
				MenuLeft.oldScreen = Canvas.currentScreen;
			}
			ParkService.gI().requestProfileAvatar(Canvas.avatar.ID);
			ProfileScr.isFoodPet = false;
			break;
		case 2:
			UnityEngine.Application.OpenURL(SettingPopup.homePageUrl);
			break;
		case 3:
			SettingPopup.gI().show();
			break;
		case 4:
			// Leaving the map is refused while the avatar is moving or when its actions cannot be
			// cleared; these returns skip the delay.
			if (Canvas.avatar.action == Canvas.avatar.MOVE_ACTION_CURRENT)
			{
				return;
			}
			if (!Canvas.avatar.clearActionBeforeChangeMap())
			{
				return;
			}
			Load.isJoinBus = false;
			Load.stateBus = 0;
			if (Load.bus != null)
			{
				Load.bus.SetActive(false);
			}
			MsgPopup.startWaiting();
			GameScr.gI().isExit = true;
			GlobalService.gI().doGetHandler(0);
			break;
		case 5:
			InventoryScr.gI().open();
			break;
		}
		// The clan, settings and inventory rows get a 1 s delay. Every other row uses the change-map delay.
		if (this.index == 0 || this.index == 3 || this.index == 5)
		{
			Canvas.setDelay(1f);
		}
		else
		{
			Canvas.setDelayChangeMap();
		}
	}

	public override void update()
	{
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.translate(0f, MyScreen.cmYTopMenu);
		// The background is stretched over all rows, then its bottom cap is drawn below.
		g.drawImageScale(this.imgBg[0], this.x, this.y, this.w, (6 + MenuLeft.numSVmenu) * this.hCell, 0);
		g.drawImage(this.imgBg[1], this.x, this.y + (6 + MenuLeft.numSVmenu) * this.hCell, 0);
		g.setColor(0);
		if (MenuLeft.numSVmenu > 0)
		{
			for (int i = 0; i < MenuLeft.listCurMapSVmenu.size(); i++)
			{
				SVmenuInfo sVmenuInfo = (SVmenuInfo)MenuLeft.listCurMapSVmenu.elementAt(i);
				g.drawImage(sVmenuInfo.image(), this.x + this.w / 2, this.y + 10 + this.hCell / 2 + i * this.hCell, 3);
			}
		}
		// Negative for no selection or a server row, so no fixed icon is highlighted then.
		int fixedRow = this.index - MenuLeft.numSVmenu;
		for (int j = 0; j < 6; j++)
		{
			g.drawImage(this.imgIcon[j][(fixedRow != j) ? 0 : 1], this.x + this.w / 2, this.y + 10 + this.hCell / 2 + j * this.hCell + MenuLeft.numSVmenu * this.hCell, 3);
		}
		Canvas.resetTrans(g);
		g.translate(0f, MyScreen.cmYTopMenu);
		g.drawImage(ResGame.imgBtnMenu[MyScreen.indexMenuLeft], 0f, 0f, 0);
		Canvas.resetTrans(g);
	}

	public MyVector getSVMenu(int type, int map)
	{
		Out.Log("getSVMenu " + map);
		// The list is rebuilt only for a different map and when entries exist; entries with map 0
		// apply to every map. A map equal to the cached one, including 0 right after a clear,
		// keeps the existing list.
		if (map != MenuLeft.curMapSVmenu && MenuLeft.listSVmenu.size() > 0)
		{
			MenuLeft.listCurMapSVmenu.removeAllElements();
			MenuLeft.numSVmenu = 0;
			MenuLeft.curMapSVmenu = 0f;
			for (int i = 0; i < MenuLeft.listSVmenu.size(); i++)
			{
				SVmenuInfo sVmenuInfo = (SVmenuInfo)MenuLeft.listSVmenu.elementAt(i);
				if (sVmenuInfo.type == type && (sVmenuInfo.map == 0 || sVmenuInfo.map == map))
				{
					MenuLeft.listCurMapSVmenu.addElement(sVmenuInfo);
				}
			}
			MenuLeft.numSVmenu = MenuLeft.listCurMapSVmenu.size();
			MenuLeft.curMapSVmenu = map;
		}
		return MenuLeft.listCurMapSVmenu;
	}

	public static void clearDataSVMenu()
	{
		// Resets the cache, so the next getSVMenu for a non-zero map rebuilds the list.
		MenuLeft.listSVmenu.removeAllElements();
		MenuLeft.listCurMapSVmenu.removeAllElements();
		MenuLeft.curMapSVmenu = 0f;
		MenuLeft.numSVmenu = 0;
	}
}
