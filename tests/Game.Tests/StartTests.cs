using System;
using System.IO;
using UnityEngine;
using Xunit;

// The end of the start (issue 9): the login reply (-2), the handler reply (-1) and the park join
// (50) reach GameScr through GlobalMessageHandler, GlobalLogicHandler and ParkMessageHandler.
public class StartTests
{
	public StartTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "start-" + Environment.ProcessId));
		WWW.serverOverride = "http://127.0.0.1:9/";
		Canvas.IP = new string[] { "127.0.0.1", "127.0.0.1" };
		Canvas.PORT = new int[] { 9, 9 };
		if (Main.main == null)
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<Light>();
			cam.AddComponent<CameraPlayer>();
			new GameObject("Main").AddComponent<Main>();
			Engine.Start();
		}
		Canvas.avatar = null;
		Canvas.currentScreen = DownloadScr.gI();
		Canvas.currentPopup = null;
		Canvas.currentDialog = null;
		GlobalMessageHandler.gI().miniGameMessageHandler = null;
		GameScr.gI().roomID = -1;
		Load.mapCurrent = -1;
	}

	static void onMessage(Message m)
	{
		GlobalMessageHandler.gI().onMessage(new Message(m.command, m.getData()));
	}

	[Fact]
	public void LoginHandlerAndParkJoinShowTheParkWithTheOwnAvatar()
	{
		enterPark();
	}

	static void enterPark()
	{
		// Login reply: account login of character 1 "alice", balances, levels, boy, no parts.
		Message login = new Message(-2);
		DataOutputStream w = login.writer();
		w.writeByte(1);
		w.writeInt(1);
		w.writeUTF("alice");
		w.writeInt(1000);
		w.writeInt(100);
		w.writeInt(10);
		w.writeShort(1);
		w.writeByte(0);
		w.writeShort(1);
		w.writeByte(0);
		w.writeByte(1);
		w.writeByte(0);
		onMessage(login);
		Assert.Equal("alice", Canvas.avatar.name);
		Assert.Equal(1000, Canvas.avatar.money1);

		Message handler = new Message(-1);
		handler.writer().writeByte(1);
		onMessage(handler);
		Assert.Same(ParkMessageHandler.gI(), GlobalMessageHandler.gI().miniGameMessageHandler);

		// Park join: room 1, board 0, at 0,0,0, no other player, no dynamic object.
		Message join = new Message(50);
		w = join.writer();
		w.writeShort(1);
		w.writeShort(0);
		w.writeShort(0);
		w.writeShort(0);
		w.writeShort(0);
		w.writeByte(0);
		w.writeByte(0);
		onMessage(join);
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
		// The catalogues of the data check (empty, as the stand-in's table answers them).
		GameData.listActionInfo = new MyVector();
		GameData.listEmotionInfo = new MyVector();
		enterPark();
		Engine.Frame();
		for (int i = 0; i < 300 && Engine.drawn.Exists(d => d.text == "Loading..." || d.texture == "white"); i++)
		{
			Engine.Frame();
		}
		Message chat = new Message(55);
		chat.writer().writeInt(1);
		chat.writer().writeUTF("hello park");
		chat.writer().writeUTF(string.Empty);
		onMessage(chat);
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
