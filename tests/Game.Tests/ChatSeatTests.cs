using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestGame;

// Chat and seats (issue 14): lines typed on the message screen go to its conversation (a
// player's privately, -24; the public one as 55), and the own avatar walked to a seat asks to sit
// (59) and sits when the server confirms it.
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
}
