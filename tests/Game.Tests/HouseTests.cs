using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// The house and farm job: going home as GameScr does it, the server's handler reply handing the
// mini-game commands to FarmMessageHandle, its house join message, and the farm's tree messages.
public class HouseTests
{
	public HouseTests()
	{
		boot();
		Canvas.avatar = new Avatar();
		Canvas.avatar.ID = 7;
		Canvas.currentScreen = null;
		HouseScr.gI().restart();
		GameData.houseItemList = new HouseItemInfo[] { new HouseItemInfo { IDInfo = 3, name = "bed", w = 2, h = 1, IDModel = 50 } };
		GameData.houseItemListOutSide = new HouseItemInfo[0];
		// Blank files standing for the bundles of the yard (100), the first room (101), a plot
		// (9999) and the corn and the bed (50); the wall and floor textures are not downloaded yet.
		foreach (int m in new[] { 100, 101, 9999, 50 })
		{
			File.WriteAllBytes(GameData.pathModelHouseItem + m + ".modelHouse", new byte[] { 1 });
		}
		GameData.listTextureParticle = GameData.listTextureParticle ?? new MyVector();
		GameData.treeList = new TreeIFarmnfo[] { new TreeIFarmnfo { IDTree = 2, name = "corn", productCount = 5, lifeTime = 100, IDModel = 50 } };
	}

	// The house join reply (command 1) with no players, the given items and no dynamic objects;
	// rest writes the area's own block (rooms above 0, trees and plot price at 0).
	private static void join(int area, short[] items, System.Action<DataOutputStream> rest)
	{
		on(1, w =>
		{
			w.writeByte(area); w.writeInt(7); w.writeUTF("me"); w.writeByte(0); w.writeByte(0);
			w.writeShort((short)(items.Length / 2));
			for (int i = 0; i < items.Length; i += 2)
			{
				w.writeShort(items[i]); w.writeShort(items[i + 1]); w.writeShort(1); w.writeShort(2); w.writeShort(0);
			}
			rest(w);
			w.writeByte(0);
		});
	}

	[Fact]
	public void GoingHome_AsksForTheHouse_AndTheJoinShowsHouseScrWithItsItems()
	{
		listen();
		GameScr.doGoHome(7);
		DataInputStream req = sent(1)[0];
		Assert.Equal(1, req.readByte());
		Assert.Equal(7, req.readInt());

		on(-1, w => w.writeByte(2));
		Assert.Same(FarmMessageHandle.gI(), GlobalMessageHandler.gI().miniGameMessageHandler);
		join(1, new short[] { 11, 3, 12, 3 }, w => { w.writeByte(1); w.writeShort(5); w.writeShort(6); });

		HouseScr h = HouseScr.me;
		Assert.Same(h, Canvas.currentScreen);
		Assert.Equal(1, h.Area);
		Assert.Equal(7, h.HouseOnwer);
		Assert.Equal(2, h.listItem.size());
		HouseItem item = (HouseItem)h.listItem.elementAt(1);
		Assert.Equal(12, item.ID);
		Assert.Equal("bed", item.name);
		Assert.Equal(1, item.KindInOut);
		Assert.Equal(new Vector2(5, 6), (Vector2)h.listRoom.elementAt(0));
	}

	// The yard's plot numbered by arrival, its corn 30 s into a 100 s life at growth stage 2;
	// harvest (0/3/2) empties it, planting (0/3/1) without the heal byte sets the tree, heal 1.
	[Fact]
	public void YardPlot_IsHarvestedAndPlantedByTheTreeMessages()
	{
		on(-1, w => w.writeByte(2));
		join(0, new short[0], w =>
		{
			w.writeByte(1); w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeByte(2); w.writeInt(30);
			w.writeInt(500); w.writeByte(1);
		});
		CellFarm cell = HouseScr.me.getTree(0);
		Assert.Equal("corn", cell.name);
		Assert.Equal(30f, cell.timeLive);
		Assert.Equal(500, HouseShopScr.priceCellFarm);
		frames(3);
		Assert.Equal(2, cell.status);

		on(0, w => { w.writeByte(3); w.writeByte(2); w.writeByte(0); });
		Assert.Equal(-1, cell.idTree);
		Assert.Equal(5, cell.countProductHarvest);

		on(0, w => { w.writeByte(3); w.writeByte(1); w.writeByte(0); w.writeByte(2); });
		Assert.Equal(2, cell.idTree);
		Assert.Equal(1, cell.statusHeal);
	}
}
