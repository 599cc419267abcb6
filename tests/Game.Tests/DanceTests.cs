using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;

// A dance round driven through the game's own handlers: START_DANCE (63) reaches DanceScr by
// GlobalMessageHandler -> ParkMessageHandler -> WaitingRoomScr.Start, the emulator message (-58)
// sets the grade thresholds, a state message (65) brings a dancer's score, FINISH_INFO (69) the
// results; rounds are played with taps through the stand-in's frame loop.
public class DanceTests
{
	const int ME = 7;
	const int OTHER = 8;

	public DanceTests()
	{
		boot();
		WaitingRoomScr.me = null;
		WaitingRoomScr.InfoCurRoom = null;
		DanceScr.adminOffset = 0f;
		DanceScr.DelayTouchTime = 0f;
		DanceScr.isShowTime = false;
		EffectDance.me = null;
		Load.listPlayer.removeAllElements();
		Canvas.avatar = dancer(ME);
		dancer(OTHER);
		GameData.listMusicInfo = new MyVector();
		GameData.listMusicInfo.addElement(new MusicInfo(5));
		onMessage(-58, 0);
		// The server names the park handler (GET_HANDLER 1), which gets the dance messages, and
		// the room's song 5 (SELECTED_MUSIC_DANCE, 67) at difficulty 0.
		onMessage(-1, 1);
		onMessage(67, 0, 5, 0, 0, 0, 0);
	}

	static Avatar dancer(int id)
	{
		Avatar a = new Avatar();
		a.ID = id;
		a.gender = 1;
		a.createBody();
		Load.listPlayer.addElement(a);
		return a;
	}

	static void onMessage(int cmd, params int[] bytes)
	{
		sbyte[] data = new sbyte[bytes.Length];
		for (int i = 0; i < bytes.Length; i++)
		{
			data[i] = (sbyte)bytes[i];
		}
		GlobalMessageHandler.gI().onMessage(new Message(cmd, data));
	}

	// START_DANCE on map 1 of song 5 for ME and OTHER: 120 bpm, offset 500 ms, countdown at step 1,
	// steps 10 and 11 of 8 beats with 4 keys each, step 11 the finish key; the message's rest
	// gives step 10 the keys 1 2 3 4.
	internal static DanceScr startDance(bool bubble = false, params int[] dancers)
	{
		if (dancers.Length == 0)
		{
			dancers = new[] { ME, OTHER };
		}
		DataOutputStream blk = new DataOutputStream();
		blk.writeShort(120);
		blk.writeShort(500);
		blk.writeShort(1);
		blk.writeShort(2);
		for (int i = 0; i < 2; i++)
		{
			blk.writeShort(10 + i);
			blk.writeByte(8);
			blk.writeShort(0);
			blk.writeByte(4);
			blk.writeByte(i);
		}
		sbyte[] b = blk.getData();
		on(63, w =>
		{
			w.writeShort(1); w.writeInt(b.Length); w.write(ArrayCast.cast(b));
			w.writeByte(dancers.Length);
			foreach (int id in dancers)
			{
				w.writeInt(id);
			}
			w.writeByte(0);
			w.write(ArrayCast.cast(new sbyte[] { 4, 1, 2, 3, 4 }));
			w.writeShort(-1); w.writeByte(0);
			if (bubble)
			{
				// Step 11: no keys, a tap bubble at 640,360 two seconds into the step (6.5 s).
				w.write(ArrayCast.cast(new sbyte[] { 0, 0, -1, -1, 1, 0, 2, -128, 1, 104, 0, 7, -48, 0, 0 }));
			}
		});
		return DanceScr.me;
	}

	[Fact]
	public void StartDanceShowsDanceScrWithTheSongsTempoAndSteps()
	{
		DanceScr d = startDance();
		Assert.NotNull(d);
		Assert.Same(d, Canvas.currentScreen);
		Assert.Equal(2, d.listDancer.size());
		Assert.Equal(2, d.scoreList.Count);
		Assert.Equal(0.5f, d.tempo);
		Assert.Equal(0.5f, d.offset);
		Assert.Equal(2f, d.time4Beat);
		Assert.Equal(2, d.listAni.Count);
		// Steps are laid end to end from the offset; the countdown starts 4 beats before step 1 ends.
		Assert.Equal(0.5f, d.listAni[0].timebegin);
		Assert.Equal(4.5f, d.listAni[1].timebegin);
		Assert.Equal(6.5f, d.playKey123);
		Assert.Equal(new sbyte[] { 1, 2, 3, 4 }, d.listAni[0].keyboard);
		Assert.False(d.listAni[0].isKeyFn);
		Assert.True(d.listAni[1].isKeyFn);
	}

	// A song this client doesn't know, or a named dancer who isn't in the room, doesn't stop the
	// round: the dancer missing is recorded as "Noname".
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void StartDanceOfAnUnknownSongOrADancerNotInTheRoomShowsTheRound(bool unknownSong)
	{
		if (unknownSong)
		{
			GameData.listMusicInfo.removeAllElements();
		}
		DanceScr d = unknownSong ? startDance() : startDance(false, ME, OTHER, 9);
		Assert.Same(d, Canvas.currentScreen);
		Assert.Equal(unknownSong ? 0 : 1, System.Array.FindAll(d.myRecord.nameUser, n => n == "Noname").Length);
	}

	[Theory]
	[InlineData(1.25f, 0f, 1.25f)]
	[InlineData(0f, 0.2f, 0.7f)]
	public void AdminOffsetReplacesTheSongsOffsetAndTouchDelayShiftsTheSteps(float adminOffset, float delay, float firstStep)
	{
		DanceScr.adminOffset = adminOffset;
		DanceScr.DelayTouchTime = delay;
		DanceScr d = startDance();
		Assert.Equal(firstStep, d.listAni[0].timebegin, 4);
		Assert.Equal(firstStep + 4f, d.listAni[1].timebegin, 4);
	}

	[Fact]
	public void BubbleStyleCountsDownFromTheFirstStepWithKeys()
	{
		WaitingRoomScr.gI().newKieu = 1;
		DanceScr d = startDance();
		WaitingRoomScr.gI().newKieu = 0;
		Assert.Equal(1, d.DanceStyle);
		Assert.Equal(0.5f, d.playKey123);
		Assert.Equal(Canvas.w / 2, d.cmdButton[0].x);
	}

	[Fact]
	public void CoupleRoomStartsACoupleRoundAtTheChosenDifficulty()
	{
		WaitingRoomScr.InfoCurRoom = new RoomInfo();
		WaitingRoomScr.InfoCurRoom.DanceMode = 1;
		WaitingRoomScr.gI().show();
		onMessage(67, 0, 5, 2, 0, 0, 0);
		DanceScr d = startDance();
		Assert.Equal(1, d.DanceMode);
		Assert.Equal(2, d.myRecord.level);
		// Couple mode pairs the dancers in order: ME and OTHER are team 0.
		Assert.All(d.scoreList, s => Assert.Equal(0, s.TeamCouple));
	}

	static int grade(string method, float offset)
	{
		DanceScr d = DanceScr.gI();
		return (int)typeof(DanceScr).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { offset });
	}

	// Keys: the server's thresholds 25/50/75 percent of half a beat (-58, 3); 0 perfect, 1 good,
	// 2 bad, 3 miss; early counts as late, each bound is inclusive.
	[Theory]
	[InlineData(0f, 0)]
	[InlineData(25f, 0)]
	[InlineData(-25f, 0)]
	[InlineData(25.5f, 1)]
	[InlineData(50f, 1)]
	[InlineData(50.5f, 2)]
	[InlineData(-75f, 2)]
	[InlineData(75.5f, 3)]
	public void CalDanceGradesAKeyAgainstTheServersThresholds(float offset, int expected)
	{
		onMessage(-58, 3, 25, 50, 75);
		Assert.Equal(expected, grade("CalDance", offset));
	}

	// Bubbles: the defaults 50/150/250 (after -58, 0).
	[Theory]
	[InlineData(50f, 0)]
	[InlineData(-50f, 0)]
	[InlineData(50.5f, 1)]
	[InlineData(150f, 1)]
	[InlineData(150.5f, 2)]
	[InlineData(250f, 2)]
	[InlineData(-250.5f, 3)]
	public void CalDanceBubbleGradesATouchAgainstTheDefaults(float offset, int expected)
	{
		Assert.Equal(expected, grade("CalDanceBubble", offset));
	}

	[Fact]
	public void EmulatorCheckForcesAMissAndResetRestoresGrading()
	{
		onMessage(-58, 3, 25, 50, 75);
		onMessage(-58, 2, -1);
		Assert.Equal(3, grade("CalDance", 0f));
		Assert.Equal(3, grade("CalDanceBubble", 0f));
		onMessage(-58, 0);
		onMessage(-58, 3, 25, 50, 75);
		Assert.Equal(0, grade("CalDance", 0f));
	}

	[Fact]
	public void StateMessageUpdatesTheDancersScoreAndRecord()
	{
		// The state of a dancer comes once the round has loaded (its grade effects made).
		DanceScr d = play(false, "-\n");
		on(65, w => { w.writeInt(OTHER); w.writeByte(0); w.writeShort(0); w.writeInt(1500); w.writeShort(1); w.writeInt(30); w.writeByte(2); });
		ScorePlayer s = d.scoreList.Find(p => p.id == OTHER);
		Assert.Equal(1500, s.newScores);
		Assert.Equal(30, s.ScoreHeart);
		Assert.Equal(30, d.getScoreHeart(OTHER));
		// The result is kept for the replay, under the dancer's slot.
		ReplayDanceScr.RecordKey k = (ReplayDanceScr.RecordKey)d.myRecord.listResut[1].elementAt(0);
		Assert.Equal(1500, k.score);
		Assert.Equal(0, d.myRecord.listResut[0].size());
	}

	static void result(DataOutputStream w, int id, int score, int gold)
	{
		w.writeInt(id);
		w.writeInt(score);
		w.writeInt(10);
		w.writeInt(gold);
		w.writeInt(0);
		w.writeByte(0);
		for (int i = 0; i < 5; i++)
		{
			w.writeShort(i);
		}
	}

	[Fact]
	public void FinishInfoRanksTheDancersOnTheResultsPopup()
	{
		DanceScr d = startDance();
		int money = Canvas.avatar.money1;
		on(69, w =>
		{
			w.writeByte(3); result(w, ME, 900, 50); result(w, OTHER, 1500, 70);
			w.writeInt(-1); w.writeByte(1); w.writeInt(5); w.writeInt(9); w.writeInt(0); w.writeUTF("Done");
		});
		Assert.True(d.isGetResult);
		ScoreScreenPopUp p = ScoreScreenPopUp.me;
		Assert.Equal("Done", p.info);
		Assert.Equal(new[] { OTHER, ME }, p.list.ConvertAll(s => s.id));
		Assert.Equal(new[] { 1500, 900 }, p.list.ConvertAll(s => s.newScores));
		Assert.NotNull(p.list[0].cmdAddFriend);
		// Only the own gold is added; the results are kept for the replay.
		Assert.Equal(money + 50, Canvas.avatar.money1);
		Assert.Equal(3, d.myRecord.finishDetail.Length);
		Assert.Equal(1500, d.scoreList.Find(s => s.id == OTHER).newScores);
	}

	// Plays a round: the bundles it loads (map 101, the clips) are blank files here and the song
	// is a silent 20 s clip in place of its bundle; the server's "all loaded" (66, -1) starts it.
	// The song's lyric file holds lyric.
	internal static DanceScr play(bool bubble, string lyric)
	{
		File.WriteAllText(GameData.pathDataMusic + "5.lyric", lyric);
		File.WriteAllBytes(GameData.pathDataPartical + "101.partical", new byte[] { 1 });
		foreach (int clip in new[] { 10, 11, 1000, 1001, 1003, 1010, 1011 })
		{
			File.WriteAllBytes(GameData.pathDataAnim + "b@" + clip + ".anim", new byte[] { 1 });
		}
		WaitingRoomScr.gI().newKieu = bubble ? 1 : 0;
		DanceScr d = startDance(bubble);
		WaitingRoomScr.gI().newKieu = 0;
		d.musik = new GameObject("song");
		d.musik.AddComponent<AudioSource>().clip = AudioClip.Create("song", 44100 * 20, 1, 44100, false, false);
		for (int i = 0; i < 500 && d.curState != 1; i++)
		{
			Engine.Frame();
		}
		onMessage(66, -1, -1, -1, -1);
		return d;
	}

	internal static void frameUntil(DanceScr d, float songTime)
	{
		for (int i = 0; i < 1000 && d.musik.audio.time < songTime; i++)
		{
			Engine.Frame();
		}
	}

	internal static void tap(float x, float y)
	{
		Input.Tap(x, y);
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void KeysThenEnterOnTheBeatGradePerfect()
	{
		listen();
		DanceScr d = play(false, "1.0|3.0|La la la\n");
		Assert.True(Canvas.avatar.isPlay);
		// Step 10's keys show from 2.5 s; a wrong arrow drops the keys entered so far.
		frameUntil(d, 2.6f);
		Assert.Contains(Engine.drawn, c => c.text == "La la la");
		tap(d.cmdButton[1].x, d.cmdButton[1].y);
		tap(d.cmdButton[3].x, d.cmdButton[3].y);
		Assert.Equal(0, d.curPosKey);
		for (int k = 1; k <= 4; k++)
		{
			tap(d.cmdButton[k].x, d.cmdButton[k].y);
		}
		Assert.Equal(4, d.curPosKey);
		// Enter on the step's last beat (4.5 s).
		frameUntil(d, 4.46f);
		tap(d.cmdButton[0].x, d.cmdButton[0].y);
		Assert.Equal(0, d.resultCurDance);
		Assert.Equal(1, d.countPerfect);
		Assert.Equal(1, d.curAniPlayer);
		ReplayDanceScr.RecordKeyMain enter = (ReplayDanceScr.RecordKeyMain)d.myRecord.listKeyMainChar.elementAt(d.myRecord.listKeyMainChar.size() - 1);
		Assert.Equal(0, enter.keyState);
		Assert.Equal(0, enter.result);
		// The grade is sent (65: the grade, the score).
		DataInputStream state = sent(65)[0];
		Assert.Equal(0, state.readByte());
		Assert.Equal(0, state.readShort());
		// The grade shows over the dancer.
		Assert.Equal(0, ((EffectDance.EffectInfo)EffectDance.me.listEffect.elementAt(0)).type);
	}

	// Enter up to three beats before the step's last beat, with its keys entered in the key style,
	// is a miss and moves on to the next step.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EnterTooEarlyGradesAMissAndMovesOn(bool bubble)
	{
		DanceScr d = play(bubble, "-\n");
		frameUntil(d, 2.6f);
		for (int k = 1; k <= 4 && !bubble; k++)
		{
			tap(d.cmdButton[k].x, d.cmdButton[k].y);
		}
		frameUntil(d, 3.5f);
		tap(d.cmdButton[0].x, d.cmdButton[0].y);
		Assert.Equal(3, d.resultCurDance);
		Assert.Equal(1, d.curAniPlayer);
	}

	[Fact]
	public void BubbleTouchedOnTimeGradesPerfectAndPaintsIt()
	{
		// A lyric file without a line is no lyric (paintLyrics would read its last line).
		DanceScr d = play(true, "-\n");
		Assert.Null(d.lyric);
		BubbleInfo b = d.listAni[1].listBubble[0];
		frameUntil(d, 6.48f);
		Assert.True(b.isPaint);
		tap(640, 360);
		Assert.Equal(0, b.touchResult);
		Assert.Contains(Engine.drawn, c => c.texture != null && c.texture.EndsWith("BubbleDance/Per0"));
	}

	[Fact]
	public void StageLightsFollowShowTimeThroughTheFrameLoop()
	{
		GameObject san = new GameObject("san");
		san.AddComponent<MeshRenderer>().material.color = Color.red;
		san.AddComponent<SanShowTime>();
		GameObject stage = new GameObject("stage");
		Animation ani = stage.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip();
		clip.length = 10f;
		ani.AddClip(clip, "Normal");
		ani.AddClip(clip, "ShowTime");
		stage.AddComponent<OffSetAnim>();
		Engine.Frame();
		Assert.True(ani.IsPlaying("Normal"));
		Assert.Equal(Color.red, san.renderer.material.color);
		DanceScr.isShowTime = true;
		Engine.Frame();
		Assert.True(ani.IsPlaying("ShowTime"));
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 0.3f), san.renderer.material.color);
		DanceScr.isShowTime = false;
		Engine.Frame();
		Assert.True(ani.IsPlaying("Normal"));
		Assert.Equal(Color.red, san.renderer.material.color);
		UnityEngine.Object.Destroy(san);
		UnityEngine.Object.Destroy(stage);
	}
}
