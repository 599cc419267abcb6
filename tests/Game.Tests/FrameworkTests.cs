/*
 * Tests of how the framework routes input and draws, run through Canvas's static state and not
 * through any one game screen. The constructor puts Canvas back to a quiet state, and the small
 * KeyDialog and KeyScr classes count the calls they receive, so each test can see which layer got
 * a key or an update. paint() and tap() copy what Main does each frame: paint() records the draw
 * calls, and the tests then find a button's rectangle among them and tap its centre. Other tests
 * cover RMS records, timed popups and weather, and the reading of server messages.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// Screens, popups, keys, drawing and RMS, driven through Canvas, Main and MyTT.
public class FrameworkTests
{
	/// <summary>
	/// Counts its perform calls, so a test can tell whether a popup's command fired or was held
	/// back.
	/// </summary>
	private class Counter : IAction
	{
		public int n;

		public void perform()
		{
			n++;
		}
	}

	/// <summary>
	/// A dialog that only counts the keyPress and updateKey calls it receives, so a test can see
	/// whether input stopped at a layer above it.
	/// </summary>
	private class KeyDialog : Dialog
	{
		public int keys;

		public int updates;

		public override void keyPress(int keyCode)
		{
			keys++;
		}

		public override void updateKey()
		{
			updates++;
		}
	}

	/// <summary>
	/// A screen that counts its updateKey calls and keeps the last line the chat sent to it through
	/// IChatable.
	/// </summary>
	private class KeyScr : MyScreen, IChatable
	{
		public int updates;

		public string chat;

		public override void updateKey()
		{
			updates++;
		}

		void IChatable.onChatFromMe(string text)
		{
			chat = text;
		}
	}

	/// <summary>
	/// Every test starts on DownloadScr with no delay, no wifi icon, no first-launch help and no
	/// pointer flags left set, so that state left by another test can't steer the input.
	/// </summary>
	public FrameworkTests()
	{
		boot();
		Canvas.currentScreen = DownloadScr.gI();
		Canvas.isDelay = false;
		Canvas.needPaintWifi = false;
		HelpScr.isHelpBegin = false;
		Canvas.isPointerClick = Canvas.isPointerRelease = false;
	}

	// MyTT.init and the language picker ask for the server list, whose failure would connect:
	// the test drops the request.
	private static void dropServerList()
	{
		((System.Collections.IList)typeof(Net).GetField("requests", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
	}

	/// <summary>
	/// Gives the first recorded draw with that texture. Where a later draw of the same texture
	/// matters, as the chat's button drawn over a popup's, the tests use FindLast.
	/// </summary>
	private static DrawCall drawn(string texture)
	{
		return Engine.drawn.Find((DrawCall d) => d.texture == texture);
	}

	/// <summary>
	/// Each character goes straight to Canvas.onKeyPressed as its key code, so neither Main nor
	/// Input takes part.
	/// </summary>
	private static void keys(string s)
	{
		foreach (char c in s)
		{
			Canvas.onKeyPressed(c);
		}
	}

	// One OnGUI repaint of Canvas as Main does it, unscaled.
	private static void paint()
	{
		// Only this repaint's calls must be in the list, because tests look up button rectangles
		// by texture in it.
		Engine.drawn.Clear();
		Event.current = new Event(EventType.Repaint);
		GUI.matrix = Matrix4x4.identity;
		Canvas.me.paint(Main.g);
		// The graphics state is reset and the event cleared, so nothing drawn later in the test
		// runs as if inside this repaint.
		Main.g.reset();
		Event.current = null;
	}

	// A press and a release at (x, y) in GUI units, each followed by Canvas.updateKey.
	private static void tap(float x, float y)
	{
		// The press and the release each get their own updateKey pass, because code that reacts to
		// the press and code that reacts to the release read the pointer flags on separate passes.
		Canvas.pointerPressed((int)x, (int)y);
		Canvas.me.updateKey();
		Canvas.pointerReleased((int)x, (int)y);
		Canvas.me.updateKey();
	}

	/// <summary>
	/// The order is chat, popup, dialog, screen. With the chat open, the popup's OK doesn't run on
	/// the first -5; that key sends the typed "debug", which flips the phone log and closes the
	/// chat. The second -5 reaches the popup. An open dialog takes "x" and no chat opens, and once
	/// the dialog closes, "y" on GameScr lands in the chat line.
	/// </summary>
	[Fact]
	public void KeysGoToChatThenPopupThenDialogThenScreen()
	{
		Canvas.currentScreen = GameScr.gI();
		Counter ok = new Counter();
		bool debug = Out.showPhoneLog;
		keys("@");
		Assert.True(ChatTextField.isShow);
		InfoPopup.gI().start("?", new Command("OK", ok));
		keys("debug");
		Canvas.onKeyPressed(-5);
		Assert.False(ChatTextField.isShow);
		Assert.NotEqual(debug, Out.showPhoneLog);
		Assert.Equal(0, ok.n);
		Canvas.onKeyPressed(-5);
		Assert.Equal(1, ok.n);
		InfoPopup.end();
		KeyDialog dlg = new KeyDialog();
		dlg.show();
		keys("x");
		Assert.Equal(1, dlg.keys);
		Assert.False(ChatTextField.isShow);
		dlg.close();
		keys("y");
		Assert.Equal("y", ChatTextField.gI().tfChat.getText());
		// Out.showPhoneLog is static, so it is put back for later tests.
		Out.showPhoneLog = debug;
	}

	/// <summary>
	/// The same debug command typed through Input: the backspace removes the stray "h", and eight
	/// frames let Main feed the keys and the Return into Canvas.
	/// </summary>
	[Fact]
	public void TypedKeysReachTheChatLineThroughMainAndEnterSendsIt()
	{
		bool debug = Out.showPhoneLog;
		ChatTextField.gI().showTF();
		Input.Type("@debuh");
		Input.PressKey(KeyCode.Backspace);
		Input.Type("g");
		Input.PressKey(KeyCode.Return);
		frames(8);
		Assert.False(ChatTextField.isShow);
		Assert.NotEqual(debug, Out.showPhoneLog);
		Out.showPhoneLog = debug;
	}

	/// <summary>
	/// An InfoPopup takes updateKey from both the dialog and the screen. After the AutoHidePopup is
	/// started the dialog updates again, and the screen only updates once the dialog sets
	/// canUpdateKeyScreen.
	/// </summary>
	[Fact]
	public void UpdateKeyGoesToChatOrPopupElseToAutoHidePopupDialogAndScreen()
	{
		KeyScr scr = new KeyScr();
		Canvas.currentScreen = scr;
		KeyDialog dlg = new KeyDialog();
		dlg.show();
		InfoPopup.gI().start("?", new Command("OK", new Counter()));
		Canvas.me.updateKey();
		Assert.Equal(0, dlg.updates + scr.updates);
		AutoHidePopup.gI().start(-1, -1, "note", "OK", 5f);
		Canvas.me.updateKey();
		Assert.Equal(1, dlg.updates);
		Assert.Equal(0, scr.updates);
		dlg.canUpdateKeyScreen = true;
		Canvas.me.updateKey();
		Assert.Equal(1, scr.updates);
	}

	[Fact]
	public void ChatButtonSendsToTheScreenAndATapElsewhereClosesTheChat()
	{
		KeyScr scr = new KeyScr();
		Canvas.currentScreen = scr;
		Counter ok = new Counter();
		InfoPopup.gI().start("?", new Command("OK", ok));
		ChatTextField.gI().showTF();
		keys("hi");
		paint();
		// The chat's send button is drawn after the popup's button, so the last draw with that
		// texture is the chat's.
		DrawCall b = Engine.drawn.FindLast((DrawCall d) => d.texture == "hd/ResImg/Source/bt_Normal_0");
		tap(b.x + b.width / 2, b.y + b.height / 2);
		Assert.Equal("hi", scr.chat);
		Assert.False(ChatTextField.isShow);
		// A tap on the popup's button while the chat is open only closes the chat.
		paint();
		b = drawn("hd/ResImg/Source/bt_Normal_0");
		ChatTextField.gI().showTF();
		tap(b.x + b.width / 2, b.y + b.height / 2);
		Assert.False(ChatTextField.isShow);
		Assert.Equal(0, ok.n);
	}

	/// <summary>
	/// At 720 the scale s is 1 and at 1440 it is 2, so at 1440 the 64-unit wifi icon must be drawn
	/// 128 pixels wide, and its corner and the tap spot are doubled the same way.
	/// </summary>
	[Theory]
	[InlineData(720)]
	[InlineData(1440)]
	public void DrawingAndTapsFollowTheGuiScale(int height)
	{
		Screen.SetResolution(height * 16 / 9, height, true);
		ScaleGUI.initScaleGUI();
		float s = height / 720f;
		try
		{
			Counter ok = new Counter();
			InfoPopup.gI().start("?", new Command("OK", ok));
			Canvas.needPaintWifi = true;
			ResGame.timeWifiLoading = 360;
			frames(1);
			// Anchor 3: the icon's centre at (w - 40, h - 40).
			DrawCall wifi = drawn("hd/ResImg/Home/imgWifi");
			// A 64-unit icon centred 40 units in from the edge has its corner 40 + 32 = 72 units
			// in.
			Assert.Equal((Canvas.w - 40 - 32) * s, wifi.x, 1);
			Assert.Equal((Canvas.h - 40 - 32) * s, wifi.y, 1);
			Assert.Equal(64 * s, wifi.width, 1);
			DrawCall b = drawn("hd/ResImg/Source/bt_Normal_0");
			Input.Tap(b.x + b.width / 2, b.y + b.height / 2);
			frames(2);
			Assert.Equal(1, ok.n);
		}
		finally
		{
			// Resolution and scale are static, so they are put back even when an assertion fails.
			Screen.SetResolution(1280, 720, true);
			ScaleGUI.initScaleGUI();
		}
	}

	/// <summary>
	/// With every record gone, MyTT.init takes this for a first launch and shows the language
	/// picker. Key 1 picks the first language, index 0, and that choice is written to the
	/// A3Dlanguage file. Init is then run again with curLange cleared, and it must read 0 back and
	/// start the game without asking again.
	/// </summary>
	[Fact]
	public void LanguageChosenAtFirstLaunchIsReadBackByMyTTInit()
	{
		RMS.deleteAll();
		MyTT.init();
		Assert.Same(SelectLangePopup.gI(), Canvas.currentPopup);
		Input.PressKey(KeyCode.Alpha1);
		frames(1);
		dropServerList();
		loopback();
		frames(1);
		Assert.True(File.Exists(Path.Combine(dataPath, "RMS", "A3Dlanguage")));
		MyTT.curLange = -1;
		MyTT.init();
		dropServerList();
		Assert.Equal(0, MyTT.curLange);
		Assert.True(MyTT.isStartGame);
	}

	[Fact]
	public void RecordsWrittenByFixedUpdateAreReadBackFromTheirFile()
	{
		// saveSubIMEI doesn't write the file at once; the file exists only after a frame has run.
		Canvas.subIMEI = "1234567890";
		Canvas.saveSubIMEI();
		frames(1);
		Assert.True(File.Exists(Path.Combine(dataPath, "RMS", "A3DsubIMEI")));
		// The in-memory copy is emptied so that getSubIMEI has to read the value from the record.
		Canvas.subIMEI = string.Empty;
		Assert.Equal("1234567890", Canvas.getSubIMEI());
	}

	/// <summary>
	/// The four cases cover a record already flushed to disk and one still pending, and clearing
	/// that one key or clearing everything. A3DsubIMEI goes in all four, and deviceID stays only
	/// when one key was named.
	/// </summary>
	[Theory]
	[InlineData("@clearrmsA3DsubIMEI", true, true)]
	[InlineData("@clearrmsA3DsubIMEI", false, true)]
	[InlineData("@clearrms", true, false)]
	[InlineData("@clearrms", false, false)]
	public void ClearRmsTypedInChatDeletesOneRecordOrAll(string command, bool written, bool othersKept)
	{
		RMS.saveRMSString("deviceID", "dev");
		Canvas.subIMEI = "1234567890";
		Canvas.saveSubIMEI();
		if (written)
		{
			RMS.update();
		}
		Canvas.currentScreen = GameScr.gI();
		keys(command);
		Canvas.onKeyPressed(-5);
		RMS.update();
		Assert.Null(RMS.loadRMS("A3DsubIMEI"));
		Assert.Equal(othersKept ? "dev" : null, RMS.loadRMSString("deviceID"));
	}

	[Fact]
	public void ServerNoticeHidesItselfAfterFiveSecondsOrOnItsButton()
	{
		// A server notice (-10) with its text and a byte, after which the popup must stay for 240
		// frames and be gone 15 frames later.
		on(-10, (DataOutputStream d) => { d.writeUTF("note"); d.writeByte(3); });
		Assert.Same(AutoHidePopup.me, Canvas.currentPopup);
		frames(240);
		Assert.Same(AutoHidePopup.me, Canvas.currentPopup);
		frames(15);
		Assert.Null(Canvas.currentPopup);
		// The second notice is closed early by a tap on its button.
		on(-10, (DataOutputStream d) => { d.writeUTF("note"); d.writeByte(3); });
		paint();
		DrawCall b = drawn("hd/ResImg/Source/bt_Normal_0");
		tap(b.x + b.width / 2, b.y + b.height / 2);
		Assert.Null(Canvas.currentPopup);
	}

	[Fact]
	public void NpcQuestionFieldsTakeKeysUpToTheirSizeAndTapsMoveTheFocus()
	{
		// A question (-75) with two text fields, "Name" holding 3 characters and "Age" holding 5.
		on(-75, (DataOutputStream d) =>
		{
			d.writeInt(7);
			d.writeByte(1);
			d.writeUTF("Who?");
			d.writeByte(2);
			d.writeUTF("Name");
			d.writeByte(3);
			d.writeUTF("Age");
			d.writeByte(5);
		});
		Assert.Same(TextFieldPopup.me, Canvas.currentPopup);
		// Only "abc" of the six keys fits in the first field.
		keys("abcdef");
		paint();
		DrawCall first = Engine.drawn.Find((DrawCall c) => c.text == "abc");
		Assert.NotNull(first);
		// The last field background drawn is the second field's, and a tap inside it moves the
		// focus there, so the seven digits are cut to "12345".
		DrawCall second = Engine.drawn.FindLast((DrawCall c) => c.texture == "hd/Other/tfCenter");
		tap(second.x + 5, second.y + 5);
		keys("1234567");
		paint();
		Assert.Contains(Engine.drawn, (DrawCall c) => c.text == "12345");
		Canvas.onKeyPressed(-5);
		Assert.Null(Canvas.currentPopup);
	}

	[Fact]
	public void JoiningAMapFadesOutBeforeItWaitsForTheServer()
	{
		// The fade popup is still up after 10 frames and gives way to the waiting MsgPopup by
		// frame 18. endNoWait takes it down for later tests.
		GameScr.gI().doJoin("mapsv7");
		Assert.Same(FadeInOutScr.me, Canvas.currentPopup);
		frames(10);
		Assert.Same(FadeInOutScr.me, Canvas.currentPopup);
		frames(8);
		Assert.Same(MsgPopup.me, Canvas.currentPopup);
		MsgPopup.endNoWait();
	}

	/// <summary>
	/// The three bytes are not a valid image, yet both the full captcha and the copy asked for by
	/// the second argument exist, and that copy is 40 wide.
	/// </summary>
	[Fact]
	public void CaptchaBytesThatDoNotDecodeStillGiveAnImageAndItsSmallCopy()
	{
		on(-83, (DataOutputStream d) =>
		{
			d.writeByte(2);
			d.writeByte(1);
			d.writeByte(0);
			d.writeByte(3);
			d.writeInt(3);
			d.writeByte(1);
			d.writeByte(2);
			d.writeByte(3);
		});
		Assert.NotNull(GameData.getImgCapcha(0, 3));
		Assert.Equal(40, GameData.getImgCapcha(0, 53).w);
	}

	[Fact]
	public void TimedWeatherEndsAfterItsSecondsCountedFromTheLastTimeItWasSent()
	{
		MyScreen.clearWeather();
		Action<DataOutputStream> snow = (DataOutputStream d) =>
		{
			d.writeByte(1);
			d.writeShort(3);
			d.writeShort(10);
			d.writeShort(1);
		};
		// The second send, 40 frames after the first, starts the count again: the weather is still
		// there 80 frames after the first send and gone 55 frames after the second.
		on(-46, snow);
		frames(40);
		on(-46, snow);
		Assert.Equal(1, MyScreen.listWeather.size());
		frames(40);
		Assert.Equal(1, MyScreen.listWeather.size());
		frames(15);
		Assert.Equal(0, MyScreen.listWeather.size());
	}

	/// <summary>
	/// 1234567 is drawn with dots between thousands, and its text height must be at least 20.
	/// </summary>
	[Fact]
	public void MoneyPanelTextIsDrawnInAFontOfReadableSize()
	{
		KeyScr scr = new KeyScr();
		scr.isPaintMoney = true;
		Canvas.currentScreen = scr;
		Canvas.avatar = new Avatar();
		Canvas.avatar.money1 = 1234567;
		try
		{
			paint();
		}
		finally
		{
			// Canvas.avatar is static and is cleared even when paint throws.
			Canvas.avatar = null;
		}
		DrawCall money = Engine.drawn.Find((DrawCall d) => d.text == "1.234.567");
		Assert.True(money.height >= 20, money.ToString());
	}
}
