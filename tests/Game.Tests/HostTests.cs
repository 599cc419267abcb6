using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The host's part (Unity's scene and assets, the phone): jobs that the player's scene, the blank
// assets and the Android stand-in carry, through the game's own code.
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

	// Two fingers move the park camera (Main.checkTouch, the phone's way): both up lower it, one up
	// and one down turn it round the avatar, a pinch widens the view (from 30 to past its soft
	// limit of 35).
	[Fact]
	public void TwoFingersLowerTurnAndZoomTheParkCamera()
	{
		Canvas.avatar = new Avatar();
		Canvas.avatar.createBody();
		Canvas.currentScreen = GameScr.gI();
		// A dance round's test may leave the controller off (the round turns it off).
		Main.myCamera.enabled = true;
		Main.myCamera.canRotateCamera = true;
		Main.myCamera.setCamera(CameraPlayer.Type_Map);
		Transform cam = Camera.main.transform;
		Vector3 was = cam.position;
		move(500, 500, 700, 500, 500, 300, 700, 300);
		Assert.True(cam.position.y < was.y - 50);
		was = cam.position;
		move(500, 400, 700, 400, 500, 250, 700, 550);
		Assert.Equal(was.y, cam.position.y, 2);
		Assert.True(Vector3.Distance(was, cam.position) > 10);
		move(400, 400, 800, 400, 580, 400, 620, 400);
		Assert.True(Camera.main.fieldOfView > 35);
		Canvas.avatar.removeModel();
	}

	static void move(float x1, float y1, float x2, float y2, float tx1, float ty1, float tx2, float ty2)
	{
		Input.Move2(new[] { new Vector2(x1, y1), new Vector2(x2, y2) }, new[] { new Vector2(tx1, ty1), new Vector2(tx2, ty2) }, 10);
		frames(13);
	}
}
