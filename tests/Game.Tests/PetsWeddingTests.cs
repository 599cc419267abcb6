using UnityEngine;
using Xunit;
using static TestGame;

// Pets, the pet race, the wedding script, voice messages and the compass, as the program receives
// their messages (-89, -90, 81, -81, -47) and as their screens take the player's taps.
public class PetsWeddingTests : System.IDisposable
{
	public PetsWeddingTests()
	{
		boot();
		MyTT.loadLangEng();
		Canvas.avatar = new Avatar { ID = 1, name = "alice" };
	}

	public void Dispose()
	{
		PetRacingScr.isStart = false;
		ProfileScr.isFoodPet = false;
		InfoPopup.end();
		LocationService.fix = null;
		Input.location.Stop();
	}

	static Avatar avatar(int id)
	{
		Avatar a = new Avatar { ID = id, gender = 1, name = "p" + id };
		a.createBody();
		Load.listPlayer.addElement(a);
		return a;
	}

	// 81 type 1: groom 11 and bride 12, one 3 s step in which the groom plays action 30 at angle
	// 45, item 7 (model 5) comes at 0.5 s, and guest 20 stands at (7,0,8) playing 30 at angle 90.
	static void wedding()
	{
		on(81, d =>
		{
			d.writeByte(1);
			d.writeInt(11);
			d.writeInt(12);
			d.writeShort(0);
			d.writeShort(0);
			d.writeInt(13);
			d.writeByte(0);
			d.writeByte(1);
			d.writeShort(100);
			d.write(new byte[3]);
			foreach (int v in new int[] { 3, 30, 0, 45, 0, 0, 0, 0, 0, 0, 0, 4, 0, 6, 5, 0, 6, 0, 0, 0 })
			{
				d.writeShort(v);
			}
			d.writeByte(0);
			d.write(new byte[11]);
			d.writeByte(1);
			d.writeInt(7);
			foreach (int v in new int[] { 5, 0, 1, 2, 3, 5 })
			{
				d.writeShort(v);
			}
			d.write(new byte[4]);
			d.writeByte(1);
			d.writeInt(20);
			foreach (int v in new int[] { 30, 90, 7, 0, 8 })
			{
				d.writeShort(v);
			}
		});
	}

	// A step places its custom guest and plays the couple's and the guest's actions; its item
	// comes at its time as a dynamic object, and goes when the next script clears the last. The
	// chat button is drawn, and typing opens the chat line.
	[Fact]
	public void weddingStepPlacesGuestsItemsAndActions()
	{
		Load.listPlayer.removeAllElements();
		Load.listDynamicObj.removeAllElements();
		GameData.listActionInfo.addElement(new ActionInfo { IDAction = 30, type = ActionInfo.Type_Anim });
		Avatar groom = avatar(11);
		avatar(12);
		Avatar guest = avatar(20);
		on(-1, d => d.writeByte(1));
		wedding();
		Assert.Equal(new Vector3(7, 0, 8), guest.transform.position);
		PointMove g = (PointMove)groom.listMove.elementAt(groom.listMove.size() - 1);
		PointMove m = (PointMove)guest.listMove.elementAt(guest.listMove.size() - 1);
		Assert.Equal(new object[] { (short)30, (short)45, (short)30, (short)90 }, new object[] { g.action, g.angle, m.action, m.angle });
		Assert.Null(Load.getDynamicObj(7));
		frames(80);
		Assert.Equal(5, Load.getDynamicObj(7).IDmodel);
		Assert.Contains(Engine.drawn, c => c.texture != null && c.texture.EndsWith("bt_Chat_0"));
		WeddingScr.me.keyPress('h');
		Assert.True(ChatTextField.isShow);
		ChatTextField.gI().close();
		wedding();
		Assert.Null(Load.getDynamicObj(7));
		WeddingScr.isOnWedding = false;
		WeddingScr.me = null;
	}

	static void tap(System.Action updateKey, int x, int y)
	{
		Canvas.px = x;
		Canvas.py = y;
		Canvas.isPointerRelease = true;
		updateKey();
	}

	// The own pet's menu line Feeding asks for the own profile (-37), whose answer opens the pet
	// profile; Bone (pet item kind 1) is on sale.
	static void petProfile()
	{
		PetManager.listPet.removeAllElements();
		PetManager.listPetInfo.removeAllElements();
		PetManager.listItemInfo.removeAllElements();
		PetManager.listItemInfo.addElement(new PetItemInfo { IDinfo = 1, name = "Bone" });
		listen();
		MenuChar.gI().startAt(new Pet { ID = 11, IDPlayer = 1 });
		((Command)MenuChar.me.listCmd.elementAt(1)).perform();
		Assert.Equal(1, sent(-37)[0].readInt());
		ProfileScr.gI().GetProfileAvatar(Canvas.avatar, 0, 0, 0, 0, string.Empty, 0, 0, 0, 0, string.Empty);
	}

	// The food held (-89 0: item 7, a Bone, two of them) is listed; a pick asks first, and Yes
	// feeds the pet (-89 20 item 7, one).
	[Fact]
	public void petIsFedAfterTheQuestion()
	{
		petProfile();
		on(-89, d =>
		{
			d.writeByte(0);
			d.write(new byte[5]);
			d.writeShort(1);
			d.writeShort(7);
			d.writeShort(1);
			d.writeShort(2);
			d.writeUTF("7 days");
		});
		tap(ProfileScr.me.updateKey, 300, 130);
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		Assert.StartsWith(MyTT.BanMuonChoThuAn.Trim(), InfoPopup.me.texts[0]);
		Assert.Empty(sent(-89));
		InfoPopup.me.center.perform();
		DataInputStream d = sent(-89)[0];
		Assert.Equal(new object[] { (sbyte)20, (short)7, (short)1 }, new object[] { d.readByte(), d.readShort(), d.readShort() });
	}

	// With no food the profile says so (its line does nothing); a pet on sale is bought after the
	// question (-89 21, kind 1: a pet).
	[Fact]
	public void noFoodIsShownAndAPetIsBought()
	{
		petProfile();
		PetManager.listItemMainChar.removeAllElements();
		PetManager.listPetInfo.addElement(new PetInfo { IDInfo = 3, name = "Puppy" });
		frames(1);
		Assert.Contains(Engine.drawn, c => c.text == MyTT.BanKoCoThucAnChoPet);
		tap(ProfileScr.me.updateKey, 300, 130);
		Assert.Null(Canvas.currentPopup);
		tap(ProfileScr.me.updateKey, 300, 162);
		InfoPopup.me.center.perform();
		DataInputStream d = sent(-89)[0];
		Assert.Equal(new object[] { (sbyte)21, (sbyte)1, (short)3 }, new object[] { d.readByte(), d.readByte(), d.readShort() });
	}

	// -90 3 for one pet of a 100-long course: vStart, then script steps (speed in hundredths,
	// starting at z).
	static void race(short id, short vStart, params short[] steps)
	{
		on(-90, d =>
		{
			d.writeByte(3);
			d.writeByte(1);
			d.writeShort(id);
			d.writeShort(0);
			d.writeShort(-10);
			d.writeShort(0);
			d.writeShort(0);
			d.writeShort(0);
			d.writeShort(100);
			d.writeShort(vStart);
			d.writeByte(steps.Length / 2);
			for (int i = 0; i < steps.Length; i += 2)
			{
				d.writeShort(steps[i]);
				d.writeShort(2);
				d.writeByte(20);
				d.writeShort(0);
				d.writeShort(0);
				d.writeShort(steps[i + 1]);
				d.writeShort(0);
			}
			for (int i = 0; i < 9; i++)
			{
				d.writeShort(i == 2 ? id : 0);
			}
			for (int i = 0; i < 4; i++)
			{
				d.writeInt(100);
			}
			d.writeByte(0);
		});
	}

	// A pet with vStart 0 runs on its script: 50/s for the first half, 25/s after (3 s), then
	// the race ends with the result and the arena takes messages again. In the next race a step
	// of speed 0 halfway holds it for its 1 s action, then vStart (50/s) takes it in. In the last,
	// with vStart 0 and two 0-speed steps ending the script, it goes on at the 50/s it last ran.
	[Fact]
	public void raceRunsOnTheScriptSpeedsAndEnds()
	{
		on(-90, d =>
		{
			d.writeByte(1);
			d.writeByte(0);
			d.writeShort(30);
			d.writeShort(7);
			d.writeByte(1);
			d.writeInt(5);
			d.writeShort(21);
			d.writeShort(2);
			d.writeUTF("Milo");
			d.writeShort(0);
			d.writeShort(0);
			for (int i = 0; i < 5; i++)
			{
				d.writeByte(20);
			}
			d.writeInt(0);
			d.writeByte(0);
			d.writeByte(0);
			d.writeByte(0);
		});
		race(21, 0, 5000, 0, 2500, 50);
		PetRacingScr r = PetRacingScr.me;
		PetRacingInfo milo = r.getPetRacingInfo(21);
		frames(125);
		float t = r.timeRace;
		Assert.InRange(t, 1.2f, 2f);
		Assert.Equal(0.5f + (t - 1f) / 4f, r.getProgress(milo), 1);
		Assert.True(PetRacingScr.isStart);
		frames(100);
		Assert.False(PetRacingScr.isStart);
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		Assert.Contains("Milo", string.Join(" ", InfoPopup.me.texts));
		InfoPopup.end();
		race(21, 5000, 5000, 0, 0, 50);
		frames(150);
		Assert.Equal(0.5f, r.getProgress(milo), 1);
		frames(100);
		Assert.False(PetRacingScr.isStart);
		Assert.Same(InfoPopup.me, Canvas.currentPopup);
		InfoPopup.end();
		race(21, 0, 5000, 0, 0, 50, 0, 60);
		frames(300);
		Assert.False(PetRacingScr.isStart);
	}

	// A voice message records from the microphone (the stand-in's is silent): the request (-81 2)
	// carries one sample per 1/8000 s recorded, and the receiver lists a message of that size.
	[Fact]
	public void voiceMessageCarriesTheRecording()
	{
		listen();
		RecordPopup.gI().startRecord(1, 1, "alice");
		tap(RecordPopup.me.updateKey, Canvas.w / 2, Canvas.h / 2);
		frames(100);
		tap(RecordPopup.me.updateKey, Canvas.w / 2, Canvas.h / 2);
		DataInputStream d = sent(-81)[0];
		Assert.Equal(new object[] { (sbyte)2, (sbyte)1, 1, (short)8000 }, new object[] { d.readByte(), d.readByte(), d.readInt(), d.readShort() });
		d.readShort();
		int size = d.readInt();
		Assert.Equal((int)(RecordPopup.me.timeRecord * 8000), size);
		Assert.True(size > 0);
		RecordPopup.me.close();
		on(-81, w =>
		{
			w.writeByte(2);
			w.writeInt(1);
			w.writeByte(1);
			w.writeInt(77);
			w.writeUTF("alice");
			w.writeInt(0);
			w.writeUTF(string.Empty);
			w.writeByte(0);
			w.writeShort(0);
			w.writeInt(size);
		});
		Assert.Equal(size, VoiceRecordManager.getVoiceRecord(77).sizeData);
	}

	// -47 10 opens the compass on a gift 436 m east of the fix (when there is one); its screen
	// runs after the 1 s a new screen waits.
	static void compass()
	{
		on(-47, w =>
		{
			w.writeByte(10);
			w.writeShort(12);
			w.writeByte(0);
			w.writeUTF("Find it");
			w.writeUTF("Gift hunt");
			w.writeBoolean(true);
			w.writeShort(0);
			w.writeShort(0);
			w.writeByte(1);
			w.writeInt(101);
			w.writeByte(1);
			w.writeShort(0);
			w.writeUTF("Red gift");
			w.writeUTF("21.0285");
			w.writeUTF("105.8542");
		});
		frames(60);
	}

	// With the location off the compass asks for it; with it on, it shows the distance to the gift
	// and sends the fix to the quest (-47 11, quest 12).
	[Fact]
	public void compassAsksForTheLocationOrShowsTheDistance()
	{
		compass();
		Assert.Contains(Engine.drawn, c => c.text == MyTT.VuiLongBatDinhVi);
		LocationService.fix = new LocationInfo { latitude = 21.0285f, longitude = 105.85f };
		listen();
		compass();
		Assert.Contains(Engine.drawn, c => c.text != null && c.text.Contains(MyTT.KhoangCachDenDich + "436m"));
		DataInputStream d = sent(-47)[0];
		Assert.Equal(new object[] { (sbyte)11, (short)12, (sbyte)0, "21.0285", "105.85" }, new object[] { d.readByte(), d.readShort(), d.readByte(), d.readUTF(), d.readUTF() });
	}
}
