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
	}

	public void Dispose()
	{
		PetRacingScr.isStart = false;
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
