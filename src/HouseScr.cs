/*
 * Keeps the state of the house being visited as one shared screen. Server replies come in through
 * the on* methods. onJoin sets the owner, area and rooms, picks models by the hour, centres the
 * grid, loads the map, and then adds players, items and plots. Later replies buy, sell, move,
 * store and farm these by ID. The grid serves both room lookup and placement checks, and
 * lastRoomSelect carries the room found during placement over to onBuyWallFloor.
 */
using UnityEngine;

/// <summary>
/// A player's house: its area (0 is the yard with the farm plots, above 0 the rooms), the placed
/// items and plots on a cell grid, the rooms' wall and floor models, and the owner's stores.
/// Cell (x, y) sits at world (xMap - x * wCell - wCell / 2, yMap + y * hCell + hCell / 2).
/// </summary>
public class HouseScr : MyScreen
{
	public static HouseScr me;

	public static Vector3 Vector3NotFound = new Vector3(-99999f, -99999f, -99999f);

	public int Area;

	/// <summary>
	/// Holds the owner's ID; only when it equals the player's own ID are the edit and farm buttons
	/// shown and empty plots opened for planting.
	/// </summary>
	public int HouseOnwer;

	public string nameOwner = string.Empty;

	public sbyte houseType;

	public bool askUpdate;

	public bool isGetInfoMusic;

	public bool isJoinChangeHouse;

	/// <summary>
	/// World units per grid cell along each axis; together with xMap and yMap they map cells to
	/// world positions.
	/// </summary>
	public float wCell = 10f;

	public float hCell = 10f;

	public float xMap;

	public float yMap;

	/// <summary>Per cell (rows of columns) its room number + 1, 0 where nothing may stand.</summary>
	public sbyte[][] grid;

	/// <summary>
	/// Placed items of the current area, found by ID for each server reply about them.
	/// </summary>
	public MyVector listItem = new MyVector();

	public MyVector listTree = new MyVector();

	/// <summary>Per room a Vector2(wall model, floor model).</summary>
	public MyVector listRoom = new MyVector();

	public MyVector listProduct = new MyVector();

	public MyVector listStoreTree = new MyVector();

	/// <summary>
	/// Items put away from the yard; listStoreItemIn holds those from the rooms, and listStoreTree
	/// the stored plots.
	/// </summary>
	public MyVector listStoreItemOut = new MyVector();

	public MyVector listStoreItemIn = new MyVector();

	public int totalProduct;

	public int emptyCapacity;

	public int subCapacity;

	public int numItemOut;

	public int numTreeOut;

	public int itemSpaceOut;

	public int treeSpaceOut;

	public int itemSpaceIn;

	public int treeSpaceIn;

	/// <summary>The room last found under an item being placed; bought walls and floors go there.</summary>
	public int lastRoomSelect = -1;

	/// <summary>
	/// Both images are loaded together on first need, so the test on imgFarm stands for both.
	/// </summary>
	private static Image[] imgEditHouse;

	private static Image[] imgFarm;

	public static HouseScr gI()
	{
		if (me == null)
		{
			me = new HouseScr();
		}
		return me;
	}

	public HouseScr()
	{
		isEnableMenuLeft = true;
		isEnableMenuRight = true;
		isPaintMoney = true;
	}

	/// <summary>As GameScr's: music, the own body, the map camera and the top buttons.</summary>
	public override void show()
	{
		randomMusic();
		MyScreen.isEnableMusic = true;
		MyScreen.isEnableChat = true;
		base.show();
		checkPosJoin();
		// The own body is made only when missing, so showing again, as HouseShopScr.back does,
		// keeps the existing one.
		if (Canvas.avatar.playerObj == null)
		{
			Canvas.avatar.createBody();
		}
		Main.myCamera.setCamera(CameraPlayer.Type_Map);
		setTopButton();
	}

	/// <summary>The owner also has the edit button (the yard's or the rooms' items), and in the yard the farm button after it.</summary>
	public override void setTopButton()
	{
		base.setTopButton();
		if (HouseOnwer == Canvas.avatar.ID)
		{
			if (imgFarm == null)
			{
				imgEditHouse = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Home/bt_EditHouse_", 2);
				imgFarm = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Home/bt_Farm_", 2);
			}
			TopFunction f = new TopFunction();
			f.imgIcon = imgEditHouse;
			f.type = BT_EDIT_HOUSE;
			listTopButton.addElement(f);
			if (Area == 0)
			{
				f = new TopFunction();
				f.imgIcon = imgFarm;
				f.type = BT_FARM;
				listTopButton.addElement(f);
			}
		}
	}

	public override void doPerformButton(int type)
	{
		if (type == BT_EDIT_HOUSE || type == BT_FARM)
		{
			// tapObj sets cellTap for an empty plot; clearing it here makes a button opening start
			// without a plot.
			FarmShopScr.gI().cellTap = null;
			((type == BT_FARM) ? FarmShopScr.gI() : HouseShopScr.gI()).show();
			return;
		}
		base.doPerformButton(type);
	}

	public void restart()
	{
		// The scene objects go first, then the owner and store data that clearAllData leaves
		// alone.
		clearAllData();
		Area = 0;
		HouseOnwer = 0;
		nameOwner = string.Empty;
		isJoinChangeHouse = false;
		listProduct.removeAllElements();
		listStoreTree.removeAllElements();
		listStoreItemOut.removeAllElements();
		listStoreItemIn.removeAllElements();
	}

	public void clearAllData()
	{
		// Each object is destroyed before the lists are emptied, so no scene object outlives its
		// entry.
		for (int i = 0; i < listItem.size(); i++)
		{
			((HouseItem)listItem.elementAt(i)).destroy();
		}
		for (int i = 0; i < listTree.size(); i++)
		{
			((HouseItem)listTree.elementAt(i)).destroy();
		}
		listItem.removeAllElements();
		listTree.removeAllElements();
		listRoom.removeAllElements();
		grid = null;
		// With no room picked, an onBuyWallFloor reply is ignored until placement finds a room
		// again.
		lastRoomSelect = -1;
	}

	private HouseInfo.AreaInfo getAreaInfo()
	{
		for (int i = 0; i < HouseInfo.listHouseInfo.size(); i++)
		{
			HouseInfo h = (HouseInfo)HouseInfo.listHouseInfo.elementAt(i);
			// The first matching house type wins, and Area indexes its areas directly, so the yard
			// is entry 0.
			if (h.type == houseType && Area >= 0 && Area < h.listAreaInfo.size())
			{
				return (HouseInfo.AreaInfo)h.listAreaInfo.elementAt(Area);
			}
		}
		return null;
	}

	public void onJoin(int area, int idOwner, string nameOwner, sbyte houseType, MyVector listPlayer, MyVector listCell, MyVector listRoom, MyVector listItem)
	{
		Area = area;
		HouseOnwer = idOwner;
		this.nameOwner = nameOwner;
		this.houseType = houseType;
		this.listRoom = listRoom;
		HouseInfo.AreaInfo info = getAreaInfo();
		// Without area info the model falls back to 100 + area (area 2 gives 102) with no outer
		// model, and the grid is left as it was.
		int model = 100 + area;
		int modelOut = 0;
		if (info != null)
		{
			// Uses the same night rule as HouseInfo.getMapInfo to pick the night or day models,
			// inside and outside.
			bool night = mSystem.currentHour() > 18 || mSystem.currentHour() < 6;
			model = night ? info.IDmodelN : info.IDmodelD;
			modelOut = night ? info.IDmodelOutN : info.IDmodelOutD;
			grid = info.DataInfo;
		}
		// Width comes from the first row. For 8 rows of 12 cells at 10 units, xMap = 160 and yMap
		// = -440.
		int w = (grid != null && grid.Length > 0) ? grid[0].Length : 0;
		int h = (grid != null) ? grid.Length : 0;
		// The house model is placed at (100, y, -400); the grid is centred on it.
		xMap = 100f + w * wCell / 2f;
		yMap = -400f - h * hCell / 2f;
		Canvas.load.loadMapHouse(model, modelOut);
		Canvas.load.setDataMapHouse(listRoom);
		for (int i = 0; i < listPlayer.size(); i++)
		{
			Avatar ava = (Avatar)listPlayer.elementAt(i);
			// The player's own avatar and any avatar already in Load.listPlayer are skipped, so
			// joining again makes no second body.
			if (ava.ID != Canvas.avatar.ID && Load.getAvatar(ava.ID) == null)
			{
				ava.createBody();
				ava.transform.position = ava.position;
				Load.listPlayer.addElement(ava);
			}
		}
		show();
		for (int i = 0; i < listItem.size(); i++)
		{
			addItem((HouseItem)listItem.elementAt(i));
		}
		for (int i = 0; i < listCell.size(); i++)
		{
			addTree((CellFarm)listCell.elementAt(i));
		}
		ParkService.gI().doMove(Canvas.avatar.transform.position, -1, -1);
		// Ends the waiting popup opened, for one, by HouseFriendPopup.select.
		MsgPopup.end();
	}

	public void addItem(HouseItem item)
	{
		listItem.addElement(item);
		item.loadObj();
	}

	public void addTree(CellFarm cell)
	{
		listTree.addElement(cell);
		cell.loadObj();
	}

	/// <summary>
	/// A linear search that returns the first item with the ID, or null when there is none.
	/// </summary>
	public HouseItem getHouseItem(short id)
	{
		for (int i = 0; i < listItem.size(); i++)
		{
			HouseItem item = (HouseItem)listItem.elementAt(i);
			if (item.ID == id)
			{
				return item;
			}
		}
		return null;
	}

	public CellFarm getTree(sbyte id)
	{
		for (int i = 0; i < listTree.size(); i++)
		{
			CellFarm cell = (CellFarm)listTree.elementAt(i);
			if (cell.ID == id)
			{
				return cell;
			}
		}
		return null;
	}

	/// <summary>Room index of a cell, -1 outside the grid or where no room is.</summary>
	public int checkCurrentRoomSelect(int x, int y)
	{
		// Each bound is tested before its index is used. For grid[2][5] = 3 the room is 2; only a
		// found room updates lastRoomSelect.
		if (grid == null || y < 0 || y >= grid.Length || x < 0 || x >= grid[y].Length || grid[y][x] <= 0)
		{
			return -1;
		}
		lastRoomSelect = grid[y][x] - 1;
		return lastRoomSelect;
	}

	public Vector2 getInfoWallRoom(int room)
	{
		if (room < 0 || room >= listRoom.size())
		{
			return Vector2.zero;
		}
		return (Vector2)listRoom.elementAt(room);
	}

	/// <summary>
	/// An item fits when every cell of its footprint at (x, y) is on the grid and no other item or
	/// plot covers it. Walls and floors only need a room under them.
	/// </summary>
	public bool checkCanPutItem(HouseItem item, int x, int y)
	{
		// Walls and floors have no footprint; the room test also records lastRoomSelect for the
		// purchase that may follow.
		if (item.TAB == HouseItem.TYPE_WALL || item.TAB == HouseItem.TYPE_INTERTRACT)
		{
			return checkCurrentRoomSelect(x, y) >= 0;
		}
		MyVector cells = item.getListPosItem(x, y);
		for (int i = 0; i < cells.size(); i++)
		{
			Vector2 c = (Vector2)cells.elementAt(i);
			// With no grid loaded the bounds test is skipped and only overlap counts.
			if (grid != null && !inGrid((int)c.x, (int)c.y))
			{
				return false;
			}
			// The item itself is skipped in both lists, so moving it onto cells it already holds
			// still fits.
			if (isCovered(item, listItem, c) || isCovered(item, listTree, c))
			{
				return false;
			}
		}
		return true;
	}

	private bool inGrid(int x, int y)
	{
		return y >= 0 && y < grid.Length && x >= 0 && x < grid[y].Length && grid[y][x] != 0;
	}

	private bool isCovered(HouseItem self, MyVector list, Vector2 c)
	{
		for (int i = 0; i < list.size(); i++)
		{
			HouseItem other = (HouseItem)list.elementAt(i);
			// Walls and floors never block a cell.
			if (other == self || other.TAB == HouseItem.TYPE_WALL || other.TAB == HouseItem.TYPE_INTERTRACT)
			{
				continue;
			}
			MyVector cells = other.getListPosItem();
			for (int j = 0; j < cells.size(); j++)
			{
				// Unity's Vector2 == compares within a tiny tolerance, which matches whole-number
				// cells exactly.
				if ((Vector2)cells.elementAt(j) == c)
				{
					return true;
				}
			}
		}
		return false;
	}

	private static void payMoney(int price, int type)
	{
		// Type 1 takes from money1 and type 2 from money2; any other type changes no balance.
		if (type == 1)
		{
			Canvas.avatar.money1 -= price;
		}
		else if (type == 2)
		{
			Canvas.avatar.money2 -= price;
		}
	}

	private static HouseItem newItem(short id, short idInfo, int kind)
	{
		HouseItem item = new HouseItem();
		item.ID = id;
		item.IDInfo = idInfo;
		item.KindInOut = (sbyte)kind;
		// Without catalogue info the item keeps only its IDs and kind, with the default name, size
		// and price.
		HouseItemInfo info = GameData.getHouseItemInfo(idInfo, (sbyte)kind);
		if (info != null)
		{
			item.name = info.name;
			item.IDModel = info.IDModel;
			item.IDIcon = info.IDIcon;
			item.price = info.price;
			item.price2 = info.price2;
			item.w = info.w;
			item.h = info.h;
			item.dirW = info.w;
			item.dirH = info.h;
			item.TYPE = info.TYPE;
			item.TAB = info.TAB;
			item.actionInteract = info.action;
		}
		return item;
	}

	public void onBuyCellFarm(CellFarm cell, int price, sbyte priceType)
	{
		payMoney(price, priceType);
		addTree(cell);
	}

	public void onBuyItem(short id, short idInfo, short x, short y, short direction, int kind, int ownerId, string ownerName)
	{
		HouseItem item = newItem(id, idInfo, kind);
		item.x = x;
		item.y = y;
		item.direction = direction;
		// A gift (non-empty ownerName) is announced and charges nothing; otherwise money1 pays the
		// price only when the player is the buyer.
		if (ownerName != string.Empty)
		{
			MyScreen.addQuickMsg(ownerName + " " + MyTT.tangcho + " " + nameOwner + ": " + item.name);
		}
		else if (ownerId == Canvas.avatar.ID)
		{
			payMoney(item.price, 1);
		}
		// The item is added only in the owner's house and on its side: kind 2 in the yard, other
		// kinds in the rooms. Kind 1 with Area 0 gives false == true, so it is not added.
		if (ownerId == HouseOnwer && (kind == 2) == (Area == 0))
		{
			addItem(item);
		}
	}

	public void onSellItem(short id, int indexMenuSelect)
	{
		HouseItem item = getHouseItem(id);
		if (item != null)
		{
			item.destroy();
			listItem.removeElement(item);
		}
	}

	public void onMoveItem(short id, short x, short y, short direction)
	{
		HouseItem item = getHouseItem(id);
		if (item != null)
		{
			item.setPosition(x, y, direction);
		}
	}

	/// <summary>Type 10 is a wall, any other a floor; it goes to the room last picked.</summary>
	public void onBuyWallFloor(short idw, sbyte type, int ownerId, string ownerName)
	{
		// With no room picked, the purchase is not shown.
		if (lastRoomSelect < 0 || lastRoomSelect >= listRoom.size())
		{
			return;
		}
		Vector2 v = (Vector2)listRoom.elementAt(lastRoomSelect);
		if (type == HouseItem.TYPE_WALL)
		{
			v.x = idw;
		}
		else
		{
			v.y = idw;
		}
		// Vector2 is a value type, so the changed copy must be written back; without this line
		// listRoom keeps the old models.
		listRoom.setElementAt(v, lastRoomSelect);
		Canvas.load.setDataRoomMapHouse(lastRoomSelect, v);
	}

	public void onPlantTree(sbyte idCell, sbyte idTree, sbyte value)
	{
		// Plot replies with an unknown ID are ignored.
		CellFarm cell = getTree(idCell);
		if (cell != null)
		{
			cell.plantTree(idTree, value);
		}
	}

	public void onHarvestTree(sbyte idCell, short x, short y)
	{
		CellFarm cell = getTree(idCell);
		if (cell != null)
		{
			cell.harvestTree(cell.productCount);
		}
	}

	public void onMoveTree(sbyte idCell, short x, short y, short direction)
	{
		CellFarm cell = getTree(idCell);
		if (cell != null)
		{
			cell.setPosition(x, y, direction);
		}
	}

	public void onPlusTree(sbyte idCell, int time, sbyte itemNext)
	{
		CellFarm cell = getTree(idCell);
		if (cell != null)
		{
			cell.setTimeLive(time);
		}
	}

	public void onGetItemInStore(short id, short idInfo, short x, short y, short direction)
	{
		// Yard items come from listStoreItemOut as kind 2 and room items from listStoreItemIn as
		// kind 1. The first entry with the ID is removed, and the item is added even if none is
		// found.
		MyVector store = (Area == 0) ? listStoreItemOut : listStoreItemIn;
		for (int i = 0; i < store.size(); i++)
		{
			if (((HouseItem)store.elementAt(i)).ID == id)
			{
				store.removeElementAt(i);
				break;
			}
		}
		HouseItem item = newItem(id, idInfo, (Area == 0) ? 2 : 1);
		item.x = x;
		item.y = y;
		item.direction = direction;
		addItem(item);
	}

	public void onGetTreeInStore(CellFarm cell)
	{
		for (int i = 0; i < listStoreTree.size(); i++)
		{
			if (((CellFarm)listStoreTree.elementAt(i)).ID == cell.ID)
			{
				listStoreTree.removeElementAt(i);
				break;
			}
		}
		addTree(cell);
	}

	public void onPutItemToStore(short id)
	{
		HouseItem item = getHouseItem(id);
		if (item != null)
		{
			item.destroy();
			// obj is cleared so the stored item keeps no link to the destroyed scene object.
			item.obj = null;
			listItem.removeElement(item);
			((Area == 0) ? listStoreItemOut : listStoreItemIn).addElement(item);
		}
	}

	public void onPutTreeToStore(sbyte id)
	{
		CellFarm cell = getTree(id);
		if (cell != null)
		{
			cell.destroy();
			cell.obj = null;
			listTree.removeElement(cell);
			listStoreTree.addElement(cell);
		}
	}

	/// <summary>Each Vector2 is (product id, count sold).</summary>
	public void onSellProduct(MyVector list, int ownerId)
	{
		// Every product with the ID is lowered, never below 0: 5 in stock less 8 sold gives 0.
		for (int i = 0; i < list.size(); i++)
		{
			Vector2 v = (Vector2)list.elementAt(i);
			for (int j = 0; j < listProduct.size(); j++)
			{
				ProductItem p = (ProductItem)listProduct.elementAt(j);
				if (p.IDProduct == (int)v.x)
				{
					p.countProduct = Mathf.Max(0, p.countProduct - (int)v.y);
				}
			}
		}
	}

	public void onStoreProductList(MyVector list, int total, int emptyCapacity, short subCapacity)
	{
		// The list is taken as sent, and the capacities are copied to FarmInvenScr before its
		// screen opens.
		listProduct = list;
		totalProduct = total;
		this.emptyCapacity = emptyCapacity;
		this.subCapacity = subCapacity;
		FarmInvenScr.emptyCapacity = emptyCapacity;
		FarmInvenScr.subCapacity = subCapacity;
		FarmInvenScr.gI().show();
	}

	public void onStoreItemListInSide(MyVector list)
	{
		listStoreItemIn = list;
	}

	public void onStoreItemListOutSide(MyVector trees, MyVector items)
	{
		listStoreTree = trees;
		listStoreItemOut = items;
	}

	public void getSpaceOutSide(short numItem, short numTree, short itemSpace, short treeSpace)
	{
		numItemOut = numItem;
		numTreeOut = numTree;
		itemSpaceOut = itemSpace;
		treeSpaceOut = treeSpace;
	}

	public void getSpaceInSide(short itemSpace, short treeSpace)
	{
		itemSpaceIn = itemSpace;
		treeSpaceIn = treeSpace;
	}

	/// <summary>Leaving edit mode puts every item back where it stands.</summary>
	public void resetEditHouse()
	{
		for (int i = 0; i < listItem.size(); i++)
		{
			((HouseItem)listItem.elementAt(i)).setState(0);
		}
	}

	public override void update()
	{
		Canvas.load.update();
		for (int i = 0; i < listItem.size(); i++)
		{
			((HouseItem)listItem.elementAt(i)).update();
		}
		for (int i = 0; i < listTree.size(); i++)
		{
			((HouseItem)listTree.elementAt(i)).update();
		}
		// Action delays advance only once every dynamic object of the map has loaded.
		if (Load.isLoadAllDynamicObj)
		{
			MyScreen.updateActionDelay();
		}
	}

	public override void updateKey()
	{
		base.updateKey();
		updateKeyListButton();
		updateKeyChatButton();
		RaycastHit hit;
		// A release without a drag casts a ray up to 1000 units through the pointer. The release
		// is consumed only when tapObj handles the hit, otherwise Canvas.load.updateKey still sees
		// it.
		if (Canvas.isPointerRelease && !Canvas.isPointerMove && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000f) && tapObj(hit.collider.gameObject))
		{
			Canvas.isPointerRelease = false;
		}
		Canvas.load.updateKey();
	}

	/// <summary>
	/// A tap on a plot ("treeItem") or a stable ("stableItem"), each named by its ID: a ripe plot is
	/// harvested, one needing care is cared for, an empty one opens the owner's farm shop to plant it; a stable
	/// shows its card. False for any other object.
	/// </summary>
	public bool tapObj(GameObject o)
	{
		if (o.tag == "stableItem")
		{
			// Object names hold IDs: stables parse as short, plots as sbyte.
			HouseItem stable = getHouseItem(short.Parse(o.name));
			StableInfoDiaLog.gI().showStableInfo(stable.name, stable.ID, stable.IDInfo, true);
			return true;
		}
		if (o.tag != "treeItem")
		{
			return false;
		}
		CellFarm cell = getTree(sbyte.Parse(o.name));
		// idTree -1 marks an empty plot, which opens for planting only for the owner. A ripe plot
		// (status 4) sends doTree 2, otherwise statusHeal other than 1 sends 6. Every plot tap
		// returns true.
		if (cell.idTree == -1 && HouseOnwer == Canvas.avatar.ID)
		{
			FarmShopScr.gI().cellTap = cell;
			FarmShopScr.gI().show();
		}
		else if (cell.idTree != -1 && (cell.status == 4 || cell.statusHeal != 1))
		{
			FarmService.gI().doTree((cell.status == 4) ? 2 : 6, (sbyte)cell.ID);
		}
		return true;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.load.paint(g);
		// Plots and their timers are painted after the map and before the base overlay; the
		// owner's name then goes at top centre in screen space.
		for (int i = 0; i < listTree.size(); i++)
		{
			((HouseItem)listTree.elementAt(i)).paint(g);
			((CellFarm)listTree.elementAt(i)).paintTime(g);
		}
		base.paint(g);
		Canvas.resetTrans(g);
		Canvas.normal25.drawString(g, nameOwner, Canvas.w / 2, 10, 2);
		paintListButton(g);
		paintChatButton(g);
	}
}
