using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// The owner's house and farm jobs: the edit and farm buttons, placing a bought item or plot, and
// the plots, stables and warehouse worked through their requests and the replies FarmMessageHandle
// reads. Taps on plots and stables (3-D objects) go to HouseScr.tapObj as the ray's hit would.
public class FarmJobTests
{
	public FarmJobTests()
	{
		boot();
		Canvas.avatar = new Avatar { ID = 7, money1 = 1000 };
		Canvas.currentScreen = null;
		HouseScr.gI().restart();
		GameData.houseItemList = new HouseItemInfo[] { new HouseItemInfo { IDInfo = 3, name = "bed", w = 2, h = 1, IDModel = 50, price = 300 } };
		GameData.houseItemListOutSide = new HouseItemInfo[] { new HouseItemInfo { IDInfo = 8, name = "barn", IDModel = 60, TYPE = 12, TAB = 100 } };
		foreach (int m in new[] { 100, 101, 9999, 50 })
		{
			File.WriteAllBytes(GameData.pathModelHouseItem + m + ".modelHouse", new byte[] { 1 });
		}
		GameData.listTextureParticle = GameData.listTextureParticle ?? new MyVector();
		GameData.treeList = new TreeIFarmnfo[] { new TreeIFarmnfo { IDTree = 2, name = "corn", productCount = 5, lifeTime = 100, IDModel = 50, price = 10 } };
		// No house type: no grid, so only other items and plots keep a place taken.
		HouseInfo.listHouseInfo.removeAllElements();
		on(-1, w => w.writeByte(2));
	}

	// The own house (owner 7) at area: the yard with a barn (item 21, a stable) at 2,1 and plots 0
	// (corn 30 s grown) at 0,0 and 1 (corn, ripe) at 1,0; the rooms with a bed (11) at 0,0.
	static void join(int area)
	{
		on(1, w =>
		{
			w.writeByte(area); w.writeInt(7); w.writeUTF("me"); w.writeByte(0); w.writeByte(0);
			w.writeShort(1); w.writeShort(area == 0 ? 21 : 11); w.writeShort(area == 0 ? 8 : 3);
			w.writeShort(area == 0 ? 2 : 0); w.writeShort(area == 0 ? 1 : 0); w.writeShort(0);
			if (area == 0)
			{
				w.writeByte(2);
				w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeByte(2); w.writeInt(30);
				w.writeShort(1); w.writeShort(0); w.writeShort(0); w.writeByte(2); w.writeInt(100);
				w.writeInt(500); w.writeByte(1);
			}
			else
			{
				w.writeByte(1); w.writeShort(0); w.writeShort(0);
			}
			w.writeByte(0);
		});
		frames(2);
	}

	static void farm(params int[] bytes)
	{
		FarmMessageHandle.gI().onMessage(msg(0, w => { foreach (int b in bytes) w.writeByte(b); }));
	}

	static TopFunction lastTopButton()
	{
		return (TopFunction)MyScreen.listTopButton.elementAt(MyScreen.listTopButton.size() - 1);
	}

	[Fact]
	public void TheOwnersEditButtonOpensTheHouseShop_AndTheFarmButtonTheFarmShop()
	{
		join(1);
		Assert.Equal(MyScreen.BT_EDIT_HOUSE, lastTopButton().type);
		lastTopButton().doPerform();
		Assert.Same(HouseShopScr.me, Canvas.currentScreen);
		join(0);
		Assert.Equal(MyScreen.BT_FARM, lastTopButton().type);
		lastTopButton().doPerform();
		Assert.Same(FarmShopScr.me, Canvas.currentScreen);
		Canvas.avatar.ID = 8;
		join(0);
		Assert.Equal(MyScreen.BT_TOPSV, lastTopButton().type);
	}

	// In the own yard the edit button, before the farm button, opens the shop of the yard's items,
	// whose purchase is asked for as a yard item (4/1).
	[Fact]
	public void InTheYardTheEditButtonSellsTheYardsItems()
	{
		listen();
		join(0);
		TopFunction edit = (TopFunction)MyScreen.listTopButton.elementAt(MyScreen.listTopButton.size() - 2);
		Assert.Equal(MyScreen.BT_EDIT_HOUSE, edit.type);
		edit.doPerform();
		HouseShopScr shop = HouseShopScr.gI();
		Assert.Same(shop, Canvas.currentScreen);
		Assert.Same(GameData.houseItemListOutSide, shop.getList());
		shop.selectItem(GameData.houseItemListOutSide[0]);
		shop.askBuyItem();
		InfoPopup.gI().center.action.perform();
		DataInputStream r = sent(0)[0];
		Assert.Equal(new[] { 4, 1, 8 }, new int[] { r.readByte(), r.readByte(), r.readShort() });
	}

	// The bed previewed on the bed already at 0,0 doesn't fit; a cell down it does, and the
	// purchase asked for after the OK names that cell (6/1: info, x, y, direction).
	[Fact]
	public void ABoughtItemIsMovedOffATakenPlace_AndBoughtWhereItFits()
	{
		listen();
		join(1);
		HouseShopScr shop = HouseShopScr.gI();
		shop.show();
		shop.selectItem(GameData.houseItemList[0]);
		Assert.Equal(-1, shop.curItem.curState);
		shop.keyPress('8');
		Assert.Equal(1, shop.curItem.curState);
		shop.curItem.checkTempPosition();
		shop.askBuyItem();
		InfoPopup.gI().center.action.perform();
		DataInputStream r = sent(0)[0];
		Assert.Equal(new[] { 6, 1, 3 }, new int[] { r.readByte(), r.readByte(), r.readShort() });
		Assert.Equal(new[] { 0, 1, 0 }, new int[] { r.readShort(), r.readShort(), r.readShort() });
		Assert.Null(shop.curItem);
	}

	// An item priced in gems (money type 3) is refused while the gems are short, whatever the
	// coins, and bought once they suffice, with no coins.
	[Fact]
	public void AnItemPricedInGemsIsPaidInGems()
	{
		listen();
		join(1);
		GameData.houseItemList[0].moneyType = 3;
		Canvas.avatar.money3 = 299;
		HouseShopScr shop = HouseShopScr.gI();
		shop.show();
		shop.selectItem(GameData.houseItemList[0]);
		shop.askBuyItem();
		Assert.Equal(MyTT.bankodutien, InfoPopup.gI().texts[0]);
		Canvas.avatar.money1 = 0;
		Canvas.avatar.money3 = 300;
		shop.askBuyItem();
		InfoPopup.gI().center.action.perform();
		Assert.Equal(6, sent(0)[0].readByte());
	}

	// A plot the owner can't pay is refused with MyTT.bankodutien (not enough money) and nothing is sent.
	[Fact]
	public void APlotTooDearIsRefused()
	{
		listen();
		join(0);
		Canvas.avatar.money1 = 100;
		FarmShopScr.gI().selectCell();
		FarmShopScr.gI().getItem();
		Assert.Equal(MyTT.bankodutien, InfoPopup.gI().texts[0]);
		Assert.Empty(sent(0));
	}

	// A ripe plot is harvested (3/2), one needing care is cared for (3/6), and the replies empty
	// the plot and set its care status.
	[Fact]
	public void APlotTappedIsHarvestedWhenRipe_AndCaredForWhenItNeedsIt()
	{
		listen();
		join(0);
		HouseScr h = HouseScr.me;
		Assert.True(h.tapObj(h.getTree(1).obj));
		DataInputStream r = sent(0)[0];
		Assert.Equal(new[] { 3, 2, 1 }, new int[] { r.readByte(), r.readByte(), r.readByte() });
		farm(3, 2, 1);
		Assert.Equal(-1, h.getTree(1).idTree);
		farm(3, 6, 1, 0, 0);
		h.tapObj(h.getTree(0).obj);
		r = sent(0)[0];
		Assert.Equal(new[] { 3, 6, 0 }, new int[] { r.readByte(), r.readByte(), r.readByte() });
		h.tapObj(h.getTree(1).obj);
		Assert.Same(FarmShopScr.me, Canvas.currentScreen);
		// With plot 0 emptied too, the tree bought goes to the tapped plot 1 (3/1: plot, tree);
		// from the farm button, to the first empty plot, 0.
		farm(3, 2, 0);
		FarmShopScr.me.plantTree(GameData.treeList[0]);
		lastTopButton().doPerform();
		FarmShopScr.me.plantTree(GameData.treeList[0]);
		var s = sent(0);
		Assert.Equal(new[] { 3, 1, 1, 2 }, new int[] { s[0].readByte(), s[0].readByte(), s[0].readByte(), s[0].readByte() });
		Assert.Equal(new[] { 3, 1, 0, 2 }, new int[] { s[1].readByte(), s[1].readByte(), s[1].readByte(), s[1].readByte() });
	}

	// A plot boosted to 99 s of its 100 s life (3/7 mode 0) counts on by the second and ripens.
	[Fact]
	public void ABoostedPlotCountsOnAndRipens()
	{
		join(0);
		farm(3, 7, 0, 0, 0, 0, 0, 99, 0);
		frames(1);
		Assert.Equal(3, HouseScr.me.getTree(0).status);
		System.Threading.Thread.Sleep(1100);
		frames(1);
		Assert.InRange(HouseScr.me.getTree(0).timeLive, 100f, 101f);
		Assert.Equal(4, HouseScr.me.getTree(0).status);
	}

	// The stable's card: feeding (8/2: stable, one food), buying food (8/6) and harvesting (8/3).
	[Fact]
	public void AStableTappedShowsItsCard_WhoseButtonsFeedBuyFoodAndHarvest()
	{
		StableManager.listStableInfo.removeAllElements();
		StableManager.listStableInfo.addElement(new StableInfo { IDinfo = 8, IDfood = 20 });
		StableManager.listStableFoodInfo.removeAllElements();
		StableManager.listStableFoodInfo.addElement(new HouseItemInfo { IDInfo = 20, name = "hay", price = 15, moneyType = 1 });
		listen();
		join(0);
		// The barn's model (60) isn't downloaded: the tap hits an object tagged and named as its would be.
		HouseScr.me.tapObj(new GameObject("21") { tag = "stableItem" });
		StableInfoDiaLog d = StableInfoDiaLog.me;
		Assert.Same(d, Canvas.currentDialog);
		int y = Canvas.h / 2 + 170 / 2 - 40;
		foreach (int x in new[] { Canvas.w / 2 - 250, Canvas.w / 2 - 50, Canvas.w / 2 + 150 })
		{
			Canvas.px = x;
			Canvas.py = y;
			Canvas.isPointerRelease = true;
			d.updateKey();
		}
		var s = sent(0);
		Assert.Equal(new[] { 8, 2, 21, 1, 20 }, new int[] { s[0].readByte(), s[0].readByte(), s[0].readShort(), s[0].readByte(), s[0].readShort() });
		Assert.Equal(new[] { 8, 6, 21, 20 }, new int[] { s[1].readByte(), s[1].readByte(), s[1].readShort(), s[1].readShort() });
		Assert.Equal(new[] { 8, 3, 21 }, new int[] { s[2].readByte(), s[2].readByte(), s[2].readShort() });
		Assert.Same(d, Canvas.currentDialog);
	}

	// Produce is sold only after the question (5/3: one row of product and count).
	[Fact]
	public void ProduceIsSoldAfterTheQuestion()
	{
		listen();
		HouseScr.gI().listProduct = new MyVector();
		HouseScr.gI().listProduct.addElement(new ProductItem { IDProduct = 1, name = "cob", countProduct = 12 });
		FarmInvenScr.gI().show();
		Canvas.px = 60;
		Canvas.py = 110;
		Canvas.isPointerRelease = true;
		FarmInvenScr.gI().updateKey();
		Assert.Empty(sent(0));
		Assert.StartsWith(MyTT.BanMuonBan, InfoPopup.gI().texts[0]);
		InfoPopup.gI().center.action.perform();
		DataInputStream r = sent(0)[0];
		Assert.Equal(new[] { 5, 3, 1, 1, 12 }, new int[] { r.readByte(), r.readByte(), r.readByte(), r.readShort(), r.readInt() });
	}
}
