/*
 * Grades timed key presses in a dance screen and carries out what follows from each grade.
 * DoFinishKeyDance measures how far the music clock is from the current move's target beat,
 * CalDance turns that offset into a grade from 0 to 3, and GetNextAnimAndKeyDance plays sounds,
 * tints the avatar, sends the grade through DanceService, moves curAniPlayer and nextAniPlayer
 * forward and loads the next key sequence. GetScores and GetScoresCouple copy dancer scores into
 * scoreList; in couple mode they also sum and reorder the teams. UpdateScores eases the shown
 * numbers toward those values. onFinishInfo builds the final results from server data and then
 * either ends the session or opens the score popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DanceScr : MyScreen
{
	/// <summary>
	/// Takes a grade (-1 for none, 0 to 3 otherwise), reacts to it and moves to the next move. A
	/// real grade that arrives less than half of time4Beat after the previous accepted one returns
	/// -1 with nothing changed, so the same move stays current. A -1 input skips that check and
	/// still moves forward.
	/// </summary>
	private int GetNextAnimAndKeyDance(int valuResultDance)
	{
		if (valuResultDance != -1)
		{
			if (timeLastEnter < time4Beat / 2f)
			{
				return -1;
			}
			timeLastEnter = 0f;
		}
		// Without a playing local avatar object the grade drops to -1, so no sound, effect or
		// report happens, but the move still advances further down.
		if (!Canvas.avatar.isPlay || Canvas.avatar.playerObj == null)
		{
			valuResultDance = -1;
		}
		// Style 1 stores the grade for the percent display before the replay filter below, so
		// replays in style 1 still show it.
		if (DanceStyle == 1 && valuResultDance != -1)
		{
			isPaintPer = true;
			curScalePer = 0f;
			resultPer = valuResultDance;
		}
		if (isREPLAY && DanceStyle != 1)
		{
			valuResultDance = -1;
		}
		if (valuResultDance != -1)
		{
			if (valuResultDance == 0)
			{
				countPerfect += 1;
				// countPerfect counts grade 0 results in a row. The first plays perfect1. The
				// second plays perfect2 and adds lvlUp one time in four, because Random.Range(0,
				// 4) returns 0 to 3. The third and later play perfect3 plus one of two voices at
				// even odds.
				if (countPerfect == 1)
				{
					DanceSoundControl.me.PlayEff(DanceSoundControl.perfect1);
				}
				else if (countPerfect == 2)
				{
					sbyte levelUpChance = (sbyte)UnityEngine.Random.Range(0, 4);
					if (levelUpChance == 0)
					{
						DanceSoundControl.me.PlayEnviroment(DanceSoundControl.lvlUp);
					}
					DanceSoundControl.me.PlayEff(DanceSoundControl.perfect2);
				}
				else
				{
					DanceSoundControl.me.PlayEff(DanceSoundControl.perfect3);
					sbyte voiceChance = (sbyte)UnityEngine.Random.Range(0, 2);
					if (voiceChance == 0)
					{
						DanceSoundControl.me.PlayEnviroment(DanceSoundControl.voiceFinish);
					}
					else
					{
						DanceSoundControl.me.PlayEnviroment(DanceSoundControl.lvlUp);
					}
				}
			}
			else
			{
				// Any grade other than 0 breaks the streak before its own sound plays.
				countPerfect = 0;
				switch (valuResultDance)
				{
				case 3:
					DanceSoundControl.me.PlayEff(DanceSoundControl.miss);
					DanceSoundControl.me.PlayEnviroment(DanceSoundControl.voiceMiss);
					break;
				case 2:
					DanceSoundControl.me.PlayEff(DanceSoundControl.bad);
					break;
				case 1:
					DanceSoundControl.me.PlayEff(DanceSoundControl.good);
					break;
				}
			}
			if (Canvas.avatar.isPlay)
			{
				// Style 0 tints by streak: 0 gives co1, 1 gives co2, 3 or more gives co3. At
				// exactly 2 the target is left as it was. Other styles use numCombo, and values
				// from 2 to 30 also leave the tint unchanged.
				if (DanceStyle == 0)
				{
					EffectDance.me.AddEffectMesseage(valuResultDance, Canvas.avatar.playerObj, countPerfect, true);
					if (countPerfect == 0)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co1;
					}
					else if (countPerfect == 1)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co2;
					}
					else if (countPerfect >= 3)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co3;
					}
				}
				else
				{
					if (numCombo == 0f)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co1;
					}
					else if (numCombo == 1f)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co2;
					}
					else if (numCombo > 30f)
					{
						Canvas.avatar.colorScript.colorTarget = Canvas.avatar.colorScript.co3;
					}
				}
			}
			// The grade is sent offset by the move's encryKey and cast to sbyte. In style 1,
			// bubbles go only for moves strictly between the first and last index; otherwise null
			// is passed.
			if (!isREPLAY)
			{
				if (DanceStyle == 1)
				{
					if (curAniPlayer > 0 && curAniPlayer < listAni.Count - 1)
					{
						DanceService.gI().doStateBubble((sbyte)(valuResultDance + listAni[curAniPlayer].encryKey), (short)curAniPlayer, listAni[curAniPlayer].listBubble);
					}
					else
					{
						DanceService.gI().doStateBubble((sbyte)(valuResultDance + listAni[curAniPlayer].encryKey), (short)curAniPlayer, null);
					}
				}
				else
				{
					DanceService.gI().doState((sbyte)(valuResultDance + listAni[curAniPlayer].encryKey), (short)curAniPlayer);
				}
			}
		}
		// Reached by every call that gets past the debounce, even with grade -1, so the move
		// always moves forward here.
		curAniPlayer = nextAniPlayer;
		if (Canvas.avatar.isPlay && Canvas.avatar.playerObj != null)
		{
			// Moves longer than 8 beats get speed = clip length / (beat × tempo), so the clip
			// spans exactly the move. Example: a 4 s clip, beat 16 and tempo 0.5 give 8 s, so
			// speed is 0.5.
			if (DanceMode == 1 && StateModeCouple == State_Invite)
			{
				if (!Canvas.avatar.playerObj.animation.IsPlaying("1003"))
				{
					if (listAni[curAniPlayer].beat > 8)
					{
						Canvas.avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].speed = Canvas.avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].clip.length / (listAni[curAniPlayer].beat * tempo);
					}
					Canvas.avatar.playerObj.animation.CrossFade(listAni[curAniPlayer].id.ToString());
				}
			}
			else if (valuResultDance == 3)
			{
				countPerfect = 0;
				if (!isFinishCouble())
				{
					Canvas.avatar.playerObj.animation.CrossFade("1001");
				}
			}
			else if (isEndAni)
			{
				if (!Canvas.avatar.playerObj.animation.isPlaying)
				{
					Canvas.avatar.playerObj.animation.wrapMode = WrapMode.Loop;
					Canvas.avatar.playerObj.animation.CrossFade("1000");
				}
			}
			else if (isFinishCouble())
			{
				Canvas.avatar.playerObj.animation.Stop();
				if (listAni[curAniPlayer].beat > 8)
				{
					Canvas.avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].speed = Canvas.avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].clip.length / (listAni[curAniPlayer].beat * tempo);
				}
				Canvas.avatar.playerObj.animation.Play(listAni[curAniPlayer].id.ToString());
				for (int i = 0; i < listDancer.size(); i++)
				{
					Avatar avatar = (Avatar)listDancer.elementAt(i);
					if (avatar.ID == Canvas.avatar.IDCouple)
					{
						avatar.playerObj.animation.Stop();
						if (listAni[curAniPlayer].id != 1003 && listAni[curAniNPC].beat > 8)
						{
							avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].speed = avatar.playerObj.animation[listAni[curAniPlayer].id.ToString()].clip.length / (listAni[curAniPlayer].beat * tempo);
						}
						avatar.playerObj.animation.Play(listAni[curAniPlayer].id.ToString());
					}
				}
			}
		}
		// curPosKey goes back to 0 so input matching starts at the first key of the new sequence.
		keyDance = listAni[curAniPlayer].keyboard;
		SetCurrentKeyDance(curAniPlayer);
		curPosKey = 0;
		checkBlackKey();
		// Notice times are relative to the current music time. A move with isKeyFn gets notice 6,
		// running from 4 to 8 tempos after its timebegin. The move right after one gets notice 5.
		if (listAni[curAniPlayer].isKeyFn)
		{
			EffectDance.me.AddEffectNotice(6, listAni[curAniPlayer].timebegin + tempo * 4f - musik.audio.time, listAni[curAniPlayer].timebegin + tempo * 8f - musik.audio.time);
		}
		else if (curAniPlayer > 0 && listAni[curAniPlayer - 1].isKeyFn)
		{
			EffectDance.me.AddEffectNotice(5, 0f, 2f, (float)listAni[curAniPlayer].beat * tempo);
		}
		// nextAniPlayer stops at the last index. From then on isEndAni holds and every later call
		// keeps curAniPlayer on the last move.
		if (nextAniPlayer < listAni.Count - 1)
		{
			nextAniPlayer++;
		}
		else
		{
			isEndAni = true;
			if (rootObj != null && rootObj.activeSelf)
			{
				rootObj.SetActive(false);
			}
		}
		// Two moves after an isKeyFn move, the shared and per-player finish miss counters start
		// again from zero.
		if (curAniPlayer > 2 && listAni[curAniPlayer - 2].isKeyFn)
		{
			countMissFinishCouble = 0;
			for (int j = 0; j < scoreList.Count; j++)
			{
				scoreList[j].countMissFinish = 0;
			}
		}
		return valuResultDance;
	}

	/// <summary>
	/// Grades a press against move index and returns the grade, or -1 if the press is outside every
	/// window. Time is read as timeSamples / frequency, which gives a sample-accurate clock. The
	/// target is timebegin + beat × tempo, and the window is ±0.5 tempo around it. Example:
	/// timebegin 10, tempo 0.5 and beat 8 give a target of 14 and a window of [13.75, 14.25).
	/// </summary>
	private int DoFinishKeyDance(int index)
	{
		float musicTime = (float)musik.audio.timeSamples / (float)musik.audio.clip.frequency;
		resultCurDance = -1;
		if (musicTime >= listAni[index].timebegin + tempo * ((float)listAni[index].beat - 0.5f) && musicTime < listAni[index].timebegin + tempo * ((float)listAni[index].beat + 0.5f))
		{
			// The offset is turned into a percent of half a tempo. A press 0.05 s late with tempo
			// 0.5 gives 0.05 / 0.25 × 100 = 20, which is grade 0 on mobile (≤25) and grade 1 on PC
			// (15 < 20 ≤ 30).
			float delta = musicTime - (listAni[curAniPlayer].timebegin + tempo * (float)listAni[curAniPlayer].beat);
			// Two sums of the offset, one minus DelayTouchTime and offset and one raw, plus
			// numEnter, which counts the accepted presses.
			totalDelayTime += delta - DelayTouchTime - offset;
			totalDelayOffsetTime += delta;
			numEnter += 1f;
			delta = delta / (tempo / 2f) * 100f;
			resultCurDance = CalDance(delta);
			resultCurDance = GetNextAnimAndKeyDance(resultCurDance);
		}
		else if (musicTime < listAni[index].timebegin + tempo * (float)listAni[index].beat && musicTime > listAni[index].timebegin + tempo * ((float)listAni[index].beat - 3f))
		{
			resultCurDance = 3;
			resultCurDance = GetNextAnimAndKeyDance(resultCurDance);
		}
		return resultCurDance;
	}

	/// <summary>
	/// Sets the span in which the move's keys are drawn. It starts 4 tempos before the target and
	/// ends with the graded window, half a tempo after it. Example: a target of 14 and tempo 0.5
	/// give [12, 14.25].
	/// </summary>
	private void SetCurrentKeyDance(int index)
	{
		minTimeKeyPaint = listAni[index].timebegin + tempo * ((float)listAni[index].beat - 4f);
		maxTimeKeyPaint = listAni[index].timebegin + tempo * ((float)listAni[index].beat + 0.5f);
	}

	/// <summary>
	/// Turns a signed percent offset into a grade from its absolute value: 0 within the first
	/// limit, 1 within the second, 2 within the third, 3 beyond that. Replays always get -1. Limits
	/// come from the EMU_ fields if EMU_changeOffsetPer is set, 15/30/45 on PC, or 25/50/75
	/// otherwise.
	/// </summary>
	private int CalDance(float valuResultDance)
	{
		if (isREPLAY)
		{
			return -1;
		}
		valuResultDance = Mathf.Abs(valuResultDance);
		int result = -1;
		if (EMU_changeOffsetPer)
		{
			if (valuResultDance <= EMU_offsetPer)
			{
				result = 0;
			}
			else if (valuResultDance <= EMU_offsetGood)
			{
				result = 1;
			}
			else if (valuResultDance <= EMU_offsetBad)
			{
				result = 2;
			}
			else if (valuResultDance > EMU_offsetBad)
			{
				result = 3;
			}
		}
		else if (Main.PC_MODE)
		{
			if (valuResultDance <= 15f)
			{
				result = 0;
			}
			else if (valuResultDance <= 30f)
			{
				result = 1;
			}
			else if (valuResultDance <= 45f)
			{
				result = 2;
			}
			else if (valuResultDance > 45f)
			{
				result = 3;
			}
		}
		else if (valuResultDance <= 25f)
		{
			result = 0;
		}
		else if (valuResultDance <= 50f)
		{
			result = 1;
		}
		else if (valuResultDance <= 75f)
		{
			result = 2;
		}
		else if (valuResultDance > 75f)
		{
			result = 3;
		}
		// With EMU_checkPer set, EMU_numPerEmu of -1 forces a miss. For grades 0 and 1, a value of
		// 0 makes the grade one step worse one time in four; any other value is added directly, so
		// 1 + 2 becomes 3.
		if (EMU_checkPer)
		{
			if (EMU_numPerEmu == -1)
			{
				result = 3;
			}
			else if (result < 2)
			{
				if (EMU_numPerEmu == 0)
				{
					if (UnityEngine.Random.Range(0, 4) == 1)
					{
						result++;
					}
				}
				else
				{
					result += EMU_numPerEmu;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies each dancer's score and heart score into the scoreList entry with the same id, then
	/// lets couple mode reorder teams. Solo mode sorts ascending and reverses, which leaves the
	/// highest newScores at index 0. UpdateShowTime and updatePosition read that entry as the
	/// leader.
	/// </summary>
	private void GetScores()
	{
		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)listDancer.elementAt(i);
			for (int j = 0; j < scoreList.Count; j++)
			{
				if (scoreList[j].id == avatar.ID)
				{
					scoreList[j].newScores = avatar.score;
					scoreList[j].ScoreHeart = avatar.scoreHeart;
				}
			}
		}
		GetScoresCouple(false);
		if (DanceMode == 0)
		{
			scoreList.Sort(delegate(ScorePlayer x, ScorePlayer y)
			{
				int compare = x.newScores.CompareTo(y.newScores);
				return compare;
			});
			scoreList.Reverse();
		}
	}

	/// <summary>
	/// Only runs while a couple dance is in progress. idCouple holds pairs: slots 0–1 are team 0,
	/// 2–3 team 1 and 4–5 team 2, so Length / 2 gives the team count. Each id adds its score and
	/// hearts to its team once, because of the break.
	/// </summary>
	private void GetScoresCouple(bool changePos)
	{
		if (DanceMode != 1 || StateModeCouple != State_Dance)
		{
			return;
		}
		int[] teamScores = new int[idCouple.Length / 2];
		int[] teamHearts = new int[idCouple.Length / 2];
		for (int i = 0; i < idCouple.Length; i++)
		{
			for (int j = 0; j < scoreList.Count; j++)
			{
				if (scoreList[j].id != idCouple[i])
				{
					continue;
				}
				int team = 0;
				if (i > 3)
				{
					team = 2;
				}
				else if (i > 1)
				{
					team = 1;
				}
				scoreList[j].TeamCouple = team;
				teamScores[team] += scoreList[j].newScores;
				teamHearts[team] += scoreList[j].ScoreHeart;
				showParticleCouple(team, scoreList[j].ScoreHeart);
				break;
			}
		}
		// With a single team there is nothing to order. Below, at most one pair of teams is
		// swapped per call, so repeated calls from updatePosition settle the order over time.
		if (teamScores.Length <= 1)
		{
			return;
		}
		// A full copy, so that idCouple is replaced by a new array only when changePos asks for
		// it.
		int[] newIdCouple = new int[idCouple.Length];
		for (int k = 0; k < idCouple.Length; k++)
		{
			newIdCouple[k] = idCouple[k];
		}
		if (teamScores[1] > teamScores[0])
		{
			// Example scores [100, 200, 300]: team 2 beats team 1, so teams 0 and 2 trade labels
			// and ScoreCouple values. Team 1 is left alone.
			if (teamScores.Length > 2 && teamScores[2] > teamScores[1])
			{
				for (int l = 0; l < scoreList.Count; l++)
				{
					if (scoreList[l].id == idCouple[0] || scoreList[l].id == idCouple[1])
					{
						scoreList[l].TeamCouple = 2;
						scoreList[l].ScoreCouple = teamScores[0];
						scoreList[l].ScoreHeartCouple = teamHearts[0];
					}
					else if (scoreList[l].id == idCouple[4] || scoreList[l].id == idCouple[5])
					{
						scoreList[l].TeamCouple = 0;
						scoreList[l].ScoreCouple = teamScores[2];
						scoreList[l].ScoreHeartCouple = teamHearts[2];
					}
				}
				if (changePos)
				{
					newIdCouple[0] = idCouple[4];
					newIdCouple[1] = idCouple[5];
					newIdCouple[4] = idCouple[0];
					newIdCouple[5] = idCouple[1];
					idCouple = newIdCouple;
				}
				return;
			}
			// Example [100, 300, 200]: only teams 0 and 1 trade, and team 0's pair is now labelled
			// 1 with a ScoreCouple of 100.
			for (int m = 0; m < scoreList.Count; m++)
			{
				if (scoreList[m].id == idCouple[0] || scoreList[m].id == idCouple[1])
				{
					scoreList[m].TeamCouple = 1;
					scoreList[m].ScoreCouple = teamScores[0];
					scoreList[m].ScoreHeartCouple = teamHearts[0];
				}
				else if (scoreList[m].id == idCouple[2] || scoreList[m].id == idCouple[3])
				{
					scoreList[m].TeamCouple = 0;
					scoreList[m].ScoreCouple = teamScores[1];
					scoreList[m].ScoreHeartCouple = teamHearts[1];
				}
			}
			if (changePos)
			{
				newIdCouple[0] = idCouple[2];
				newIdCouple[1] = idCouple[3];
				newIdCouple[2] = idCouple[0];
				newIdCouple[3] = idCouple[1];
				idCouple = newIdCouple;
			}
		}
		else
		{
			// Team 1 does not beat team 0 here. Team 2 is first checked against team 0, then
			// against team 1, and when neither is beaten the order stays.
			if (teamScores.Length > 2 && teamScores[2] > teamScores[0])
			{
				for (int n = 0; n < scoreList.Count; n++)
				{
					if (scoreList[n].id == idCouple[0] || scoreList[n].id == idCouple[1])
					{
						scoreList[n].TeamCouple = 2;
						scoreList[n].ScoreCouple = teamScores[0];
						scoreList[n].ScoreHeartCouple = teamHearts[0];
					}
					else if (scoreList[n].id == idCouple[4] || scoreList[n].id == idCouple[5])
					{
						scoreList[n].TeamCouple = 0;
						scoreList[n].ScoreCouple = teamScores[2];
						scoreList[n].ScoreHeartCouple = teamHearts[2];
					}
				}
				if (changePos)
				{
					newIdCouple[0] = idCouple[4];
					newIdCouple[1] = idCouple[5];
					newIdCouple[4] = idCouple[0];
					newIdCouple[5] = idCouple[1];
					idCouple = newIdCouple;
				}
				return;
			}
			if (teamScores.Length <= 2 || teamScores[2] <= teamScores[1])
			{
				return;
			}
			for (int p = 0; p < scoreList.Count; p++)
			{
				if (scoreList[p].id == idCouple[2] || scoreList[p].id == idCouple[3])
				{
					scoreList[p].TeamCouple = 2;
					scoreList[p].ScoreCouple = teamScores[1];
					scoreList[p].ScoreHeartCouple = teamHearts[1];
				}
				else if (scoreList[p].id == idCouple[4] || scoreList[p].id == idCouple[5])
				{
					scoreList[p].TeamCouple = 1;
					scoreList[p].ScoreCouple = teamScores[2];
					scoreList[p].ScoreHeartCouple = teamHearts[2];
				}
			}
			if (changePos)
			{
				newIdCouple[2] = idCouple[4];
				newIdCouple[3] = idCouple[5];
				newIdCouple[4] = idCouple[2];
				newIdCouple[5] = idCouple[3];
				idCouple = newIdCouple;
			}
		}
	}

	/// <summary>
	/// Eases each shown counter 10% of the remaining gap per call, truncated to int, and snaps it
	/// once it is within 100 of the target. Example: 0 toward 1000 gives 100, 190, 271 and so on. A
	/// target below the shown value snaps at once, because the check is already true.
	/// </summary>
	private void UpdateScores()
	{
		for (int i = 0; i < scoreList.Count; i++)
		{
			if (scoreList[i].lastScores != scoreList[i].newScores)
			{
				scoreList[i].lastScores = (int)Mathf.Lerp(scoreList[i].lastScores, scoreList[i].newScores, 0.1f);
				if (scoreList[i].lastScores >= scoreList[i].newScores - 100)
				{
					scoreList[i].lastScores = scoreList[i].newScores;
				}
			}
			if (DanceMode == 1)
			{
				if (scoreList[i].lastScoreCouple != scoreList[i].ScoreCouple)
				{
					scoreList[i].lastScoreCouple = (int)Mathf.Lerp(scoreList[i].lastScoreCouple, scoreList[i].ScoreCouple, 0.1f);
					if (scoreList[i].lastScoreCouple >= scoreList[i].ScoreCouple - 100)
					{
						scoreList[i].lastScoreCouple = scoreList[i].ScoreCouple;
					}
				}
				if (scoreList[i].lastScoreHeart != scoreList[i].ScoreHeart)
				{
					scoreList[i].lastScoreHeart = (int)Mathf.Lerp(scoreList[i].lastScoreHeart, scoreList[i].ScoreHeart, 0.1f);
					if (scoreList[i].lastScoreHeart >= scoreList[i].ScoreHeart - 100)
					{
						scoreList[i].lastScoreHeart = scoreList[i].ScoreHeart;
					}
				}
				if (scoreList[i].lastScoreHeartCouple != scoreList[i].ScoreHeartCouple)
				{
					scoreList[i].lastScoreHeartCouple = (int)Mathf.Lerp(scoreList[i].lastScoreHeartCouple, scoreList[i].ScoreHeartCouple, 0.1f);
					if (scoreList[i].lastScoreHeartCouple >= scoreList[i].ScoreHeartCouple - 100)
					{
						scoreList[i].lastScoreHeartCouple = scoreList[i].ScoreHeartCouple;
					}
				}
			}
		}
	}

	private void UpdatePerCentMusic()
	{
		// Truncated percent of the clip played: 45.6 s of a 120 s clip gives 38.
		percentMusic = (int)(musik.audio.time * 100f / musik.audio.clip.length);
	}

	private void doChat()
	{
		ChatTextField.gI().showTF();
	}

	private void doShowIcon()
	{
		IconInDancePopup.gI().show();
	}

	private void doAnimation(int index)
	{
	}

	/// <summary>
	/// Builds the result rows from the server's detail array. Entries with idUser -1 are only
	/// counted. If every entry is -1, the session ends or the replay closes; otherwise the popup
	/// opens and the final couple order is applied.
	/// </summary>
	public void onFinishInfo(ParkMessageHandler.DetailDanceInfo[] detail, string infoFinish)
	{
		adminOffset = 0f;
		// When the chat screen is open, the cursors jump to the last move and subTimeAnim takes
		// the current time, or the clip length if the time is 0.
		if (Canvas.currentScreen == ChatScreen.gI())
		{
			nextAniPlayer = listAni.Count;
			curAniPlayer = nextAniPlayer - 1;
			ChatScreen.me.quitScreenIfFinishDance();
			if (musik.audio.time > 0f)
			{
				subTimeAnim = musik.audio.time;
			}
			else
			{
				subTimeAnim = musik.audio.clip.length;
			}
		}
		int emptyCount = 0;
		List<ScorePlayer> results = new List<ScorePlayer>();
		for (int i = 0; i < detail.Length; i++)
		{
			if (detail[i].idUser != -1)
			{
				ScorePlayer scorePlayer = new ScorePlayer();
				scorePlayer.id = detail[i].idUser;
				for (int j = 0; j < scoreList.Count; j++)
				{
					if (scorePlayer.id == scoreList[j].id)
					{
						scorePlayer.TeamCouple = scoreList[j].TeamCouple;
					}
				}
				if (ProfileScr.friendList != null)
				{
					for (int k = 0; k < ProfileScr.friendList.size(); k++)
					{
						Friend friend = (Friend)ProfileScr.friendList.elementAt(k);
						if (friend.id == scorePlayer.id)
						{
							scorePlayer.isFriend = true;
							break;
						}
					}
				}
				// The name comes from Load.getAvatar first, then from the dancers, and falls back
				// to "Noname".
				if (Load.getAvatar(scorePlayer.id) != null)
				{
					scorePlayer.name = Load.getAvatar(scorePlayer.id).name;
				}
				else if (getAvatarDance(scorePlayer.id) != null)
				{
					scorePlayer.name = getAvatarDance(scorePlayer.id).name;
				}
				else
				{
					scorePlayer.name = "Noname";
				}
				// Setting lastScores equal to newScores stops UpdateScores from easing the final
				// value in.
				scorePlayer.newScores = (scorePlayer.lastScores = detail[i].price);
				scorePlayer.exp = detail[i].exp;
				scorePlayer.gold = detail[i].xu;
				scorePlayer.cup = detail[i].tropy;
				scorePlayer.rankReputation = detail[i].rankReputation;
				scorePlayer.numPerfect = detail[i].perfect;
				scorePlayer.numGood = detail[i].good;
				scorePlayer.numBad = detail[i].bad;
				scorePlayer.numMiss = detail[i].miss;
				scorePlayer.numStreak = detail[i].combo;
				scorePlayer.cmdAddFriend = new Command(string.Empty, new IActionAddFriend(scorePlayer.id));
				scorePlayer.cmdAddFriend.x = x + 680;
				scorePlayer.ScoreHeart = detail[i].scoreHeart;
				results.Add(scorePlayer);
				if (Canvas.avatar.ID == scorePlayer.id)
				{
					Canvas.avatar.money1 += scorePlayer.gold;
				}
				for (int l = 0; l < scoreList.Count; l++)
				{
					if (scoreList[l].id == scorePlayer.id)
					{
						scoreList[l].newScores = scorePlayer.newScores;
						scoreList[l].lastScores = scorePlayer.newScores;
						// Outside couple mode the heart column shows the perfect count instead.
						if (DanceMode == 1)
						{
							scoreList[l].ScoreHeart = scorePlayer.ScoreHeart;
							scoreList[l].lastScoreHeart = scorePlayer.ScoreHeart;
						}
						else
						{
							scoreList[l].ScoreHeart = scorePlayer.numPerfect;
							scoreList[l].lastScoreHeart = scorePlayer.numPerfect;
						}
						break;
					}
				}
			}
			else
			{
				emptyCount++;
			}
		}
		// The record is sent only for live play, before the end-of-session branch runs.
		if (!isREPLAY)
		{
			myRecord.addResutFinish(detail, infoFinish);
			DanceService.gI().sendRecordDance(myRecord.listKeyMainChar, DanceStyle);
		}
		if (emptyCount == detail.Length)
		{
			curState = FINISH;
			isStart = false;
			if (isREPLAY)
			{
				doBackReplay();
			}
			else
			{
				doEndGameNow();
			}
		}
		else
		{
			ScoreScreenPopUp.me.setUpPaint(DanceMode, results, infoFinish);
			isGetResult = true;
			GetScoresCouple(true);
		}
	}

	/// <summary>
	/// Lights the leader (scoreList[0]) during show time, unless the setting is 0. The prefab is
	/// created once and its four children are cached. If no dancer matches the leader, target keeps
	/// its previous value.
	/// </summary>
	private void UpdateShowTime()
	{
		if (SettingPopup.intEffDanceMap == 0)
		{
			return;
		}
		if (mainLight == null)
		{
			mainLight = UnityEngine.Object.Instantiate(Resources.Load("EffectShowtime/LightChar")) as GameObject;
			child0 = mainLight.transform.FindChild("LightChar0").gameObject;
			child1 = mainLight.transform.FindChild("LightChar1").gameObject;
			plane0 = mainLight.transform.FindChild("Plane0").gameObject;
			plane1 = mainLight.transform.FindChild("Plane1").gameObject;
		}
		if (!isShowTime)
		{
			if (mainLight != null && mainLight.activeSelf)
			{
				mainLight.SetActive(false);
			}
			return;
		}
		if (mainLight != null && !mainLight.activeSelf)
		{
			mainLight.SetActive(true);
		}
		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)listDancer.elementAt(i);
			if (avatar.ID == scoreList[0].id)
			{
				target = avatar.playerObj;
			}
		}
		if (target != null)
		{
			mainLight.transform.position = target.transform.position;
		}
		else
		{
			return;
		}
		// Each spot gets a new random goal once it is within 10 units of the old one (squared
		// 100). The goal lies within x −30..29 and z −20..19 of the target, and the spot moves 10%
		// of the way toward it per call.
		if ((pos0 - newpos0).sqrMagnitude < 100f)
		{
			newpos0 = new Vector3(UnityEngine.Random.Range(-30, 30), 0f, UnityEngine.Random.Range(-20, 20)) + target.transform.position;
		}
		if ((pos1 - newpos1).sqrMagnitude < 100f)
		{
			newpos1 = new Vector3(UnityEngine.Random.Range(-30, 30), 0f, UnityEngine.Random.Range(-20, 20)) + target.transform.position;
		}
		pos0 = Vector3.Lerp(pos0, newpos0, 0.1f);
		pos1 = Vector3.Lerp(pos1, newpos1, 0.1f);
		// Angles are reset before LookAt, so each frame's rotation starts from zero.
		plane0.transform.eulerAngles = Vector3.zero;
		plane1.transform.eulerAngles = Vector3.zero;
		child0.transform.eulerAngles = Vector3.zero;
		child1.transform.eulerAngles = Vector3.zero;
		child0.transform.LookAt(pos0, Vector3.forward);
		plane0.transform.position = pos0;
		child1.transform.LookAt(pos1, Vector3.forward);
		plane1.transform.position = pos1;
	}

	/// <summary>
	/// TimeUpdate stops growing at 5 and gates changes to one every 3 s. Couple mode reorders teams
	/// and repositions by state. Solo mode swaps places: a new leader with a positive score eases
	/// toward posChar[0], and the old leader eases toward the spot the new leader left, 20% per
	/// frame.
	/// </summary>
	public void updatePosition()
	{
		if (TimeUpdate < 5f)
		{
			TimeUpdate += Time.deltaTime;
		}
		if (DanceMode == 1)
		{
			if (TimeUpdate > 3f && StateModeCouple == State_Dance)
			{
				GetScoresCouple(true);
				TimeUpdate = 0f;
			}
			if (StateModeCouple == State_Invite)
			{
				updatePosInviteDance();
			}
			else if (StateModeCouple == State_Dance)
			{
				updatePosCoubleDance();
			}
			return;
		}
		if (TimeUpdate > 3f && scoreList[0].newScores > 0 && scoreList[0].id != curNo1ID)
		{
			lastNo1ID = curNo1ID;
			curNo1ID = scoreList[0].id;
			for (int i = 0; i < listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)listDancer.elementAt(i);
				if (avatar.ID == curNo1ID)
				{
					no1Tran = avatar.transform;
					poschange = no1Tran.position;
				}
				if (avatar.ID == lastNo1ID)
				{
					lastNo1Tran = avatar.transform;
				}
			}
			TimeUpdate = 0f;
		}
		if (!(no1Tran == null) && no1Tran.position != posChar[0])
		{
			no1Tran.position = Vector3.Lerp(no1Tran.position, posChar[0], 0.2f);
		}
		if (!(lastNo1Tran == null) && lastNo1Tran.position != poschange)
		{
			lastNo1Tran.position = Vector3.Lerp(lastNo1Tran.position, poschange, 0.2f);
		}
	}

	/// <summary>
	/// Cross-fades "1000" on every dancer whose animation has stopped.
	/// </summary>
	private void playDefaultAnimIdle()
	{
		if (listDancer != null && listDancer.size() > 0)
		{
			for (int i = 0; i < listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)listDancer.elementAt(i);
				if (avatar.playerObj != null && avatar.playerObj.animation != null && !avatar.playerObj.animation.isPlaying)
				{
					avatar.playerObj.animation.CrossFade("1000");
				}
			}
		}
	}

	/// <summary>
	/// Runs its teardown once, guarded by isOffAllPlayComponent. It switches the camera, removes
	/// line renderers and the show-time light, and unloads assets.
	/// </summary>
	private void updateGameFinish()
	{
		if (!isOffAllPlayComponent)
		{
			isOffAllPlayComponent = true;
			SwitchCamera(1);
			StopMotionCamera();
			isDance = false;
			EffectDance.me = null;
			for (int i = 0; i < listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)listDancer.elementAt(i);
				LineRender lineRender = avatar.playerObj.GetComponent<LineRender>();
				if (lineRender != null)
				{
					lineRender.DetroyLineRender();
					UnityEngine.Object.Destroy(lineRender);
				}
			}
			if (mainLight != null)
			{
				UnityEngine.Object.Destroy(mainLight);
			}
			Main.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Returns the local avatar for its own id, otherwise the first dancer with that ID, or null.
	/// </summary>
	private Avatar getAvatarDance(int idUser)
	{
		if (idUser == Canvas.avatar.ID)
		{
			return Canvas.avatar;
		}
		if (listDancer == null || listDancer.size() == 0)
		{
			return null;
		}
		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)listDancer.elementAt(i);
			if (avatar.ID == idUser)
			{
				return avatar;
			}
		}
		return null;
	}
}
