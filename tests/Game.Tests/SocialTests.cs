/*
 * Drives the friend, gift and clan screens through their own key handling and checks what they
 * send. Each test boots a fresh scene with the player's avatar as ID 7, named "me". The `tap` and
 * `type` helpers act on whichever screen or popup the test names. Requests are read back from the
 * loopback peer that `listen` opens, and server replies are fed to the game's handlers so the
 * follow-up requests and popups can be checked.
 */
using System;
using Xunit;
using static TestGame;

// Friends, gifts and clans: the requests the screens send, read off the loopback peer
// as the server would get them, and the game's own handlers fed with the replies.
public class SocialTests
{
	/// <summary>
	/// ID 7 and the name "me" match the giver fields of the gift reply written in the gift test.
	/// </summary>
	public SocialTests()
	{
		boot();
		Canvas.avatar = new Avatar();
		Canvas.avatar.ID = 7;
		Canvas.avatar.name = "me";
		Canvas.currentScreen = null;
	}

	/// <summary>
	/// Only a release is set, so one call of the given screen's updateKey sees a completed tap at
	/// (x, y).
	/// </summary>
	private static void tap(Action updateKey, int x, int y)
	{
		Canvas.px = x;
		Canvas.py = y;
		Canvas.isPointerRelease = true;
		updateKey();
	}

	// Types s into the shown text box popup, then Enter (its OK).
	private static void type(string s)
	{
		foreach (char c in s)
		{
			Canvas.currentPopup.keyPress(c);
		}
		Canvas.currentPopup.keyPress(-5);
	}

	[Fact]
	public void FindFriend_OnTheOwnProfile_SendsTheTypedName_AndTheReplyAsksThatPlayer()
	{
		listen();
		ProfileScr scr = ProfileScr.gI();
		scr.GetProfileAvatar(Canvas.avatar, 0, 0, 0, 0, string.Empty, 0, 0, 0, 0, string.Empty);
		tap(scr.updateKey, Canvas.w - 120, Canvas.h - 60);
		Assert.Same(TextFieldPopup.me, Canvas.currentPopup);
		// A name of only spaces sends no -9, while " bob" arrives as "bob", so the typed name is
		// trimmed before it is sent.
		type("  ");
		Assert.Empty(sent(-9));
		tap(scr.updateKey, Canvas.w - 120, Canvas.h - 60);
		type(" bob");
		Assert.Equal("bob", Assert.Single(sent(-9)).readUTF());
		// The reply carries player ID 8, and the client goes on to ask for that player with -21.
		on(-9, w => { w.writeInt(8); w.writeUTF("bob"); });
		Assert.Equal(8, Assert.Single(sent(-21)).readInt());
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		Assert.Contains("bob?", string.Join(" ", InfoPopup.me.texts));
	}

	[Fact]
	public void GiftFromThePlayerMenu_ListsTheShopsParts_SendsReceiverAndPart_AndTheReplyLowersTheMoney()
	{
		listen();
		GameScr.gI().show();
		Canvas.avatar.money1 = 1000;
		ShopScr.setTypeShop(0);
		// A boy gives to a girl: her dress is listed, his top hat is not.
		GameData.listPart = new ItemPart[] { new ItemPart { ID = 5, name = "hat", gender = 2 }, new ItemPart { ID = 6, shop = 1, gender = 2 }, new ItemPart { ID = 7, name = "dress", gender = 0 }, new ItemPart { ID = 8, name = "top hat", gender = 1 } };
		Canvas.avatar.gender = 1;
		Avatar bob = new Avatar();
		bob.ID = 8;
		bob.name = "bob";
		bob.gender = 2;
		MenuChar.gI().startAt(bob);
		Command gift = (Command)MenuChar.me.listCmd.elementAt(2);
		Assert.Equal(MyTT.tangquacho + "bob", gift.caption);
		gift.perform();
		GiftClothScreen scr = GiftClothScreen.gI();
		Assert.Same(scr, Canvas.currentScreen);
		// Of the four parts, only "hat" and "dress" are listed, with the dress second.
		Assert.Equal(2, scr.listItem.size());
		Assert.Equal("dress", ((ItemPart)scr.listItem.elementAt(1)).name);
		// A part of no money type (0) is listed with its first price.
		frames(1);
		Assert.Contains(UnityEngine.Engine.drawn, d => d.text == "> hat  0");
		// This tap picks the first row, so the confirmed gift sends receiver 8 and part 5.
		tap(scr.updateKey, 30, 85);
		InfoPopup.me.center.perform();
		DataInputStream r = Assert.Single(sent(-43));
		Assert.Equal(8, r.readInt());
		Assert.Equal(5, r.readShort());
		ParkMessageHandler.gI().onMessage(msg(-43, w =>
		{
			w.writeInt(7); w.writeUTF("me"); w.writeInt(8); w.writeUTF("bob"); w.writeInt(300); w.writeInt(0);
			w.writeByte(1); w.writeShort(5); w.writeShort(7);
		}));
		// The reply's 300 is taken from the 1000 set above, which leaves 700.
		Assert.Equal(700, Canvas.avatar.money1);
		Assert.Contains("bob", InfoPopup.me.texts[0]);
		tap(scr.updateKey, 10, 10);
		Assert.Same(GameScr.gI(), Canvas.currentScreen);
	}

	// The clan requests (-71) sent since the last look, each payload in hex.
	private static string[] clanSent()
	{
		// `getRest` gives an sbyte[], and the cast through Array lets the runtime treat it as
		// byte[] for `ToHexString`.
		return sent(-71).ConvertAll(r => Convert.ToHexString((byte[])(Array)r.getRest())).ToArray();
	}

	[Fact]
	public void ClanButtons_CreateOnTheList_JoinOnAnotherClan_LeaveAndCloseOnTheOwn_SendTheirRequests()
	{
		listen();
		// With no clan (-1), this tap creates one. With another clan focused in type 2, the same
		// spot joins it. Once the clan is the player's own, that spot and the one 220 pixels left
		// give the last two requests.
		Canvas.avatar.idClan = -1;
		ClanScr scr = ClanScr.gI();
		scr.clearData();
		scr.openScreen();
		tap(scr.updateKey, Canvas.w - 120, Canvas.h - 60);
		ClanScr.clanFocus = new Clan { idClan = 12 };
		scr.type = 2;
		tap(scr.updateKey, Canvas.w - 120, Canvas.h - 60);
		Canvas.avatar.idClan = 12;
		tap(scr.updateKey, Canvas.w - 120, Canvas.h - 60);
		tap(scr.updateKey, Canvas.w - 340, Canvas.h - 60);
		Assert.Equal(new string[] { "0000", "05000C", "0600", "0900" }, clanSent());
	}

	[Fact]
	public void ClanDonateAndChat_AskTheirAmountAndText_AnEmptyAnswerSendsNothing()
	{
		listen();
		Canvas.avatar.idClan = 12;
		ClanScr scr = ClanScr.gI();
		scr.openScreen();
		ClanScr.clanFocus = new Clan { idClan = 12 };
		scr.type = 2;
		// The empty amount and the single-space text send nothing, so only two payloads come back.
		tap(scr.updateKey, Canvas.w - 560, Canvas.h - 60);
		type("");
		Assert.Empty(clanSent());
		tap(scr.updateKey, Canvas.w - 560, Canvas.h - 60);
		type("500");
		tap(scr.updateKey, Canvas.w - 780, Canvas.h - 60);
		type(" ");
		tap(scr.updateKey, Canvas.w - 780, Canvas.h - 60);
		type("hi all");
		Assert.Equal(new string[] { "04000001F400000000", "070006686920616C6C00" }, clanSent());
	}
}
