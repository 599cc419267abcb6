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
		Canvas.avatar = new Avatar { ID = 1, name = "alice" };
	}

	public void Dispose()
	{
		PetRacingScr.isStart = false;
		ProfileScr.isFoodPet = false;
		InfoPopup.end();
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
	// the race ends with the result and the arena takes messages again.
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
	}
}
