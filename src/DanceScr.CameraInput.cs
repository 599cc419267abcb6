/*
 * Runs the dance screen's per-frame play: the couple-invite phase, camera rigs and timed camera
 * cuts, moving the local player and NPC dancers through listAni as the music clock advances,
 * countdown voice cues, and arrow and enter input checked against keyDance. SetMulTiTouchCmdButton
 * maps each touch to a button index. CommandAction then advances or resets curPosKey, and an enter
 * press scores the combo and records the result. Animation progress is shared through curAniPlayer
 * and curAniNPC, which move forward as subTimeAnim passes each entry's timebegin; camera state is
 * shared through typeCamera and curCamera. DanceCommand type 1 tears the scene down and returns to
 * the waiting room.
 */
using UnityEngine;
using System;

public partial class DanceScr : MyScreen
{
	/// <summary>
	/// TimeWaitInviteDance counts seconds of the invite phase. Once it passes TimeEndInvite, the
	/// couple positions are forced and the dance starts, whatever else is pending.
	/// </summary>
	private void updatePosInviteDance()
	{
		if (this.isIntro)
		{
			return;
		}
		this.TimeWaitInviteDance += Time.deltaTime;
		if (this.TimeWaitInviteDance > this.TimeEndInvite)
		{
			this.setPosCoupleDance();
			this.isStart = true;
			return;
		}
		// The fixed invite camera is set only once, with typeCamera as the guard, so SwitchCamera
		// is not rerun on every call.
		if (this.typeCamera != 2)
		{
			this.typeCamera = 2;
			this.SwitchCamera(2);
		}
		// Each couple avatar moves 20% of its remaining distance to posChar per call, so the
		// approach eases out and depends on frame rate. doInviteDance redirects the avatars by
		// changing posChar.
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
		// While inviting is closed and the local avatar is playing, the camera eases 10% per call
		// toward posC and posE.
		if (!this.canInviteDance && Canvas.avatar.isPlay)
		{
			if (Camera.main.transform.position != this.posC)
			{
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, this.posC, 0.1f);
			}
			if (Camera.main.transform.eulerAngles != this.posE)
			{
				Camera.main.transform.eulerAngles = Vector3.Lerp(Camera.main.transform.eulerAngles, this.posE, 0.1f);
			}
		}
		// After the invite ends, a replay with recorded info applies the recorded couple change
		// after 2 s. Every other case, including a replay without info, sets the couple positions
		// after 4 s.
		if (this.isEndInvite)
		{
			this.isPaint321go = false;
			this.canInviteDance = false;
			this.timeupdateEndInvite += Time.deltaTime;
			if (this.isREPLAY && this.isGetInfoReplay)
			{
				if (this.timeupdateEndInvite > 2f)
				{
					this.onChangeCouple(this.myRecordCouple.idCoupleChange, this.myRecordCouple.heartScore);
					this.isGetInfoReplay = false;
					this.isStart = true;
				}
			}
			else if (this.timeupdateEndInvite > 4f)
			{
				this.setPosCoupleDance();
				this.isStart = true;
			}
		}
		else
		{
			// Until the invite ends, every dancer's model loading is ticked on each call.
			for (int k = 0; k < this.listDancer.size(); k++)
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(k);
				avatar.isBeginAnim = true;
				avatar.updateLoadObject();
			}
			// The invite closes early when the player's current entry, past index 2, carries the
			// end-of-change key; otherwise it closes once TimeCanInvite is exceeded. Both paths
			// restart the end timer and move the couple.
			if (!this.isEndInvite && this.curAniPlayer > 2 && this.listAni[this.curAniPlayer].isKeyEndChangeCouble)
			{
				this.isEndInvite = true;
				this.canInviteDance = false;
				this.timeupdateEndInvite = 0f;
				this.doInviteDance();
			}
			else if (this.TimeWaitInviteDance > this.TimeCanInvite)
			{
				this.isEndInvite = true;
				this.canInviteDance = false;
				this.timeupdateEndInvite = 0f;
				this.doInviteDance();
			}
		}
	}

	/// <summary>
	/// Retargets couple avatars, except those with gender 2, to posInviteDance and crossfades them
	/// to clip "1003". The inequality check stops a repeat call from restarting the clip for an
	/// avatar that was already retargeted. updatePosInviteDance's lerp does the actual moving.
	/// </summary>
	private void doInviteDance()
	{
		for (int i = 0; i < this.listDancer.size(); i++)
		{
			Avatar avatar = (Avatar)this.listDancer.elementAt(i);
			for (int j = 0; j < this.idCouple.Length; j++)
			{
				if (avatar.ID == this.idCouple[j] && avatar.gender != 2 && this.posChar[j] != this.posInviteDance[j])
				{
					this.posChar[j] = this.posInviteDance[j];
					avatar.playerObj.animation.CrossFade("1003");
				}
			}
		}
	}

	/// <summary>
	/// Toggles between types 0 and 1; from type 2 it goes to (2+1)%2 = 1.
	/// </summary>
	private void doSwitchCamera()
	{
		this.typeCamera = (this.typeCamera + 1) % 2;
		this.SwitchCamera((sbyte)this.typeCamera);
	}

	/// <summary>
	/// Every case disables CameraPlayer and sets a 50° field of view. Types 4 and 0 attach the
	/// camera to a rig with zeroed local position and a 180° yaw; types 1 and 2 detach it and place
	/// it at fixed world points. A missing rig only logs and leaves the camera as it was, and any
	/// other value does nothing.
	/// </summary>
	public void SwitchCamera(sbyte type)
	{
		switch (type)
		{
		case 4:
			if (this.goCameraIntro == null)
			{
				Out.printLine("loi camera intro");
			}
			else
			{
				Camera.main.GetComponent<CameraPlayer>().enabled = false;
				Camera.main.fieldOfView = 50f;
				Camera.main.gameObject.transform.parent = this.goCameraIntro.transform;
				Camera.main.gameObject.transform.localPosition = Vector3.zero;
				Camera.main.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
				this.goCameraIntro.GetComponent<Animation>().Play();
			}
			break;
		case 0:
			if (this.goCameraDance == null)
			{
				Out.printLine("loi camera Dance");
			}
			else
			{
				Camera.main.GetComponent<CameraPlayer>().enabled = false;
				Camera.main.fieldOfView = 50f;
				Camera.main.gameObject.transform.parent = this.goCameraDance.transform.GetChild(0);
				Camera.main.gameObject.transform.localPosition = Vector3.zero;
				Camera.main.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			}
			break;
		case 1:
			Camera.main.GetComponent<CameraPlayer>().enabled = false;
			Camera.main.transform.parent = null;
			Camera.main.fieldOfView = 50f;
			Camera.main.transform.position = new Vector3(0f, 20f, 70f);
			Camera.main.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			break;
		case 2:
			Camera.main.GetComponent<CameraPlayer>().enabled = false;
			Camera.main.transform.parent = null;
			Camera.main.fieldOfView = 50f;
			// Type 2 uses the centred view when the local avatar isn't playing. Otherwise it
			// shifts 20 units to one side by gender and turns 15° back toward the middle (yaw 165
			// or 195).
			if (!Canvas.avatar.isPlay)
			{
				Camera.main.transform.position = new Vector3(0f, 20f, 70f);
				Camera.main.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			}
			else if (Canvas.avatar.gender == 2)
			{
				Camera.main.transform.position = new Vector3(-20f, 20f, 70f);
				Camera.main.transform.eulerAngles = new Vector3(0f, 165f, 0f);
			}
			else
			{
				Camera.main.transform.position = new Vector3(20f, 20f, 70f);
				Camera.main.transform.eulerAngles = new Vector3(0f, 195f, 0f);
			}
			break;
		}
	}

	/// <summary>
	/// Only rig camera types animate; types 1 and 2 are fixed views and return at once.
	/// curTimeCamAnim counts time in the current rig clip.
	/// </summary>
	public void UpdateMotionCamera()
	{
		if (this.typeCamera == 1 || this.typeCamera == 2)
		{
			return;
		}
		this.curTimeCamAnim += Time.deltaTime;
		this.nextTimeChangeCam = 0f;
		this.nextCamera = 0;
		// Walks cameraList backwards to the last cue that has already started. Each later cue
		// passed on the way overwrites nextCamera and nextTimeChangeCam, so the last one written
		// is the cue right after. Example: with cues at 0, 10 and 20 s and music at 12 s, index 2
		// sets the next cue to 20 s, then index 1 becomes current and the loop stops.
		for (int i = cameraList.size() - 1; i >= 0; i--)
		{
			CameraInfo cameraInfo = (CameraInfo)cameraList.elementAt(i);
			if (cameraInfo.timeStart < musik.audio.time)
			{
				// curCamPlay keeps a cue from firing twice.
				if (curCamPlay != i)
				{
					curCamPlay = i;
					changeCameraMotion(cameraInfo.cameraID, true);
				}
				break;
			}
			nextCamera = cameraInfo.cameraID;
			nextTimeChangeCam = cameraInfo.timeStart;
		}
		// A finished rig clip is replaced by a random camera in 1..numCam-1 (Range's int upper
		// bound is exclusive) that differs from the current one.
		if (!goCameraDance.animation.isPlaying)
		{
			do
			{
				this.newCam = UnityEngine.Random.Range(1, this.numCam);
			}
			while (this.newCam == this.curCamera);
			this.changeCameraMotion(this.newCam, false);
			return;
		}
		// When a cue is under 1 s away and the current clip has under 1 s left, a random camera
		// that is neither the current one nor the coming cue's is played first.
		if (!this.isEditCam && nextTimeChangeCam > this.musik.audio.time && nextTimeChangeCam - this.musik.audio.time < 1f && this.timeCameraAnim - this.curTimeCamAnim < 1f)
		{
			do
			{
				this.newCam = UnityEngine.Random.Range(1, this.numCam);
			}
			while (this.newCam == this.curCamera || this.newCam == this.nextCamera);
			this.changeCameraMotion(this.newCam, false);
		}
	}

	/// <summary>
	/// Attaches the camera to rig child CamID-1, clamped to 0..numCam-2, and restarts the rig clip
	/// from its beginning with Stop then Play. With numCam 6, CamID 7 gives index 6, clamped to 4;
	/// CamID 0 gives -1, clamped to 0.
	/// </summary>
	public void changeCameraMotion(int CamID, bool camEdit)
	{
		if (!camEdit && this.curCamera == CamID)
		{
			return;
		}
		// A cue switch (camEdit true) skips the same-camera check and leaves isEditCam set. That
		// blocks the pre-cue random switch until the next random switch clears the flag.
		this.isEditCam = camEdit;
		this.curCamera = CamID;
		this.curTimeCamAnim = 0f;
		int childIndex = CamID - 1;
		if (childIndex < 0)
		{
			childIndex = 0;
		}
		if (childIndex >= this.numCam - 1)
		{
			childIndex = this.numCam - 2;
		}
		Transform child = this.goCameraDance.transform.GetChild(childIndex);
		if (child != null)
		{
			Camera.main.transform.parent = child;
			Camera.main.gameObject.transform.localPosition = Vector3.zero;
			Camera.main.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			this.goCameraDance.animation.Stop();
			this.goCameraDance.animation.Play();
		}
	}

	/// <summary>
	/// Each NPC step starts 0.33 s before the entry's timebegin. One dancer is handled per call via
	/// curUpdateNPC, and curAniNPC advances only after all dancers are done, which spreads the work
	/// over frames.
	/// </summary>
	private void updateNPCPlayer()
	{
		if (this.musik != null && this.curAniNPC < this.listAni.Count && this.subTimeAnim >= this.listAni[this.curAniNPC].timebegin - 0.33f)
		{
			// curAniPlayerPlay makes the local avatar start each entry only once.
			if (this.curAniNPC < this.listAni.Count && this.curAniPlayerPlay != this.curAniNPC && Canvas.avatar.isPlay && Canvas.avatar.playerObj != null)
			{
				this.curAniPlayerPlay = this.curAniNPC;
				if (this.isEndAni)
				{
					if (!Canvas.avatar.playerObj.animation.isPlaying)
					{
						Canvas.avatar.playerObj.animation.wrapMode = WrapMode.Loop;
						Canvas.avatar.playerObj.animation.CrossFade("1000");
					}
				}
				else if (!this.isFinishCouble())
				{
					// For entries longer than 8 beats, the clip speed is set so the clip spans
					// beat × tempo seconds. Example: a 4 s clip with 16 beats at tempo 0.5 plays
					// over 8 s at speed 0.5.
					if (listAni[curAniPlayerPlay].beat > 8)
					{
						Canvas.avatar.playerObj.animation[listAni[curAniPlayerPlay].id.ToString()].speed = Canvas.avatar.playerObj.animation[listAni[curAniPlayerPlay].id.ToString()].clip.length / ((float)this.listAni[this.curAniPlayerPlay].beat * this.tempo);
					}
					Canvas.avatar.playerObj.animation.CrossFade(this.listAni[this.curAniPlayerPlay].id.ToString());
				}
			}
			if (this.curUpdateNPC < this.listDancer.size())
			{
				Avatar avatar = (Avatar)this.listDancer.elementAt(this.curUpdateNPC);

				if (avatar.ID != Canvas.avatar.ID)
				{
					// isMissFinish is cleared once the entry two back is a finish key.
					if (this.curAniNPC > 1 && this.listAni[this.curAniNPC - 2].isKeyFn)
					{
						avatar.isMissFinish = false;
					}
					// During the invite state in DanceMode 1, dancers not already playing "1003"
					// follow the NPC timeline.
					if (this.DanceMode == 1 && this.StateModeCouple == this.State_Invite)
					{
						if (!avatar.playerObj.animation.IsPlaying("1003"))
						{
							if (this.listAni[this.curAniPlayer].id != 1003)
							{
								if (listAni[curAniNPC].beat > 8)
								{
									avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].speed = avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].clip.length / ((float)this.listAni[this.curAniPlayer].beat * this.tempo);
								}
							}
							avatar.playerObj.animation.CrossFade(this.listAni[this.curAniNPC].id.ToString());
						}
					}
					else if (avatar.state == 3 && !this.isFinishCouble())
					{
						avatar.state = -1;
					}
					else
					{
						bool playStep = true;
						// In DanceMode 1 the local avatar's partner skips the entry right after a
						// finish key, and so does any dancer that missed the finish.
						if (this.DanceMode == 1 && Canvas.avatar.IDCouple == avatar.ID && this.curAniNPC > 0 && this.listAni[this.curAniNPC - 1].isKeyFn)
						{
							playStep = false;
						}
						if (avatar.isMissFinish && this.curAniNPC > 0 && this.listAni[this.curAniNPC - 1].isKeyFn)
						{
							playStep = false;
						}
						if (playStep)
						{
							// On a couple finish the clip is stopped and played from its start
							// instead of crossfaded.
							if (this.isFinishCouble())
							{
								avatar.playerObj.animation.Stop();
								if (this.curAniPlayer >= 0)
								{
									if (this.listAni[this.curAniPlayer].id != 1003)
									{
										if (listAni[curAniNPC].beat > 8)
										{
											avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].speed = avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].clip.length / ((float)this.listAni[this.curAniPlayer].beat * this.tempo);
										}
									}
								}
								avatar.playerObj.animation.Play(this.listAni[this.curAniNPC].id.ToString());
							}
							else
							{
								if (this.curAniPlayer >= 0)
								{
									if (this.listAni[this.curAniPlayer].id != 1003)
									{
										if (listAni[curAniNPC].beat > 8)
										{
											avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].speed = avatar.playerObj.animation[this.listAni[this.curAniPlayer].id.ToString()].clip.length / ((float)this.listAni[this.curAniPlayer].beat * this.tempo);
										}
									}
								}
								avatar.playerObj.animation.CrossFade(this.listAni[this.curAniNPC].id.ToString());
							}
						}
					}
					// Every non-local dancer ends this pass in state 0.
					avatar.state = 0;
				}
				// Any dancer left with no clip playing falls back to "1000" when that clip exists.
				if (!avatar.playerObj.animation.isPlaying && avatar.playerObj.animation.GetClip("1000") != null)
				{
					avatar.playerObj.animation.CrossFade("1000");
				}
				this.curUpdateNPC++;
				// After the last dancer, the entry's model display is shown, by IDmodel when it is
				// positive and otherwise by animation id, and the timeline moves on.
				if (this.curUpdateNPC >= this.listDancer.size())
				{
					if (listAni[curAniNPC].IDmodel > 0)
						this.showModelAnim2(listAni[curAniNPC].IDmodel);
					else
						this.showModelAnim(listAni[curAniNPC].id);
					this.isPlayAllAnimNPC = true;
					this.curUpdateNPC = 0;
					this.curAniNPC++;
				}
			}
			else
			{
				// Reached when curUpdateNPC is already past the list, as with no dancers, so the
				// timeline still advances.
				if (listAni[curAniNPC].IDmodel > 0)
					this.showModelAnim2(listAni[curAniNPC].IDmodel);
				else
					this.showModelAnim(listAni[curAniNPC].id);
				this.isPlayAllAnimNPC = true;
				this.curAniNPC++;
				this.curUpdateNPC = 0;
			}
		}
	}

	/// <summary>
	/// Returns true in DanceMode 1 when the entry before curAniPlayer is a finish key. A false
	/// result also zeroes countMissFinishCouble.
	/// </summary>
	private bool isFinishCouble()
	{
		if (this.curAniPlayer > 0 && this.listAni[this.curAniPlayer - 1].isKeyFn && this.DanceMode == 1)
		{
			return true;
		}
		this.countMissFinishCouble = 0;
		return false;
	}

	/// <summary>
	/// Tests entry anim itself rather than the one before it, and changes no state.
	/// </summary>
	private bool isFinishCouble(int anim)
	{
		if (anim > 0 && this.listAni[anim].isKeyFn && this.DanceMode == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Advances the player's entry once subTimeAnim passes the next entry's timebegin plus a delay.
	/// The delay is 0.02 s in replay, and half a tempo in a DanceStyle 1 replay and in live play.
	/// Example: with tempo 0.5 and timebegin 10, live play advances at 10.25.
	/// </summary>
	public void updatePlayer()
	{
		if ((musik != null))
		{
			if (curAniPlayer < listAni.Count && nextAniPlayer < listAni.Count)
			{
				if (isREPLAY)
				{
					float startDelay = .02f;
					if (DanceStyle == 1)
						startDelay = tempo * 0.5f;

					if (subTimeAnim >= listAni[nextAniPlayer].timebegin + startDelay)
					{
						if (!this.isLastAnim)
							this.GetNextAnimAndKeyDance(-1);
						// isLastAnim stops further advancing once curAniPlayer reaches the final
						// index.
						if (curAniPlayer >= listAni.Count - 1)
							isLastAnim = true;
						else
							isLastAnim = false;
					}
				}
				else if (this.subTimeAnim >= this.listAni[this.nextAniPlayer].timebegin + 0.5f * this.tempo)
				{
					if (!this.isLastAnim)
					{
						// The argument passed depends only on whether keyDance holds any keys.
						if (keyDance == null || this.keyDance.Length == 0)
						{
							this.GetNextAnimAndKeyDance(-1);
						}
						else
						{
							this.GetNextAnimAndKeyDance(3);
						}
					}
					if (curAniPlayer >= listAni.Count - 1)
						isLastAnim = true;
					else
						isLastAnim = false;
				}
			}
			// isEnter is cleared here whenever music exists.
			this.isEnter = false;
		}
		if (Canvas.avatar.isPlay && Canvas.avatar.playerObj != null && !Canvas.avatar.playerObj.animation.isPlaying && Canvas.avatar.playerObj.animation.GetClip("1000") != null)
		{
			Canvas.avatar.playerObj.animation.CrossFade("1000");
		}
	}

	/// <summary>
	/// Plays voiceR four tempos before playKey123 and voiceS at playKey123, each once via its flag.
	/// After that, countKey321 rises by one each tempo, at most once per call and five times in
	/// all. indexKey321go = 4 - countKey321 then shows 3, 2, 1 and 0, and finally -1, which hides
	/// the countdown.
	/// </summary>
	private void UpdatePLayKey()
	{
		if (this.musik.audio.time >= this.playKey123 - this.tempo * 4f && !this.isPlayReady)
		{
			DanceSoundControl.me.PlaySoundBegin(DanceSoundControl.voiceR);
			isPlayReady = true;
		}
		if (this.musik.audio.time >= this.playKey123 && !this.isPlaySS)
		{
			DanceSoundControl.me.PlaySoundBegin(DanceSoundControl.voiceS);
			this.isPlaySS = true;
		}
		if (this.musik.audio.time >= this.playKey123 + this.tempo * (float)(this.countKey321 + 1) && this.countKey321 < 5)
		{
			this.isPaint321go = true;
			this.countKey321++;
			this.indexKey321go = 3 - (this.countKey321 - 1);
			if (this.indexKey321go <= -1)
			{
				this.isPaint321go = false;
			}
		}
	}

	/// <summary>
	/// indexCommand is cleared and then set for each button under a current touch, so it reflects
	/// only buttons held this frame. Only touches in the Began phase trigger CommandAction, and
	/// replays take no input.
	/// </summary>
	public void GetMultiInput()
	{
		if (isREPLAY)
			return;
		int touchCount = Input.touchCount;
		for (int i = 0; i < this.indexCommand.Length; i++)
		{
			this.indexCommand[i] = false;
		}
		for (int j = 0; j < touchCount; j++)
		{
			Touch touch = Input.GetTouch(j);
			int touchX = (int)ScaleGUI.scaleX(touch.position.x);
			int touchY = (int)ScaleGUI.scaleY((float)UnityEngine.Screen.height - touch.position.y);
			int btn = this.SetMulTiTouchCmdButton(this.cmdButton, touchX, touchY);

			// Touches off the buttons are ignored, and in DanceStyle 1 only the enter button (0)
			// counts.
			if (btn == -1 || (btn != 0 && this.DanceStyle == 1))
			{
				continue;
			}
			this.indexCommand[btn] = true;

			// On Android, more than 10 consecutive presses at the identical position, once
			// timeCheckInput exceeds 10, send an emulator check and reset both counters.
			// countSameTouch is shared across buttons, and any new position resets it.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (btn >= 0 && btn < 5 && this.keyDance.Length > 0)
				{
					if (this.lastPosTouch[btn] == touch.position)
					{
						this.countSameTouch++;
					}
					else
					{
						this.lastPosTouch[btn] = touch.position;
						this.countSameTouch = 0;
					}
					if (this.countSameTouch > 10 && this.timeCheckInput > 10f)
					{
						this.timeCheckInput = 0f;
						this.countSameTouch = 0;
						ParkService.gI().sendCheckEmulator(1);
					}
				}
			}
			if (touch.phase == TouchPhase.Began)
			{
				this.CommandAction(btn, touchX, touchY, touch.fingerId);
			}
		}
		// In editor mode the mouse stands in for one touch with finger id 99. A held click off the
		// buttons returns before the press is handled.
		if (Main.EDITOR_MODE)
		{
			int btn = -1;
			int mouseX = 0;
			int mouseY = 0;
			if (Input.GetMouseButton(0))
			{
				mouseX = (int)ScaleGUI.scaleX(Input.mousePosition.x);
				mouseY = (int)ScaleGUI.scaleY((float)UnityEngine.Screen.height - Input.mousePosition.y);
				btn = this.SetMulTiTouchCmdButton(this.cmdButton, mouseX, mouseY);
				if (btn == -1 || (btn != 0 && this.DanceStyle == 1))
					return;
				this.indexCommand[btn] = true;
			}

			if (Input.GetMouseButtonDown(0))
			{
				if (mouseX == 0)
				{
					mouseX = (int)ScaleGUI.scaleX(Input.mousePosition.x);
					mouseY = (int)ScaleGUI.scaleY((float)UnityEngine.Screen.height - Input.mousePosition.y);
				}
				CommandAction(btn, mouseX, mouseY, 99);
			}
		}
	}

	/// <summary>
	/// Returns 0 for the enter box centred on cmd[0]. That box is checked first, so it wins any
	/// overlap. Presses on the pad centred on this.x, this.y return 1 to 4 by direction, and
	/// anything else, or a null cmd, returns -1.
	/// </summary>
	public int SetMulTiTouchCmdButton(Command[] cmd, int x, int y)
	{
		if (cmd != null)
		{
			if (this.isPointer(x, y, cmd[0].x - this.wEnterCmd / 2, cmd[0].y - this.hEnterCmd / 2, this.wEnterCmd, this.hEnterCmd))
			{
				return 0;
			}
			if (this.isPointer(x, y, this.x - this.wCmd / 2, this.y - this.hCmd / 2, this.wCmd, this.hCmd))
			{
				// GetAngles returns 0..360 with screen-up at 90. A press 20 px straight above the
				// centre (dx 0, dy -20) gives 90 and returns 1; left returns 3, below returns 2
				// and right returns 4. Exactly 45 or 315 fall to 4.
				float angles = this.GetAngles(x - this.x, y - this.y);
				if (angles > 45f && angles <= 135f)
				{
					return 1;
				}
				if (angles > 135f && angles <= 225f)
				{
					return 3;
				}
				if (angles > 225f && angles < 315f)
				{
					return 2;
				}
				return 4;
			}
		}
		return -1;
	}

	/// <summary>
	/// Arrow presses (index &gt; 0) advance curPosKey on a match and reset it to 0 on a miss unless
	/// VR mode is on. An enter press scores the combo only before the next entry's timebegin plus
	/// half a tempo. typeResult stays -1 unless something happened, and only then is the press
	/// recorded.
	/// </summary>
	private void CommandAction(int index, int x, int y, int fingerID)
	{
		int typeResult = -1;
		int keyPos = this.curPosKey;
		int aniIndex = this.curAniPlayer;
		bool isCapcha = false;
		if (index > 0)
		{
			if (Canvas.currentScreen != HelpScr.me)
			{
				DanceSoundControl.me.PlayButton(DanceSoundControl.click2);
				// Outside the help screen, presses before minTimeKeyPaint are ignored once the
				// click sound has played.
				if (this.musik.audio.time < this.minTimeKeyPaint)
				{
					return;
				}
			}
			if (this.curPosKey < this.keyDance.Length)
			{
				// Keys valued 9 to 12 are stepped over both before and after the check, so they
				// never need a press.
				this.checkBlackKey();
				// On a capcha animation, the key at cap_Pos (or the last key when cap_Pos is -1)
				// is accepted whatever arrow was pressed. isCapcha makes the press also go into
				// the capcha record.
				if (this.listAni != null && this.listAni[aniIndex].cap_ID != -1 && (this.listAni[aniIndex].cap_Pos == this.curPosKey || (this.listAni[aniIndex].cap_Pos == -1 && this.curPosKey == this.keyDance.Length - 1)))
				{
					this.curPosKey++;
					isCapcha = true;
				}
				else if (this.keyDance[this.curPosKey] == index)
				{
					this.curPosKey++;
				}
				else if (this.keyDance[this.curPosKey] > 16 && this.keyDance[this.curPosKey] - 16 == index)
				{
					// This branch and the next two match larger key values after subtracting 16,
					// 12 or 4, tried in that order. Values 18, 14 and 6 all match arrow 2.
					this.curPosKey++;
				}
				else if (this.keyDance[this.curPosKey] > 12 && this.keyDance[this.curPosKey] - 12 == index)
				{
					this.curPosKey++;
				}
				else if (this.keyDance[this.curPosKey] > 4 && this.keyDance[this.curPosKey] - 4 == index)
				{
					this.curPosKey++;
				}
				else if (!VRcam.VRmode)
				{
					this.curPosKey = 0;
				}
				// keyPos still holds the position from before this press, so result 0 is reported
				// only when the combo advanced.
				if (keyPos < this.curPosKey)
				{
					typeResult = 0;
				}
				keyPos = this.curPosKey;
				this.checkBlackKey();
			}
		}
		else
		{
			if (Canvas.currentScreen != HelpScr.me)
			{
				DanceSoundControl.me.PlayButton(DanceSoundControl.click2);
			}
			this.isEnter = true;
			// The enter window ends at the next entry's timebegin plus half a tempo, the same
			// point at which updatePlayer moves on.
			if (this.musik != null && this.curAniPlayer < this.listAni.Count && this.subTimeAnim < this.listAni[this.nextAniPlayer].timebegin + 0.5f * this.tempo)
			{
				if (DanceStyle == 0)
				{
					bool capchaOnLastKey = false;
					if (this.listAni[aniIndex].cap_ID != -1 && this.listAni[aniIndex].cap_Pos == -1 && this.curPosKey == this.keyDance.Length - 1)
					{
						capchaOnLastKey = true;
					}

					// Contact (CMD_ENTER) is used for finish key
					if (this.curPosKey == this.keyDance.Length || capchaOnLastKey)
					{
						if (this.isEnter && this.keyDance.Length != 0)
						{
							typeResult = this.DoFinishKeyDance(this.curAniPlayer);
						}
					}
				}
				else if (DanceStyle == 1)
				{
					// In DanceStyle 1, every enter press inside the window is scored through the
					// bubble handler.
					typeResult = this.DoFinishKeyDanceBubble(this.curAniPlayer);
				}
			}
		}
		if (!isREPLAY)
		{
			if ((myRecord != null))
			{
				if ((((Canvas.currentScreen == me))))
				{
					if (typeResult != -1)
					{
						// Only DanceStyle 0 presses or enter presses are recorded. keyPos here is the
						// key position after this press, so a reset combo (0) clears the stored
						// keys for that animation.
						if (DanceStyle == 0 || index == 0)
						{
							myRecord.addResutMainCharBubble(musik.audio.timeSamples, (sbyte)index, x, y, fingerID, aniIndex, (sbyte)typeResult, (sbyte)index, keyPos);
							if (isCapcha)
							{
								myRecord.addCapchaInfo(this.musik.audio.timeSamples, (sbyte)index, x, y, fingerID, aniIndex, (sbyte)typeResult, (sbyte)index, keyPos);
							}
							if (index == 0)
							{
								// Each recorded enter press also sends the record for its
								// animation to the service.
								DanceService.gI().sendRecordKey(aniIndex);
							}
							else if (keyPos == 0)
							{
								ReplayDanceScr.RecordKeyCurrent.clearRecord(aniIndex);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Steps curPosKey past every consecutive key valued 9 to 12, and the loop bound keeps it from
	/// going past keyDance.Length. Example: with keys 3, 10, 11, 2 and curPosKey 1, it stops at 3.
	/// </summary>
	public void checkBlackKey()
	{
		if (this.keyDance == null)
		{
			return;
		}
		for (int i = this.curPosKey; i < this.keyDance.Length; i++)
		{
			if (this.keyDance[this.curPosKey] > 8 && this.keyDance[this.curPosKey] < 13)
			{
				this.curPosKey++;
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// All four edges are inclusive, so a point on the border counts as inside.
	/// </summary>
	private bool isPointer(int xT, int yT, int x, int y, int w, int h)
	{
		return xT >= x && xT <= x + w && yT >= y && yT <= y + h;
	}

	/// <summary>
	/// Vector2.Angle gives 0..180 from the +x axis. Because y grows downward here, a positive dy (a
	/// press below the centre) is mirrored to 180..360.
	/// </summary>
	private float GetAngles(int dx, int dy)
	{
		float angle = Vector2.Angle(new Vector2((float)dx, (float)dy), new Vector2(1f, 0f));
		if (dy > 0)
		{
			angle = 360f - angle;
		}
		return angle;
	}

	/// <summary>
	/// Type 0 rebuilds the command buttons; type 1 leaves the screen.
	/// </summary>
	public void DoCommand(int type)
	{
		switch (type)
		{
		case 0:
			InitCmdButton();
			break;
		case 1:
			if (isREPLAY)
			{
				doBackReplay();
			}
			else
			{
				// Leaving live play loads the waiting map and rebuilds every player's body at the
				// join point. The dance scene, music and sound control are then destroyed before
				// the waiting room shows.
				this.listDancer.removeAllElements();
				if (WeddingScr.isOnWedding)
				{
					Canvas.load.loadMapWaitWedding(WeddingScr.gI().MapID);
				}
				else
				{
					Canvas.load.loadMapWaitFix(WaitingRoomScr.InfoCurRoom.Type);
				}

				// posJoin is looked up on every path, so the loaded map needs that child even for
				// a wedding, where the origin is used instead.
				Vector3 pos = Load.mapObject.transform.FindChild("posJoin").transform.position;
				if (WeddingScr.isOnWedding)
				{
					pos = Vector3.zero;
				}
				for (int i = 0; i < Load.listPlayer.size(); i++)
				{
					Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
					avatar.removeModel();
					avatar.desTroyCircleDance();
					avatar.createBody();
					avatar.playerObj.transform.position = pos;
					avatar.needLoadAva = false;
				}
				ParkService.gI().doMove(pos);
				Main.myCamera.enabled = true;
				Main.myCamera.setCamera(CameraPlayer.Type_WaitRom);
				if (rootObj != null)
				{
					UnityEngine.Object.Destroy(rootObj);
				}
				DetroyMusic();
				DanceSoundControl.me.StopAllSoundPlaying();
				DanceSoundControl.me.DesTroy();
				// From here DanceSoundControl.me is null, and me is cleared once the music has
				// been switched.
				DanceSoundControl.me = null;
				this.changeMusicWaitRoom();
				me = null;
				WaitingRoomScr.gI().show();
				DanceService.gI().doLoaded(2);
				Main.UnloadUnusedAssets();
			}
			break;
		}
	}

	/// <summary>
	/// randomMusic sets idMusic, which is then wrapped into range: with 5 tracks, -1 becomes 4 and
	/// 5 becomes 0.
	/// </summary>
	private void changeMusicWaitRoom()
	{
		MyScreen.deleteCurrentMusic();
		randomMusic();
		if (idMusic < 0)
		{
			idMusic = (short)(GameData.listMusicInfo.size() - 1);
		}
		if (idMusic >= GameData.listMusicInfo.size())
		{
			idMusic = 0;
		}
		MyScreen.mu = (MusicInfo)GameData.listMusicInfo.elementAt(idMusic);
		MyScreen.nameMusic = MyScreen.mu.name;
	}
}
