using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// A wedding as the program receives it: GET_HANDLER 1 names the park handler, whose wedding
// command (81) type 0 names the couple and map, type 1 brings the ceremony script and starts it
// on WeddingScr.
public class WeddingTests : System.IDisposable
{
	const int GROOM = 11;
	const int BRIDE = 12;
	const int MC = 13;

	public WeddingTests()
	{
		boot();
		WeddingScr.me = null;
		WeddingScr.isOnWedding = false;
		Load.listPlayer.removeAllElements();
		guest(GROOM);
		guest(BRIDE);
		guest(MC);
		Canvas.avatar = guest(14);
		on(-1, d => d.writeByte(1));
	}

	// No wedding left on for the other classes (the park's data check loads its clips each frame).
	public void Dispose()
	{
		WeddingScr.isOnWedding = false;
		WeddingScr.me = null;
	}

	static Avatar guest(int id)
	{
		Avatar a = new Avatar();
		a.ID = id;
		a.gender = 1;
		a.name = "p" + id;
		a.createBody();
		Load.listPlayer.addElement(a);
		return a;
	}

	static void pos(DataOutputStream d, int x, int y, int z)
	{
		d.writeShort(x);
		d.writeShort(y);
		d.writeShort(z);
	}

	// Type 1: one musician, one step of 3 s in which the MC says `chat` at 0.5 s (wire 5), the
	// groom goes to (4,0,6), and guest 20 stands at (7,0,8).
	static void script(string chat)
	{
		on(81, d =>
		{
			d.writeByte(1);
			d.writeInt(GROOM);
			d.writeInt(BRIDE);
			d.writeShort(2);
			d.writeShort(9);
			d.writeInt(MC);
			d.writeByte(1);
			d.writeInt(30);
			d.writeInt(31);
			d.writeByte(1);
			d.writeShort(100);
			d.writeByte(0);
			d.writeByte(0);
			d.writeByte(0);
			d.writeShort(3);
			for (int i = 0; i < 4; i++)
			{
				d.writeShort(0);
			}
			pos(d, 1, 0, 1);
			pos(d, 2, 0, 2);
			pos(d, 4, 0, 6);
			pos(d, 5, 0, 6);
			for (int i = 0; i < 3; i++)
			{
				d.writeShort(0);
			}
			d.writeByte(1);
			d.writeShort(40);
			d.writeShort(9);
			d.writeShort(0);
			pos(d, 0, 5, -10);
			d.writeByte(1);
			d.writeInt(MC);
			d.writeShort(5);
			d.writeShort(0);
			d.writeUTF(chat);
			d.writeByte(0);
			d.writeBoolean(true);
			d.writeBoolean(false);
			d.writeByte(1);
			d.writeShort(3);
			d.writeByte(0);
			d.writeByte(1);
			d.writeInt(20);
			d.writeShort(1);
			d.writeShort(90);
			pos(d, 7, 0, 8);
		});
	}

	[Fact]
	public void coupleAndMapOfType0()
	{
		on(81, d =>
		{
			d.writeByte(0);
			d.writeInt(GROOM);
			d.writeInt(BRIDE);
			d.writeShort(4);
			d.writeByte(3);
		});
		WeddingScr w = WeddingScr.me;
		Assert.Equal(new object[] { GROOM, BRIDE, (short)4, (sbyte)3 }, new object[] { w.idGroom, w.idBride, w.MapID, w.stateWedding });
		Assert.NotSame(w, Canvas.currentScreen);
	}

	[Fact]
	public void scriptStartsTheCeremony()
	{
		script("hello");
		WeddingScr w = WeddingScr.me;
		Assert.Same(w, Canvas.currentScreen);
		Assert.True(WeddingScr.isOnWedding);
		Assert.Equal(new object[] { GROOM, BRIDE, MC, (short)2, (short)9 }, new object[] { w.idGroom, w.idBride, w.idMC, w.idCamera, w.idMusic });
		Assert.Equal(31, ((musikerInfo)w.listMusiker.elementAt(0)).idItem);
		WeddingInfo step = (WeddingInfo)w.listWeddingInfo.elementAt(0);
		Assert.Equal(new object[] { (short)100, (short)3, (short)40, true, false, (short)3 }, new object[] { step.stepID, step.timeEndStep, step.listCameraID.elementAt(0), step.isFreeActionGuest, step.isFreeChatGuest, step.listWeddingActionGuest.elementAt(0) });
		WeddingChatInfo chat = (WeddingChatInfo)step.listChatInfo.elementAt(0);
		Assert.Equal(new object[] { MC, 0.5f, "hello" }, new object[] { chat.idPlayer, chat.timeChat, chat.infoChat });
		WeddingCustomGuest g = (WeddingCustomGuest)step.listWeddingCustomGuest.elementAt(0);
		Assert.Equal(new object[] { 20, (short)90, new Vector3(7, 0, 8) }, new object[] { g.idGuest, g.angleGuest, g.posGuest });
		Assert.Equal(0, w.curStep);
		Assert.Equal(new Vector3(4, 0, 6), Load.getAvatar(GROOM).transform.position);
	}

	// The step's chat line reaches the speaker only when its time has come; the step ends after
	// timeEndStep seconds.
	[Fact]
	public void chatLineAtItsTime()
	{
		script("vows");
		Avatar mc = Load.getAvatar(MC);
		mc.chat = null;
		// The screen's first second is the change-map delay (MyScreen.show), then 0.2 s of the step.
		frames(60);
		Assert.Null(mc.chat);
		frames(25);
		Assert.NotNull(mc.chat);
		Assert.Contains("vows", string.Join(" ", mc.chat.texts));
		Assert.Equal(0, WeddingScr.me.curStep);
		frames(120);
		Assert.Equal(1, WeddingScr.me.curStep);
	}

	// On the wedding screen a guest's chat goes to the server (55: text, converted text); the
	// MC's does not.
	[Theory]
	[InlineData(BRIDE, 1)]
	[InlineData(MC, 0)]
	public void chatFromMeOnWedding(int me, int count)
	{
		script("x");
		Canvas.avatar = Load.getAvatar(me);
		listen();
		WeddingScr.me.onChatFromMe("hi all");
		var l = sent(55);
		Assert.Equal(count, l.Count);
		if (count > 0)
		{
			Assert.Equal("hi all", l[0].readUTF());
			Assert.Equal("hi all", l[0].readUTF());
		}
		hangUp();
	}
}
