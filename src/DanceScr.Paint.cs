/*
 * Takes per-beat dance results for each dancer and draws the dance screen every frame. onState
 * handles one result at a time: it stores it in myRecord unless replaying, lines up a viewer's
 * music with the reported beat, and copies the values onto the dancer's Avatar. It then starts
 * bonus and message effects, colour targets and rate-limited sounds, resolves the miss logic for
 * couples at the finish, and ends with GetScores. paint is the per-frame entry point. It fades a
 * black overlay, runs the countdown and intro, and, unless paintInvite takes over, draws key bars,
 * lyrics, effects, score panels and the top menu. The helpers read partial-class fields such as
 * curPosKey, curAniPlayer, musik and listAni, so these must be set before painting.
 */
using System;
using UnityEngine;


public partial class DanceScr : MyScreen
{
    /// <summary>
    /// Handles one server result for dancer idUser. Fields are updated in place on that dancer's
    /// Avatar, and the visible reaction (colour, sound, message, fall animation) depends on
    /// DanceStyle, DanceMode, replay mode and whether the dancer is the local avatar.
    /// </summary>
    public void onState(int idUser, sbyte state, short nhip, int score, short numPerfect, int scoreHeart, short idBonusImg, short numberBonus, sbyte typeBonus)
    {
        Out.printLine("onState: " + state + " nhip " + nhip + " score " + score + " " + numPerfect);
        // In replay mode nothing is appended to myRecord, so playing back results does not add
        // them to the record a second time.
        if (!isREPLAY)
        {
            myRecord.addResut(idUser, state, nhip, score, numPerfect, scoreHeart, idBonusImg, numberBonus, typeBonus);
        }
        // Runs only once per session for a viewer who joined during a song: the local avatar is
        // not playing, has no player object, and the game has started. It seeks the music to the
        // start of the animation after the reported beat. For example, nhip 4 seeks to
        // listAni[5].timebegin, and startTime is moved back by that many seconds so clock-based
        // timing agrees with the audio position. listAni must have an entry at nhip + 1.
        if (isGamePlaying && !Canvas.avatar.isPlay && Canvas.avatar.playerObj == null && !isGetCurAniForViewer && isStart)
        {
            isGetCurAniForViewer = true;
            musik.audio.time = listAni[(nhip + 1)].timebegin;
            musik.audio.Play();
            startTime = mSystem.currentTimeMillis() / 1000f - listAni[(nhip + 1)].timebegin;
        }
        // An unknown id stops here, after the record and the viewer sync above have already run.
        // GetScores is not reached in that case.
        Avatar avatarDance = getAvatarDance(idUser);
        if (avatarDance == null)
        {
            return;
        }
        avatarDance.state = state;
        avatarDance.nhip = nhip;
        avatarDance.score = score;
        avatarDance.scoreHeart = scoreHeart;
        // In style 1, numCombo holds only the local avatar's count. The colour logic further down
        // reads it for every dancer.
        if (DanceStyle == 1 && Canvas.avatar.ID == idUser)
        {
            numCombo = numPerfect;
        }
        // A non-zero idBonusImg shows a bonus effect over the dancer. Effect type 8 is used only
        // for the local avatar in style 1; every other case uses type 7.
        if (idBonusImg != 0 && avatarDance.playerObj != null)
        {
            if (avatarDance.ID == Canvas.avatar.ID)
            {
                if (DanceStyle == 1)
                {
                    EffectDance.me.AddEffectBonus(8, avatarDance.playerObj, 0, false, idBonusImg, numberBonus, typeBonus);
                }
                else
                {
                    EffectDance.me.AddEffectBonus(7, avatarDance.playerObj, 0, false, idBonusImg, numberBonus, typeBonus);
                }
            }
            else
            {
                EffectDance.me.AddEffectBonus(7, avatarDance.playerObj, 0, false, idBonusImg, numberBonus, typeBonus);
            }
        }
        
        // Visual and sound feedback here covers remote dancers, and every dancer during replay.
        // The local avatar in a live game skips this block.
        if (isREPLAY || avatarDance.ID != Canvas.avatar.ID)
        {
            if (avatarDance.playerObj != null)
            {
                if (DanceStyle == 1)
                {
                    // Style 1 picks the colour from numCombo, the local combo set above, not from
                    // this dancer's numPerfect. numPerfect 0 gives co1, a combo of exactly 1 gives
                    // co2, and a combo above 30 gives co3. Anything else keeps the previous
                    // target.
                    if (numPerfect == 0)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co1;
                    }
                    else if (numCombo == 1f)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co2;
                    }
                    else if (numCombo > 30f)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co3;
                    }
                }
                else
                {
                    // For other styles the count maps directly: 0 gives co1, 1 gives co2, and 3 or
                    // more gives co3. A value of 2 leaves the current colour target unchanged.
                    if (numPerfect == 0)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co1;
                    }
                    else if (numPerfect == 1)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co2;
                    }
                    else if (numPerfect >= 3)
                    {
                        avatarDance.colorScript.colorTarget = avatarDance.colorScript.co3;
                    }

                }
                // Limits who can trigger sounds. A non-playing viewer hears only the two couple
                // members in mode 1, or only the dancer in the first scoreList slot otherwise.
                // During replay only the local avatar sounds, and only in style 0. playSoundNPC
                // also enforces its own two-second gap.
                if (!Canvas.avatar.isPlay)
                {
                    if (DanceMode == 1 && (idUser == idCouple[0] || idUser == idCouple[1]))
                    {
                        playSoundNPC(state, numPerfect);
                    }
                    else if (idUser == scoreList[0].id)
                    {
                        playSoundNPC(state, numPerfect);
                    }
                }
                else if (isREPLAY && avatarDance.ID == Canvas.avatar.ID)
                {
                    if (DanceStyle == 0)
                    {
                        playSoundNPC(state, numPerfect);
                    }
                }
                // Style 1 shows the fixed message type 4 above other dancers, and only when
                // numPerfect is positive. Other styles pass the raw state as the message type.
                if (DanceStyle == 1)
                {
                    if (avatarDance.ID != Canvas.avatar.ID && numPerfect > 0)
                    {
                        EffectDance.me.AddEffectMesseage(4, avatarDance.playerObj, numPerfect);
                    }
                    
                }
                else
                {
                    EffectDance.me.AddEffectMesseage(state, avatarDance.playerObj, numPerfect);
                }
                    
            }
        }
        // State 3 is the value that starts a "1001" cross-fade in either branch below.
        if (avatarDance.playerObj != null && (avatarDance.state == 3))
        {
            // During the couple finish, the dancer's state is set to -1 first, so the same report
            // is not handled again on the next call.
            if (isFinishCouble())
            {
                avatarDance.state = -1;

                if (isFinishCouble(avatarDance.nhip))
                {
                    
                    // The local partner and the local avatar share countMissFinishCouble. It must
                    // be incremented twice before anything happens. For example, the partner's
                    // report makes it 1 and the local report makes it 2; then both avatars
                    // cross-fade to "1001", both are flagged isMissFinish, and the counter goes
                    // back to 0.
                    if (avatarDance.ID == Canvas.avatar.IDCouple)
                    {
                        countMissFinishCouble++;
                        if (countMissFinishCouble > 1)
                        {
                            countMissFinishCouble = 0;
                            avatarDance.playerObj.animation.CrossFade("1001");
                            avatarDance.isMissFinish = true;

                            Canvas.avatar.playerObj.animation.CrossFade("1001");
                            Canvas.avatar.isMissFinish = true;
                        }
                    }
                    else if (avatarDance.ID == Canvas.avatar.ID)
                    {
                        countMissFinishCouble++;
                        if (countMissFinishCouble > 1)
                        {
                            countMissFinishCouble = 0;

                            // If the partner is not found, nothing is animated, but the shared
                            // counter has already been reset.
                            Avatar partner = getAvatarDance(Canvas.avatar.IDCouple);
                            if (partner != null)
                            {
                                partner.playerObj.animation.CrossFade("1001");
                                partner.state = -1;
                                partner.isMissFinish = true;

                                Canvas.avatar.playerObj.animation.CrossFade("1001");
                                Canvas.avatar.isMissFinish = true;
                            }
                        }
                    }
                    else
                    {
                        // Other couples keep their counts per ScorePlayer entry. This loop finds
                        // the dancer's entry, increments it, and remembers its team and index k.
                        // The next loop looks for the teammate. Only when the teammate already has
                        // a miss are both counters cleared and both avatars animated and set to
                        // state -1.
                        int team = -1;
                        int k = 0;
                        for (int i = 0; i < scoreList.Count; i++)
                        {
                            if (scoreList[i].id == avatarDance.ID)
                            {
                                scoreList[i].countMissFinish++;
                                team = scoreList[i].TeamCouple;
                                k = i;
                                break;
                            }

                        }
                        for (int i = 0; i < scoreList.Count; i++)
                        {
                            if (scoreList[i].TeamCouple == team && scoreList[i].id != avatarDance.ID)
                            {
                                if (scoreList[i].countMissFinish > 0)
                                {
                                    scoreList[i].countMissFinish = 0;
                                    scoreList[k].countMissFinish = 0;

                                    Avatar partner = getAvatarDance(scoreList[i].id);
                                    
                                    if (partner != null)
                                    {
                                        avatarDance.playerObj.animation.CrossFade("1001");
                                        avatarDance.state = -1;
                                        avatarDance.isMissFinish = true;

                                        partner.playerObj.animation.CrossFade("1001");
                                        partner.state = -1;
                                        partner.isMissFinish = true;
                                    }
                                    break;
                                }
                                // Only the first teammate found is checked; the loop stops whether
                                // or not a pair fall happened.
                                break;
                            }
                        }
                    }
                }
                
            }
            else
            {
                // Outside the finish, the dancer cross-fades to "1001" unless the couple invite
                // phase is active.
                if (DanceMode != 1 || StateModeCouple != State_Invite)
                {
                    avatarDance.playerObj.animation.CrossFade("1001");
                }
                // State is cleared only in the first two-thirds of the key window. For example,
                // with minTimeKeyPaint 10 and maxTimeKeyPaint 16 the limit is 6 / 3 * 2 = 4, so
                // the reset happens only while the music time is below 14.
                if (musik.audio.time - minTimeKeyPaint < (maxTimeKeyPaint - minTimeKeyPaint) / 3 * 2)
                {
                    avatarDance.state = -1;
                }
            }
            
        }
        // Score data is refreshed after every result from a known dancer, including results that
        // changed nothing visible.
        GetScores();
    }
    /// <summary>
    /// Plays the sounds for a result, allowing at most one call every two seconds based on
    /// mSystem.currentTimeSecond. The timestamp is stored before the result is checked, so a result
    /// that plays nothing still starts the two-second window.
    /// </summary>
    private void playSoundNPC(int result, int countPerf)
    {
        // A stored value of 0 means no sound has played yet, so the first call is never blocked.
        if (TimePlaySoundNPC == 0) { TimePlaySoundNPC = mSystem.currentTimeSecond(); }
        else
        {
            if (mSystem.currentTimeSecond() - TimePlaySoundNPC < 2)
            {
                return;
            }
        }
        TimePlaySoundNPC = mSystem.currentTimeSecond();
        // Result 0 picks a sound by count. A count of 1 plays perfect1. A count of 2 plays
        // perfect2 and also lvlUp with a one-in-four chance, since Random.Range(0, 4) returns an
        // int from 0 to 3. Any other count, 0 included, plays perfect3 plus either voiceFinish or
        // lvlUp at even odds.
        if (result == 0)
        {
            if (countPerf == 1)
            {
                DanceSoundControl.me.PlayEff(DanceSoundControl.perfect1);
            }
            else if (countPerf == 2)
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
            // Results 3, 2 and 1 map to the miss (with voiceMiss), bad and good sounds. Any other
            // value plays nothing.
            switch (result)
            {
                case 3:
                    {
                        DanceSoundControl.me.PlayEff(DanceSoundControl.miss);
                        DanceSoundControl.me.PlayEnviroment(DanceSoundControl.voiceMiss);
                        break;
                    }
                case 2:
                    {
                        DanceSoundControl.me.PlayEff(DanceSoundControl.bad);
                        break;
                    }
                case 1:
                    {
                        DanceSoundControl.me.PlayEff(DanceSoundControl.good);
                        break;
                    }

            }
        }
    }
    
    /// <summary>
    /// Draws the whole screen for one frame, in this order: overlay, countdown, intro, then either
    /// the invite layer or the gameplay layer, and finally server messages. Later calls draw on top
    /// of earlier ones.
    /// </summary>
    public override void paint(MyGraphics g)
    {
        // timeBlackScreen counts up each frame. After TimeStartDark the overlay fades in by 0.1
        // per frame until it reaches AlphaDark; it can overshoot AlphaDark by up to 0.1 but never
        // goes above 1. Before that point it fades out. After TimeEndDark the timer returns to 0,
        // so the cycle repeats for as long as show time lasts.
        if (isShowTime && isPaintDarkShowTime)
        {
            timeBlackScreen += Time.deltaTime;
            if (timeBlackScreen > TimeStartDark)
            {

                if (blackImg == null)
                {
                    // The texture is loaded the first time it is needed. The fade-out branch only
                    // draws when curAlphaDark is above zero, which requires this branch to have
                    // run and loaded it first.
                    blackImg = Resources.Load("ViewTD/Eff/blImg") as Texture;
                }
                if (curAlphaDark < AlphaDark)
                {
                    curAlphaDark += 0.1f;
                }
                if (curAlphaDark > 1)
                {
                    curAlphaDark = 1f;
                }
                coloBlackScreen = new Color(0, 0, 0, curAlphaDark);
                Color gColor = GUI.color;
                GUI.color = coloBlackScreen;
                // The rectangle extends 2 pixels past each screen edge so that no border is left
                // untinted. GUI.color is saved and restored so the black tint does not affect
                // later IMGUI draws.
                GUI.DrawTexture(new Rect(-2, -2, Canvas.w + 4, Canvas.h + 4), blackImg);
                GUI.color = gColor;
            }
            else
            {
                if (curAlphaDark > 0)
                {
                    curAlphaDark -= 0.1f;
                    if (curAlphaDark < 0)
                    {
                        curAlphaDark = 0;
                    }
                    coloBlackScreen = new Color(0, 0, 0, curAlphaDark);
                    Color gColor = GUI.color;
                    GUI.color = coloBlackScreen;
                    GUI.DrawTexture(new Rect(-2, -2, Canvas.w + 4, Canvas.h + 4), blackImg);
                    GUI.color = gColor;
                }
            }
            if (timeBlackScreen > TimeEndDark)
            {
                timeBlackScreen = 0;
            }
        }

        Canvas.load.paint(g);
        // The countdown decreases by frame time and stops at 0. The intro cancels it.
        if (isbegincountdown)
        {
            if (valTimeCountDown > 0)
            {
                valTimeCountDown -= Time.deltaTime;
            }
            else
            {
                isbegincountdown = false;
                valTimeCountDown = 0;
            }
            if (isIntro)
            {
                isbegincountdown = false;
            }
            // In the couple invite phase the countdown is shown as an image. The index is the
            // whole number of seconds, limited to the range 1 to img321go.Length - 1. For example,
            // 2.7 seconds shows image 2, and 0.4 seconds shows image 1. Other modes show the
            // seconds as text instead.
            if (DanceMode == 1 && StateModeCouple == State_Invite)
            {
                indexKey321go = (int)valTimeCountDown;
                if (indexKey321go > img321go.Length - 1)
                {
                    indexKey321go = img321go.Length - 1;
                }
                if (indexKey321go < 1)
                {
                    indexKey321go = 1;
                }
                isPaint321go = true;
                paint321go(g);
            }
            else
            {
                Canvas.blueText25.drawColorString(g, "(" + ((int)valTimeCountDown) + "s)", Canvas.w / 2, Canvas.h - 57, 2);
            }

        }
        if (isIntro)
        {
            // isPlayIntro makes the intro sound start only once, although this block runs every
            // frame.
            if (!isPlayIntro)
            {
                isPlayIntro = true;
                DanceSoundControl.me.PlaySound(DanceSoundControl.intro);
            }
            g.drawImage(imgIntro, 0, Canvas.h - imgIntro.getHeight());
            Canvas.blueText25.drawColorString(g, "(" + dokho[indexDokho] + ") " + MyTT.baihat + ":  " + nameMusic, 115, Canvas.h - 95);
            Canvas.blueText25.drawColorString(g, MyTT.casi + ":  " + nameSinger, 115, Canvas.h - 65);
        }
        // When paintInvite returns true, the invite overlay replaces the whole gameplay layer. The
        // server messages at the end are still drawn.
        bool isPaintInvite = paintInvite(g);
        if (!isPaintInvite)
        {
            if (isStart && isPaintScreen)
            {
                // Key bars and buttons are drawn only for an avatar that is playing. They are
                // drawn in coordinates shifted up by cmYTopMenu, and the shift is undone after the
                // buttons.
                if (Canvas.avatar.isPlay)
                {
                    Canvas.resetTrans(g);
                    g.reset();
                    g.translate(0, -cmYTopMenu);
                    if (DanceStyle == 1)
                    {
                        if (!VRcam.VRmode)
                        {
                            paintBubble(g);
                        }
                    }
                    else
                    {
                        if (DanceMode == 0)
                        {
                            // In VR mode each bar is drawn twice, once to the left and once to the
                            // right by xOffsetVR, with one extra pixel on the right. Mode 1 uses
                            // the separate xBarKeyC and yBarKeyC position.
                            if (VRcam.VRmode)
                            {
                                paintKeyDance(g, xBarKey - xOffsetVR, yBarKey - yOffsetVR, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                                paintKeyDance(g, xBarKey + xOffsetVR + 1, yBarKey - yOffsetVR, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                            }
                            else
                            {
                                paintKeyDance(g, xBarKey, yBarKey, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                            }
                        }
                        else if (DanceMode == 1)
                        {
                            if (VRcam.VRmode)
                            {
                                paintKeyDance(g, xBarKeyC + xOffsetVR + 1, yBarKeyC - yOffsetVR, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                                paintKeyDance(g, xBarKeyC - xOffsetVR, yBarKeyC - yOffsetVR, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                            }
                            else
                            {
                                paintKeyDance(g, xBarKeyC, yBarKeyC, keyDance, minTimeKeyPaint, maxTimeKeyPaint);
                            }

                        }
                        if (keyDance.Length > 0)
                        {
                            // The level shown is the key count, halved in mode 1; for example, 14
                            // couple keys show level 7. Levels of 10 and above are drawn as two
                            // digit images, so 12 draws imgLevelNumber[1] and then
                            // imgLevelNumber[2] 15 pixels to its right.
                            int level = keyDance.Length;
                            if (DanceMode == 1)
                            {
                                level /= 2;
                            }
                            g.drawImage(imgLevel, xBarPower, yBarPower - 30);
                            if (level < 10)
                            {
                                g.drawImage(imgLevelNumber[level], xBarPower + 50, yBarPower - 35);
                            }
                            else
                            {
                                g.drawImage(imgLevelNumber[(level / 10)], xBarPower + 50, yBarPower - 35);
                                g.drawImage(imgLevelNumber[(level % 10)], xBarPower + 65, yBarPower - 35);
                            }
                        }
                    }
                    if (!VRcam.VRmode && !isREPLAY && !ScreenshotManager.isCaptureProcess)
                    {
                        PaintCmdButton(g, cmdButton, true);
                    }
                    
                    
                    Canvas.resetTrans(g);
                    g.translate(0, cmYTopMenu);
                }
                paint321go(g);
                paintLyrics(g);
                EffectDance.me.UpdatePaintListEffect(g);


                // Mode 0 stacks one panel per scoreList entry down the right edge, 62 pixels after
                // the first row and 56 after each later row. imgRankr is indexed by position, so
                // it needs at least as many images as there are scoreList entries.
                switch (DanceMode)
                {
                    case 0:
                        int offsetX = 0;
                        int offsetY = 0;
                        for (int i = 0; i < scoreList.Count; i++)
                        {
                            PaintScores(g, Canvas.w - imgRankr[i].getWidth(), offsetY, scoreList[i], i, ref scoreList[i].scaleSize);
                            if (i == 0)
                            {
                                offsetY += 62;
                            }
                            else
                            {
                                offsetY += 56;
                            }

                        }
                        break;
                    case 1:
                        int couY = 0;
                        // Mode 1 draws one panel per couple, and idCouple holds two ids per team.
                        // Within team j, an entry with gender 2 fills vo and any other gender
                        // fills su. If a team lacks one of them, scoreList[0] or scoreList[1] is
                        // used instead. scaleSize is passed by ref so the panel can change it.
                        for (int j = 0; j < idCouple.Length / 2; j++)
                        {
                            ScorePlayer su = scoreList[0];
                            ScorePlayer vo = scoreList[1];
                            for (int i = 0; i < scoreList.Count; i++)
                            {
                                if (scoreList[i].TeamCouple == j)
                                {
                                    if (scoreList[i].gender != 2)
                                    {
                                        su = scoreList[i];
                                    }
                                    else
                                    {
                                        vo = scoreList[i];
                                    }
                                }
                            }
                            PaintCoupleScores(g, (Canvas.w - imgRankCr[j].w), couY, su, vo, j, ref su.scaleSize, ref vo.scaleSize);

                            if (j == 0)
                            {
                                couY += 114;
                            }
                            else
                            {
                                couY += 104;
                            }
                        }
                        break;
                }
                // The icon row is hidden while a screenshot is being captured, unless that capture
                // is being saved.
                if (!ScreenshotManager.isCaptureProcess || ScreenshotManager.isSaveScreenshot)
                {
                    g.drawImage(ResGame.imgChat[indexChat], 255, 5);
                    g.drawImage(ResGame.imgMSG[indexMSG], 330, 5);
                    g.drawImage(imgEmotIcon[indexIcon], 405, 5);
                    g.drawImage(imgCamera[indexCamera], 480, 5);
                    if (!isChangeButton)
                    {
                        g.drawImage(imgChangeType[indexChangeButton], 555, 5);
                    }
                    else
                    {
                        // In edit mode the change button switches between imgChangeType[0] and [1]
                        // once every 10 frames, and an edit prompt with scale controls is drawn
                        // below it.
                        tickButton = (tickButton + 1) % 10;
                        if (tickButton == 0)
                        {
                            if(swapImg == 0)
                            {
                                swapImg = 1;
                            }
                            else
                            {
                                swapImg = 0;
                            }
                        }
                        g.drawImage(imgChangeType[swapImg],  555, 5);
                        g.drawImageScale(ResGame.bg, Canvas.w / 2 - 170, 155, 340, 60);
                        Canvas.blueText25.drawColorString(g, MyTT.tuychinhphimbam, Canvas.w / 2, 172, 2);
                        g.drawImage(imgScaleEdit[0], Canvas.w / 2 - imgScaleEdit[0].w - 10, 80);
                        if (indexScaleUp == 1)
                        {
                            g.drawImage(imgScaleEdit[2], Canvas.w / 2 - imgScaleEdit[0].w + 27, 117, 3);
                        }
                        g.drawImage(imgScaleEdit[1], Canvas.w / 2 + 10, 80);
                    }
                    if (numMess > 0)
                    {
                        g.drawImage(ResGame.imgRedCircle, 319, 40);
                        Canvas.text16.drawColorString(g, numMess.ToString(), 335, 48, 2);
                    }
                    // The back icon appears only for spectators or during replay.
                    if (!Canvas.avatar.isPlay || isREPLAY)
                    {
                        g.drawImage(ResGame.imgBack[indexBack], 5f, 70);
                    }
                    g.drawImage(ResGame.imgMenuMusic[3], 10, 160);
                }
                g.drawImage(menuSong, 0, 0);
                // The progress bar is 136 pixels at 100 percent; for example, percentMusic 50
                // draws it 68 pixels wide.
                g.drawImageScale(imgPerCentMusic, 85, 39, (percentMusic * 136) / 100, 7);
                // offSetM, timeM and directM are passed by ref so the scrolling title keeps its
                // position between frames.
                ResGame.updateEffectString(g, Canvas.text21, "(" + dokho[indexDokho] + " )" + MyTT.baihat + ":  " + nameMusic, 12, 11 + cmYTopMenu, 0, 16777215, 16777215, ref offSetM, menuSong.w - 20, ref timeM, ref directM, 12, 11 + cmYTopMenu, menuSong.w - 20, 25, 0, 0);
                Canvas.resetTrans(g);
                Canvas.text21.drawColorString(g, bpmMusic + " Bpm", 12, 33 + cmYTopMenu);
            }
        }

        // The translation is reset and applied again here because the branches above can leave it
        // in different states.
        Canvas.resetTrans(g);
        g.translate(0, cmYTopMenu);
        paintMessageFromServer(g);
    }

    /// <summary>
    /// Returns true only in mode 1 when the local avatar is playing and the couple state is
    /// State_Invite. In that case it has drawn the invite icons, and the caller skips the normal
    /// gameplay layer.
    /// </summary>
    public bool paintInvite(MyGraphics g)
    {
        if (DanceMode != 1)
        {
            return false;
        }
        if (!Canvas.avatar.isPlay)
        {
            return false;
        }
        if (StateModeCouple == State_Invite)
        {
            for (int i = 0; i < listDancer.size(); i++)
            {
                Avatar av = (Avatar)listDancer.elementAt(i);
                // Icons are drawn only over other dancers of the opposite gender. Each one needs a
                // playerObj for the world position.
                if(av.ID != Canvas.avatar.ID && av.gender != Canvas.avatar.gender)
                {
                    int pY = 0;
                    if (av.gender != 2)
                    {
                        pY = 5;
                    }
                    // The anchor point is 40 units above the dancer, or 45 for a gender other than
                    // 2. It is projected to screen pixels, divided by ScaleGUI.scaleH to get GUI
                    // units, and flipped vertically because screen y counts up from the bottom.
                    Vector3 p = Camera.main.WorldToScreenPoint(av.playerObj.transform.position + (40 + pY) * Vector3.up);
                    // imgInviteDance[0] marks every possible partner while no invite is pending.
                    // imgInviteDance[1] marks only the dancer whose ID equals currentInviteID.
                    if (canInviteDance && currentInviteID == 0)
                    {
                        g.drawImage(imgInviteDance[0], (int)(p.x / ScaleGUI.scaleH), (int)(Canvas.h - p.y / ScaleGUI.scaleH), 3);
                    }
                    if (currentInviteID == av.ID)
                    {
                        g.drawImage(imgInviteDance[1], (int)(p.x / ScaleGUI.scaleH), (int)(Canvas.h - p.y / ScaleGUI.scaleH), 3);
                    }
                }
            }
            if (canInviteDance && currentInviteID == 0)
            {
                g.drawImage(imgInviteFriend, Canvas.w / 2, 80, 3);
            }

            return true;
        }
        return false;

    }
    
    /// <summary>
    /// Moves through the lyric lines in time with musik.audio.time and runs a slide animation.
    /// stepRunLyri 1 slides the line away, 2 slides the new line back, and 3 keeps it still. The
    /// text changes only at the bottom of the slide.
    /// </summary>
    private void paintLyrics(MyGraphics g)
    {
        if (lyric == null || musik == null)
        {
            return;
        }
        if (curLyric < lyric.lyricList.size())
        {
            partLyric lp = new partLyric();
            lp.s = float.Parse(lyric.timeStart.elementAt(curLyric).ToString());
            lp.e = float.Parse(lyric.timeEnd.elementAt(curLyric).ToString());
            lp.content = (string)lyric.lyricList.elementAt(curLyric);

            // A line is taken 0.4 seconds before its start time, so the slide-out can finish
            // before it is sung.
            if (musik.audio.time >= lp.s - 0.4f)
            {
                gettLyrics = lp;
                stepRunLyri = 1;
                curLyric++;
            }
        }
        else if (curLyric == lyric.lyricList.size())
        {

            partLyric lp = new partLyric();
            lp.e = float.Parse(lyric.timeEnd.elementAt(lyric.lyricList.size() - 1).ToString());
            lp.content = (string)lyric.lyricList.elementAt(lyric.lyricList.size() - 1);
            if (musik.audio.time >= lp.e)
            {
                lp.content = string.Empty;
                curLyric++;
            }
            gettLyrics = lp;
        }

        if (stepRunLyri == 1)
        {
            // The speed doubles each frame. Starting from 1, the offset goes 2, 6, 14, 30, 62,
            // 126; past 96 it stops at 96 and the stored line becomes the text. If no line has
            // been taken, the text becomes empty.
            vYLyric = vYLyric * 2;
            yLyric += vYLyric;
            if (yLyric > 96)
            {
                vYLyric = 96;
                yLyric = 96;

                if (gettLyrics != null)
                {
                    stepRunLyri = 2;
                    slyri = gettLyrics.content;
                    anChorTimeLyric = gettLyrics.e;
                }
                else
                {
                    slyri = string.Empty;
                    stepRunLyri = 3;
                }
            }
        }
        else if (stepRunLyri == 2)
        {
            // The speed halves each frame as the text slides back. Once it is within 2 pixels it
            // snaps to 0 and stays still.
            vYLyric = vYLyric / 2;
            yLyric -= vYLyric;
            if (yLyric < 2)
            {
                yLyric = 0;
                vYLyric = 1;
                stepRunLyri = 3;
            }
        }

        // When the current line's end time passes, the slide-out starts again. The anchor is moved
        // 500 seconds later so it does not trigger again on the next frame.
        if (musik.audio.time >= anChorTimeLyric)
        {
            anChorTimeLyric += 500;
            stepRunLyri = 1;
        }
        Canvas.blueText25.drawColorString(g, slyri, Canvas.w / 2, Canvas.h - 35 + (int)yLyric - cmYTopMenu, 2);
    }
    /// <summary>
    /// Draws the current countdown image only while isPaint321go is set. It is centred
    /// horizontally; in the couple invite phase it sits near the bottom, one and a half image
    /// heights up, and otherwise in the centre of the screen.
    /// </summary>
    private void paint321go(MyGraphics g)
    {
        if (isPaint321go)
        {
            if (DanceMode == 1 && StateModeCouple == State_Invite)
            {
                g.drawImage(img321go[indexKey321go], ScaleGUI.WIDTH / 2 - img321go[indexKey321go].getWidth() / 2
                    , ScaleGUI.HEIGHT - img321go[indexKey321go].getHeight() * 3 / 2);
            }
            else
            {
                g.drawImage(img321go[indexKey321go], ScaleGUI.WIDTH / 2 - img321go[indexKey321go].getWidth() / 2
                    , (ScaleGUI.HEIGHT) / 2 - img321go[indexKey321go].getHeight() / 2);
            }


        }
    }
    /// <summary>
    /// Draws a row of keys at (x, y). paintHelp skips the music time check and allows musik to be
    /// null; otherwise the row is drawn only while the music time is between minTime and maxTime.
    /// Keys before curPosKey are drawn as done and the rest as pending.
    /// </summary>
    public void paintKeyDance(MyGraphics g, int x, int y, sbyte[] keys, float minTime, float maxTime, bool paintHelp = false)
    {
        if (musik == null && !paintHelp)
        {
            return;
        }
        if (paintHelp || (musik.audio.time >= minTime && musik.audio.time <= maxTime))
        {

            switch (DanceMode)
            {
                case 2:
                // Modes 0 and 2 use 54-pixel slots centred in bg_Music. For example, a 400-pixel
                // background with 6 keys starts at (400 - 324) / 2 = 38. The focus frame is drawn
                // over slot curPosKey.
                case 0:

                    if (keys.Length != 0)
                    {
                        g.drawImage(bg_Music, x, y);
                    }
                    int offsetx = 0;

                    offsetx = (bg_Music.getWidth() - keys.Length * 54) / 2;
                    if (curPosKey < keys.Length)
                    {
                        g.drawImage(imgKeyFocus, x + offsetx + curPosKey * 54 - 3, y - 11);
                    }

                    for (int i = 0; i < curPosKey; i++)
                    {
                        int key = keys[i];
                        // One slot can show a special image instead of a key. The slot is cap_Pos,
                        // or the last slot when cap_Pos is -1. Done slots use cap_ID_Pass and
                        // pending slots use cap_ID; a value of -1 turns this off.
                        if (listAni != null && listAni[curAniPlayer].cap_ID_Pass != -1)
                        {
                            if (i == listAni[curAniPlayer].cap_Pos || (listAni[curAniPlayer].cap_Pos == -1 && i == keys.Length - 1))
                            {
                                GameData.paintImgCapcha(g, 0, listAni[curAniPlayer].cap_ID_Pass, x + offsetx + i * 54
                                    , y + 13, listAni[curAniPlayer].cap_Dir);
                                continue;
                            }
                        }
                        // Done keys 9 to 12 use their own keyImg0 image. The other done keys map
                        // to four keyImg1 images: 1, 5, 13 and 17 use index 0, and each later key
                        // in its group moves up one index. Done keys outside 1 to 20 are not
                        // drawn.
                        if (key > 8 && key < 13)
                        {
                            g.drawImage(keyImg0[key - 1], x + offsetx + i * 54, y + 13);
                        }
                        else
                        {
                            switch (key)
                            {
                                case 1:
                                case 5:
                                case 13:
                                case 17:
                                    g.drawImage(keyImg1[0], x + offsetx + i * 54, y + 13);
                                    break;
                                case 2:
                                case 6:
                                case 14:
                                case 18:
                                    g.drawImage(keyImg1[1], x + offsetx + i * 54, y + 13);
                                    break;
                                case 3:
                                case 7:
                                case 15:
                                case 19:
                                    g.drawImage(keyImg1[2], x + offsetx + i * 54, y + 13);
                                    break;
                                case 4:
                                case 8:
                                case 16:
                                case 20:
                                    g.drawImage(keyImg1[3], x + offsetx + i * 54, y + 13);
                                    break;
                            }
                        }
                    }

                    for (int i = curPosKey; i < keys.Length; i++)
                    {
                        int key = keys[i];
                        if (listAni != null && listAni[curAniPlayer].cap_ID != -1)
                        {
                            if (i == listAni[curAniPlayer].cap_Pos || (listAni[curAniPlayer].cap_Pos == -1 && i == keys.Length - 1))
                            {
                                GameData.paintImgCapcha(g, 0, listAni[curAniPlayer].cap_ID, x + offsetx + i * 54
                                    , y + 13, listAni[curAniPlayer].cap_Dir);
                                continue;
                            }
                        }
                        // Pending keys 1 to 12 use keyImg0[key - 1]. Keys 13 to 20 show
                        // keyImg0[key - 13] only at the current slot and the one after it, and the
                        // placeholder keyImg0[12] further ahead. For example, with curPosKey 2,
                        // key 15 at slot 3 shows keyImg0[2], and at slot 5 it shows the
                        // placeholder.
                        if (key > 0 && key < 13)
                        {
                            g.drawImage(keyImg0[key - 1], x + offsetx + i * 54, y + 13);
                        }
                        else if (key > 12 && key < 21)
                        {
                            if (i <= curPosKey + 1)
                            {
                                g.drawImage(keyImg0[key - 13], x + offsetx + i * 54, y + 13);
                            }
                            else
                            {
                                g.drawImage(keyImg0[12], x + offsetx + i * 54, y + 13);
                            }
                        }
                    }
                    break;
                case 1:
                    // Mode 1 stretches a three-part background around the screen centre. The
                    // half-width is keys.Length * 21 for 6 or more keys (8 keys give 168) and a
                    // fixed 126 for fewer. The left cap is drawn 20 pixels left of the stretched
                    // middle and the right cap at its right edge.
                    if (keys.Length != 0)
                    {
                        int offsetCXK = 0;
                        if (keys.Length >= 6)
                        {
                            offsetCXK = keys.Length * 42 / 2;
                        }
                        else
                        {
                            offsetCXK = 42 * 3;
                        }

                        g.drawImageScale(imgBgScale[1], Canvas.w / 2 - offsetCXK, y, offsetCXK * 2, 73);
                        g.drawImage(imgBgScale[0], Canvas.w / 2 - offsetCXK - 20, y);
                        g.drawImage(imgBgScale[2], Canvas.w / 2 + offsetCXK, y);

                    }
                    int offsetxx = 0;

                    // Couple slots are 42 pixels wide and centred in bg_MusicC. The special-image
                    // ids below have 50 added, so they pick from a separate range in
                    // GameData.paintImgCapcha than modes 0 and 2 do.
                    offsetxx = (bg_MusicC.getWidth() - keys.Length * 42) / 2;
                    if (curPosKey < keys.Length)
                    {
                        g.drawImage(imgKeyFocusC, x + offsetxx + curPosKey * 42 - 29.5f, y - 11);
                    }

                    for (int i = 0; i < curPosKey; i++)
                    {
                        int key = keys[i];
                        if (listAni != null && listAni[curAniPlayer].cap_ID_Pass != -1)
                        {
                            if (i == listAni[curAniPlayer].cap_Pos || (listAni[curAniPlayer].cap_Pos == -1 && i == keys.Length - 1))
                            {
                                GameData.paintImgCapcha(g, 0, listAni[curAniPlayer].cap_ID_Pass + 50, x + offsetxx + i * 42
                                    , y + 19, listAni[curAniPlayer].cap_Dir);
                                continue;
                            }
                        }
                        if (key > 8 && key < 13)
                        {
                            g.drawImage(keyImg2[key - 1], x + offsetxx + i * 42, y + 19);
                        }
                        else
                        {
                            switch (key)
                            {
                                case 1:
                                case 5:
                                case 13:
                                case 17:
                                    g.drawImage(keyImg3[0], x + offsetxx + i * 42, y + 19);
                                    break;
                                case 2:
                                case 6:
                                case 14:
                                case 18:
                                    g.drawImage(keyImg3[1], x + offsetxx + i * 42, y + 19);
                                    break;
                                case 3:
                                case 7:
                                case 15:
                                case 19:
                                    g.drawImage(keyImg3[2], x + offsetxx + i * 42, y + 19);
                                    break;
                                case 4:
                                case 8:
                                case 16:
                                case 20:
                                    g.drawImage(keyImg3[3], x + offsetxx + i * 42, y + 19);
                                    break;
                            }
                        }
                    }

                    for (int i = curPosKey; i < keys.Length; i++)
                    {
                        int key = keys[i];
                        if (listAni != null && listAni[curAniPlayer].cap_ID != -1)
                        {
                            if (i == listAni[curAniPlayer].cap_Pos || (listAni[curAniPlayer].cap_Pos == -1 && i == keys.Length - 1))
                            {
                                GameData.paintImgCapcha(g, 0, listAni[curAniPlayer].cap_ID + 50, x + offsetxx + i * 42
                                    , y + 19, listAni[curAniPlayer].cap_Dir);
                                continue;
                            }
                        }
                        if (key > 0 && key < 13)
                        {
                            g.drawImage(keyImg2[key - 1], x + offsetxx + i * 42, y + 19);
                        }
                        else if (key > 12 && key < 21)
                        {
                            if (i <= curPosKey + 1)
                            {
                                g.drawImage(keyImg2[key - 13], x + offsetxx + i * 42, y + 19);
                            }
                            else
                            {
                                g.drawImage(keyImg2[12], x + offsetxx + i * 42, y + 19);
                            }
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Draws the touch controls on top of the key bar. Style 1 draws nothing. Sizes are percentages
    /// from scaleBtnEdit[curScaleButton], and subtracting w * scale / 200 centres each image on its
    /// point. For example, a 100-pixel image at scale 120 is drawn 120 wide starting 60 pixels left
    /// of the point.
    /// </summary>
    public void PaintCmdButton(MyGraphics g, Command[] cm, bool paintEnter)
    {
        if (DanceStyle == 1)
        {
            return;
        }
        // New random offsets from -5 to 5 are chosen every fourth call, because the int
        // Random.Range upper bound of 6 is exclusive. They are used only in edit mode.
        tickRanButton = (tickRanButton + 1) % 4;
        if (tickRanButton == 0)
        {
            ranMoveX = UnityEngine.Random.Range(-5, 6);
            ranMoveY = UnityEngine.Random.Range(-5, 6);
            ranBtX = UnityEngine.Random.Range(-5, 6);
            ranBtY = UnityEngine.Random.Range(-5, 6);

        }
        // In edit mode only the move pad (in style 0) and the first enter button are drawn, both
        // shifted by the random offsets.
        if (isChangeButton)
        {
            if (DanceStyle == 0)
            {
                g.drawImageScale(bt_Move, x + ranMoveX - bt_Move.w * scaleBtnEdit[curScaleButton] / 200, y + ranMoveY - bt_Move.h * scaleBtnEdit[curScaleButton] / 200
                    , bt_Move.w * scaleBtnEdit[curScaleButton] / 100, bt_Move.h * scaleBtnEdit[curScaleButton] / 100);
            }
            if (paintEnter)
            {
                g.drawImageScale(bt_Enter[0], cmdButton[0].x + ranBtX - bt_Enter[0].w * scaleBtnEdit[curScaleButton] / 200, cmdButton[0].y + ranBtY - bt_Enter[0].w * scaleBtnEdit[curScaleButton] / 200
                , bt_Enter[0].w * scaleBtnEdit[curScaleButton] / 100, bt_Enter[0].h * scaleBtnEdit[curScaleButton] / 100);
            }

        }
        else
        {
            // Outside edit mode, style 0 draws the move pad and goes through every command slot;
            // other styles handle only slot 0. Slot 0 is the enter button, drawn with bt_Enter[1]
            // when indexCommand[0] is true and bt_Enter[0] otherwise. Later slots use bt_MoveKey[i
            // - 1] and are drawn only while their indexCommand flag is true.
            int buttonCount = 1;
            if (DanceStyle == 0)
            {
                buttonCount = cmdButton.Length;
                g.drawImageScale(bt_Move, x - bt_Move.w * scaleBtnEdit[curScaleButton] / 200, y - bt_Move.h * scaleBtnEdit[curScaleButton] / 200
                   , bt_Move.w * scaleBtnEdit[curScaleButton] / 100, bt_Move.h * scaleBtnEdit[curScaleButton] / 100);
            }
            for (int i = 0; i < buttonCount; i++)
            {
                if (i == 0 && paintEnter)
                {
                    if (indexCommand[i])
                    {
                        g.drawImageScale(bt_Enter[1], cmdButton[i].x - bt_Enter[1].w * scaleBtnEdit[curScaleButton] / 200, cmdButton[i].y - bt_Enter[1].h * scaleBtnEdit[curScaleButton] / 200
                                        , bt_Enter[1].w * scaleBtnEdit[curScaleButton] / 100, bt_Enter[1].h * scaleBtnEdit[curScaleButton] / 100);
                    }
                    else
                    {
                        g.drawImageScale(bt_Enter[0], cmdButton[i].x - bt_Enter[0].w * scaleBtnEdit[curScaleButton] / 200, cmdButton[i].y - bt_Enter[0].h * scaleBtnEdit[curScaleButton] / 200
                                    , bt_Enter[0].w * scaleBtnEdit[curScaleButton] / 100, bt_Enter[0].h * scaleBtnEdit[curScaleButton] / 100);
                    }
                }
                else if (i != 0)
                {
                    if (indexCommand[i])
                    {
                        g.drawImageScale(bt_MoveKey[i - 1], cmdButton[i].x - bt_MoveKey[i - 1].w * scaleBtnEdit[curScaleButton] / 200, cmdButton[i].y - bt_MoveKey[i - 1].h * scaleBtnEdit[curScaleButton] / 200
                            , bt_MoveKey[i - 1].w * scaleBtnEdit[curScaleButton] / 100, bt_MoveKey[i - 1].h * scaleBtnEdit[curScaleButton] / 100);
                    }
                }
            }
        }
    }

}
