using UnityEngine;
using Xunit;
using static TestGame;

// The create screen and login dialog drawn whole after their text fields, the character
// sent as typed (capitals, a girl as 2), the graphics levels the weather follows, and the chat
// line after a tap on the ground.
public class LoginSettingsTests
{
	public LoginSettingsTests()
	{
		boot();
		Canvas.avatar = new Avatar();
		Canvas.avatar.ID = 7;
	}

	[Fact]
	public void CreateScreen_DrawsItsRowsAfterTheFields_AndSendsTheTypedNameAndAGirlAs2()
	{
		CreateCharScr scr = CreateCharScr.gI();
		scr.isFailLoginTeam = true;
		scr.showGiftCode = false;
		Canvas.isPointerRelease = false;
		scr.show();
		Input.Type("Bob");
		frames(5);
		Assert.Contains(Engine.drawn, d => d.text == MyTT.gioitinh);
		Assert.Contains(Engine.drawn, d => d.text == MyTT.OK);
		Assert.Contains(Engine.drawn, d => d.text == MyTT.SaiMatKhauVuiLongDangNhapLai);
		Canvas.px = Canvas.w / 2;
		Canvas.py = 90 + 4 * 52 + 10;
		Canvas.isPointerRelease = true;
		scr.updateKey();
		listen();
		scr.doCreate();
		DataInputStream d = sent(-30)[0];
		Assert.Equal("Bob", d.readUTF());
		Assert.Equal(2, d.readByte());
		scr.isFailLoginTeam = false;
	}

	[Fact]
	public void LoginDialog_DrawsItsButtonsAfterTheFields()
	{
		Canvas.currentScreen = DownloadScr.gI();
		LoginPopup.gI().show();
		frames(2);
		Assert.Contains(Engine.drawn, d => d.text == MyTT.register);
		Assert.Contains(Engine.drawn, d => d.text == MyTT.ChoiNhanh);
		Canvas.currentPopup = null;
	}

	// The main weather's particle object (null while the weather is off).
	private static object weatherObject()
	{
		return typeof(WeatherEffect).GetField("obj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MyScreen.mainWeather);
	}

	[Fact]
	public void GraphicsLevels_TheMiddleKeepsTheMainWeather_TheLowestDropsIt()
	{
		Load.mapCurrent = 4;
		SettingPopup.realLevelGraphics = 3;
		Assert.Equal(MyTT.trungbinh, SettingPopup.gI().getValue(2));
		MyScreen.onWeather(0, 3, 50, 0, Vector3.one);
		MyScreen.updateWeather();
		Assert.NotNull(weatherObject());
		SettingPopup.realLevelGraphics = 1;
		MyScreen.updateWeather();
		Assert.Null(weatherObject());
		Assert.Equal(MyTT.ratthap, SettingPopup.gI().getValue(2));
		SettingPopup.gI().changeValue(2);
		Assert.Equal(2, SettingPopup.realLevelGraphics);
		SettingPopup.realLevelGraphics = 3;
		SettingPopup.save();
		MyScreen.mainWeather = null;
	}

	[Fact]
	public void AfterATapOnTheGround_ATypedChatLineIsSent()
	{
		GameScr.gI().show();
		MsgPopup.endNoWait();
		frames(60);
		listen();
		// A tap on the ground leaves the press flag set.
		Canvas.isPointerClick = true;
		Canvas.px = 640;
		Canvas.py = 400;
		Input.Type("hi");
		frames(4);
		Assert.True(ChatTextField.isShow);
		Input.PressKey(KeyCode.Return);
		frames(2);
		Assert.Equal("hi", sent(55)[0].readUTF());
	}
}
