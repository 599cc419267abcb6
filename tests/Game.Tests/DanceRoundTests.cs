using UnityEngine;
using Xunit;
using static TestGame;
using static DanceTests;

// A dance round as the player joins it from the waiting room: START_DANCE makes the
// player a dancer only when named; the results lead back to the waiting room, a kick to the room
// list; a saved round is listed and replayed. Taps go through the stand-in's frame loop; requests
// are read on the loopback peer.
public class DanceRoundTests
{
	const int ME = 7;
	const int OTHER = 8;

	// The dance tests' room (ME and OTHER, song 5, the park handler), here in room 101 of wait
	// map 1 (joined as GameScr.onJoin records it), with the waiting room shown, no round saved and
	// the loopback peer listening.
	public DanceRoundTests()
	{
		new DanceTests();
		listen();
		WaitingRoomScr.InfoCurRoom = new RoomInfo { IDRoom = 101, IDBoard = 1, Type = 1 };
		GameScr.gI().roomID = 101;
		RMS.deleteKey("replayDanceNum");
		WaitingRoomScr.gI().show();
	}

	// FINISH_INFO (69) of both dancers, and the results popup the round's end shows.
	static ScoreScreenPopUp results()
	{
		on(69, w =>
		{
			w.writeByte(2);
			foreach (int id in new[] { ME, OTHER })
			{
				w.writeInt(id); w.writeInt(id * 100); w.writeInt(10); w.writeInt(20); w.writeInt(0); w.writeByte(0);
				for (int i = 0; i < 5; i++)
				{
					w.writeShort(i);
				}
			}
			w.writeByte(0); w.writeUTF("Done");
		});
		ScoreScreenPopUp.me.show();
		return ScoreScreenPopUp.me;
	}

	static void close(ScoreScreenPopUp p)
	{
		tap(p.x + p.w / 2, p.y + p.h - MyScreen.hButton);
	}

	[Fact]
	public void PlayerNotNamedWatchesEvenAfterDancingARound()
	{
		Canvas.avatar.isPlay = true;
		Canvas.avatar.ID = 9;
		startDance();
		Assert.False(Canvas.avatar.isPlay);
	}

	[Fact]
	public void ClosedResultsGoBackToTheWaitingRoomWhereReadyIsSentAgain()
	{
		play(false, "-\n");
		close(results());
		Assert.Same(WaitingRoomScr.gI(), Canvas.currentScreen);
		frames(40);
		sent(62);
		tap(Canvas.w - 120, Canvas.h - 60);
		Assert.Single(sent(62));
	}

	[Theory]
	[InlineData(101, 100)]
	[InlineData(103, 50)]
	public void KickInTheWaitingRoomGoesOnToTheRoomListOrFromRoom103ToThePark(short room, int request)
	{
		WaitingRoomScr.InfoCurRoom.IDRoom = room;
		on(71, w => { });
		Assert.Single(sent(request));
	}

	// The back button (a tap) from room 101, the back key (Escape) from room 103.
	[Theory]
	[InlineData(101, 100, false)]
	[InlineData(103, 50, true)]
	public void BackButtonOrKeyInTheWaitingRoomGoesWhereAKickGoes(short room, int request, bool key)
	{
		WaitingRoomScr.InfoCurRoom.IDRoom = room;
		frames(60);
		if (key)
		{
			Input.PressKey(KeyCode.Escape);
			frames(2);
		}
		else
		{
			tap(37, 37);
		}
		Assert.Single(sent(request));
	}

	// A wedding's waiting screen (room 200, the last dance room still in InfoCurRoom): no back
	// button, a tap there sends nothing and Escape asks to quit.
	[Fact]
	public void WeddingWaitingScreenHasNoBackAndEscapeAsksToQuit()
	{
		GameScr.gI().roomID = 200;
		frames(60);
		Assert.DoesNotContain(Engine.drawn, c => c.texture == "hd/ResImg/Home/bt_Back_0");
		tap(37, 37);
		Input.PressKey(KeyCode.Escape);
		frames(2);
		Assert.Equal(MyTT.BanMuonThoatGame, InfoPopup.gI().texts[0]);
		Assert.Empty(sent(100));
	}

	// The waiting screen draws the chat button above the ready button (MyScreen.paintChatButton);
	// a tap on it opens the chat line: an empty line sends nothing, a line sends 55.
	[Theory]
	[InlineData(101)]
	[InlineData(200)]
	public void WaitingScreenDrawsTheChatButtonWhoseTapOpensTheLine(short room)
	{
		GameScr.gI().roomID = room;
		frames(60);
		Assert.Contains(Engine.drawn, c => c.texture == "hd/ResImg/Home/bt_Chat_0");
		tap(Canvas.w - 45, Canvas.h - 185);
		Input.PressKey(KeyCode.Return);
		frames(2);
		Assert.Empty(sent(55));
		tap(Canvas.w - 45, Canvas.h - 185);
		Input.Type("hi");
		Input.PressKey(KeyCode.Return);
		frames(2);
		Assert.Equal("hi", Assert.Single(sent(55)).readUTF());
	}

	// The last dance room stays in InfoCurRoom: its name and owner show in a dance room only, not
	// on a wedding's waiting screen after it.
	[Fact]
	public void AfterADanceRoomAWeddingsWaitingScreenShowsNoRoomNameNorOwner()
	{
		WaitingRoomScr.InfoCurRoom = new RoomInfo { IDRoom = 101, IDBoard = 1, Type = 1, name = "Disco", IDOwner = OTHER };
		WaitingRoomScr.gI().show();
		frames(2);
		Assert.Contains(Engine.drawn, c => c.text != null && c.text.EndsWith(": Disco"));
		Assert.Contains(Engine.drawn, c => c.text != null && c.text.Contains(" *"));
		GameScr.gI().roomID = 200;
		WaitingRoomScr.gI().show();
		frames(2);
		Assert.DoesNotContain(Engine.drawn, c => c.text != null && (c.text.Contains("Disco") || c.text.Contains(" *")));
	}

	// A listed room with a password asks for it: an empty answer sends nothing; the join (50)
	// carries what is typed, not the create popup's last password.
	[Fact]
	public void ListedPasswordRoomAsksForItsPasswordAndJoinsWithWhatIsTyped()
	{
		CreateRoomPopUp.rememPass = "old";
		FindRoomScreen scr = FindRoomScreen.gI();
		scr.listRoom = new MyVector();
		scr.listRoom.addElement(new RoomInfo { IDRoom = 101, IDBoard = 2, isPass = true });
		scr.show();
		frames(60);
		tap(100, 90);
		Assert.Same(TextFieldPopup.gI(), Canvas.currentPopup);
		Input.PressKey(KeyCode.Return);
		frames(2);
		tap(100, 90);
		Input.Type("pw9");
		Input.PressKey(KeyCode.Return);
		frames(4);
		DataInputStream join = Assert.Single(sent(50));
		Assert.Equal(new[] { 101, 2, 0, 0, 0 }, new int[] { join.readShort(), join.readShort(), join.readShort(), join.readShort(), join.readShort() });
		Assert.Equal("pw9", join.readUTF());
	}

	[Fact]
	public void SavedRoundIsListedFromTheRoomListAndATapReplaysIt()
	{
		DanceScr d = play(false, "-\n");
		frameUntil(d, 2.6f);
		tap(d.cmdButton[1].x, d.cmdButton[1].y);
		ScoreScreenPopUp p = results();
		tap(p.x + p.w / 2 - MyScreen.wButton / 2 - 30, p.y + p.h - MyScreen.hButton);
		Assert.Equal(MyTT.DaLuuVanNhay, InfoPopup.gI().texts[0]);
		// The confirmation's OK comes back to the results.
		InfoPopup.gI().center.perform();
		Assert.Same(p, Canvas.currentPopup);
		close(p);
		FindRoomScreen.gI().show();
		// A screen takes taps a second after it shows.
		frames(60);
		tap(Canvas.w - 560, Canvas.h - 60);
		ReplayDanceScr r = ReplayDanceScr.me;
		Assert.Same(r, Canvas.currentScreen);
		ReplayDanceScr.RecordDance rec = (ReplayDanceScr.RecordDance)r.listRecord.elementAt(0);
		Assert.Equal(new[] { ME, OTHER }, rec.idUser);
		Assert.Equal(1, ((ReplayDanceScr.RecordKeyMain)rec.listKeyMainChar.elementAt(0)).keyState);
		Assert.Equal(OTHER * 100, rec.finishDetail[1].price);
		frames(60);
		tap(100, 90);
		Assert.Same(DanceScr.me, Canvas.currentScreen);
		Assert.True(DanceScr.me.isREPLAY);
		Assert.Equal(2, DanceScr.me.listDancer.size());
	}
}
