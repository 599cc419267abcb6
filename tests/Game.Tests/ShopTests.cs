using System.Linq;
using Xunit;
using static TestGame;

// The shop, the inventory, the gift store and the money offers, through the game's own
// handlers and the screens' own keys; what the client sends is read back from the
// loopback peer.
public class ShopTests
{
	public ShopTests()
	{
		boot();
		Canvas.avatar = new Avatar();
		Canvas.avatar.ID = 7;
		Canvas.avatar.money1 = 500;
		Canvas.avatar.money3 = 10;
		Canvas.currentScreen = null;
		InAppManager.listPurchase.removeAllElements();
		InAppManager.listWaitConsume.removeAllElements();
		// The material and gift catalogues (loaded by the data check at the start).
		GameData.listDataUpdate = new MyVector();
		GameData.listDataUpdate.addElement(new materialUpdateInfo { ID = 7, name = "Stone", info = "grey" });
		GameData.listDataGift = new MyVector();
		GameData.listDataGift.addElement(new DataGiftInfo { ID = 9, name = "GiftBox" });
		InventoryScr.isRefeshInven = false;
	}

	// A tap as the player makes it: Canvas hands it to the popup when one is up, else to the screen.
	private static void tap(int x, int y)
	{
		Canvas.pointerPressed(x, y);
		Canvas.me.updateKey();
		Canvas.pointerReleased(x, y);
		Canvas.me.updateKey();
	}

	// The handler reply of the park's leaving (-1 0) after the wait box GameScr opened; the wait
	// ends once its least time is over.
	private static void leavePark()
	{
		MsgPopup.startWaiting();
		on(-1, w => w.writeByte(0));
		frames(60);
	}

	[Fact]
	public void Shop_OpensWithoutTheWait_AndAGemPartIsBoughtWithGems()
	{
		Canvas.avatar.createBody();
		GameData.listPart = new ItemPart[] { new ItemPart { ID = 11, shop = 3, moneytype = 1, price = new int[] { 300, 0, 0, 0, 0 } }, new ItemPart { ID = 900, shop = 3, moneytype = 3, price = new int[] { 0, 0, 5, 0, 0 } } };
		ShopScr.setTypeShop(3);
		GameScr.gI().isJoinShop = true;
		GameScr.gI().indexJoin = 0;
		leavePark();
		Assert.Same(ShopScr.me, Canvas.currentScreen);
		Assert.False(MsgPopup.isOpen);
		listen();
		tap(60, 120);
		tap(60, 120);
		InfoPopup.me.center.perform();
		Assert.Null(Canvas.currentPopup);
		Assert.Equal(900, sent(-31).Single().readShort());
		on(-31, w => { w.writeInt(7); w.writeInt(5); w.writeByte(1); w.writeShort(900); w.writeShort(0); w.writeShort(0); });
		Assert.Equal(500, Canvas.avatar.money1);
		Assert.Equal(5, Canvas.avatar.money3);
	}

	// The inventory answer (-35): RedShirt worn, GoldCrown owned, material 7 x2 and gift 4 (info 9).
	private static void inventory()
	{
		on(-35, w =>
		{
			w.writeShort(1); w.writeShort(11); w.writeUTF("worn"); w.writeByte(0);
			w.writeShort(1); w.writeShort(600); w.writeUTF("forever"); w.writeByte(0);
			w.writeShort(0);
			w.writeShort(1); w.writeShort(3); w.writeShort(7); w.writeShort(2); w.writeUTF("");
			w.writeShort(1); w.writeShort(4); w.writeShort(9); w.writeByte(1); w.writeInt(3600); w.writeShort(10);
		});
	}

	// The inventory row of the left menu (the sixth fixed row; no server rows) over the park.
	private static void menuInventory()
	{
		MenuLeft menu = MenuLeft.gI();
		MenuLeft.clearDataSVMenu();
		menu.startAt();
		Canvas.px = 20;
		Canvas.py = 38 + MyScreen.cmYTopMenu + 20 + 10 + 5 * 85;
		Canvas.isPointerClick = true;
		menu.updateKey();
		Canvas.isPointerRelease = true;
		menu.updateKey();
	}

	[Fact]
	public void InventoryRow_AsksForTheInventory_NamesMaterialsAndGifts_AndAGiftAsksItsPrice()
	{
		GameScr.gI().show();
		InventoryScr.isOpen = false;
		listen();
		menuInventory();
		Assert.Equal(0, sent(-35).Single().readByte());
		inventory();
		InventoryScr scr = InventoryScr.me;
		Assert.Same(scr, Canvas.currentScreen);
		Assert.Equal(new[] { "Stone", "GiftBox" }, new[] { 0, 1 }.Select(i => ((ItemInventory)scr.listItem.elementAt(i)).name));
		scr.indexTab = 1;
		Canvas.px = 60;
		Canvas.py = 145;
		Canvas.isPointerRelease = true;
		scr.updateKey();
		DataInputStream ask = sent(-88).Single();
		Assert.Equal(0, ask.readByte());
		Assert.Equal(4, ask.readShort());
	}

	[Fact]
	public void InventoryHeld_TheRowShowsItWithoutAsking()
	{
		GameScr.gI().show();
		InventoryScr.isOpen = false;
		inventory();
		GameScr.gI().show();
		listen();
		menuInventory();
		Assert.Same(InventoryScr.me, Canvas.currentScreen);
		Assert.Empty(sent(-35));
	}

	[Fact]
	public void GiftOffer_YesOpensTheGiftOnce()
	{
		listen();
		on(-88, w => { w.writeByte(0); w.writeShort(4); w.writeByte(0); w.writeInt(100); w.writeInt(0); });
		tap(480, 396);
		tap(480, 396);
		DataInputStream open = sent(-88).Single();
		Assert.Equal(1, open.readByte());
		Assert.Equal(4, open.readShort());
		Assert.Null(Canvas.currentPopup);
	}

	[Fact]
	public void MoneyOffer_StartsAPurchaseUnderTheCheck_WhichTheStoresUnpaidAnswerEndsCreditingNothing()
	{
		on(-48, w => { w.writeByte(1); w.writeByte(3); w.writeUTF("gems10"); w.writeUTF(""); w.writeUTF("$1.99"); w.writeUTF("Gem pack"); w.writeUTF("Buy"); });
		MoneyScr.gI().indexTab = 1;
		frames(60);
		listen();
		tap(200, 125);
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		Assert.Equal(MyTT.KiemTraMuaHangTrongStore, string.Join(" ", InfoPopup.me.texts));
		// The store (the phone stand-in) answers unpaid on a later frame.
		frames(2);
		Assert.Null(Canvas.currentPopup);
		Assert.Empty(sent(-66));
		Assert.Equal(0, InAppManager.listPurchase.size() + InAppManager.listWaitConsume.size());
		Assert.Equal(10, Canvas.avatar.money3);
	}
}
