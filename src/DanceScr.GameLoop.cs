/*
 * Runs the per-frame logic of a dance match screen. updateFunction is a state machine: state 0
 * runs loading, and state 1 advances the song clock (subTimeAnim) and calls updateMainGame.
 * updateMainGame moves the avatars, finishes the camera intro, and then, while isStart is set,
 * runs input, replay and updateGamePlay, which starts the music, ends the round and plays the
 * result animations. In couple mode (DanceMode 1) the screen alternates between an invite phase
 * (setPosInviteDance, onInviteDance) and a dance phase (setPosCoupleDance, onChangeCouple). These
 * phases share idCouple, posChar and scoreList, and in each pairing an even slot is partnered with
 * the next odd slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;
using AnimationState = UnityEngine.AnimationState;
using Random = UnityEngine.Random;

public partial class DanceScr : MyScreen
{
	/// <summary>
	/// Copies the clip named nam onto every dancer of the same gender; a gender 1 clip also goes to
	/// dancers whose gender is neither 1 nor 2. A nonzero speed sets the playback speed to length /
	/// speed, so the clip lasts speed seconds: a 2 s clip with speed 4 plays at 0.5 and lasts 4 s.
	/// If the component or clip is missing, namePath is passed to removeVersionMissingBundle with
	/// -1.
	/// </summary>
	private void AddAnimationClip(GameObject source, string nam, string namePath, float speed, bool loop, int gender)
	{
		Animation anim = source.GetComponent<Animation>();
		if (anim != null)
		{
			AnimationClip clip = anim.GetClip(nam);
			if (clip != null)
			{
				if (loop)
				{
					clip.wrapMode = WrapMode.Loop;
				}
				for (int i = 0; i < this.listDancer.size(); i++)
				{
					Avatar avatar = (Avatar)this.listDancer.elementAt(i);
					if (gender == avatar.gender)
					{
						avatar.playerObj.animation.AddClip(clip, nam);
						// A zero speed keeps the clip's own speed and also avoids dividing by
						// zero.
						if (speed != 0f)
						{
							avatar.playerObj.animation[nam].speed = avatar.playerObj.animation[nam].length / speed;
						}
					}
					else if (gender == 1 && avatar.gender != 2)
					{
						// Gender 1 clips act as the fallback for dancers whose gender is neither 1
						// nor 2.
						avatar.playerObj.animation.AddClip(clip, nam);
						if (speed != 0f)
						{
							avatar.playerObj.animation[nam].speed = avatar.playerObj.animation[nam].length / speed;
						}
					}
				}
			}
			else
			{
				Out.LogError("MISSING AnimationClip " + nam);
				Canvas.gamedata.removeVersionMissingBundle(-1, namePath);
			}
		}
		else
		{
			Out.LogError("MISSING Animation " + nam);
			Canvas.gamedata.removeVersionMissingBundle(-1, namePath);
		}
		// Source is destroyed on every path, the failing ones included, so callers must not use it
		// afterwards.
		UnityEngine.Object.Destroy(source);
	}

	/// <summary>
	/// Called with -1 once the whole load is done, and with a positive player ID when that one
	/// player has finished. On -1 a viewer-loaded game stops the loading sound, places the dancers,
	/// switches to camera 4 and sets isIntro for updateMainGame; otherwise only isGamePlaying is
	/// set. Other values of zero or below do nothing.
	/// </summary>
	public void onLoaded(int idPlayer)
	{
		if (idPlayer == -1)
		{
			if (this.isLoadFinishForViewer)
			{
				this.isQuitBeforePlay = false;
				if (DanceSoundControl.me != null)
				{
					DanceSoundControl.me.StopSoundLoading();
				}
				this.isIntro = true;
				this.setPos();
				this.SwitchCamera(4);
			}
			else
			{
				this.isGamePlaying = true;
			}
		}
		// -1 fails this test, so at most one of the two branches runs per call.
		if (idPlayer > 0)
		{
			for (int i = 0; i < this.lineList.Count; i++)
			{
				this.lineList[i].EnableLine();
			}
			for (int j = 0; j < this.listDancer.size(); j++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(j);
				if (avatar.ID == idPlayer)
				{
					Out.printLine("player: " + idPlayer + " da load xong ");
					avatar.desTroyCircleWaitRoom();
					// The waiting-room circle is removed and the first child of the dance circle
					// is made visible for this player only.
					avatar.circleDance.transform.GetChild(0).renderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// On the first call that finds music, this starts playback, stamps startTime in wall-clock
	/// seconds and, in couple mode, enters the dance layout. The round ends when subTimeAnim passes
	/// the end of the last listAni entry. After that the music fades out, and once the audio has
	/// been silent for 6 s and the result has arrived, the score popup is shown.
	/// </summary>
	private void updateGamePlay()
	{
		if (!this.isPlayMusicOnce)
		{
			// Without music every update returns here, player updates included, until the asset
			// appears.
			if (this.musik == null)
			{
				return;
			}
			this.musik.audio.Play();
			this.isPlayMusicOnce = true;
			// startTime is the wall-clock reference that syncTime compares the audio position
			// against.
			this.startTime = mSystem.currentTimeMillis() / 1000f;
			if (this.DanceMode == 1)
			{
				this.setPosCoupleDance();
			}
		}
		// The end time is timebegin + beat * tempo of the last entry. For example, timebegin 120,
		// beat 8 and tempo 0.5 give 124 s. listAni must not be empty here.
		if (this.isPlayMusicOnce && !this.isFinish && this.subTimeAnim > this.listAni[this.listAni.Count - 1].timebegin + (float)this.listAni[this.listAni.Count - 1].beat * this.tempo)
		{
			this.isFinishPlayGame = true;
			this.isPaintScreen = false;
			if (this.rootObj != null && this.rootObj.activeSelf)
			{
				this.rootObj.SetActive(false);
			}
		}
		if (this.isFinishPlayGame)
		{
			// In a replay the result is built from the recorded finish data, repeatedly until
			// isGetResult turns true.
			if (this.isREPLAY && !this.isGetResult)
			{
				this.onFinishInfo(this.myRecord.finishDetail, this.myRecord.infoFinish);
			}
			this.deleteAllModelAnim();
			this.DeleteParticleCouple();
			// timeReturn grows only while the audio is silent, so the 6 s wait below counts from
			// the end of playback, not from the start of the fade.
			if (!this.musik.audio.isPlaying)
			{
				this.timeReturn += Time.deltaTime;
			}
			// Volume drops by 0.05 per frame, so from 1.0 it reaches zero in about 20 frames; then
			// the source is stopped.
			if (this.musik.audio.volume > 0f)
			{
				this.musik.audio.volume -= 0.05f;
			}
			else
			{
				this.musik.audio.volume = 0f;
				this.musik.audio.Stop();
			}
			// Needs 6 s of silence and the server result. Clearing isStart stops updateMainGame
			// from calling this method again.
			if (this.timeReturn > 6f && this.isGetResult)
			{
				DanceSoundControl.me.PlaySoundBegin(DanceSoundControl.result);
				this.updateGameFinish();
				ScoreScreenPopUp.me.show();
				this.isFinish = true;
				this.isStart = false;
			}
			// Each dancer found in scoreList gets a looping win or lose animation once its
			// animation has stopped or clip "1000" is playing. The environment sound plays only
			// once, for the local avatar, guarded by isPlayAnimResult.
			for (int i = 0; i < this.listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(i);
				for (int j = 0; j < this.scoreList.Count; j++)
				{
					if (avatar.ID == this.scoreList[j].id)
					{
						if (!avatar.playerObj.animation.isPlaying || avatar.playerObj.animation.IsPlaying("1000"))
						{
							avatar.playerObj.animation.wrapMode = WrapMode.Loop;
							// In couple mode the winners are whoever sit in idCouple slots 0 and
							// 1. In other modes only the dancer matching scoreList index 0 wins,
							// so the order of scoreList decides the winner.
							if (this.DanceMode == 1)
							{
								if (avatar.ID == this.idCouple[0] || avatar.ID == this.idCouple[1])
								{
									// The clip name is the value getWinAnim returns for the
									// dancer's heart score, turned into a string.
									string winAnim = this.getWinAnim(this.getScoreHeart(avatar.ID)) + string.Empty;
									avatar.playerObj.animation.CrossFade(winAnim);
									avatar.playerObj.animation[winAnim].speed = 1f;
									if (!this.isPlayAnimResult && avatar.ID == Canvas.avatar.ID)
									{
										this.isPlayAnimResult = true;
										DanceSoundControl.me.PlaySound(DanceSoundControl.enviroWin, 2);
									}
								}
								else
								{
									string loseAnim = this.getLoseAnim(this.getScoreHeart(avatar.ID)) + string.Empty;
									avatar.playerObj.animation.CrossFade(loseAnim);
									avatar.playerObj.animation[loseAnim].speed = 1f;
									if (!this.isPlayAnimResult && avatar.ID == Canvas.avatar.ID)
									{
										this.isPlayAnimResult = true;
										DanceSoundControl.me.PlaySound(DanceSoundControl.enviroLose, 2);
									}
								}
							}
							else if (j == 0)
							{
								string winAnim = this.getWinAnim(this.getScoreHeart(avatar.ID)) + string.Empty;
								avatar.playerObj.animation.CrossFade(winAnim);
								avatar.playerObj.animation[winAnim].speed = 1f;
								if (!this.isPlayAnimResult && avatar.ID == Canvas.avatar.ID)
								{
									this.isPlayAnimResult = true;
									DanceSoundControl.me.PlaySound(DanceSoundControl.enviroWin, 2);
								}
							}
							else
							{
								string loseAnim = this.getLoseAnim(this.getScoreHeart(avatar.ID)) + string.Empty;
								avatar.playerObj.animation.CrossFade(loseAnim);
								avatar.playerObj.animation[loseAnim].speed = 1f;
								if (!this.isPlayAnimResult && avatar.ID == Canvas.avatar.ID)
								{
									this.isPlayAnimResult = true;
									DanceSoundControl.me.PlaySound(DanceSoundControl.enviroLose, 2);
								}
							}
						}
					}
				}
			}
			// A local player who is only watching (isPlay false) still hears the win sound once.
			if (!Canvas.avatar.isPlay && !this.isPlayAnimResult)
			{
				this.isPlayAnimResult = true;
				DanceSoundControl.me.PlaySound(DanceSoundControl.enviroWin, 2);
			}
		}
		else
		{
			this.updatePlayer();
			this.updateNPCPlayer();
		}
		// Key, score and progress updates keep running after the finish as long as music exists.
		if (this.musik == null)
		{
			return;
		}
		this.getTimeMusic += Time.deltaTime;
		this.UpdatePLayKey();
		this.UpdateScores();
		this.UpdatePerCentMusic();
	}

	/// <summary>
	/// Called each frame in state 1. With no intro camera object, play starts at once. Otherwise it
	/// waits for the camera animation to end, then picks camera 1 when the graphics level is below
	/// 3 and camera 0 otherwise. In couple mode with canChangeCouple1 it enters the invite phase
	/// instead of setting isStart.
	/// </summary>
	public void updateMainGame()
	{
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			avatar.updatePosition();
		}
		if (this.isIntro)
		{
			// A missing or destroyed GameObject converts to false in Unity, so play starts without
			// an intro.
			if (!this.goCameraIntro)
			{
				this.isIntro = false;
				this.isStart = true;
			}
			else if (!this.goCameraIntro.GetComponent<Animation>().isPlaying)
			{
				this.isIntro = false;
				DanceSoundControl.me.StopSoundInTro();
				if (this.rootObj != null && this.isPaintButtonPower)
				{
					this.rootObj.SetActive(true);
				}
				if (SettingPopup.realLevelGraphics < 3)
				{
					this.typeCamera = 1;
					this.SwitchCamera(1);
				}
				else
				{
					this.typeCamera = 0;
					this.SwitchCamera(0);
				}
				// Here isStart stays false; updatePosCoubleDance sets it once TimeWaitInviteDance
				// passes 8 s.
				if (this.DanceMode == 1 && this.canChangeCouple1)
				{
					this.setPosInviteDance();
				}
				else
				{
					this.isStart = true;
				}
			}
		}
		if (this.isStart)
		{
			// Dance style 1 reads bubble input in addition to the regular input.
			if (this.DanceStyle == 1)
			{
				this.GetMultiInputBubble();
			}
			this.GetMultiInput();
			if (this.isREPLAY)
			{
				this.updateReplay();
			}
			this.updateGamePlay();
			this.UpdateMotionCamera();
		}
		this.playDefaultAnimIdle();
	}

	/// <summary>
	/// Only state 1 moves the screen and corrects music drift each frame.
	/// </summary>
	public override void update()
	{
		if (this.curState == 1)
		{
			this.updatePosition();
			this.syncTime();
		}
	}

	/// <summary>
	/// Corrects the music when it lags wall-clock time by more than 3 s. It finds the first listAni
	/// entry at or after curAniPlayer that starts later than the elapsed time, seeks the audio to
	/// elapsed and sets nextAniPlayer to the entry before it. Example: startTime 100 and now 150
	/// give elapsed 50. With the audio at 45 and entry 7 at timebegin 52, the audio jumps to 50 and
	/// nextAniPlayer becomes 6. Nothing happens while curAniPlayer is 1 or less, or when no later
	/// entry starts after elapsed.
	/// </summary>
	public void syncTime()
	{
		if (this.musik != null && this.isStart)
		{
			if (!this.isFinishPlayGame)
			{
				float elapsed = mSystem.currentTimeMillis() / 1000f - this.startTime;
				if (this.curAniPlayer > 1 && this.musik.audio.isPlaying && this.musik.audio.time < elapsed - 3f)
				{
					for (int i = this.curAniPlayer; i < this.listAni.Count; i++)
					{
						if (elapsed < this.listAni[i].timebegin)
						{
							this.nextAniPlayer = i - 1;
							this.musik.audio.time = elapsed;
							this.getTimeMusic = elapsed;
							this.musik.audio.Play();
							this.startTime = mSystem.currentTimeMillis() / 1000f - elapsed;
							this.GetNextAnimAndKeyDance(-1);
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// State 0 runs the base update and loading. State 1 swaps in reloaded music, advances
	/// subTimeAnim and timeLastEnter, then runs updateMainGame. Face animations update for every
	/// dancer in all states.
	/// </summary>
	public override void updateFunction()
	{
		switch (this.curState)
		{
		case 0:
			base.updateFunction();
			this.updateMainLoading();
			break;
		case 1:
			if (this.needReloadMusic)
			{
				this.UpdateReloadMusic();
			}
			// subTimeAnim follows the audio position while it moves forward. When there is no
			// music or the audio time is behind, the clock keeps advancing by frame time, so it
			// never goes backwards. Example: subTimeAnim 10.0 with audio.time reset to 0 becomes
			// 10.0 + deltaTime.
			if (this.musik != null && this.musik.audio.time >= this.subTimeAnim)
			{
				this.subTimeAnim = this.musik.audio.time;
			}
			else if (this.curState != 0)
			{
				this.subTimeAnim += Time.deltaTime;
			}
			// timeLastEnter grows until it reaches time4Beat and can overshoot by one frame's
			// delta.
			if (this.timeLastEnter < this.time4Beat)
			{
				this.timeLastEnter += Time.deltaTime;
			}
			this.updateMainGame();
			break;
		case FINISH:
			break;
		}
		if (this.listDancer != null)
		{
			for (int i = 0; i < this.listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(i);
				avatar.updateFaceAnimDance();
				avatar.updateFace();
			}
		}
		if (this.isStart && this.isPaintScreen)
		{
			if (Canvas.avatar.isPlay)
			{
				this.updatePowerBar();
			}

			// On Android, counts the frames in which Input.acceleration is exactly unchanged,
			// capped at 200. After more than 150 such frames and more than 10 s without change,
			// sendCheckEmulator(2) is sent and both counters reset, so a fixed reading is reported
			// about every 10 s. This runs only while the screen is started and painted.
			if (Application.platform == RuntimePlatform.Android)
            {
				this.timeCheckAcce += Time.deltaTime;
				this.timeCheckInput += Time.deltaTime;
				if (this.lastAcceValue != Input.acceleration)
				{
					this.lastAcceValue = Input.acceleration;
					this.countSameAcce = 0;
					this.timeCheckAcce = 0f;
				}
				else
				{
					if (this.countSameAcce < 200)
					{
						this.countSameAcce++;
					}
					if (this.countSameAcce > 150 && this.timeCheckAcce > 10f)
					{
						this.timeCheckAcce = 0f;
						this.countSameAcce = 0;
						ParkService.gI().sendCheckEmulator(2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Lazily loads the music object for idMusic, or the asset keyed 9999 when musicNotDownload is
	/// set. A newly loaded object is stopped so that updateGamePlay decides when playback starts.
	/// Each call then reapplies the volume from the SettingPopup.nhacsan percentage (for example 80
	/// becomes 0.8), the name and the top priority 0.
	/// </summary>
	private void UpdateObject()
	{
		if (this.idMusic != -1 && this.musik == null)
		{
			if (this.musicNotDownload)
			{
				this.musik = LoadAssetFromBundle.main.getObjectBytes(-2, 9999 + string.Empty, 9999 + string.Empty);
			}
			else
			{
				this.musik = LoadAssetFromBundle.main.getObjectBytes(-2, this.idMusic + string.Empty, this.idMusic + string.Empty);
			}
			if (this.musik != null && this.musik.audio != null)
			{
				this.musik.audio.Stop();
			}
		}
		if (this.musik != null)
		{
			AudioSource audioSource = this.musik.GetComponent<AudioSource>();
			if (audioSource == null)
			{
				// These early returns also skip setting isLoadAnim, so it turns true only once the
				// music has an AudioSource with a clip.
				return;
			}
			if (audioSource.clip == null)
			{
				return;
			}
			audioSource.volume = (float)SettingPopup.nhacsan / 100f;
			this.musik.name = "Game Music";
			this.musik.audio.priority = 0;
		}
		if (this.musik != null && !this.isLoadAnim)
		{
			this.isLoadAnim = true;
		}
	}

	/// <summary>
	/// Swaps the current music for a freshly loaded copy of idMusic, resumed at the same position,
	/// and destroys the old one with DetroyMusic. A null load leaves needReloadMusic set, so the
	/// load is retried next frame. An object without an AudioSource or clip ends the reload.
	/// this.musik must be non-null, because its time is read.
	/// </summary>
	private void UpdateReloadMusic()
	{
		if (!this.needReloadMusic)
		{
			return;
		}
		GameObject objectBytes = LoadAssetFromBundle.main.getObjectBytes(-2, this.idMusic + string.Empty, this.idMusic + string.Empty);
		if (objectBytes != null)
		{
			AudioSource audioSource = objectBytes.GetComponent<AudioSource>();
			if (audioSource == null)
			{
				this.needReloadMusic = false;
				return;
			}
			if (audioSource.clip == null)
			{
				this.needReloadMusic = false;
				return;
			}
			// The copy is stopped, moved to the old position and then played, so it resumes
			// mid-song instead of from the start.
			objectBytes.audio.Stop();
			audioSource.volume = (float)SettingPopup.nhacsan / 100f;
			objectBytes.name = "Game Music";
			objectBytes.audio.time = this.musik.audio.time;
			objectBytes.audio.Play();
			this.DetroyMusic();
			this.musik = objectBytes;
			this.needReloadMusic = false;
		}
	}

	/// <summary>
	/// Builds one ScorePlayer per dancer in listDancer order. In couple mode each ID found in
	/// idCouple has its couple scores and hearts reset, and its team set to slot / 2, so slots 0
	/// and 1 form team 0 and slots 2 and 3 form team 1.
	/// </summary>
	private void CreateScoreList()
	{
		this.scoreList = new List<ScorePlayer>();
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			ScorePlayer scorePlayer = new ScorePlayer();
			scorePlayer.id = avatar.ID;
			scorePlayer.gender = avatar.gender;
			scorePlayer.name = avatar.name;
			this.scoreList.Add(scorePlayer);
		}
		if (this.DanceMode == 1)
		{
			for (int j = 0; j < this.idCouple.Length; j++)
			{
				for (int k = 0; k < this.scoreList.Count; k++)
				{
					if (this.scoreList[k].id == this.idCouple[j])
					{
						this.scoreList[k].resetScoreCouple();
						this.scoreList[k].ScoreHeart = 0;
						this.scoreList[k].TeamCouple = j / 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Places every dancer for the intro. Each dancer is set to STAND, its animation is stopped,
	/// its rotation is stored as lookRotation and it crossfades to "1000". In couple mode the
	/// position comes from the dancer's idCouple slot: even slots face 270° and odd slots face 90°,
	/// so partners face each other. Dancers not in idCouple keep their position. Mode 2 places by
	/// slot without turning. Other modes place by list order, with a layout chosen by dancer count.
	/// </summary>
	public void setPos()
	{
		if (this.DanceMode == 1)
		{
			if (this.canChangeCouple1)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(35f, 0f, 0f),
					new Vector3(-35f, 0f, 0f),
					new Vector3(28f, 0f, -30f),
					new Vector3(-28f, 0f, -30f),
					new Vector3(15f, 0f, -60f),
					new Vector3(-15f, 0f, -60f),
					new Vector3(10f, 0f, -80f),
					new Vector3(-10f, 0f, -80f)
				};
				for (int i = 0; i < this.listDancer.size(); i++)
				{
					Avatar avatar = (Avatar)this.listDancer.elementAt(i);
					avatar.resetAction();
					avatar.removeAction();
					avatar.action = Base.STAND;
					avatar.clearShadow();
					for (int j = 0; j < this.idCouple.Length; j++)
					{
						if (avatar.ID == this.idCouple[j])
						{
							// idCouple may hold at most 8 IDs, the length of posChar in both
							// couple layouts.
							avatar.playerObj.transform.position = this.posChar[j];
							if (j == 0 || j == 2 || j == 4)
							{
								avatar.playerObj.transform.eulerAngles = new Vector3(0f, 270f, 0f);
							}
							else
							{
								avatar.playerObj.transform.eulerAngles = new Vector3(0f, 90f, 0f);
							}
							break;
						}
					}
					avatar.playerObj.animation.Stop();
					avatar.lookRotation = avatar.playerObj.transform.rotation;
					avatar.resetPath();
					avatar.playerObj.animation.CrossFade("1000");
				}
			}
			else
			{
				this.posChar = new Vector3[]
				{
					new Vector3(10f, 0f, -10f),
					new Vector3(-10f, 0f, -10f),
					new Vector3(-30f, 0f, -50f),
					new Vector3(-50f, 0f, -50f),
					new Vector3(50f, 0f, -50f),
					new Vector3(30f, 0f, -50f),
					new Vector3(10f, 0f, -80f),
					new Vector3(-10f, 0f, -80f)
				};
				for (int k = 0; k < this.listDancer.size(); k++)
				{
					Avatar avatar = (Avatar)this.listDancer.elementAt(k);
					avatar.resetAction();
					avatar.removeAction();
					avatar.action = Base.STAND;
					avatar.clearShadow();
					for (int l = 0; l < this.idCouple.Length; l++)
					{
						if (avatar.ID == this.idCouple[l])
						{
							avatar.playerObj.transform.position = this.posChar[l];
							if (l == 0 || l == 2 || l == 4)
							{
								avatar.playerObj.transform.eulerAngles = new Vector3(0f, 270f, 0f);
							}
							else
							{
								avatar.playerObj.transform.eulerAngles = new Vector3(0f, 90f, 0f);
							}
							break;
						}
					}
					avatar.playerObj.animation.Stop();
					avatar.lookRotation = avatar.playerObj.transform.rotation;
					avatar.resetPath();
					avatar.playerObj.animation.CrossFade("1000");
				}
			}
			// The current and last leader both start as dancer 0. Mode 2 leaves these fields
			// unchanged.
			Avatar leader = (Avatar)this.listDancer.elementAt(0);
			this.curNo1ID = (this.lastNo1ID = leader.ID);
			this.no1Tran = (this.lastNo1Tran = leader.transform);
		}
		else if (this.DanceMode == 2)
		{
			this.posChar = new Vector3[]
			{
				new Vector3(30f, 0f, -20f),
				new Vector3(-30f, 0f, -20f),
				new Vector3(60f, 0f, -60f),
				new Vector3(-60f, 0f, -60f),
				new Vector3(20f, 0f, -60f),
				new Vector3(-20f, 0f, -60f),
				new Vector3(40f, 0f, -90f),
				new Vector3(-40f, 0f, -90f)
			};
			for (int m = 0; m < this.listDancer.size(); m++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(m);
				avatar.resetAction();
				avatar.removeAction();
				avatar.action = Base.STAND;
				avatar.clearShadow();
				for (int n = 0; n < this.idCouple.Length; n++)
				{
					if (avatar.ID == this.idCouple[n])
					{
						avatar.playerObj.transform.position = this.posChar[n];
						break;
					}
				}
				avatar.playerObj.animation.Stop();
				avatar.lookRotation = avatar.playerObj.transform.rotation;
				avatar.resetPath();
				avatar.playerObj.animation.CrossFade("1000");
			}
		}
		else
		{
			this.posChar = new Vector3[]
			{
				new Vector3(0f, 0f, -30f),
				new Vector3(-30f, 0f, -50f),
				new Vector3(30f, 0f, -50f),
				new Vector3(-60f, 0f, -50f),
				new Vector3(60f, 0f, -50f),
				new Vector3(-40f, 0f, -50f),
				new Vector3(40f, 0f, -50f)
			};
			// Four, five and six-or-more dancers each get their own layout; three use the default
			// seven-entry one. The largest layout has 10 entries, which limits how many dancers
			// fit.
			if (this.listDancer.size() == 4)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(-5f, 0f, -30f),
					new Vector3(35f, 0f, -50f),
					new Vector3(5f, 0f, -60f),
					new Vector3(-35f, 0f, -50f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			else if (this.listDancer.size() == 5)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(0f, 0f, -30f),
					new Vector3(30f, 0f, -45f),
					new Vector3(-30f, 0f, -45f),
					new Vector3(15f, 0f, -65f),
					new Vector3(-15f, 0f, -65f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			else if (this.listDancer.size() >= 6)
			{
				this.posChar = new Vector3[]
				{
					new Vector3(-5f, 0f, -30f),
					new Vector3(25f, 0f, -45f),
					new Vector3(-25f, 0f, -45f),
					new Vector3(-45f, 0f, -65f),
					new Vector3(45f, 0f, -65f),
					new Vector3(5f, 0f, -65f),
					new Vector3(-60f, 0f, -50f),
					new Vector3(60f, 0f, -50f),
					new Vector3(-40f, 0f, -50f),
					new Vector3(40f, 0f, -50f)
				};
			}
			for (int i = 0; i < this.listDancer.size(); i++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(i);
				avatar.resetAction();
				avatar.removeAction();
				avatar.action = Base.STAND;
				avatar.clearShadow();
				// Example: 2 dancers give centerShift (120 - 60) / 2 = 30, so x is 15 and -15. One
				// dancer gives a shift of 45 and x = 0.
				if (this.listDancer.size() < 3)
				{
					int centerShift = (120 - this.listDancer.size() * 30) / 2;
					avatar.playerObj.transform.position = new Vector3((float)(45 - i * 30 - centerShift), 0f, -50f);
				}
				else
				{
					avatar.playerObj.transform.position = this.posChar[i];
				}
				avatar.playerObj.transform.eulerAngles = Vector3.zero;
				avatar.playerObj.animation.Stop();
				avatar.lookRotation = avatar.playerObj.transform.rotation;
				avatar.resetPath();
				avatar.playerObj.animation.CrossFade("1000");
			}
			Avatar leader = (Avatar)this.listDancer.elementAt(0);
			this.curNo1ID = (this.lastNo1ID = leader.ID);
			this.no1Tran = (this.lastNo1Tran = leader.transform);
		}
	}

	/// <summary>
	/// Invites are recorded for replay (except during a replay) before the phase check, so they are
	/// stored even outside the invite phase. The inviter's IDCouple becomes IDto. The index
	/// returned by the invitee's OtherInvite picks an offset in posInviteDanceB, and the inviter's
	/// target becomes the invitee's slot position plus that offset. The inviter crossfades to
	/// "1003" if it is the local avatar or the invite phase has ended.
	/// </summary>
	public void onInviteDance(int IDfrom, int IDto)
	{
		if (!this.isREPLAY)
		{
			this.myRecordCouple.addInviteDance(new Vector2((float)IDfrom, (float)IDto));
		}
		if (this.StateModeCouple != this.State_Invite)
		{
			return;
		}
		// Stays 0 when the inviter or invitee is missing from scoreList, so the first offset is
		// used.
		int inviteIndex = 0;
		for (int i = 0; i < this.scoreList.Count; i++)
		{
			ScorePlayer inviter = this.scoreList[i];
			if (inviter.id == IDfrom)
			{
				inviter.IDCouple = IDto;
				for (int j = 0; j < this.scoreList.Count; j++)
				{
					ScorePlayer invitee = this.scoreList[j];
					if (invitee.id == IDto)
					{
						inviteIndex = invitee.OtherInvite(IDfrom);
						break;
					}
				}
				break;
			}
		}
		for (int k = 0; k < this.idCouple.Length; k++)
		{
			if (IDfrom == this.idCouple[k])
			{
				for (int l = 0; l < this.idCouple.Length; l++)
				{
					if (IDto == this.idCouple[l])
					{
						this.posInviteDance[k] = this.posChar[l] + this.posInviteDanceB[inviteIndex];
						if (IDfrom == Canvas.avatar.ID && Canvas.avatar.gender != 2)
						{
							// Only the local player's posChar entry moves, so updatePosCoubleDance
							// slides just that avatar toward the invitee. The other avatars'
							// targets stay in posInviteDance.
							this.posChar[k] = this.posInviteDance[k];
						}
						break;
					}
				}
				break;
			}
		}
		for (int m = 0; m < this.listDancer.size(); m++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(m);
			if (avatar.ID == IDfrom && avatar.gender != 2)
			{
				if (avatar.ID == Canvas.avatar.ID || this.isEndInvite)
				{
					avatar.playerObj.animation.CrossFade("1003");
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets every dancer's scoreHeart to 0. Each dancer whose gender is not 2 gets the extra part
	/// SeriPart(396, 19) with sub_Cmd 1, and its part 10 is hidden. isAddFlower marks that
	/// clearFlower has something to undo.
	/// </summary>
	private void addFlower()
	{
		this.isAddFlower = true;
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			avatar.scoreHeart = 0;
			if (avatar.gender != 2)
			{
				SeriPart seriPart = new SeriPart(396, 19);
				seriPart.sub_Cmd = 1;
				seriPart.isGet = false;
				avatar.addSeriPlus(seriPart);
				avatar.hidePart(10);
			}
		}
	}

	/// <summary>
	/// Removes the part added by addFlower and shows part 10 again; it does nothing until addFlower
	/// has run once.
	/// </summary>
	private void clearFlower()
	{
		if (!this.isAddFlower)
		{
			return;
		}
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			if (avatar.gender != 2)
			{
				avatar.deletePart(1, 396, 19);
				avatar.showPart(10);
			}
		}
	}

	/// <summary>
	/// Adopts the new pairing from the invite phase. Each listed player's heart score is seeded
	/// from heartScore at the same index and its team is set to index / 2. The local player's
	/// partner is the neighbouring slot: even i pairs with i + 1 and odd with i - 1, so slot 3
	/// pairs with idCouple[2]. heartScore must be at least as long as newCouble.
	/// </summary>
	public void onChangeCouple(int[] newCouble, int[] heartScore)
	{
		this.idCouple = newCouble;
		for (int i = 0; i < this.idCouple.Length; i++)
		{
			for (int j = 0; j < this.scoreList.Count; j++)
			{
				if (this.scoreList[j].id == this.idCouple[i])
				{
					this.scoreList[j].resetScoreCouple();
					this.scoreList[j].ScoreHeart = heartScore[i];
					this.scoreList[j].TeamCouple = i / 2;
				}
			}
			if (Canvas.avatar.ID == this.idCouple[i])
			{
				if (i == 0 || i == 2 || i == 4)
				{
					Canvas.avatar.IDCouple = this.idCouple[i + 1];
				}
				else
				{
					Canvas.avatar.IDCouple = this.idCouple[i - 1];
				}
			}
		}
		this.GetScoresCouple(true);
		this.setPosCoupleDance();
		if (!this.isREPLAY)
		{
			ReplayDanceScr.RecordCouple recordCouple = new ReplayDanceScr.RecordCouple();
			// The invites collected by onInviteDance during this phase are stored with the new
			// pairing and the heart scores.
			MyVector idInviteDance = this.myRecordCouple.idInviteDance;
			recordCouple.idInviteDance = idInviteDance;
			recordCouple.idCoupleChange = newCouble;
			recordCouple.heartScore = heartScore;
			this.myRecord.addResutCouple(recordCouple);
		}
	}

	/// <summary>
	/// Enters the dance phase of couple mode and returns early outside mode 1 or when already
	/// dancing. Teams are reassigned by slot, couple scores are recomputed, flowers are removed and
	/// camera 0 is selected. The posChar targets are replaced here but transforms are only turned
	/// to face partners; updatePosCoubleDance then slides each avatar to its slot.
	/// </summary>
	private void setPosCoupleDance()
	{
		if (this.DanceMode != 1)
		{
			return;
		}
		if (this.StateModeCouple == this.State_Dance)
		{
			return;
		}
		for (int i = 0; i < this.idCouple.Length; i++)
		{
			for (int j = 0; j < this.scoreList.Count; j++)
			{
				if (this.scoreList[j].id == this.idCouple[i])
				{
					this.scoreList[j].TeamCouple = i / 2;
				}
			}
		}
		this.GetScoresCouple(true);
		this.clearFlower();
		if (this.rootObj != null)
		{
			this.rootObj.SetActive(true);
		}
		this.currentInviteID = 0;
		this.typeCamera = 0;
		this.SwitchCamera(0);
		this.isPaint321go = false;
		this.StateModeCouple = this.State_Dance;
		this.posChar = new Vector3[]
		{
			new Vector3(10f, 0f, -10f),
			new Vector3(-10f, 0f, -10f),
			new Vector3(-30f, 0f, -50f),
			new Vector3(-50f, 0f, -50f),
			new Vector3(50f, 0f, -50f),
			new Vector3(30f, 0f, -50f),
			new Vector3(10f, 0f, -80f),
			new Vector3(-10f, 0f, -80f)
		};
		for (int k = 0; k < this.listDancer.size(); k++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(k);
			avatar.resetAction();
			avatar.removeAction();
			avatar.action = Base.STAND;
			avatar.clearShadow();
			// isMissFinish is cleared for every dancer at the start of each dance phase.
			avatar.isMissFinish = false;
			for (int l = 0; l < this.idCouple.Length; l++)
			{
				if (avatar.ID == this.idCouple[l])
				{
					if (l == 0 || l == 2 || l == 4)
					{
						avatar.playerObj.transform.eulerAngles = new Vector3(0f, 270f, 0f);
						if (avatar.ID == Canvas.avatar.ID)
						{
							Canvas.avatar.IDCouple = this.idCouple[l + 1];
						}
					}
					else
					{
						avatar.playerObj.transform.eulerAngles = new Vector3(0f, 90f, 0f);
						if (avatar.ID == Canvas.avatar.ID)
						{
							Canvas.avatar.IDCouple = this.idCouple[l - 1];
						}
					}
					break;
				}
			}
			avatar.playerObj.animation.Stop();
			avatar.lookRotation = avatar.playerObj.transform.rotation;
			avatar.resetPath();
			avatar.playerObj.animation.CrossFade("1000");
		}
		Avatar leader = (Avatar)this.listDancer.elementAt(0);
		this.curNo1ID = (this.lastNo1ID = leader.ID);
		this.no1Tran = (this.lastNo1Tran = leader.transform);
	}

	/// <summary>
	/// While the round is not started or finished, counts the invite wait and sets isStart once it
	/// exceeds 8 s. Otherwise each paired avatar moves 20% of the remaining distance to its posChar
	/// slot each frame. Example: x going from 0 toward 10 reads 2, 3.6, 4.88, and so on, closing in
	/// without a fixed end frame.
	/// </summary>
	private void updatePosCoubleDance()
	{
		if (!this.isStart)
		{
			if (!this.isFinishPlayGame)
			{
				this.TimeWaitInviteDance += Time.deltaTime;
				if (this.TimeWaitInviteDance > 8f)
				{
					this.isStart = true;
					return;
				}
			}
		}
		if (this.canChangeCouple2)
		{
			// While curAniPlayer stays on a change key this returns every frame, so no sliding
			// happens; setPosInviteDance ignores repeat calls in State_Invite.
			if (this.curAniPlayer > 2 && this.listAni[this.curAniPlayer].isKeyChangeCouble)
			{
				this.setPosInviteDance();
				return;
			}
		}
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			for (int j = 0; j < this.idCouple.Length; j++)
			{
				if (avatar.ID == this.idCouple[j])
				{
					if (avatar.playerObj.transform.position != this.posChar[j])
					{
						avatar.playerObj.transform.position = Vector3.Lerp(avatar.playerObj.transform.position, this.posChar[j], 0.2f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts an invite phase: idCoupleInvite becomes the pairing, flowers are added, rootObj and
	/// particles are hidden, a 4 s countdown starts for a playing local avatar, camera 2 is
	/// selected and each ScorePlayer's couple info is reset. Dancers are placed by slot with
	/// partners facing each other. posInviteDance starts as the same layout and is overwritten per
	/// inviter by onInviteDance.
	/// </summary>
	private void setPosInviteDance()
	{
		if (this.DanceMode != 1)
		{
			return;
		}
		if (this.StateModeCouple == this.State_Invite)
		{
			return;
		}
		this.idCouple = this.idCoupleInvite;
		this.addFlower();
		if (this.rootObj != null)
		{
			this.rootObj.SetActive(false);
		}
		this.hideParticleCouple();
		this.currentInviteID = 0;
		this.isEndInvite = false;
		this.timeupdateEndInvite = 0f;
		if (Canvas.avatar.isPlay)
		{
			this.isbegincountdown = true;
			this.valTimeCountDown = 4f;
		}
		this.typeCamera = 2;
		this.SwitchCamera(2);
		for (int i = 0; i < this.scoreList.Count; i++)
		{
			ScorePlayer scorePlayer = this.scoreList[i];
			scorePlayer.resetCoubleInfo();
		}
		this.canInviteDance = true;
		this.TimeWaitInviteDance = 0f;
		// Setting State_Invite lets onInviteDance accept invites and makes later calls to this
		// method return early until setPosCoupleDance switches back.
		this.StateModeCouple = this.State_Invite;
		this.posChar = null;
		this.posChar = new Vector3[]
		{
			new Vector3(35f, 0f, 0f),
			new Vector3(-35f, 0f, 0f),
			new Vector3(28f, 0f, -30f),
			new Vector3(-28f, 0f, -30f),
			new Vector3(15f, 0f, -60f),
			new Vector3(-15f, 0f, -60f),
			new Vector3(10f, 0f, -80f),
			new Vector3(-10f, 0f, -80f)
		};
		this.posInviteDance = null;
		this.posInviteDance = new Vector3[]
		{
			new Vector3(35f, 0f, 0f),
			new Vector3(-35f, 0f, 0f),
			new Vector3(28f, 0f, -30f),
			new Vector3(-28f, 0f, -30f),
			new Vector3(15f, 0f, -60f),
			new Vector3(-15f, 0f, -60f),
			new Vector3(10f, 0f, -80f),
			new Vector3(-10f, 0f, -80f)
		};
		for (int j = 0; j < this.listDancer.size(); j++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(j);
			avatar.resetAction();
			avatar.removeAction();
			avatar.action = Base.STAND;
			avatar.clearShadow();
			for (int k = 0; k < this.idCouple.Length; k++)
			{
				if (avatar.ID == this.idCouple[k])
				{
					avatar.playerObj.transform.position = this.posChar[k];
					if (k == 0 || k == 2 || k == 4)
					{
						avatar.playerObj.transform.eulerAngles = new Vector3(0f, 270f, 0f);
					}
					else
					{
						avatar.playerObj.transform.eulerAngles = new Vector3(0f, 90f, 0f);
					}
					break;
				}
			}
			avatar.playerObj.animation.Stop();
			avatar.lookRotation = avatar.playerObj.transform.rotation;
			avatar.resetPath();
			avatar.playerObj.animation.CrossFade("1000");
		}
		Avatar leader = (Avatar)this.listDancer.elementAt(0);
		this.curNo1ID = (this.lastNo1ID = leader.ID);
		this.no1Tran = (this.lastNo1Tran = leader.transform);
		this.isGetInfoReplay = false;
		// In a replay, each invite phase takes the next recorded couple round and replays its
		// invites with doInviteDance(-1). Once all rounds are used, myRecordCouple keeps the last
		// one and isGetInfoReplay stays false. Outside a replay, a fresh record collects this
		// phase's invites.
		if (this.isREPLAY && this.myRecord.listCoupleInfo.size() > 0 && this.curCoupleReplay < this.myRecord.listCoupleInfo.size())
		{
			this.myRecordCouple = (ReplayDanceScr.RecordCouple)this.myRecord.listCoupleInfo.elementAt(this.curCoupleReplay);
			this.curCoupleReplay++;
			this.myRecordCouple.doInviteDance(-1);
			this.isGetInfoReplay = true;
		}
		else if (!this.isREPLAY)
		{
			this.myRecordCouple = new ReplayDanceScr.RecordCouple();
		}
	}
}
