using UnityEngine;
using Xunit;
using static TestGame;

// The end of the start: the login reply (-2), the handler reply (-1) and the park join
// (50) reach GameScr through GlobalMessageHandler, GlobalLogicHandler and ParkMessageHandler.
public class StartTests
{
	public StartTests()
	{
		boot();
		Canvas.avatar = null;
		Load.listPlayer.removeAllElements();
		Canvas.currentScreen = DownloadScr.gI();
		GlobalMessageHandler.gI().miniGameMessageHandler = null;
		GameScr.gI().roomID = -1;
		GameScr.gI().isChangeArea = false;
		Load.mapCurrent = -1;
	}

	[Fact]
	public void LoginHandlerAndParkJoinShowTheParkWithTheOwnAvatar()
	{
		enterPark();
	}

	// A login that names the character's stand set (set 1, idle action 30) stands it in that set's
	// idle action.
	[Fact]
	public void LoginWithAStandSetStandsInThatSetsIdleAction()
	{
		ActionManager.listActionDefault = new MyVector();
		ActionManager.listActionType = new MyVector();
		for (short i = 0; i < 2; i++)
		{
			ActionManager.listActionDefault.addElement(new ActionDefault((short)(1 + 29 * i), 2, 1));
			ActionManager.listActionType.addElement(new ActionType(i, 0));
		}
		on(-2, w =>
		{
			w.writeByte(1); w.writeInt(1); w.writeUTF("alice"); w.writeInt(1000); w.writeInt(100); w.writeInt(10);
			w.writeShort(1); w.writeByte(0); w.writeShort(1); w.writeByte(0); w.writeByte(1); w.writeByte(0);
			w.writeByte(1);
		});
		ActionManager.listActionDefault = new MyVector();
		ActionManager.listActionType = new MyVector();
		Assert.Equal(30, Canvas.avatar.action);
	}

	static void enterPark()
	{
		// Login reply: account login of character 1 "alice", balances, levels, boy, no parts.
		on(-2, w =>
		{
			w.writeByte(1); w.writeInt(1); w.writeUTF("alice"); w.writeInt(1000); w.writeInt(100); w.writeInt(10);
			w.writeShort(1); w.writeByte(0); w.writeShort(1); w.writeByte(0); w.writeByte(1); w.writeByte(0);
		});
		Assert.Equal("alice", Canvas.avatar.name);
		Assert.Equal(1000, Canvas.avatar.money1);
		on(-1, w => w.writeByte(1));
		Assert.Same(ParkMessageHandler.gI(), GlobalMessageHandler.gI().miniGameMessageHandler);
		// Park join: room 1, board 0, at 0,0,0, no other player, no dynamic object.
		on(50, w => { w.writeShort(1); w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeByte(0); w.writeByte(0); });
		Assert.Same(GameScr.me, Canvas.currentScreen);
		Assert.Equal(1, GameScr.me.roomID);
		Assert.Equal(1, Load.mapCurrent);
		Assert.Equal(1, Canvas.avatar.ID);
		Assert.NotNull(Canvas.avatar.playerObj);
		Assert.Equal("Player 1", Canvas.avatar.playerObj.name);
	}

	[Fact]
	public void ChatInTheParkShowsABubbleOverTheSpeakerUntilItExpires()
	{
		enterPark();
		Engine.Frame();
		for (int i = 0; i < 300 && Engine.drawn.Exists(d => d.text == "Loading..." || d.texture == "white"); i++)
		{
			Engine.Frame();
		}
		on(55, w => { w.writeInt(1); w.writeUTF("hello park"); w.writeUTF(string.Empty); });
		Canvas.avatar.isShowModel = true;
		Engine.Frame();
		Assert.Contains(Engine.drawn, d => d.text == "hello park");
		for (int i = 0; i < 70; i++)
		{
			Engine.Frame();
		}
		Assert.Null(Canvas.avatar.chat);
		Assert.DoesNotContain(Engine.drawn, d => d.text == "hello park");
	}
}
