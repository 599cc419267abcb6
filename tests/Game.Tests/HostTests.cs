using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The host's part (Unity's scene and assets, the phone): jobs that the player's scene, the blank
// assets and the Android stand-in carry, through the first commit's own code.
public class HostTests : IDisposable
{
	static readonly Type[] managers = { typeof(ScreenshotManager), typeof(VServManager), typeof(VideoManager), typeof(ParticleManager) };

	// The managers the player's scene holds, each on an object of its name, for this class only.
	public HostTests()
	{
		boot();
		foreach (Type t in managers)
		{
			new GameObject(t.Name).AddComponent(t);
		}
		Engine.Start();
	}

	public void Dispose()
	{
		foreach (Type t in managers)
		{
			UnityEngine.Object.Destroy(GameObject.Find(t.Name));
		}
		frames(1);
	}

	[Fact]
	public void TheSelfieButtonTakesAPictureAndTheScreenComesBack()
	{
		MyScreen was = Canvas.currentScreen;
		SeftfieScr.gI().show();
		Canvas.clearDelay();
		Input.Tap(640, 640);
		frames(3);
		Assert.True(ScreenshotManager.isSaveScreenshot);
		Assert.Equal(Screen.width, ScreenshotManager.currentScreenShot.texture.width);
		frames(200);
		Assert.False(ScreenshotManager.isCapturing());
		Assert.Contains(Engine.drawn, c => c.text == "Selfie");
		Canvas.currentScreen = was;
	}

	// The park chat log (55) lists the lines on its tab.
	[Fact]
	public void TheParkChatLogListsTheLines()
	{
		MyScreen was = Canvas.currentScreen;
		Canvas.currentScreen = GameScr.gI();
		Avatar carol = new Avatar { ID = 3, name = "carol" };
		Load.listPlayer.addElement(carol);
		on(55, w => { w.writeInt(3); w.writeUTF("hey from carol"); w.writeUTF(string.Empty); });
		on(55, w => { w.writeInt(3); w.writeUTF("and again"); w.writeUTF(string.Empty); });
		frames(1);
		Assert.Contains(Engine.drawn, d => d.text == "carol: hey from carol");
		Assert.Contains(Engine.drawn, d => d.text == "carol: and again");
		Load.listPlayer.removeElement(carol);
		Canvas.currentScreen = was;
	}

	// On the phone, the quest ad (-67 12) is asked of the ads SDK, which has no fill: its callback
	// reaches VServManager by its object's name, and the server hears of the failed cache.
	[Fact]
	public void AQuestAdOnThePhoneEndsInNoFill()
	{
		Application.platform = RuntimePlatform.Android;
		VServManager.resetRetryCachaAds();
		listen();
		on(-67, w => w.writeByte(12));
		DataInputStream r = sent(-67).Single();
		Assert.Equal(MyScreen.TYPE_INTERTITIAL_QUEST, r.readByte());
		Assert.Equal(MyScreen.DIDFAILTOCACHE_ADMOB, r.readByte());
		Assert.False(VServManager.isCacheAds);
		VServManager.resetRetryCachaAds();
	}
}
