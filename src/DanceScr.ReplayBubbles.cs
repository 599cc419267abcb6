/*
 * Drives the dance screen's replay mode and its touch-bubble input. During live play, touches,
 * actions and leaves are appended to myRecord, stamped with the audio's timeSamples. In replay
 * (isREPLAY), startReplay rebuilds the recorded dancers, and updateReplay moves cursors through
 * the record's lists, feeding keys back into the same checkIsTouch, checkTouchBubble, setTouch and
 * CommandAction paths that live input uses. GetMultiInputBubble first advances bubble timing with
 * updateBubble for the previous, current and next animation. In live play it then turns pointer or
 * finger input into a phase and a swipe direction and tries those three animations in order.
 * checkTouchBubble and updateBubble share each BubbleInfo's touchResult (-1 while unresolved),
 * isTouch, touchID and curScale, and CalDanceBubble turns timing offsets into grades 0 to 3.
 */
using System;
using UnityEngine;



public partial class DanceScr : MyScreen
{
	/// <summary>
	/// xoa particle tim
	/// </summary>
	void DeleteParticleCouple()
	{
		// Destroys every heart object and nulls the array, so the next showParticleCouple call
		// reloads them through loadParticleCouple.
		if (particleHeart == null)
			return;
		for (int i = 0; i < particleHeart.Length; i++)
		{
			UnityEngine.Object.Destroy(particleHeart[i]);
		}
		particleHeart = null;
	}
	/// <summary>
	/// show tim
	/// </summary>
	void showParticleCouple(int team, int scoreHeart)
	{
		// Hearts are shown only in DanceMode 1 while the game is started and not finished, and
		// never during the invite state.
		if (DanceMode != 1 || !isStart || isFinishPlayGame)
			return;
		if (StateModeCouple == State_Invite)
			return;
		if (particleHeart == null)
			loadParticleCouple();
		// Checked again because loadParticleCouple may still leave the array null, and indexing it
		// would then throw.
		if (particleHeart == null)
			return;
		// A team index outside the array is ignored entirely, including the HeartScript update
		// below.
		if (team >= 0 && team < particleHeart.Length)
		{
			// A zero or negative score hides the team's heart and a positive one shows it; the
			// activeSelf checks avoid redundant SetActive calls on every update.
			if (scoreHeart <= 0)
			{
				if (particleHeart[team] != null)
				{
					if (particleHeart[team].activeSelf)
						particleHeart[team].SetActive(false);
				}
			}
			else
			{
				if (particleHeart[team] != null)
				{
					if (!particleHeart[team].activeSelf)
						particleHeart[team].SetActive(true);
				}
			}

			// The score is stored even when it is zero, so the heart script always holds the
			// latest value for a valid team.
			if (HeartScript[team] != null)
				HeartScript[team].heartScore = scoreHeart;
		}
	}

	public void downloadMusicComplete(short IDmusic1)
	{
		// Acts only while this screen is still waiting for this exact music ID. Clearing
		// musicNotDownload makes a repeated notification for the same ID do nothing.
		if (musicNotDownload && idMusic == IDmusic1)
		{
			// Asks for a reload when a music object already exists or curState is 1, so the newly
			// downloaded file replaces what was set up without it.
			if (musik != null || curState == 1)
			{
				needReloadMusic = true;
			}

			musicNotDownload = false;
		}
	}

	public static bool isStartDance()
	{
		// True when this screen is current or already started, or when the waiting room is current
		// and reports its own dance start; otherwise false, including when me is null and the
		// waiting room is not current.
		if (me != null)
		{
			if (Canvas.currentScreen == me || me.isStart)
				return true;
		}
		if (Canvas.currentScreen == WaitingRoomScr.me)
		{
			if (WaitingRoomScr.isStartDance)
				return true;
		}
		return false;
	}

	public void onAction(int IDuser, short action)
	{
		if (!isStart)
			return;
		// In replay, only face-type actions that have a positive IDTextureBefore are played back,
		// as a face animation on the matching dancer; other action types are ignored.
		if (isREPLAY)
		{
			Avatar ava = getAvatarDance(IDuser);
			if (ava != null)
			{
				ActionInfo actionInfo = GameData.getActionInfo(action);
				if (actionInfo.type == ActionInfo.Type_Face && actionInfo.IDTextureBefore > 0)
				{
					ava.playFaceAni(actionInfo.IDTextureBefore);
				}
			}
		}
		else
		{
			// In live play the action is stored with the current sample position, which
			// updateReplay later compares with timeSamples to fire it at the same point in the
			// music.
			myRecord.addRecordAction(IDuser, musik.audio.timeSamples, action);
		}
	}

	public void onPlayerLeave(int IDuser)
	{
		// updateReplay turns a recorded action of -99 into this call, so a player who left
		// mid-song loses their dance circle at the same moment in the replay.
		if (isREPLAY)
		{
			Avatar ava = getAvatarDance(IDuser);
			if (ava != null)
			{
				ava.desTroyCircleDance();
			}

		}
		else
		{
			myRecord.addPlayerLeave(IDuser, musik.audio.timeSamples);
		}
	}

	public void startReplay(ReplayDanceScr.RecordDance record)
	{
		// Sets up a replay from a record. If the local player is one of the recorded dancers,
		// their worn part IDs are saved in listPartMainCharBackup, they are dressed in the
		// recorded parts, and doBackReplay restores them later. Every other user becomes a new
		// Avatar built from the record. The dance data is loaded, the screen is shown, and the
		// replay cursors are reset.
		Out.Log("startReplay!!! ");

		MsgPopup.startLoading();

		isREPLAY = true;
		myRecord = record;
		// Cleared first so it stays false unless the local ID is found among the recorded users;
		// that flag later decides whether the avatar is hidden and whether updateReplay replays
		// main-character keys.
		Canvas.avatar.isPlay = false;
		for (int i = 0; i < record.idUser.Length; i++)
		{
			if (record.idUser[i] == Canvas.avatar.ID)
			{
				isPaintButtonPower = true;
				Canvas.avatar.isPlay = true;

				// Stores only part IDs; doBackReplay rebuilds SeriPart objects from them and sets
				// sub_Cmd to 1 on each, as is done here.
				listPartMainCharBackup = new short[(Canvas.avatar.listPart.size())];
				for (int j = 0; j < Canvas.avatar.listPart.size(); j++)
				{
					SeriPart worn = (SeriPart)Canvas.avatar.listPart.elementAt(j);
					listPartMainCharBackup[j] = worn.idPart;
				}
				Canvas.avatar.removePartAll();
				for (int j = 0; j < record.listPart[i].size(); j++)
				{
					SeriPart seri = new SeriPart((short)record.listPart[i].elementAt(j));
					seri.sub_Cmd = 1;
					Canvas.avatar.addSeri(seri);
				}

				listDancer.addElement(Canvas.avatar);
			}
			else
			{
				Avatar ava = new Avatar();

				ava.ID = record.idUser[i];
				ava.name = record.nameUser[i];
				for (int j = 0; j < record.listPart[i].size(); j++)
				{
					SeriPart seri = new SeriPart((short)record.listPart[i].elementAt(j));
					seri.sub_Cmd = 1;
					ava.addSeri(seri);
				}
				// Each rebuilt dancer starts at the origin in the standing action and is marked
				// ready before createBody, then joins listDancer in record order.
				ava.position = new Vector3(0, 0, 0);
				ava.setMoveStandAction(0);
				ava.action = ava.STAND_ACTION_CURRENT;
				ava.gender = record.genderUser[i];

				if (ava.ID == Canvas.avatar.ID)
				{
					isPaintButtonPower = true;
				}

				ava.isReady = true;
				ava.createBody();

				listDancer.addElement(ava);
			}
		}

		indexDokho = record.level;
		DanceStyle = record.DanceStyle;
		byte[] bank = record.arr;
		// The recorded command and its data reader are wrapped in a new Message before being
		// passed on to LoadDataDance.
		Message msg = new Message(record.msg.command, record.msg.getDataReader());
		LoadDataDance(record.idM, bank, msg, record.danceMapIndex, record.waitMapIndex, record.idUser);
		show();
		// When the local player did not dance in this record, the avatar is hidden and moved to y
		// = 100 so it stays out of the scene.
		if (!Canvas.avatar.isPlay)
		{
			Canvas.avatar.hideModel();
			Canvas.avatar.playerObj.transform.position = new Vector3(0, 100, 0);
		}

		isREPLAY = true;
		// All cursors start at zero, and curResutReplay gets one zero cursor for each list in
		// record.listResut, so updateReplay reads every list from its first entry.
		curAniReplay = 0;
		curKeyMainReplay = 0;
		curActionReplay = 0;
		curCoupleReplay = 0;

		curResutReplay = new int[record.listResut.Length];
	}

	public void updateReplay()
	{
		// Uses the audio's timeSamples as the replay clock, the same unit stored in the record.
		// Each call fires at most one main key and at most one action, so entries that fall due
		// together are spread over successive calls.
		if (!isStart)
			return;
		if (musik == null || musik.audio == null)
			return;
		int musicTime = musik.audio.timeSamples;
		if (musicTime > 0)
		{
			//key chinh
			if (Canvas.avatar.isPlay && myRecord.listKeyMainChar.size() > 0 && curAniPlayer > 0)
			{
				if (curKeyMainReplay < myRecord.listKeyMainChar.size() && curAniPlayer > 0)
				{
					ReplayDanceScr.RecordKeyMain key = (ReplayDanceScr.RecordKeyMain)myRecord.listKeyMainChar.elementAt(curKeyMainReplay);
					// A key fires when it is within deltaRange samples ahead of the music: 100
					// samples for most keys, 600 for keyState 0. For example, at musicTime 44000 a
					// keyState 0 key at 44500 fires now (44500 <= 44600), while a touch key at
					// 44500 waits until musicTime reaches 44400.
					int deltaRange = 100;
					if (key.keyState == 0)
						deltaRange = 600;
					if (key.timeKey <= musicTime + deltaRange)
					{
						if (DanceStyle == 1)
						{
							// In DanceStyle 1, keyState 11 and 12 are the recorded press and
							// release codes written by GetMultiInputBubble. They go through
							// checkIsTouch and then the previous, current and next animation, as
							// live input does. Other states in this style, apart from 0, only
							// advance the cursor.
							if (key.keyState == 11 || key.keyState == 12)
							{
								TouchPhase phase = TouchPhase.Began;
								if (key.keyState == 12)
									phase = TouchPhase.Ended;
								if (!checkIsTouch(key.fingerId, phase, key.x, key.y, key.dir))
								{
									int curAnimTemp = curAniPlayer;
									bool isSet = false;
									int result = checkTouchBubble(phase, curAnimTemp - 1, key.x, key.y, key.dir, key.fingerId);
									if (result != NOT_TOUCH_BUBBLE)
									{
										isSet = true;
									}
									else
									{
										result = checkTouchBubble(phase, curAnimTemp, key.x, key.y, key.dir, key.fingerId);
										if (result != NOT_TOUCH_BUBBLE)
										{
											isSet = true;
										}
										else
										{
											result = checkTouchBubble(phase, curAnimTemp + 1, key.x, key.y, key.dir, key.fingerId);
											if (result != NOT_TOUCH_BUBBLE)
											{
												isSet = true;
											}
										}
									}

									if (isSet)
									{
										setTouch(key.fingerId, phase, false, key.x, key.y, key.dir);
									}
								}
							}
							else if (key.keyState == 0)
							{
								// Replays an enter key. The click sound is skipped on the help
								// screen, and the grade is taken from the record instead of being
								// recomputed from the current timing.
								if (Canvas.currentScreen != HelpScr.me)
								{
									DanceSoundControl.me.PlayButton(DanceSoundControl.click2);
								}
								isEnter = true;
								if (musik != null)
								{
									resultCurDance = key.result;
									GetNextAnimAndKeyDance(resultCurDance);
								}
							}
						}
						else
						{
							// For other styles, keyState is used directly as an index into
							// indexCommand, so it must be within that array's bounds.
							indexCommand[key.keyState] = true;
							CommandAction(key.keyState, 0, 0, 98);
						}
						curKeyMainReplay++;
					}
				}
			}
			//action
			if (myRecord.listRecordAction.size() > 0)
			{
				if (curActionReplay < myRecord.listRecordAction.size())
				{
					ReplayDanceScr.RecordAction action = (ReplayDanceScr.RecordAction)myRecord.listRecordAction.elementAt(curActionReplay);
					// Actions carry no lead time and fire once musicTime reaches their timeKey;
					// -99 marks a player leaving.
					if (action.timeKey <= musicTime)
					{
						if (action.action == -99)
						{
							//out game before
							onPlayerLeave(action.IDUser);
						}
						else
						{
							onAction(action.IDUser, action.action);
						}
						curActionReplay++;
					}
				}
			}
		}

		//key point
		if (curAniReplay < curAniPlayer)
		{
			// Runs even while musicTime is 0. When the player's animation has moved past the
			// replay's one and the NPC animations have all played, the replay advances one step
			// and clears the flag. For each result list it applies the next stored entry only if
			// that entry's Key equals the step just finished. For example, if curAniReplay goes
			// from 2 to 3, only entries with Key 2 are applied.
			if (isPlayAllAnimNPC)
			{
				curAniReplay++;
				isPlayAllAnimNPC = false;
				for (int j = 0; j < myRecord.listResut.Length; j++)
				{
					if (myRecord.listResut[j].size() > 0)
					{
						if (curResutReplay[j] < myRecord.listResut[j].size())
						{
							ReplayDanceScr.RecordKey resutState = (ReplayDanceScr.RecordKey)myRecord.listResut[j].elementAt(curResutReplay[j]);
							if (resutState.Key == curAniReplay - 1)
							{
								onState(resutState.IDuser, resutState.State, resutState.Key,
									resutState.score, resutState.numPerfect, resutState.scoreHeart, resutState.idBonusImg, resutState.numberBonus, resutState.typeBonus);
								curResutReplay[j]++;
							}
						}
					}
				}
			}
		}
	}

	public void saveRecord()
	{
		// Saves at most once per session and never during a replay, but the confirmation popup
		// appears on every call, including repeated ones.
		if (!isREPLAY && !isSaveRecord)
		{
			ReplayDanceScr.gI().saveRecordDance(myRecord);
			isSaveRecord = true;
		}
		InfoPopup.startOK(MyTT.DaLuuVanNhay);
	}

	public void doBackReplay()
	{
		// Leaves a replay. It removes the models of the other dancers, restores the local avatar's
		// backed-up parts if it danced, and shows the avatar again, which undoes the hiding in
		// startReplay. It then clears listDancer before quitGameWhileLoading and requests the room
		// list. isREPLAY is cleared last.
		curState = FINISH;
		timeLoading = 0;

		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar ava = (Avatar)listDancer.elementAt(i);
			if (ava.ID != Canvas.avatar.ID)
			{
				ava.removeModel();
			}
		}
		if (listPartMainCharBackup != null)
		{
			Canvas.avatar.removePartAll();
			for (int i = 0; i < listPartMainCharBackup.Length; i++)
			{
				SeriPart seriBackup = new SeriPart(listPartMainCharBackup[i]);
				seriBackup.sub_Cmd = 1;
				Canvas.avatar.addSeri(seriBackup);
			}
			listPartMainCharBackup = null;
		}
		Canvas.avatar.showModel();
		listDancer.removeAllElements();
		quitGameWhileLoading();
		DanceService.gI().getListRoom();
		Main.UnloadUnusedAssets();
		MsgPopup.startWaiting();

		isREPLAY = false;
	}

	/// <summary>
	/// check trùng tọa độ touch
	/// </summary>
	/// <returns><c>true</c>, if is touch was checked, <c>false</c> otherwise.</returns>
	/// <param name="ID">I.</param>
	/// <param name="phase">Phase.</param>
	/// <param name="touchX">The touch x coordinate.</param>
	/// <param name="touchY">The touch y coordinate.</param>
	/// <param name="dir">Dir.</param>
	bool checkIsTouch(int ID, TouchPhase phase, int touchX, int touchY, int dir)
	{
		// Returns true only for a press whose ID is already tracked, which callers treat as a
		// repeat and skip. A release removes the first entry with that ID and returns false. A new
		// press is added with the current sample time and returns false. A move never changes the
		// list.
		for (int i = 0; i < listTouchObj.size(); i++)
		{
			TouchObj touch = (TouchObj)listTouchObj.elementAt(i);
			if (touch.ID == ID)
			{
				if (phase == TouchPhase.Began)
				{
					return true;
				}
				else if (phase == TouchPhase.Ended)
				{
					listTouchObj.removeElementAt(i);
					return false;
				}
			}
		}
		if (phase == TouchPhase.Began)
		{
			TouchObj touch = new TouchObj();
			touch.ID = ID;
			touch.x = touchX;
			touch.y = touchY;
			touch.dir = dir;
			touch.time = musik.audio.timeSamples;
			listTouchObj.addElement(touch);
		}
		return false;
	}
	/// <summary>
	/// set tọa độ touch
	/// </summary>
	/// <param name="ID">I.</param>
	/// <param name="phase">Phase.</param>
	/// <param name="isClear">If set to <c>true</c> is clear.</param>
	/// <param name="touchX">The touch x coordinate.</param>
	/// <param name="touchY">The touch y coordinate.</param>
	/// <param name="dir">Dir.</param>
	void setTouch(int ID, TouchPhase phase, bool isClear, int touchX, int touchY, int dir)
	{
		// Keeps at most one entry per ID: a press with an ID already in the list returns without
		// adding. Because checkIsTouch has usually added or removed the entry just before, this
		// call often finds the list already in the wanted state.
		for (int i = 0; i < listTouchObj.size(); i++)
		{
			TouchObj touch = (TouchObj)listTouchObj.elementAt(i);
			if (touch.ID == ID)
			{
				if (phase == TouchPhase.Began)
				{

					return;
				}
				else if (phase == TouchPhase.Ended)
				{
					listTouchObj.removeElementAt(i);
				}
			}
		}
		if (phase == TouchPhase.Began)
		{
			TouchObj touch = new TouchObj();
			touch.ID = ID;
			touch.x = touchX;
			touch.y = touchY;
			touch.dir = dir;
			touch.time = musik.audio.timeSamples;
			listTouchObj.addElement(touch);
		}
	}
	/// <summary>
	/// lay tọa độ touch
	/// </summary>
	/// <returns>The touch position.</returns>
	/// <param name="ID">I.</param>
	Vector3 getTouchPos(int ID)
	{
		// Packs the tracked touch's x and y with its swipe direction in z; updateBubble unpacks z
		// as the direction when recording. Returns the zero vector when the ID is not tracked.
		Vector3 vec = Vector3.zero;
		for (int i = 0; i < listTouchObj.size(); i++)
		{
			TouchObj touch = (TouchObj)listTouchObj.elementAt(i);
			if (touch.ID == ID)
			{
				vec.x = touch.x;
				vec.y = touch.y;
				vec.z = touch.dir;
				return vec;
			}
		}
		return vec;
	}
	/// <summary>
	/// Dir theo goc swipe
	/// </summary>
	/// <returns>The dir by angle.</returns>
	/// <param name="angle">Angle.</param>
	int getDirByAngle(float angle)
	{
		// Splits the circle into eight 45-degree sectors numbered clockwise from 0 (up). For
		// example, 100 gives 2 (right), 350 gives 0, and any angle below 22.5, including negative
		// ones, also gives 0.
		int dir = -1;

		if (angle >= 337.5f || angle < 22.5f)
		{
			dir = 0; //up
		}
		else if (angle < 67.5f)
		{
			dir = 1;	//up right
		}
		else if (angle < 112.5f)
		{
			dir = 2;	//right
		}
		else if (angle < 157.5f)
		{
			dir = 3;	//right down
		}
		else if (angle < 202.5f)
		{
			dir = 4;	//down
		}
		else if (angle < 247.5f)
		{
			dir = 5;	//down left
		}
		else if (angle < 292.5f)
		{
			dir = 6;	//left
		}
		else if (angle < 337.5f)
		{
			dir = 7; //left up
		}

		return dir;
	}
	/// <summary>
	/// xu ly touch
	/// </summary>
	public void GetMultiInputBubble()
	{
		// Music time in seconds is samples divided by the clip frequency, for example 88200 /
		// 44100 = 2.0, the unit updateBubble and the animation timings use.
		float musicTime = (float)musik.audio.timeSamples / (float)musik.audio.clip.frequency;

		int curAnim = curAniPlayer;

		//update bubble
		updateBubble(curAnim - 1, musicTime);
		updateBubble(curAnim, musicTime);
		updateBubble(curAnim + 1, musicTime);

		//paint combo
		if (paintCombo < numCombo)
		{
			paintCombo += 0.25f;
		}
		if (paintCombo > numCombo)
		{
			paintCombo = numCombo;
		}

		// In replay only bubble timing is advanced here; touches come from updateReplay instead of
		// the device.
		if (isREPLAY)
			return;

		if (Main.EDITOR_MODE)
		{
			// Editor mode treats the pointer as one touch with fixed ID 1; devices go through the
			// per-finger branch below.
			if (Canvas.isPointerDown || Canvas.isPointerRelease || Canvas.isPointerMove)
			{
				int touchX = Canvas.px;
				int touchY = Canvas.py;

				//swip tinh dir
				int dir = -1;//toa do chua thay doi dir = -1
				// A direction is computed only for a move or release that went more than
				// rangeSlide in either axis from the last pointer position. Screen y grows
				// downward, so dragging up gives (0,-50), an unsigned angle of 180 to up, and 180
				// - 180 = 0 (up). Dragging right gives 90 (right), and dragging left is mirrored
				// to 270 (left).
				if (Canvas.isPointerMove || Canvas.isPointerRelease)
				{
					int xL = Canvas.pxL;
					int yL = Canvas.pyL;
					int deltaX = Mathf.Abs(touchX - xL);
					int deltaY = Mathf.Abs(touchY - yL);
					if (deltaX > rangeSlide || deltaY > rangeSlide)
					{
						Vector2 dirVector = new Vector2(touchX, touchY) - new Vector2(xL, yL);
						float angle = (180f - Vector2.Angle(Vector2.up, dirVector));
						if (touchX < xL)
						{
							angle = 360f - angle;
						}
						dir = getDirByAngle(angle);
					}
				}
				// Release takes priority over move, and move over press. The pointer flags are
				// consumed here so the same event is not handled twice.
				TouchPhase phase = TouchPhase.Began;

				if (Canvas.isPointerMove)
				{
					phase = TouchPhase.Moved;
				}

				if (Canvas.isPointerRelease)
				{
					phase = TouchPhase.Ended;
					Canvas.isPointerRelease = false;
				}

				Canvas.isPointerDown = false;

				//>>>>>>>>>RECORD touch ()
				sbyte type = 11;
				if (phase == TouchPhase.Ended)
				{
					type = 12;
				}
				else if (phase == TouchPhase.Moved)
				{
					type = 10;
				}
				if (myRecord != null && Canvas.currentScreen == me && phase != TouchPhase.Moved)
				{
					myRecord.addResutMainCharBubble(musik.audio.timeSamples, type, touchX, touchY, 99, curAnim, -1, dir, 0);
				}
				//________RECORD
				if (checkIsTouch(1, phase, touchX, touchY, dir))
					return;

				bool isSet = false;
				// The previous, current and next animation are tried in that order, and the first
				// answer other than NOT_TOUCH_BUBBLE wins.
				int result = checkTouchBubble(phase, curAnim - 1, touchX, touchY, dir, 1);
				if (result != NOT_TOUCH_BUBBLE)
				{
					isSet = true;
				}
				else
				{
					result = checkTouchBubble(phase, curAnim, touchX, touchY, dir, 1);
					if (result != NOT_TOUCH_BUBBLE)
					{
						isSet = true;
					}
					else
					{
						result = checkTouchBubble(phase, curAnim + 1, touchX, touchY, dir, 1);
						if (result != NOT_TOUCH_BUBBLE)
						{
							isSet = true;
						}
					}
				}

				if (isSet)
				{
					setTouch(1, phase, false, touchX, touchY, dir);
				}

			}
		}
		else
		{
			int Fingercount = Input.touchCount;
			for (int i = 0; i < Fingercount; i++)
			{
				//get touch
				Touch touch = Input.GetTouch(i);

				// Stationary and cancelled touches are skipped; only press, move and release are
				// handled.
				if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Moved)
					continue;
				int touchX = (int)ScaleGUI.scaleX(touch.position.x);
				// Converts to top-left-origin GUI units; xL and yL default to the same point, so
				// without a stored start the direction stays -1.
				int touchY = (int)ScaleGUI.scaleY((Screen.height - touch.position.y));
				int xL = touchX;
				int yL = touchY;

				// LastTouchPos holds the raw press position for finger IDs 0 to 10, with the zero
				// vector meaning none. Swipes are therefore measured from where the finger went
				// down, not from the previous frame.
				if (touch.fingerId >= 0 && touch.fingerId < 11)
				{
					if (touch.phase == TouchPhase.Began)
					{
						LastTouchPos[touch.fingerId] = new Vector2(touch.position.x, touch.position.y);
					}
					if (LastTouchPos[touch.fingerId] != Vector2.zero)
					{
						xL = (int)ScaleGUI.scaleX(LastTouchPos[touch.fingerId].x);
						yL = (int)ScaleGUI.scaleY((Screen.height - LastTouchPos[touch.fingerId].y));
					}
				}


				//swip tinh dir

				int dir = -1;// tọa độ ko thay đổi -> dir=-1
				if (touch.phase != TouchPhase.Began)
				{
					int deltaX = Mathf.Abs(touchX - xL);
					int deltaY = Mathf.Abs(touchY - yL);
					if (deltaX > rangeSlide || deltaY > rangeSlide)
					{
						Vector2 dirVector = new Vector2(touchX, touchY) - new Vector2(xL, yL);
						float angle = (180f - Vector2.Angle(Vector2.up, dirVector));
						if (touchX < xL)
						{
							angle = 360f - angle;
						}
						dir = getDirByAngle(angle);
					}
				}

				//>>>>>>>>>RECORD
				sbyte type = 11;
				if (touch.phase == TouchPhase.Ended)
				{
					type = 12;
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					type = 10;
				}
				if (myRecord != null && Canvas.currentScreen == me && touch.phase != TouchPhase.Moved)
				{
					myRecord.addResutMainCharBubble(musik.audio.timeSamples, type, touchX, touchY, touch.fingerId, curAnim, -1, dir, 0);
				}
				//________RECORD
				if (checkIsTouch(touch.fingerId, touch.phase, touchX, touchY, dir))
					continue;

				bool isSet = false;
				int result = checkTouchBubble(touch.phase, curAnim - 1, touchX, touchY, dir, touch.fingerId);
				if (result != NOT_TOUCH_BUBBLE)
				{
					isSet = true;
				}
				else
				{
					result = checkTouchBubble(touch.phase, curAnim, touchX, touchY, dir, touch.fingerId);
					if (result != NOT_TOUCH_BUBBLE)
					{
						isSet = true;
					}
					else
					{
						result = checkTouchBubble(touch.phase, curAnim + 1, touchX, touchY, dir, touch.fingerId);
						if (result != NOT_TOUCH_BUBBLE)
						{
							isSet = true;
						}
					}
				}

				// Unlike the editor branch, a release always reaches setTouch, even when no bubble
				// answered.
				if (isSet || type == 12)
				{
					setTouch(touch.fingerId, touch.phase, false, touchX, touchY, dir);
				}
				if (touch.fingerId >= 0 && touch.fingerId < 11)
				{
					// The start position is cleared on release so the finger ID's next press
					// begins a new swipe.
					if (touch.phase == TouchPhase.Ended)
					{
						LastTouchPos[touch.fingerId] = Vector2.zero;
					}
				}
			}
		}
	}

	public int checkTouchBubble(TouchPhase touchPhase, int curAnim, int x, int y, int dir, int touchID)
	{
		// Valid animation indices are 1 to Count - 1. The method returns the touchResult of the
		// first bubble that is hit or owned by touchID, and NOT_TOUCH_BUBBLE when none is. Bubbles
		// that are hidden, already resolved or owned by another finger are skipped.
		if (curAnim < 1 || curAnim > listAni.Count - 1 || listAni[curAnim].listBubble == null)
			return NOT_TOUCH_BUBBLE;

		//paint bubble touch
		int offset = imgTouch[0].getWidth() / 2;
		for (int i = 0; i < listAni[curAnim].listBubble.Length; i++)
		{
			BubbleInfo bub = listAni[curAnim].listBubble[i];
			if (!bub.isPaint)
				continue;
			if (bub.touchResult != -1)
				continue;

			if (bub.touchID != -1 && bub.touchID != touchID)
				continue;

			// A bubble owned by this touch matches wherever the finger now is, so a hold or swipe
			// may drift off the bubble.
			if ((x > bub.x - offset && x < bub.x + offset &&
			  y > bub.y - offset && y < bub.y + offset) || bub.touchID == touchID)
			{
				// A press claims the bubble for this touch. A tap (type 0 or 10) is graded at once
				// with the curTouchState that updateBubble set from timing. A hold (type 1 or 11)
				// fails at once with 3 if pressed too early, and otherwise stays held until
				// updateBubble or a release resolves it.
				if (touchPhase == TouchPhase.Began && !bub.isTouch)
				{
					bub.touchID = touchID;
					bub.isTouch = true;
					bub.curScale = sizeRbubble;

					if (bub.type == 0 || bub.type == 10)
					{
						if (bub.touchResult == -1 && bub.curTouchState != -1)
						{
							bub.touchResult = bub.curTouchState;

							if (bub.touchResult == 0)
							{
								DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchPerfect);
							}
							else
							{
								DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchNormal);
							}
						}
					}
					else if (bub.type == 1 || bub.type == 11)
					{
						if (bub.touchResult == -1 && bub.curTouchState == 3)
						{
							bub.isTouch = false;
							bub.touchResult = 3;
							bub.curScale = sizeRbubble;
						}
					}

					//>>>>>>>>>RECORD
					if (!isREPLAY && myRecord != null && Canvas.currentScreen == me && bub.touchResult != -1)
					{
						// Code 13 records a bubble resolved on press; the bubble index is stored
						// one-based.
						myRecord.addResutMainCharBubble(musik.audio.timeSamples, 13, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
					}
					//_____RECORD
				}
				if (touchPhase == TouchPhase.Moved && bub.isTouch && dir != -1)
				{
					// Swipe bubbles are graded once a direction exists: the right direction earns
					// the timing grade, and any other gives 3. On an animation with cap_ID set,
					// the bubble at cap_Pos, or the last bubble when cap_Pos is -1, accepts any
					// direction.
					if (bub.type == 2 || bub.type == 12 || bub.type == 3 || bub.type == 13)
					{
						//capcha nửa vòng tròn hở
						bool isCapcha = false;
						//note 6/2/2017: Hoan tra ket qua capcha ok/not
						if (bub.touchResult == -1 && dir != -1)
						{
							if (listAni[curAnim].cap_ID != -1)
							{
								if (i == (listAni[curAnim].cap_Pos) || (listAni[curAnim].cap_Pos == -1 && i == listAni[curAnim].listBubble.Length - 1))
								{
									isCapcha = true;
								}
							}
							if (dir == bub.dir || isCapcha)
							{
								bub.touchResult = bub.curTouchState;
								bub.curScale = sizeRbubble;

								if (bub.touchResult == 0)
								{
									DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchPerfect);
								}
								else
								{
									DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchNormal);
								}
							}
						}
						if (bub.touchResult == -1)
						{
							bub.touchResult = 3;
							bub.curScale = sizeRbubble;
						}
						if (bub.touchResult != -1)
						{
							//>>>>>>>>>RECORD
							if (!isREPLAY && myRecord != null && Canvas.currentScreen == me)
							{
								myRecord.addResutMainCharBubble(musik.audio.timeSamples, 15, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
							}
							if (isCapcha)
							{
								// A captcha result is also logged through addCapchaInfo alongside
								// the normal result entry.
								myRecord.addCapchaInfo(musik.audio.timeSamples, 15, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
							}
							//_____RECORD
							bub.touchID = -1;
							bub.isTouch = false;
						}
					}
				}
				else if (touchPhase == TouchPhase.Ended && bub.isTouch)
				{
					// A hold released before updateBubble finishes it scores 3 and is recorded
					// with code 14.
					if (bub.type == 1 || bub.type == 11)
					{
						bub.isTouch = false;

						if (bub.touchResult == -1)
						{
							bub.touchResult = 3;
							bub.curScale = sizeRbubble;
							//>>>>>>>>>RECORD
							if (!isREPLAY && myRecord != null && Canvas.currentScreen == me)
							{
								myRecord.addResutMainCharBubble(musik.audio.timeSamples, 14, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
							}
							//_____RECORD
						}
					}
					else if (bub.type == 2 || bub.type == 12 || bub.type == 3 || bub.type == 13)
					{
						// A swipe released while held uses the same direction and captcha rules as
						// a move, based on the direction computed at release.
						bub.isTouch = false;

						//capcha nua vong tron
						bool isCapcha = false;
						if (bub.touchResult == -1 && dir != -1)
						{
							if (listAni[curAnim].cap_ID != -1)
							{
								if (i == (listAni[curAnim].cap_Pos) || (listAni[curAnim].cap_Pos == -1 && i == listAni[curAnim].listBubble.Length - 1))
								{
									isCapcha = true;
								}
							}
							if (dir == bub.dir || isCapcha)
							{
								bub.touchResult = bub.curTouchState;
								bub.curScale = sizeRbubble;

								if (bub.touchResult == 0)
								{
									DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchPerfect);
								}
								else
								{
									DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchNormal);
								}
							}
						}
						if (bub.touchResult == -1)
						{
							bub.touchResult = 3;
							bub.curScale = sizeRbubble;
						}

						if (bub.touchResult != -1)
						{
							//>>>>>>>>>RECORD
							if (!isREPLAY && myRecord != null && Canvas.currentScreen == me)
							{
								myRecord.addResutMainCharBubble(musik.audio.timeSamples, 15, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
							}
							if (isCapcha)
							{
								myRecord.addCapchaInfo(musik.audio.timeSamples, 15, x, y, touchID, curAnim, bub.touchResult, dir, i + 1);
							}
							//_____RECORD
						}
					}
					bub.touchID = -1;
				}

				// The result can still be -1 while a hold is in progress; callers only compare it
				// with NOT_TOUCH_BUBBLE.
				return bub.touchResult;
			}
			else
			{
				if (bub.touchID == touchID)
					return bub.touchResult;
			}
		}

		return NOT_TOUCH_BUBBLE;
	}
	/// <summary>
	/// update bubble
	/// </summary>
	/// <param name="curAnim">Current animate.</param>
	/// <param name="musicTime">Music time.</param>
	public void updateBubble(int curAnim, float musicTime)
	{
		// Times are in seconds from the animation's timebegin. A bubble appears 1.75 tempo before
		// its start and stays touchable until tempo / 4 after it, unless the EMU values, read as
		// percentages over 200, override both. With tempo 0.5 that is 0.875 s before and 0.125 s
		// after.
		if (curAnim < 1 || curAnim > listAni.Count - 1 || listAni[curAnim].listBubble == null)
			return;

		float timeBegin = listAni[curAnim].timebegin;

		float timeDelta = tempo * 1.75f;
		float timeNotTouch = tempo / 4;

		if (EMU_changeOffsetPerB)
		{
			timeDelta = tempo * EMU_offsetBadB / 200;
			timeNotTouch = tempo * EMU_offsetPerB / 200;
		}

		for (int i = 0; i < listAni[curAnim].listBubble.Length; i++)
		{
			BubbleInfo bub = listAni[curAnim].listBubble[i];

			if (bub.touchResult == -1)
			{
				float timeStart = timeBegin + bub.timeStart;
				float timeEnd = timeStart + timeNotTouch;

				// For a held bubble, the formula reduces to musicTime - timeStart, so the scale
				// grows linearly from sizeRbubble by sizeTbubble + sizeOffsetScale over
				// bub.timeEnd seconds. Once past sizeBubble + sizeOffsetScale, the hold is graded
				// with the state captured at press and recorded as 14.
				if (bub.type == 1 || bub.type == 11)
				{
					if (bub.isTouch)
					{
						timeEnd = timeStart + bub.timeEnd;
						float timeTouchHold = (timeEnd - timeStart);
						bub.curScale = sizeRbubble + (timeTouchHold - (timeEnd - musicTime)) * (sizeTbubble + sizeOffsetScale) / timeTouchHold;
						if (bub.curScale > sizeBubble + sizeOffsetScale)
						{
							bub.touchResult = bub.curTouchState;
							bub.curScale = sizeRbubble;

							if (bub.touchResult == 0)
							{
								DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchPerfect);
							}
							else
							{
								DanceSoundControl.me.PlayTouch(DanceSoundControl.TouchNormal);
							}
							//>>>>>>>>>RECORD
							if (!isREPLAY && bub.touchResult != -1 && myRecord != null && Canvas.currentScreen == me)
							{
								Vector3 touchPos = getTouchPos(bub.touchID);
								myRecord.addResutMainCharBubble(musik.audio.timeSamples, 14, (int)touchPos.x, (int)touchPos.y, bub.touchID, curAnim, bub.touchResult, (int)touchPos.z, i + 1);
							}
							//_____RECORD
						}
					}
				}
				else if (bub.type == 2 || bub.type == 12 || bub.type == 3 || bub.type == 13)
				{
					if (bub.isTouch)
					{
						// A held swipe still unresolved one tempo after its start becomes a miss
						// (3). Its scale grows by 5 per call, and it is hidden once past the size
						// limit.
						timeEnd = timeStart + tempo;
						if (bub.touchResult == -1 && musicTime > timeEnd)
						{
							bub.curScale = sizeRbubble;
							bub.touchResult = 3;
						}
						bub.curScale = bub.curScale + 5;
						if (bub.curScale > sizeBubble + sizeOffsetScale)
						{
							bub.isPaint = false;
						}
						//>>>>>>>>>RECORD
						if (!isREPLAY && bub.touchResult != -1 && myRecord != null && Canvas.currentScreen == me)
						{
							Vector3 touchPos = getTouchPos(bub.touchID);
							myRecord.addResutMainCharBubble(musik.audio.timeSamples, 15, (int)touchPos.x, (int)touchPos.y, bub.touchID, curAnim, bub.touchResult, (int)touchPos.z, i + 1);
						}
						//_____RECORD
					}
				}

				// Bubbles being held skip the appearance logic below, because their scale is
				// driven by the hold.
				if (bub.isTouch)
					continue;

				// resultDance is the offset as a percentage of half a tempo. For example, with
				// tempo 0.5, touching 0.1 s early gives 0.1 / 0.25 * 100 = 40, which is Perfect.
				// Only in the last 1.25 tempo before the start is the grade computed and the ring
				// shrunk; earlier presses grade 3.
				if (musicTime > timeStart - timeDelta && musicTime <= timeEnd)
				{
					bub.isPaint = true;
					float resultDance = timeStart - musicTime;
					resultDance = resultDance / (tempo / 2) * 100;

					if (musicTime > (timeStart - tempo * 1.25f))
					{
						bub.curTouchState = CalDanceBubble(resultDance);
						// The ring reaches sizeRbubble at timeStart + 0.25 tempo, and the clamp
						// below keeps it from going smaller.
						bub.curScale = sizeRbubble + (sizeTbubble + sizeOffsetScale) * ((timeStart + tempo * 0.25f - musicTime) / tempo) / 1.5f;
					}
					else
					{
						bub.curTouchState = 3;
					}
					if (bub.curScale < sizeRbubble)
					{
						bub.curScale = sizeRbubble;
					}
				}
				else
				{
					// Outside the window the bubble is hidden. Once past timeEnd without a touch
					// it becomes a miss (3); before the window nothing changes.
					bub.isPaint = false;
					if (musicTime > timeEnd)
					{
						bub.touchResult = 3;
					}
				}
			}
			else
			{
				// Resolved bubbles grow by 5 per call as a burst and are hidden once they pass
				// sizeBubble + sizeOffsetScale.
				if (bub.type == 1 || bub.type == 11)
				{
					if (bub.touchResult != -1)
						bub.curScale = bub.curScale + 5;
				}
				else
				{
					bub.curScale = bub.curScale + 5;
				}
				if (bub.curScale > sizeBubble + sizeOffsetScale)
				{
					bub.isPaint = false;
					if (bub.touchResult == -1)
					{
						bub.touchResult = 3;
					}
				}
				else
				{
					bub.isPaint = true;
				}
			}
		}
	}
	/// <summary>
	/// tinh toan kq nhap offset
	/// </summary>
	/// <returns>The dance bubble.</returns>
	/// <param name="valuResultDance">Valu result dance.</param>
	int CalDanceBubble(float valuResultDance)
	{
		// The absolute value makes early and late offsets grade the same. Up to 50 is Perfect (0),
		// up to 150 Good (1), up to 250 Normal (2), and anything above is 3; for example, 120
		// gives 1. The EMU values replace these thresholds when enabled.
		valuResultDance = Mathf.Abs(valuResultDance);
		int resultDance = -1;

		//-50 den 50 -> PERFECT
		//-150 den 150 -> Good
		//-250 den 250 -> Normal

		if (EMU_changeOffsetPerB)
		{
			if (valuResultDance <= EMU_offsetPerB)
			{
				resultDance = 0;
			}
			else if (valuResultDance <= EMU_offsetGoodB)
			{
				resultDance = 1;
			}
			else if (valuResultDance <= EMU_offsetBadB)
			{
				resultDance = 2;
			}
			else if (valuResultDance > EMU_offsetBadB)
			{
				resultDance = 3;
			}
		}
		else
		{
			if (valuResultDance <= 0.5f * 100)
			{
				resultDance = 0;
			}
			else if (valuResultDance <= 1.5f * 100)
			{
				resultDance = 1;
			}
			else if (valuResultDance <= 2.5f * 100)
			{
				resultDance = 2;
			}
			else if (valuResultDance > 2.5f * 100)
			{
				resultDance = 3;
			}
		}
		if (EMU_checkPer)
		{
			// With EMU_checkPer set, -1 forces every result to 3. For grades 0 and 1, a value of 0
			// worsens the grade by one with a 1-in-4 chance (Range(0,4) yields 0 to 3), and any
			// other value is added to the grade.
			if (EMU_numPerEmu == -1)
			{
				resultDance = 3;
			}
			else if (resultDance < 2)
			{
				if (EMU_numPerEmu == 0)
				{
					if (UnityEngine.Random.Range(0, 4) == 1)
					{
						resultDance++;
					}
				}
				else
				{
					resultDance += EMU_numPerEmu;
				}
			}
		}

		return resultDance;
	}
	/// <summary>
	/// ket tien trinh khi hoan tat buble animate
	/// </summary>
	private int DoFinishKeyDanceBubble(int index)
	{
		// Ends a bubble animation. timeStart = timebegin + tempo * beat, and a finish inside
		// [timeStart - 1.25 tempo, timeStart + tempo / 2) is graded. With tempo 0.5, timebegin 10
		// and beat 8, timeStart is 14 and the window is [13.375, 14.25).
		float musicTime = (float)musik.audio.timeSamples / (float)musik.audio.clip.frequency;

		float timeStart = listAni[index].timebegin + tempo * listAni[index].beat;

		float DeltatimeStartFinish = timeStart - tempo * 1.25f;

		float DelatimeFinish = timeStart + tempo / 2;

		if (EMU_changeOffsetPerB)
		{
			DeltatimeStartFinish = timeStart - tempo * (EMU_offsetBadB / 200);

			DelatimeFinish = timeStart + tempo * (EMU_offsetPerB / 200);
		}
		resultCurDance = -1;

		if (musicTime >= DeltatimeStartFinish && musicTime < DelatimeFinish)
		{
			//was touch
			float deltatime = musicTime - (listAni[curAniPlayer].timebegin + tempo * listAni[curAniPlayer].beat);
			deltatime = deltatime / (tempo / 2) * 100;
			resultCurDance = CalDanceBubble(deltatime);

			resultCurDance = GetNextAnimAndKeyDance(resultCurDance);
		}
		else
		{
			//not was touch
			if (musicTime < listAni[index].timebegin + tempo * (listAni[index].beat) && musicTime > listAni[index].timebegin + tempo * (listAni[index].beat - 3))
			{
				resultCurDance = 3;//xet ket qua la bad
				resultCurDance = GetNextAnimAndKeyDance(resultCurDance);
			}

		}

		return resultCurDance;
	}

}
