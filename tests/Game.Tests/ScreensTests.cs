/*
 * Feeds server messages built with msg or on into the game's own handlers and checks which screen
 * or popup they open. It then taps or performs that screen's commands. The captured request
 * payload is compared byte for byte with one built by bytes. tap sets a pointer release at a point
 * and runs a screen's updateKey. Shared static state, such as the room info and dance mode, is
 * reset at a test's end where later tests rely on it.
 */
using System;
using UnityEngine;
using Xunit;
using static TestGame;

// Server messages reaching the screens through the game's own handlers, and the
// requests those screens send, read off a loopback socket as the server would get them.
public class ScreensTests
{
	/// <summary>
	/// Each test gets a booted game and player 7, with no current screen.
	/// </summary>
	public ScreensTests()
	{
		boot();
		Canvas.avatar = new Avatar();
		Canvas.avatar.ID = 7;
		Canvas.currentScreen = null;
		// The data lists the handlers look icons up in (no data downloaded).
		GameData.listTextureParticle = GameData.listTextureParticle ?? new MyVector();
		GameData.listIconCLanInfo = GameData.listIconCLanInfo ?? new MyVector();
		GameData.listEmotionInfo.addElement(new EmotionInfo { keyPass = ":)" });
	}

	// The payload of the first message with command cmd that act sends through Session_ME.
	private static sbyte[] sent(int cmd, Action act)
	{
		// Capture starts before act runs, so only messages that act itself sends are searched.
		listen();
		act();
		return TestGame.sent(cmd)[0].getRest();
	}

	private static void tap(Action updateKey, int x, int y)
	{
		Canvas.px = x;
		Canvas.py = y;
		Canvas.isPointerRelease = true;
		updateKey();
	}

	// A tap on a fixed row of the left menu (0 clan, 1 profile, 2 homepage, 3 settings) over GameScr.
	private static void menuLeft(int row)
	{
		MenuLeft menu = MenuLeft.gI();
		menu.startAt();
		Canvas.isPointerClick = true;
		Canvas.px = 20;
		// The first updateKey, with a click, is the press, and the tap then releases at the same
		// point. For example, row 3 lies at 38 + cmYTopMenu + 30 + 255.
		Canvas.py = 38 + MyScreen.cmYTopMenu + 20 + 10 + row * 85;
		menu.updateKey();
		tap(menu.updateKey, 20, Canvas.py);
	}

	/// <summary>
	/// Writes one room entry whose board number and play flag vary; every other field is fixed.
	/// </summary>
	private static void room(DataOutputStream w, short board, bool play)
	{
		w.writeShort(3); w.writeShort(board); w.writeInt(9); w.writeUTF("r" + board); w.writeUTF("o");
		w.writeByte(1); w.writeBoolean(play); w.writeBoolean(false); w.writeByte(0);
		w.writeByte(0); w.writeByte(1); w.writeShort(0); w.writeShort(0); w.writeShort(0);
	}

	[Fact]
	public void RoomList_ReachesFindRoomScreen_AndATappedRoomIsJoined()
	{
		ParkMessageHandler.gI().onMessage(msg(100, w =>
		{
			w.writeShort(2);
			room(w, 4, true);
			room(w, 5, false);
		}));
		FindRoomScreen scr = FindRoomScreen.gI();
		Assert.Same(scr, Canvas.currentScreen);
		// Board 5, written second with play false, ends up listed ahead of board 4.
		Assert.Equal(new short[] { 5, 4 }, new short[] { ((RoomInfo)scr.listRoom.elementAt(0)).IDBoard, ((RoomInfo)scr.listRoom.elementAt(1)).IDBoard });
		CreateRoomPopUp.rememPass = "pw";
		sbyte[] join = sent(50, () => tap(scr.updateKey, 30, 85));
		// Tapping the top row joins board 5 with message 50, and that board becomes the current
		// room.
		Assert.Equal(bytes(w => { w.writeShort(3); w.writeShort(5); w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeUTF(""); }), join);
		Assert.Equal(5, WaitingRoomScr.InfoCurRoom.IDBoard);
	}

	[Fact]
	public void Profile_ReachesProfileScr_KeepsTheCoupleLevel_AndBackReturns()
	{
		GameScr.gI().show();
		MenuLeft.oldScreen = null;
		on(-37, w =>
		{
			w.writeInt(8); w.writeUTF("bob"); w.writeByte(1); w.writeByte(3); w.writeByte(30); w.writeShort(0);
			w.writeByte(0); w.writeUTF("info"); w.writeInt(0); w.writeByte(0);
			w.writeShort(12); w.writeByte(40); w.writeInt(1); w.writeInt(2); w.writeInt(3); w.writeShort(4); w.writeByte(5);
			w.writeInt(0); w.writeUTF("addr"); w.writeShort(0); w.writeByte(0); w.writeUTF("");
			w.writeUTF("health"); w.writeByte(0); w.writeByte(0);
			w.writeInt(9); w.writeUTF("ann"); w.writeByte(0); w.writeShort(0); w.writeUTF("1/1"); w.writeShort(0); w.writeShort(0);
			w.writeUTF("lv"); w.writeByte(60); w.writeUTF("couple");
		});
		ProfileScr scr = ProfileScr.gI();
		Assert.Same(scr, Canvas.currentScreen);
		Assert.Equal("bob", scr.avaTarget.name);
		// The married player's name and the level percent 60 come from the tail of the -37 reply.
		Assert.Equal("ann", scr.nameMarriedPlayer);
		Assert.Equal(60, scr.percentLevel);
		ParkMessageHandler.gI().onMessage(msg(-18, w =>
		{
			w.writeShort(1); w.writeInt(9); w.writeUTF("ann"); w.writeByte(0); w.writeBoolean(true); w.writeShort(0);
		}));
		// A -18 friend list arriving while the profile shows fills ProfileScr's static list.
		Assert.Equal("ann", ((Friend)ProfileScr.friendList.elementAt(0)).name);
		// A tap at (10,10) returns to GameScr and clears the saved screen.
		tap(scr.updateKey, 10, 10);
		Assert.Same(GameScr.gI(), Canvas.currentScreen);
		Assert.Null(MenuLeft.oldScreen);
	}

	[Fact]
	public void TopButton_OpensTopScr_AndItsListsArriveAndAreAskedFor()
	{
		GameScr.gI().show();
		Assert.Equal(new sbyte[] { 0 }, sent(-22, () => GameScr.gI().doPerformButton(1)));
		TopScr scr = TopScr.gI();
		Assert.Same(scr, Canvas.currentScreen);
		// The arriving tab list, with ids 3 and 5, makes TopScr ask at once for tab 3's players.
		sbyte[] ask = sent(-22, () => on(-22, w =>
		{
			w.writeByte(0); w.writeByte(2); w.writeByte(3); w.writeUTF("a"); w.writeByte(5); w.writeUTF("b");
		}));
		Assert.Equal(new sbyte[] { 3 }, ask);
		on(-22, w =>
		{
			w.writeByte(3); w.writeShort(1); w.writeInt(1); w.writeUTF("p"); w.writeByte(0); w.writeUTF("i"); w.writeByte(0);
		});
		// There is one list per tab, so 2 lists, and the first holds the single player p.
		Assert.Equal(2, TopScr.listTopPlayer.size());
		Assert.Equal("p", ((TopPlayerDetail)((ListTopPlayerInfo)TopScr.listTopPlayer.elementAt(0)).listPlayerTop.elementAt(0)).name);
		tap(scr.updateKey, 10, 10);
		Assert.Same(GameScr.gI(), Canvas.currentScreen);
	}

	private static void clan(DataOutputStream w, short id, short level)
	{
		w.writeShort(id); w.writeShort(0); w.writeUTF("o"); w.writeUTF("c" + id); w.writeShort(1); w.writeShort(9);
		w.writeShort(level); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0);
	}

	[Fact]
	public void ClanMenu_OpensClanScr_ListArrivesSorted_AndAClanIsShown()
	{
		// With no clan, the menu's clan row asks for the clan list with -71 2 and a zero short.
		Canvas.avatar.idClan = -1;
		GameScr.gI().show();
		ClanScr.gI().clearData();
		Assert.Equal(bytes(w => { w.writeByte(2); w.writeShort(0); }), sent(-71, () => menuLeft(0)));
		ClanScr scr = ClanScr.gI();
		Assert.Same(scr, Canvas.currentScreen);
		on(-71, w =>
		{
			w.writeByte(2); w.writeShort(5); w.writeShort(0); w.writeShort(2); clan(w, 1, 2); clan(w, 2, 9);
		});
		// Clan c2, sent second with level 9, ends up first.
		Assert.Equal("c2", ((Clan)ClanScr.listClan.elementAt(0)).nameClan);
		// Tapping the top row asks for that clan's details: -71 1, clan 2.
		Assert.Equal(bytes(w => { w.writeByte(1); w.writeShort(2); }), sent(-71, () => tap(scr.updateKey, 30, 115)));
		on(-71, w =>
		{
			w.writeByte(1); w.writeShort(2); w.writeShort(0); w.writeUTF("c2"); w.writeUTF("o");
			w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeShort(9); w.writeUTF("hi");
			w.writeShort(9); w.writeShort(1);
			w.writeInt(8); w.writeUTF("m"); w.writeByte(0); w.writeInt(0); w.writeInt(0);
			w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeBoolean(true); w.writeUTF("");
		});
		// The details switch the screen to type 2 and focus clan 2's member list.
		Assert.Equal(2, scr.type);
		Assert.Equal("m", ((MemberClan)ClanScr.clanFocus.listMember.elementAt(0)).name);
	}

	[Fact]
	public void ShopMessage_LeadsToShopScrWithThatShopsParts_AndAPartIsBought()
	{
		Canvas.avatar.createBody();
		GameScr.gI().show();
		GameScr.gI().isJoinShop = false;
		// Part 11 is in shop 1 and part 13 carries gender 1, so only part 12 is listed for this
		// player.
		GameData.listPart = new ItemPart[] { new ItemPart { ID = 11, shop = 1 }, new ItemPart { ID = 12, shop = 2 }, new ItemPart { ID = 13, shop = 2, gender = 1 } };
		on(-62, w => { w.writeByte(1); w.writeByte(0); w.writeByte(3); w.writeByte(2); w.writeByte(0); });
		// The fade runs the join, which asks for the global handler (-1, 0); its reply opens the shop.
		Assert.Equal(0, sent(-1, () =>
		{
			// Runs up to 30 frames of the fade while it is the current popup.
			for (int i = 0; i < 30 && Canvas.currentPopup == FadeInOutScr.me; i++)
			{
				Engine.Frame();
				FadeInOutScr.me.update();
			}
		})[0]);
		on(-1, w => w.writeByte(0));
		ShopScr scr = ShopScr.gI();
		Assert.Same(scr, Canvas.currentScreen);
		Assert.Equal(1, scr.listItem.size());
		// Two taps on the first row open the buy question, whose Yes sends -31 with part 12.
		tap(scr.updateKey, 30, 85);
		tap(scr.updateKey, 30, 85);
		Assert.Equal(bytes(w => w.writeShort(12)), sent(-31, () => InfoPopup.me.center.perform()));
	}

	[Fact]
	public void RoomsModeAndSongsLevel_ReachTheDanceRound()
	{
		Canvas.avatar.createBody();
		Load.listPlayer.removeAllElements();
		Load.listPlayer.addElement(Canvas.avatar);
		GameData.listMusicInfo = new MyVector();
		// Song 5 is the only music info, matching the short 5 in message 67.
		GameData.listMusicInfo.addElement(new MusicInfo(5));
		ParkMessageHandler.gI().onMessage(msg(101, w =>
		{
			w.writeShort(3); w.writeShort(6); w.writeInt(9); w.writeUTF("o"); w.writeUTF("r"); w.writeByte(0); w.writeBoolean(false); w.writeByte(1);
		}));
		WaitingRoomScr.gI().show();
		// Message 67 names song 5 and level 2, which becomes indexDokho. Message 63 then carries
		// the song data as a length-prefixed block and opens the dance round.
		ParkMessageHandler.gI().onMessage(msg(67, w => { w.writeShort(5); w.writeByte(2); w.writeByte(0); w.writeByte(0); w.writeByte(0); }));
		sbyte[] song = bytes(w => { w.writeShort(120); w.writeShort(0); w.writeShort(1); w.writeShort(0); });
		ParkMessageHandler.gI().onMessage(msg(63, w =>
		{
			w.writeShort(1); w.writeInt(song.Length); w.write(ArrayCast.cast(song)); w.writeByte(1); w.writeInt(7);
		}));
		Assert.Same(DanceScr.me, Canvas.currentScreen);
		Assert.Equal(1, DanceScr.me.DanceMode);
		Assert.Equal(2, DanceScr.me.indexDokho);
		// Later rounds of other tests start from a solo room again.
		WaitingRoomScr.InfoCurRoom = null;
		WaitingRoomScr.gI().newMode = 0;
		WaitingRoomScr.gI().level = 0;
		DanceScr.me.DanceMode = DanceScr.me.indexDokho = 0;
	}

	[Fact]
	public void QuestButton_OpensQuestSrc_DetailsArrive_AndAStepIsTaken()
	{
		GameScr.gI().show();
		// Quest button 3 asks for the list with -53 0. The list's arrival opens QuestSrc and asks
		// for the details of quest 4, step 6.
		Assert.Equal(new sbyte[] { 0 }, sent(-53, () => GameScr.gI().doPerformButton(3)));
		sbyte[] ask = sent(-53, () => on(-53, w =>
		{
			w.writeByte(0); w.writeByte(1); w.writeByte(4); w.writeUTF("main"); w.writeShort(1); w.writeShort(6); w.writeUTF("step"); w.writeByte(0);
		}));
		QuestSrc scr = QuestSrc.gI();
		Assert.Same(scr, Canvas.currentScreen);
		Assert.Equal(bytes(w => { w.writeByte(1); w.writeByte(4); w.writeShort(6); }), ask);
		on(-53, w =>
		{
			w.writeByte(1); w.writeByte(4); w.writeShort(6); w.writeUTF("step"); w.writeUTF("go"); w.writeUTF("duty"); w.writeByte(0); w.writeUTF("gift"); w.writeByte(0);
		});
		Assert.Contains("go", scr.linesDetail);
		// Tapping the step sends -53 2 for the same quest and step.
		Assert.Equal(bytes(w => { w.writeByte(2); w.writeByte(4); w.writeShort(6); }), sent(-53, () => tap(scr.updateKey, 30, 110)));
	}

	[Fact]
	public void NpcTouch_AsksForItsMenu_WhichReachesMenuNPC_AndAPickIsSent()
	{
		Avatar npc = new Avatar();
		npc.ID = 2000000005;
		// Touching the NPC asks for its menu with -55; the -56 reply lists entries 30 and 31.
		Assert.Equal(bytes(w => { w.writeInt(2000000005); w.writeByte(0); w.writeShort(-1); w.writeShort(-1); }), sent(-55, () => GameScr.gI().doSelectedPlayer(npc)));
		on(-56, w =>
		{
			w.writeInt(2000000005); w.writeByte(1); w.writeByte(0); w.writeByte(2); w.writeShort(30); w.writeUTF("a"); w.writeShort(31); w.writeUTF("b");
		});
		MenuNPC menu = MenuNPC.gI();
		Assert.Same(menu, Canvas.currentMenu);
		// The tap lands on the second entry, so 31 is sent back and the menu closes.
		sbyte[] pick = sent(-56, () => tap(menu.updateKey, Canvas.w / 2, Canvas.h / 2 - 60 + 60 + 5));
		Assert.Equal(bytes(w => { w.writeInt(2000000005); w.writeByte(31); w.writeByte(1); w.writeByte(1); w.writeShort(-1); w.writeShort(-1); }), pick);
		Assert.Null(Canvas.currentMenu);
	}

	[Fact]
	public void AreaList_ReachesSelectSection_AFreeAreaIsJoined_AFullOneIsNot()
	{
		GameScr.gI().show();
		GameScr.gI().roomID = 9;
		ParkMessageHandler.gI().onMessage(msg(60, w => { w.writeByte(2); w.writeByte(2); w.writeByte(0); }));
		SelectSection pop = SelectSection.gI();
		Assert.Same(pop, Canvas.currentPopup);
		// The first area is refused with an info popup. After the list is shown again, tapping the
		// second area sends message 50 for room 9, area 1.
		tap(pop.updateKey, Canvas.w / 2 - 240, Canvas.h / 2 - 60 + 5);
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		pop.show();
		sbyte[] join = sent(50, () => tap(pop.updateKey, Canvas.w / 2 - 80, Canvas.h / 2 - 60 + 5));
		Assert.Equal(bytes(w => { w.writeShort(9); w.writeShort(1); w.writeShort(0); w.writeShort(0); w.writeShort(0); }), join);
		Assert.True(GameScr.gI().isChangeArea);
	}

	[Fact]
	public void LeavingAPark_ShowsMiniMapScr_AndAPickedParkIsJoinedOnceItsHandlerServes()
	{
		GameScr.gI().show();
		// With isExit set, the handler-0 reply and 60 frames lead to MiniMapScr.
		GameScr.gI().isExit = true;
		// The city map ends the wait box GameScr opened, once its least time is over.
		MsgPopup.startWaiting();
		on(-1, w => w.writeByte(0));
		frames(60);
		MiniMapScr scr = MiniMapScr.gI();
		Assert.Same(scr, Canvas.currentScreen);
		Assert.False(MsgPopup.isOpen);
		// Picking a park asks for handler 1. Once the reply sets that handler, the next update
		// joins room 9.
		Assert.Equal(1, sent(-1, () => tap(scr.updateKey, Canvas.w / 2, 80 + 50 + 5))[0]);
		on(-1, w => w.writeByte(1));
		Assert.Equal(bytes(w => { w.writeShort(9); w.writeShort(-1); w.writeShort(0); w.writeShort(0); w.writeShort(0); }), sent(50, scr.update));
	}

	[Fact]
	public void SettingsFromTheLeftMenu_SendAPrivacySwitch_AndKeepItForTheNextStart()
	{
		GameScr.gI().show();
		// Saving 0 first lets the later load show that the tap's value 1 was stored.
		SettingPopup.indexPriv4 = 0;
		SettingPopup.save();
		menuLeft(3);
		SettingPopup pop = SettingPopup.gI();
		Assert.Same(pop, Canvas.currentPopup);
		sbyte[] priv = sent(-86, () => tap(pop.updateKey, Canvas.w / 2, 120 + 7 * 45 + 5));
		// The tap on the eighth setting row sends five bytes, the last one switched to 1.
		Assert.Equal(new sbyte[] { 0, 0, 0, 0, 1 }, priv);
		SettingPopup.indexPriv4 = 0;
		SettingPopup.load();
		Assert.Equal(1, SettingPopup.indexPriv4);
	}

	[Fact]
	public void InvitablePlayers_ReachInviteFriendPopup_AndATappedOneIsInvitedToTheBoard()
	{
		ParkMessageHandler.gI().onMessage(msg(103, w => { w.writeByte(1); w.writeInt(8); w.writeUTF("bob"); w.writeShort(3); w.writeByte(1); }));
		InviteFriendPopup pop = InviteFriendPopup.gI();
		Assert.Same(pop, Canvas.currentPopup);
		// Tapping the only listed player invites player 8 with message 104.
		Assert.Equal(bytes(w => w.writeInt(8)), sent(104, () => tap(pop.updateKey, Canvas.w / 2, 105)));
	}

	[Fact]
	public void FoodShopMessage_OpensFoodShopPopupOnItsTabs_AndAnItemIsBought()
	{
		MyVector items = new MyVector();
		items.addElement(new SuportItem { ID = 50, name = "tea" });
		SuportShop shop = new SuportShop { ID = 4, listTab = new MyVector() };
		shop.listTab.addElement(new SuportTabItem { idTab = 6, listItem = new MyVector() });
		shop.listTab.addElement(new SuportTabItem { idTab = 7, listItem = items });
		GameData.listSuportShopInfo = new MyVector();
		GameData.listSuportShopInfo.addElement(shop);
		on(-62, w => { w.writeByte(1); w.writeByte(4); w.writeByte(0); w.writeByte(0); w.writeByte(1); w.writeByte(7); });
		FoodShopPopup pop = FoodShopPopup.gI();
		Assert.Same(pop, Canvas.currentPopup);
		// Message -62 lists only tab 7 of shop 4, so one tab shows. Buying tea sends shop 4, a
		// byte 1, item 50 and an int 1.
		Assert.Equal(1, pop.listTab.size());
		tap(pop.updateKey, 30, 115);
		Assert.Equal(bytes(w => { w.writeByte(4); w.writeByte(1); w.writeShort(50); w.writeInt(1); }), sent(-76, () => InfoPopup.me.center.perform()));
	}
}
