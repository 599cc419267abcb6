/*
 * Draws the dance screen's score panels and beat-synced power bar, handles its touch controls, and
 * tears the dance down when the player leaves or the round ends. Beat timing comes from music time
 * taken modulo a four-beat bar of length tempo*4. That value drives the power bar marker, a
 * triangle-wave pulse scale and a 0.9 to 1.0 scale on each dancer's circle. updateKey runs several
 * press, drag and release state machines: a click arms an index, dragging off the region disarms
 * it, and release acts only if it is still armed. Clearing Canvas.isPointerClick or
 * isPointerRelease consumes that event for handlers later in the same call. The teardown methods
 * destroy models, music, light, root object and the sound controller, then set me to null, and
 * differ in where they send the player.
 */
using System;
using UnityEngine;

public partial class DanceScr : MyScreen
{

	/// <summary>
	/// Draws one player's rank plate, name and score digits; rank 0 uses a wider layout and a
	/// larger pulse target. The size argument is held by the caller across frames. Lerp with t=0.6
	/// moves 60% of the remaining gap per call, so from 21 toward 25 it gives 23.4, then 24.36.
	/// </summary>
	private void PaintScores(MyGraphics g,Int32 x,Int32 y, ScorePlayer sc, Int32 rank, ref Single size)
	{
		g.drawImage(imgRankr[rank], x,y,0);
		if (rank != 0) {
						// The local avatar's name is drawn in 0xC70000 and every other name in
						// white.
						if (sc.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc.name.ToString (), x + 45, y + 14, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc.name.ToString (), x + 45, y + 14, 0, 0xFFFFFF, 0xFFFFFF);
						// While the shown score (lastScores) differs from newScores the digits
						// swell toward 25, then ease back to 21 once they match.
						if (sc.lastScores != sc.newScores)
								size = Mathf.Lerp (size, 25f, 0.6f);
						else
								size = Mathf.Lerp (size, 21f, 0.6f);
						Int32 numsize = (Int32)size;
						Int32 digitX = 0;
						// Each decimal character of lastScores is parsed back to 0-9 to pick its
						// digit image. Digits sit 15 px apart whatever their scaled size, so
						// larger digits overlap.
						String digits = sc.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 42 + digitX, y + 33, numsize, numsize, 0);
								digitX += 15;
						}
				} else {
						// Rank 0 layout: name and digits shift right, and the changing score
						// swells toward 36 instead of 25.
						if (sc.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc.name.ToString (), x + 67, y + 11, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc.name.ToString (), x + 67, y + 11, 0, 0xFFFFFF, 0xFFFFFF);
						if (sc.lastScores != sc.newScores)
								size = Mathf.Lerp (size, 36f, 0.6f);
						else
								size = Mathf.Lerp (size, 21f, 0.6f);
						Int32 numsize = (Int32)size;
						Int32 digitX = 0;
						String digits = sc.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 64 + digitX, y + 34, numsize, numsize, 0);
								digitX += 15;
						}
				}
	}

	/// <summary>
	/// Couple version of PaintScores: two partners stacked on one plate, each with its own size
	/// held by the caller. The second partner is drawn 44 px lower in each layout, e.g. digits at
	/// y+34 and y+79 for rank 0. Both branches pulse toward 25.
	/// </summary>
	private void PaintCoupleScores(MyGraphics g,Int32 x,Int32 y, ScorePlayer sc1,ScorePlayer sc2, Int32 rank, ref Single size1, ref Single size2)
	{
		g.drawImage(imgRankCr[rank], x,y,0);
		if (rank == 0) {
						if (sc1.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc1.name.ToString (), x + 67, y + 11, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc1.name.ToString (), x + 67, y + 11, 0, 0xFFFFFF, 0xFFFFFF);
						if (sc1.lastScores != sc1.newScores)
								size1 = Mathf.Lerp (size1, 25f, 0.6f);
						else
								size1 = Mathf.Lerp (size1, 21f, 0.6f);
						Int32 numsize = (Int32)size1;
						Int32 digitX = 0;
						String digits = sc1.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 64 + digitX, y + 34, numsize, numsize, 0);
								digitX += 15;
						}

						if (sc2.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc2.name.ToString (), x + 67, y + 55, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc2.name.ToString (), x + 67, y + 55, 0, 0xFFFFFF, 0xFFFFFF);
						if (sc2.lastScores != sc2.newScores)
								size2 = Mathf.Lerp (size2, 25f, 0.6f);
						else
								size2 = Mathf.Lerp (size2, 21f, 0.6f);

						numsize = (Int32)size2;
						digitX = 0;
						digits = sc2.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 64 + digitX, y + 79, numsize, numsize, 0);
								digitX += 15;
						}
				} else {
						if (sc1.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc1.name.ToString (), x + 45, y + 4, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc1.name.ToString (), x + 45, y + 4, 0, 0xFFFFFF, 0xFFFFFF);
						if (sc1.lastScores != sc1.newScores)
								size1 = Mathf.Lerp (size1, 25f, 0.6f);
						else
								size1 = Mathf.Lerp (size1, 21f, 0.6f);
						Int32 numsize = (Int32)size1;
						Int32 digitX = 0;
						String digits = sc1.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 42 + digitX, y + 27, numsize, numsize, 0);
								digitX += 15;
						}

						if (sc2.id == Canvas.avatar.ID)
							Canvas.text21.drawColorString (g, sc2.name.ToString (), x + 45, y + 48, 0, 0xC70000, 0xC70000);
						else
							Canvas.text21.drawColorString (g, sc2.name.ToString (), x + 45, y + 48, 0, 0xFFFFFF, 0xFFFFFF);
						if (sc2.lastScores != sc2.newScores)
								size2 = Mathf.Lerp (size2, 25f, 0.6f);
						else
								size2 = Mathf.Lerp (size2, 21f, 0.6f);
						numsize = (Int32)size2;
						digitX = 0;
						digits = sc2.lastScores.ToString ();
						for (Int32 i = 0; i < digits.Length; i++) {
								g.drawImageScale (imgScoreNumber [Int32.Parse (digits [i].ToString ())], x + 42 + digitX, y + 72, numsize, numsize, 0);
								digitX += 15;
						}
				}
	}


	/// <summary>
	/// valBeat is the percent 0-100 through the current four-beat bar. With tempo 0.5 s the bar is
	/// 2 s, so at time 2.5 s: 250 % 200 = 50, and 50*100/200 = 25. posBarButton adds a 3/4-width
	/// offset and wraps modulo the width. With width 200, valBeat 25 gives (50+150) % 200 = 0, and
	/// each bar starts at the 3/4 mark.
	/// </summary>
	private void calPosOfCurBarMusic()
	{
		valBeat = (musik.audio.time * 100f % (tempo * 4f * 100f)) * 100f / (tempo * 4f * 100f);
		posBarButton = (valBeat * powerBar.getWidth () / 100f + powerBar.getWidth () * 3 / 4) % powerBar.getWidth ();
	}
	private void paintPowerBar(MyGraphics g,Int32 x,Int32 y)
	{
		calPosOfCurBarMusic();
		g.drawImage(powerBar, x, y,0);
		// curBeat is the whole-beat index and valScale the fraction through that beat. It is then
		// folded into a triangle wave: 1 at the beat start, 0 at mid-beat, 1 again at the end.
		// Both 0.25 and 0.75 map to 0.5.
		curBeat = (Int32)(musik.audio.time / tempo);
		valScale = (musik.audio.time - curBeat * tempo) / tempo;
		scaleCircle = (musik.audio.time - curBeat * tempo) / tempo;
		if (valScale >= 0.5f)
			valScale = (valScale - 0.5f) * 2f;
		else
			valScale = 1f - valScale * 2f;
		// The same pulse image is drawn twice from the 3/4 mark, once with negated width and once
		// with positive width, sized from tempoImg[0].
		g.drawImageScale (tempoImg[1], x + powerBar.getWidth () * 3 / 4, y + 1, (Int32) (- tempoImg [0].getWidth () * valScale), tempoImg [0].getHeight (),0);
		g.drawImageScale (tempoImg[1], x + powerBar.getWidth () * 3 / 4, y + 1, (Int32) ( tempoImg [0].getWidth () * valScale), tempoImg [0].getHeight (),0);
		g.drawImage (powerButton, x + posBarButton, y + 12, 3);
		// The level badge appears only while keys exist. In DanceMode 1 its index is half the key
		// count, so 8 keys show image 4.
		if(keyDance.Length>0){
										g.drawImage(imgLevel, x, y-30, 0);
										if(DanceMode == 1){
											g.drawImage(imgLevelNumber[keyDance.Length/2], x + 50, y - 35, 0);
										}else{
											g.drawImage(imgLevelNumber[keyDance.Length], x + 50, y - 35, 0);
										}
								}
		// calScaleCir runs from 1.0 at the beat start down to 0.9 at mid-beat and back to 1.0.
		if (scaleCircle >= 0.5f)
			calScaleCir = 0.9f + (scaleCircle - 0.5f) * 2f * 0.1f;
		else
			calScaleCir = 1f - scaleCircle * 2f * 0.1f;
		// Below graphics level 3 the dancer circles are left unscaled.
		if (SettingPopup.realLevelGraphics < 3)
		{
			return;
		}
		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar av = (Avatar) listDancer.elementAt(i);
			if (av.circleDance != null)
			{
				av.circleDance.transform.localScale = new Vector3(calScaleCir, calScaleCir, calScaleCir);
			}
		}
	}

	/// <summary>
	/// Handler order matters, because a handler that clears a pointer flag hides that event from
	/// the handlers after it.
	/// </summary>
	public override void updateKey()
	{
		updateQuickMsg ();
				// During the couple invite stage all input goes to updateInvite and nothing else
				// is handled.
				if (DanceMode == 1 && StateModeCouple == State_Invite) {
						updateInvite ();
						return;
				}

		// The back button at (5,70) works only while the local avatar is not playing or during
		// replay. Release leaves through doBackReplay in replay, otherwise through beKickByHost.
		if (Canvas.avatar.isPlay == false||isREPLAY) {
						if (Canvas.currentScreen == me) {
								if (Canvas.isPointerClick && Canvas.isPoint (5, 70, ResGame.imgBack [0].w, ResGame.imgBack [0].h)) {
										indexBack = 1;
										isBBack = true;
								}
								if (isBBack) {
										if (Canvas.isPointerDown && !Canvas.isPoint (5, 70, ResGame.imgBack [0].w, ResGame.imgBack [0].h)) {
												indexBack = 0;
										}
										if (Canvas.isPointerRelease) {
												// The release is consumed so the later release
												// handlers in this call do not also fire.
												Canvas.isPointerRelease = false;
												isBBack = false;
												if (indexBack == 1) {
														indexBack = 0;
														if(isREPLAY)
														{
															doBackReplay();
														}
														else
															beKickByHost ();
												}
										}
								}
						}

				}
				// The screenshot button at (5,150) reuses the back image's size as its hit box.
				if (Canvas.currentScreen == me) {
				if (Canvas.isPointerClick && Canvas.isPoint (5, 150, ResGame.imgBack [0].w, ResGame.imgBack [0].h)) {
						indexScreenshot = 1;
						isScreenShot = true;
				}
				if (isScreenShot) {
						if (Canvas.isPointerDown && !Canvas.isPoint (5, 150, ResGame.imgBack [0].w, ResGame.imgBack [0].h)) {
								indexScreenshot = 0;
						}
						if (Canvas.isPointerRelease) {
							Canvas.isPointerRelease = false;
							isScreenShot = false;
							if (indexScreenshot == 1) {
								indexScreenshot = 0;
								ScreenshotManager.captureScreenshot ();
							}
						}
				}
				}
				// Toolbar buttons sit 75 px apart from x=255. The first hit arms its index and
				// consumes the click. The fifth button, for layout editing, uses the camera
				// image's size.
				if (Canvas.isPointerClick) {
						if (Canvas.isPoint (255, 5, ResGame.imgChat [0].getWidth (), ResGame.imgChat [0].getHeight ())) {
								isTrans = true;
								Canvas.isPointerClick = false;
								indexChat = 1;
						} else if (Canvas.isPoint (330, 5, ResGame.imgMSG [0].getWidth (), ResGame.imgMSG [0].getHeight ())) {
								isTrans = true;
								Canvas.isPointerClick = false;
								indexMSG = 1;
						} else if (Canvas.isPoint (405, 5, imgEmotIcon [0].getWidth (), imgEmotIcon [0].getHeight ())) {
								isTrans = true;
								Canvas.isPointerClick = false;
								indexIcon = 1;
						} else if (Canvas.isPoint (480, 5, imgCamera [0].getWidth (), imgCamera [0].getHeight ())) {
								isTrans = true;
								Canvas.isPointerClick = false;
								indexCamera = 1;
						} else if (Canvas.isPoint (555, 5, imgCamera [0].getWidth (), imgCamera [0].getHeight ())) {
								isTrans = true;
								Canvas.isPointerClick = false;
								indexChangeButton = 1;
						}

						// When HelpScr is current, the chat, message, icon and camera indices are
						// cleared so no release acts on them.
						if (Canvas.currentScreen == HelpScr.me) {
								indexChat = 0;
								indexMSG = 0;
								indexIcon = 0;
								indexCamera = 0;
						}
				}
				if (isTrans) {
						if (Canvas.isPointerDown) {
								if (!Canvas.isPoint (255, 5, ResGame.imgChat [0].getWidth (), ResGame.imgChat [0].getHeight ()))
										indexChat = 0;
								if (!Canvas.isPoint (330, 5, ResGame.imgMSG [0].getWidth (), ResGame.imgMSG [0].getHeight ()))
										indexMSG = 0;
								if (!Canvas.isPoint (405, 5, imgEmotIcon [0].getWidth (), imgEmotIcon [0].getHeight ()))
										indexIcon = 0;
								if (!Canvas.isPoint (480, 5, imgCamera [0].getWidth (), imgCamera [0].getHeight ()))
										indexCamera = 0;
								if (!Canvas.isPoint (555, 5, imgCamera [0].getWidth (), imgCamera [0].getHeight ()))
										indexChangeButton = 0;
						}
						// This release does not clear Canvas.isPointerRelease, so the edit-mode
						// handlers below can still see it in this call.
						if (Canvas.isPointerRelease) {
								isTrans = false;
								if (indexChat == 1) {
										indexChat = 0;
										// Returning here exits updateKey entirely, skipping
										// edit-mode handling for this call.
										if (!isPaintScreen || isIntro)
												return;
										doChat ();
								} else if (indexIcon == 1) {
										indexIcon = 0;
										if (!isPaintScreen || isIntro)
												return;
										doShowIcon ();
								} else if (indexCamera == 1) {
										indexCamera = 0;
										if (!isPaintScreen || isIntro)
												return;
										doSwitchCamera ();
								} else if (indexMSG == 1) {
										indexMSG = 0;
										// Message opening does not check isPaintScreen or isIntro,
										// unlike the other toolbar actions.
										ChatScreen.gI ().start ();
										Canvas.setDelay (2f);
								} else if (indexChangeButton == 1) {
										indexChangeButton = 0;
										if (!isPaintScreen || isIntro)
												return;

										// Layout editing toggles only in DanceStyle 0. Leaving
										// edit mode saves both button positions and the scale
										// index to PlayerPrefs. Any other style forces edit mode
										// off.
										if (DanceStyle == 0) {
												isChangeButton = !isChangeButton;
												if (isChangeButton == false) {
														PlayerPrefs.SetInt ("xButton", x);
														PlayerPrefs.SetInt ("yButton", y);
														PlayerPrefs.SetInt ("xButtonEnter", xbutton);
														PlayerPrefs.SetInt ("yButtonEnter", ybutton);
														PlayerPrefs.SetInt ("valScaleButton", curScaleButton);
												}
										} else
												isChangeButton = false;
								}
						}
				}

				// In edit mode a click can grab the move button or the enter button, or arm the
				// scale up or scale down control at y=80 beside the screen centre.
				if (isChangeButton) {
						if (Canvas.isPointerClick) {
								if (Canvas.isPoint (x - wCmd / 2, y - hCmd / 2, wCmd, hCmd)) {
										isEditButtonMove = true;
										Canvas.isPointerClick = false;
										xlast = Canvas.px;
										ylast = Canvas.py;
								} else if (Canvas.isPoint (xbutton - wEnterCmd / 2, ybutton - hEnterCmd / 2, wEnterCmd, hEnterCmd)) {
										Canvas.isPointerClick = false;
										isEditButtonEnter = true;
										xlast = Canvas.px;
										ylast = Canvas.py;
								} else if (Canvas.isPoint (Canvas.w / 2 - imgScaleEdit [0].w - 10, 80, imgScaleEdit [0].w, imgScaleEdit [0].h)) {
										indexScaleUp = 1;
										isZoomEditButton = true;
										Canvas.isPointerClick = false;
								} else if (Canvas.isPoint (Canvas.w / 2 + 10, 80, imgScaleEdit [0].w, imgScaleEdit [0].h)) {
										indexScaleDown = 1;
										isZoomEditButton = true;
										Canvas.isPointerClick = false;
								}
						}
						if (isZoomEditButton) {
								if (Canvas.isPointerDown) {
										if (!Canvas.isPoint (Canvas.w / 2 - imgScaleEdit [0].w - 10, 80, imgScaleEdit [0].w, imgScaleEdit [0].h))
												indexScaleUp = 0;
										if (!Canvas.isPoint (Canvas.w / 2 + 10, 80, imgScaleEdit [0].w, imgScaleEdit [0].h))
												indexScaleDown = 0;
								}
								if (Canvas.isPointerRelease) {
										isZoomEditButton = false;
										Canvas.isPointerRelease = false;
										if (indexScaleUp == 1) {
												indexScaleUp = 0;
												// curScaleButton stays within 0 to
												// scaleBtnEdit.Length-1, and InitCmdButton is called
												// after every change.
												if (curScaleButton < scaleBtnEdit.Length - 1) {
														curScaleButton++;
														InitCmdButton ();
												}
										} else if (indexScaleDown == 1) {
												indexScaleDown = 0;
												if (curScaleButton > 0) {
														curScaleButton--;
														InitCmdButton ();
												}
										}
								}
						}

						// Dragging moves the button by the pointer delta since xlast/ylast. It is
						// clamped to stay fully on screen horizontally and below y=120 plus half
						// its height. With wCmd 100 and Canvas.w 800, x stays in 50 to 750.
						if (isEditButtonMove) {
								if (Canvas.isPointerDown) {
										if (x + (Canvas.px - xlast) >= wCmd / 2 && x + (Canvas.px - xlast) <= Canvas.w - wCmd / 2)
												x += Canvas.px - xlast;
										if (x + (Canvas.px - xlast) < wCmd / 2)
												x = wCmd / 2;
										if (x + (Canvas.px - xlast) > Canvas.w - wCmd / 2)
												x = Canvas.w - wCmd / 2;

										if (y + (Canvas.py - ylast) >= 120 + hCmd / 2 && y + (Canvas.py - ylast) <= Canvas.h - hCmd / 2)
												y += Canvas.py - ylast;

										if (y + (Canvas.py - ylast) < 120 + hCmd / 2)
												y = 120 + hCmd / 2;
										if (y + (Canvas.py - ylast) > Canvas.h - hCmd / 2)
												y = Canvas.h - hCmd / 2;

										// Resetting xlast/ylast keeps the next delta incremental
										// instead of measured from the grab point.
										xlast = Canvas.px;
										ylast = Canvas.py;
										InitCmdButton ();

										// The drag ends once the pointer leaves the button's
										// current rectangle.
										if (!Canvas.isPoint (x - wCmd / 2, y - hCmd / 2, wCmd, hCmd))
												isEditButtonMove = false;
								}

								// Release applies the final delta with the same clamps, ends the
								// drag and consumes the release.
								if (Canvas.isPointerRelease) {
										isEditButtonMove = false;
										Canvas.isPointerRelease = false;
										if (x + (Canvas.px - xlast) >= wCmd / 2 && x + (Canvas.px - xlast) <= Canvas.w - wCmd / 2)
												x += Canvas.px - xlast;
										if (x + (Canvas.px - xlast) < wCmd / 2)
												x = wCmd / 2;
										if (x + (Canvas.px - xlast) > Canvas.w - wCmd / 2)
												x = Canvas.w - wCmd / 2;

										if (y + (Canvas.py - ylast) >= 120 + hCmd / 2 && y + (Canvas.py - ylast) <= Canvas.h - hCmd / 2)
												y += Canvas.py - ylast;

										if (y + (Canvas.py - ylast) < 120 + hCmd / 2)
												y = 120 + hCmd / 2;
										if (y + (Canvas.py - ylast) > Canvas.h - hCmd / 2)
												y = Canvas.h - hCmd / 2;

										xlast = Canvas.px;
										ylast = Canvas.py;
										InitCmdButton ();
								}
						}
						// Same drag-and-clamp logic as the move button, using the enter button's
						// size and position fields.
						if (isEditButtonEnter) {
								if (Canvas.isPointerDown) {
										if (xbutton + (Canvas.px - xlast) >= wEnterCmd / 2 && xbutton + (Canvas.px - xlast) <= Canvas.w - wEnterCmd / 2)
												xbutton += Canvas.px - xlast;
										if (xbutton + (Canvas.px - xlast) < wEnterCmd / 2)
												xbutton = wEnterCmd / 2;
										if (xbutton + (Canvas.px - xlast) > Canvas.w - wEnterCmd / 2)
												xbutton = Canvas.w - wEnterCmd / 2;

										if (ybutton + (Canvas.py - ylast) >= 120 + hEnterCmd / 2 && ybutton + (Canvas.py - ylast) <= Canvas.h - hEnterCmd / 2)
												ybutton += Canvas.py - ylast;

										if (ybutton + (Canvas.py - ylast) < 120 + hEnterCmd / 2)
												ybutton = 120 + hEnterCmd / 2;
										if (ybutton + (Canvas.py - ylast) > Canvas.h - hEnterCmd / 2)
												ybutton = Canvas.h - hEnterCmd / 2;

										xlast = Canvas.px;
										ylast = Canvas.py;
										InitCmdButton ();

										if (!Canvas.isPoint (xbutton - wEnterCmd / 2, ybutton - hEnterCmd / 2, wEnterCmd, hEnterCmd))
											isEditButtonEnter = false;
								}

								if (Canvas.isPointerRelease) {
										isEditButtonEnter = false;
										Canvas.isPointerRelease = false;
										if (xbutton + (Canvas.px - xlast) >= wEnterCmd / 2 && xbutton + (Canvas.px - xlast) <= Canvas.w - wEnterCmd / 2)
												xbutton += Canvas.px - xlast;
										if (xbutton + (Canvas.px - xlast) < wEnterCmd / 2)
												xbutton = wEnterCmd / 2;
										if (xbutton + (Canvas.px - xlast) > Canvas.w - wEnterCmd / 2)
												xbutton = Canvas.w - wEnterCmd / 2;

										if (ybutton + (Canvas.py - ylast) >= 120 + hEnterCmd / 2 && ybutton + (Canvas.py - ylast) <= Canvas.h - hEnterCmd / 2)
												ybutton += Canvas.py - ylast;

										if (ybutton + (Canvas.py - ylast) < 120 + hEnterCmd / 2)
												ybutton = 120 + hEnterCmd / 2;
										if (ybutton + (Canvas.py - ylast) > Canvas.h - hEnterCmd / 2)
												ybutton = Canvas.h - hEnterCmd / 2;

										xlast = Canvas.px;
										ylast = Canvas.py;
										InitCmdButton ();
								}
						}
				}
	}
	/// <summary>
	/// Forwards an action to CommandAction with fixed arguments 0, 0, 99, but only on this screen
	/// and while keys exist. Once every key is used (curPosKey equals the length), only action 0
	/// passes.
	/// </summary>
	public void VRaction(Int32 action)
	{
		if (Canvas.currentScreen != me)
			return;
		if ( keyDance.Length == 0 || (curPosKey == keyDance.Length && action != 0))
			return;
		CommandAction (action, 0, 0, 99);

	}
	public override void keyPress(Int32 keyCode)
	{
	}
	/// <summary>
	/// Full teardown without navigation. Besides the dance objects, it removes the loaded player
	/// and the avatar model and re-enables the main camera. After this, DanceSoundControl.me and me
	/// are null, so callers must not touch them.
	/// </summary>
	public void quitGameWhileLoading()
	{
		deleteAllModelAnim ();
		DeleteParticleCouple ();
		listDancer.removeAllElements ();
		MsgPopup.startWaiting ();
		curState = FINISH;
		SwitchCamera (1);
		DetroyMusic ();
		StopMotionCamera ();
		isDance = false;
		if (mainLight != null)
			UnityEngine.Object.Destroy (mainLight);
		Canvas.load.removePlayer ();
		Canvas.avatar.removeModel ();
		isDance = false;
		if (rootObj != null)
			UnityEngine.Object.Destroy (rootObj);
		me = null;
		Main.myCamera.enabled = true;
		DanceSoundControl.me.StopAllSoundPlaying ();
		DanceSoundControl.me.DesTroy ();
		DanceSoundControl.me = null;
	}

	/// <summary>
	/// After teardown, room 103 sends the player into a park map (21 on the beach map, else 17);
	/// any other room requests the dance room list.
	/// </summary>
	public void beKickByHost()
	{
		quitGameWhileLoading();
		MsgPopup.startWaiting ();
		if (WaitingRoomScr.InfoCurRoom.IDRoom == 103)
		{
			FindRoomScreen.isBeKickByHost = false;
			if (Load.isBeachMap)
				ParkService.gI ().doJoin (21, -1, Vector3.zero);
			else
				ParkService.gI ().doJoin (17, -1, Vector3.zero);
		} else {
			DanceService.gI ().getListRoom ();
		}
		Main.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Ends the round and returns to the waiting area. It tears down dance objects, loads the
	/// wedding map or the wait map for the room type, rebuilds every listed player at the join
	/// point, then shows the waiting room and reports doLoaded(2).
	/// </summary>
	public void doEndGameNow ()
	{		
		deleteAllModelAnim();
		DeleteParticleCouple();
		EffectDance.gI().hidePartical(0);
		listDancer.removeAllElements();
		MsgPopup.startWaiting();
		curState = FINISH;
		SwitchCamera(1);
		DetroyMusic();
		StopMotionCamera();
		isDance = false;
		if (mainLight != null)
			UnityEngine.Object.Destroy(mainLight);
		if (rootObj != null)
			UnityEngine.Object.Destroy(rootObj);
		DanceSoundControl.me.StopAllSoundPlaying();
		DanceSoundControl.me.DesTroy();
		DanceSoundControl.me = null;
		if (WeddingScr.isOnWedding)
		{
			Canvas.load.loadMapWaitWedding(WeddingScr.gI().MapID);
		}
		else
		{
			Canvas.load.loadMapWaitFix(WaitingRoomScr.InfoCurRoom.Type);
		}
		// The join point comes from the loaded map's posJoin child; in a wedding it is replaced by
		// the origin.
		Vector3 center = Load.mapObject.transform.FindChild("posJoin").transform.position;
		if (WeddingScr.isOnWedding)
		{
			center = Vector3.zero;
		}
		// Each listed player gets a fresh body, loses its dance circle, is placed at the join
		// point and has needLoadAva cleared.
		for (int i = 0; i < Load.listPlayer.size(); i++)
		{
			Avatar load = (Avatar)Load.listPlayer.elementAt(i);
			load.removeModel();
			load.createBody();
			load.desTroyCircleDance();
			load.playerObj.transform.position = center;
			load.needLoadAva = false;
		}
		ParkService.gI().doMove(center);
		Main.myCamera.enabled = true;
		Main.myCamera.setCamera(CameraPlayer.Type_WaitRom);
		me = null;
		WaitingRoomScr.gI().isBackWaitingRoom = true;
		WaitingRoomScr.gI().show();
		DanceService.gI().doLoaded(2);
		if (!Main.HIDE_GUI)
		{
			Load.arrowTarget.SetActive(true);
		}
		Main.UnloadUnusedAssets();
	}

	/// <summary>
	/// Teardown without navigation that also resets isJoinDanceRoom and isShowTime. It null-checks
	/// the sound controller and removes listed player models without rebuilding them.
	/// </summary>
	public void clearAllData()
	{
		deleteAllModelAnim();
		DeleteParticleCouple();
		EffectDance.gI().hidePartical(0);
		listDancer.removeAllElements();
		curState = FINISH;
		DetroyMusic();
		StopMotionCamera();
		isDance = false;
		isJoinDanceRoom = false;
		isShowTime = false;
		if (mainLight != null)
			UnityEngine.Object.Destroy(mainLight);
		if (rootObj != null)
			UnityEngine.Object.Destroy(rootObj);
		if (DanceSoundControl.me != null) {
						DanceSoundControl.me.StopAllSoundPlaying ();
						DanceSoundControl.me.DesTroy ();
				}
		DanceSoundControl.me = null;
		for (int i = 0; i < Load.listPlayer.size(); i++)
		{
			Avatar load = (Avatar)Load.listPlayer.elementAt(i);
			load.removeModel();
		}
		Main.myCamera.enabled = true;
		if (Load.arrowTarget != null && !Main.HIDE_GUI)
		{
			Load.arrowTarget.SetActive(true);
		}
		me = null;
		Main.UnloadUnusedAssets();
	}

	/// <summary>
	/// Does nothing with no music or at time 0. In VR mode it runs only while keys exist and the
	/// music is inside the key window, plus 0.5 s.
	/// </summary>
	private void updatePowerBar()
	{
		if ((UnityEngine.Object) musik == null || musik.audio.time == 0f)
			return;
		if (VRcam.VRmode) {
				if (keyDance.Length < 1)
						return;
				if (musik.audio.time < minTimeKeyPaint || musik.audio.time > maxTimeKeyPaint + 0.5f)
						return;
		}
		// Music time in seconds from the sample position, minus offset and DelayTouchTime. For
		// example, 88200 samples at 44100 Hz gives 2 s before those offsets.
		Single curMusicTime = (Single)musik.audio.timeSamples / (Single)musik.audio.clip.frequency - offset - DelayTouchTime;
		curBeat = (Int32)(getTimeMusic / tempo);
		// getTimeMusic eases toward the real time by a quarter of the gap per call and is clamped
		// so it never overshoots. From 1.0 toward 2.0 it goes 1.25, then 1.4375.
		if (getTimeMusic < curMusicTime) {
			Single remain = curMusicTime - getTimeMusic;
			getTimeMusic = getTimeMusic + remain / 4f;
			if (getTimeMusic > curMusicTime)
				getTimeMusic = curMusicTime;
		}
		if (getTimeMusic > curMusicTime) {
			Single remain = getTimeMusic - curMusicTime;
			getTimeMusic -= remain / 4f;
			if (getTimeMusic < curMusicTime)
				getTimeMusic = curMusicTime;		
		}
		// Beat index recomputed from the smoothed time; the earlier value is overwritten.
		curBeat = (Int32)(getTimeMusic / tempo);
		// DanceStyle 1: curScale is 3 until the last time4Beat seconds before the current
		// animation ends (timebegin + beat*tempo), then falls linearly to 0. With end 10,
		// time4Beat 2 and time 9, it is 3*1/2 = 1.5. The last entry of listAni is excluded by the
		// bound.
		if (DanceStyle == 1) {
				curScale = 3f;
				if (curAniPlayer >= 0 && curAniPlayer < listAni.Count - 1) {
						if (listAni [curAniPlayer].numberOfKey > 0) {
								SByte curBeatPlayer = listAni [curAniPlayer].beat;
								Single timeAniC = curBeatPlayer * tempo;
								if(getTimeMusic>listAni[curAniPlayer].timebegin+timeAniC- time4Beat){
									curScale = curScale * (listAni[curAniPlayer].timebegin+timeAniC-getTimeMusic)/time4Beat;
								}
						}
				}
		} else {
				if (!(bool)rootObj)
						return;
				// Same bar percentage as calPosOfCurBarMusic, but based on the smoothed time.
				valBeat = (getTimeMusic * 100f % (tempo * 4f * 100f)) * 100f / (tempo * 4f * 100f);

				// Maps valBeat across a 2.58-unit track from -1.29, shifted by 1.935 (three
				// quarters of the span) and wrapped. valBeat 0 gives 0.645; valBeat 25 reaches
				// 1.29 and wraps to -1.29.
				Single positionXW = -1.29f + valBeat * 2.58f / 100f + 1.935f;
				if (positionXW >= 1.29f)
					positionXW = positionXW - (1.29f + 1.29f);
				if (positionXW < -1.29f)
					positionXW = -1.29f;
				btnObj.transform.localPosition = new Vector3(positionXW, 0f, 0f);

				// Same triangle-wave pulse as paintPowerBar, applied to the X scale of both effect
				// objects.
				valScale = (getTimeMusic - curBeat * tempo) / tempo;
				if (valScale >= 0.5f)
					valScale = (valScale - 0.5f) * 2f;
				else
					valScale = 1f - valScale * 2f;

				effObj0.transform.localScale = new Vector3(valScale, 1f, 1f);
				effObj1.transform.localScale = new Vector3(valScale, 1f, 1f);
		}
		
		scaleCircle = (getTimeMusic - curBeat * tempo) / tempo;
		if (scaleCircle >= 0.5f)
			calScaleCir = 0.9f + (scaleCircle - 0.5f) * 2f * 0.1f;
		else
			calScaleCir = 1f - scaleCircle * 2f * 0.1f;
		if (SettingPopup.realLevelGraphics < 3)
		{
			return;
		}
		for (int i = 0; i < listDancer.size(); i++)
		{
			Avatar av = (Avatar) listDancer.elementAt(i);
			if (av.circleDance != null)
			{
				av.circleDance.transform.localScale = new Vector3(calScaleCir, calScaleCir, calScaleCir);
			}
		}
	}
	/// <summary>
	/// Invites are allowed only outside replay, in couple mode, while the local avatar plays and no
	/// invite is pending.
	/// </summary>
	private void updateInvite()
	{
		if(isREPLAY){
			return;
		}
		if (DanceMode != 1)
						return;
		if (Canvas.avatar.isPlay == false)
						return;
		if (currentInviteID != 0)
						return;

				// A tap without drag picks the first opposite-gender dancer whose column is hit.
				// The column is 100 px wide around the screen x of a point 50+offset above the
				// dancer, and runs from y=100 to 500. A match records currentInviteID and sends
				// the invite, which blocks further invites. The pointer press is consumed whether
				// or not a dancer was hit.
				if (StateModeCouple == State_Invite&&canInviteDance && Canvas.isPointerDown && !Canvas.isPointerDrag) {
						for (int i = 0; i < listDancer.size(); i++) {
								Avatar av = (Avatar)listDancer.elementAt (i);
								if (av.gender != Canvas.avatar.gender) {
										Vector3 posBubble = Camera.main.WorldToScreenPoint (av.playerObj.transform.position + (50f + offset) * Vector3.up);
										posBubble.x = (Int32)(posBubble.x / ScaleGUI.scaleH);
										if (Canvas.isPoint ((Int32)posBubble.x - 50, 100, 100, 400)) {
												canInviteDance = false;
												currentInviteID = av.ID;
												isbegincountdown = false;
												valTimeCountDown = 0f;
												if(!isREPLAY)
													DanceService.gI ().inviteDance (currentInviteID);
												break;
										}
								}
						}
						Canvas.isPointerDown = false;
				}
				
	}

	/// <summary>
	/// Builds the couple hearts once, one per pair (idCouple.Length/2). Each heart gets a child
	/// carrying updateHeartCouble, turned 180 degrees, and is placed at the first partner's spot
	/// offset by (-10,30,0). Each starts hidden.
	/// </summary>
	private void loadParticleCouple()
	{
		if (DanceMode != 1)
						return;
		if (particleHeart != null)
						return;
		particleHeart = new GameObject[idCouple.Length / 2];
		HeartScript = new updateHeartCouble[idCouple.Length / 2];
		for (int i = 0; i < particleHeart.Length; i++) {
				particleHeart [i] = Main.loadmap ("Particle/heartCouple");
				GameObject heartObj = Main.loadmap ("Particle/heartObj");
				HeartScript[i] = heartObj.AddComponent<updateHeartCouble>();
				heartObj.transform.parent = particleHeart [i].transform;
				heartObj.transform.localEulerAngles = new Vector3 (0, 180, 0);

				particleHeart [i].transform.position = posChar [i * 2] + new Vector3 (-10, 30, 0);
				particleHeart [i].SetActive (false);
		}
	}
	/// <summary>
	/// Hides every heart and resets its heartScore to 0 without destroying anything.
	/// </summary>
	private void hideParticleCouple()
	{
		if (DanceMode != 1)
						return;
		if (particleHeart == null)
						return;
		for (int i = 0; i < particleHeart.Length; i++) {
			if(particleHeart[i] != null)
								particleHeart [i].SetActive (false);
			if(HeartScript[i] != null)
				HeartScript[i].heartScore = 0;
		}
	}
}
