using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestGame;

// Chat and seats: lines typed on the message screen (or opened by its chat button) go to
// its conversation (a player's privately, -24; the public one as 55; the clan's as -71 7), and the own avatar walked to a seat asks to sit
// (59) and sits when the server confirms it; walked to another player, it asks nothing.
public class ChatSeatTests
{
	public ChatSeatTests()
	{
		boot();
		listen();
		Load.listPlayer.removeAllElements();
		Load.listChairs.removeAllElements();
		Canvas.avatar = avatar(1, "alice");
		ChatScreen.gI().clearData();
		MyScreen.isStartActionDelay = false;
		Canvas.isPointerClick = Canvas.isPointerRelease = false;
	}

	static Avatar avatar(int id, string name)
	{
		Avatar a = new Avatar();
		a.ID = id;
		a.name = name;
		a.gender = 1;
		a.createBody();
		Load.listPlayer.addElement(a);
		return a;
	}

	static void type(string s)
	{
		foreach (char c in s)
		{
			Canvas.onKeyPressed(c);
		}
	}

	static List<string> lines(int id)
	{
		List<string> l = new List<string>();
		MyVector v = ChatScreen.gI().getPlayer(id).listText;
		for (int i = 0; i < v.size(); i++)
		{
			l.Add((string)v.elementAt(i));
		}
		return l;
	}

	[Fact]
	public void AnAnswerOnAPlayersConversationIsSentToThatPlayerAndListedAsTheOwnLine()
	{
		on(-24, w => { w.writeInt(2); w.writeUTF("bob"); w.writeUTF("are you there?"); w.writeUTF(string.Empty); w.writeByte(0); });
		ChatScreen.gI().start();
		type("hi bob");
		Canvas.onKeyPressed(-5);
		List<DataInputStream> s = sent(-24);
		Assert.Single(s);
		Assert.Equal(2, s[0].readInt());
		Assert.Equal("hi bob", s[0].readUTF());
		Assert.Equal("hi bob", s[0].readUTF());
		Assert.Equal(new List<string> { "bob: are you there?", "alice: hi bob" }, lines(2));
		Assert.Same(ChatScreen.me, Canvas.currentScreen);
		// An emptied line sends nothing.
		type("x");
		Canvas.onKeyPressed(-8);
		Canvas.onKeyPressed(-5);
		Assert.Empty(sent(-24));
		// On the phone, a tap on the chat button (bottom right) opens the line, for bob too.
		Canvas.px = Canvas.w - 40;
		Canvas.py = Canvas.h - 40;
		Canvas.isPointerClick = true;
		ChatScreen.me.updateKey();
		Canvas.isPointerRelease = true;
		ChatScreen.me.updateKey();
		Assert.True(ChatTextField.isShow);
		type("bye");
		Canvas.onKeyPressed(-5);
		DataInputStream r = Assert.Single(sent(-24));
		Assert.Equal(2, r.readInt());
		Assert.Equal("bye", r.readUTF());
	}

	[Fact]
	public void TheClanConversationChatsToTheClanAndTheAdminOneSendsNothing()
	{
		on(-71, w => { w.writeByte(7); w.writeUTF("carol"); w.writeUTF("hi fam"); w.writeByte(0); });
		ChatScreen.gI().addPlayer(0, "admin", "a gift", false, null, 0);
		ChatScreen.gI().start();
		type("see you");
		Canvas.onKeyPressed(-5);
		DataInputStream r = Assert.Single(sent(-71));
		Assert.Equal(7, r.readByte());
		Assert.Equal("see you", r.readUTF());
		Assert.Equal(0, r.readByte());
		ChatScreen.me.indexFocus = 1;
		type("thanks");
		Canvas.onKeyPressed(-5);
		Assert.Empty(sent(-71));
		Assert.Empty(sent(55));
	}

	[Fact]
	public void ThePublicConversationListsEachSpeakerOnceAndChatsPublicly()
	{
		avatar(2, "bob");
		on(55, w => { w.writeInt(2); w.writeUTF("hi alice"); w.writeUTF(string.Empty); });
		Assert.Equal(new List<string> { "bob: hi alice" }, lines(-12));
		ChatScreen.gI().start();
		type("hi all");
		Canvas.onKeyPressed(-5);
		List<DataInputStream> s = sent(55);
		Assert.Single(s);
		Assert.Equal("hi all", s[0].readUTF());
	}

	// Stand 1, walk 2, sit 9 and kiss 12, with their clips on the avatar's model, and the walking
	// speed (the move set's, which the catalogue gives); then the walk that go starts, to its end.
	static void walk(System.Action go)
	{
		Animation ani = Canvas.avatar.playerObj.animation ?? Canvas.avatar.playerObj.AddComponent<Animation>();
		foreach (short id in new short[] { 1, 2, 9, 12 })
		{
			GameData.listActionInfo.addElement(new ActionInfo { IDAction = id, IDAnim = "a" + id, loop = 1 });
			ani.AddClip(new AnimationClip(), "a" + id);
		}
		Canvas.avatar.v = 3;
		go();
		Assert.Empty(sent(59));
		for (int i = 0; i < 200 && Canvas.avatar.action == Canvas.avatar.MOVE_ACTION_CURRENT; i++)
		{
			Canvas.avatar.update();
		}
	}

	[Fact]
	public void TheOwnAvatarWalkedToAnotherPlayerForAnInteractionAsksNoSeat()
	{
		avatar(2, "bob").setPosition(new Vector3(30f, 0f, 0f));
		// The server's interaction (72): alice kisses bob (12), who stands (1) at 30,0,0.
		walk(() => on(72, w => { w.writeByte(1); w.writeInt(1); w.writeInt(2); w.writeByte(0); w.writeShort(30); w.writeShort(0); w.writeShort(0); w.writeShort(0); w.writeByte(0); w.writeShort(12); w.writeShort(1); }));
		Assert.NotEqual(Canvas.avatar.MOVE_ACTION_CURRENT, Canvas.avatar.action);
		Assert.Equal(2, Canvas.avatar.IDInteract);
		Assert.Empty(sent(59));
		Assert.False(Canvas.avatar.isWaitChair);
	}

	[Fact]
	public void TheOwnAvatarWalkedToASeatAsksToSitAndSitsWhenTheServerConfirms()
	{
		GameObject sofa = new GameObject("sofa");
		sofa.AddComponent<BoxCollider>().size = new Vector3(20f, 4f, 10f);
		sofa.transform.position = new Vector3(30f, 0f, 0f);
		ChairObj chair = new ChairObj(0, 2);
		chair.action = Base.SIT;
		chair.idObj = sofa.transform.GetInstanceID();
		Load.listChairs.addElement(chair);
		// The tap on the sofa (the ray cast can't hit without map art): the walk to its right side.
		walk(() => Load.setSofa(sofa, "sofa"));
		List<DataInputStream> s = sent(59);
		Assert.Single(s);
		// Seat 0, its first place (-1 on a two-place seat), facing the seat's 90 (a float cut to a
		// short), at 46,0.
		Assert.Equal(new[] { 0, -1 }, new int[] { s[0].readShort(), s[0].readShort() });
		Assert.InRange(s[0].readShort(), 89, 90);
		Assert.Equal(new[] { 46, 0 }, new int[] { s[0].readShort(), s[0].readShort() });
		Assert.True(Canvas.avatar.isWaitChair);
		Assert.Equal(46, Canvas.avatar.xToWait);
		on(59, w => { w.writeInt(1); w.writeShort(0); w.writeShort(-1); w.writeShort(90); w.writeShort(46); w.writeShort(0); w.writeInt(-1); });
		Assert.Equal(Base.SIT, Canvas.avatar.action);
		Assert.Equal(0, Canvas.avatar.IDChair);
		Assert.True(chair.isAble[0]);
		Assert.False(Canvas.avatar.isWaitChair);
		Canvas.avatar.update();
		Assert.Empty(sent(59));
	}
}
