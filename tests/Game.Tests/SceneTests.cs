using UnityEngine;
using Xunit;
using static TestGame;

// The scene scripts run through the engine stand-in's frame loop, as the player runs them.
public class SceneTests
{
	public SceneTests()
	{
		boot();
	}

	static T attach<T>(string name, params string[] children) where T : MonoBehaviour
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<MeshRenderer>();
		foreach (string c in children)
		{
			GameObject child = new GameObject(c);
			child.AddComponent<MeshRenderer>();
			child.transform.parent = obj.transform;
		}
		T script = obj.AddComponent<T>();
		Engine.Start();
		return script;
	}

	[Fact]
	public void RotateCarTurnsItsTransformEachFixedUpdate()
	{
		RotateCar car = attach<RotateCar>("car");
		frames(10);
		// Ten frames give 2 degrees of yaw.
		Assert.Equal(2f, car.transform.eulerAngles.y, 3);
		Object.Destroy(car.gameObject);
	}

	/// <summary>
	/// Returns how far the x offset moved at its next change, waiting at most 20 frames. It returns
	/// 0 if nothing changed.
	/// </summary>
	static float nextStep(Material m)
	{
		float before = m.GetTextureOffset("_MainTex").x;
		for (int i = 0; i < 20 && m.GetTextureOffset("_MainTex").x == before; i++)
		{
			frames(1);
		}
		return m.GetTextureOffset("_MainTex").x - before;
	}

	[Fact]
	public void LedLightScrollsTwiceAsFastInShowTime()
	{
		LedLight led = attach<LedLight>("led", "led_01", "led_02");
		Material m1 = led.transform.FindChild("led_01").renderer.material;
		DanceScr.isShowTime = false;
		frames(60);
		// Sixty frames first let the scroll settle. A normal step is 0.0625, and led_02 holds the
		// negated offset.
		Assert.Equal(0.0625f, nextStep(m1), 3);
		Assert.Equal(-m1.GetTextureOffset("_MainTex").x, led.transform.FindChild("led_02").renderer.material.GetTextureOffset("_MainTex").x, 3);
		DanceScr.isShowTime = true;
		// One frame and one step are spent after the switch, so the measured step lies wholly in
		// show time, where it doubles to 0.125.
		frames(1);
		nextStep(m1);
		Assert.Equal(0.125f, nextStep(m1), 3);
		DanceScr.isShowTime = false;
		Object.Destroy(led.gameObject);
	}

	[Fact]
	public void LightLedVMapWrapsAfterAHundredFrames()
	{
		LightLedVMap light = attach<LightLedVMap>("vmap");
		frames(50);
		// Fifty frames give 0.5, so 0.01 per frame; after 101 frames the offset has wrapped back
		// near 0.
		Assert.Equal(0.5f, light.renderer.material.GetTextureOffset("_MainTex").x, 2);
		frames(51);
		Assert.True(light.renderer.material.GetTextureOffset("_MainTex").x < 0.05f);
		Object.Destroy(light.gameObject);
	}

	[Fact]
	public void LookAtCameraCopiesOnlyTheCameraYaw()
	{
		GameObject cam = new GameObject("cam");
		Camera camera = cam.AddComponent<Camera>();
		cam.transform.eulerAngles = new Vector3(30f, 45f, 10f);
		LookAtCamera look = attach<LookAtCamera>("board");
		look.setInfo(camera, true);
		frames(1);
		// With true, only the camera's y angle of 45 is copied; with false, the x angle of 30
		// shows as well.
		Assert.Equal(new Vector3(0f, 45f, 0f), look.transform.eulerAngles);
		look.setInfo(camera, false);
		frames(1);
		Assert.Equal(30f, look.transform.eulerAngles.x, 3);
		Object.Destroy(look.gameObject);
		Object.Destroy(cam);
	}

	[Fact]
	public void ChangeColorScriptFollowsItsTargetAndFadesToTheTargetColour()
	{
		ChangeColorScript script = attach<ChangeColorScript>("circle", "tint");
		GameObject target = new GameObject("target");
		target.transform.position = new Vector3(3f, 5f, 4f);
		script.target = target.transform;
		script.colorTarget = script.co2;
		// After 200 frames the circle sits on the target's x and z at height 0.1. The child's
		// _TintColor is then within 0.02 of co2 in red and blue.
		frames(200);
		Assert.Equal(new Vector3(3f, 0.1f, 4f), script.transform.position);
		Color c = script.transform.GetChild(0).renderer.material.GetColor("_TintColor");
		Assert.True(Mathf.Abs(c.r - script.co2.r) < 0.02f && Mathf.Abs(c.b - script.co2.b) < 0.02f);
		Object.Destroy(script.gameObject);
		Object.Destroy(target);
	}

	[Fact]
	public void PaintTextureTapPaintsACopyOfTheTexture()
	{
		GameObject board = new GameObject("board");
		Texture2D shared = new Texture2D(256, 256);
		board.AddComponent<MeshRenderer>().material.mainTexture = shared;
		paintTexture paint = board.AddComponent<paintTexture>();
		Engine.Start();
		Input.Tap(640f, 360f);
		frames(2);
		Texture2D painted = (Texture2D)board.renderer.material.mainTexture;
		// The tap must paint pixel (128,128) of a new texture and leave the shared texture
		// unchanged.
		Assert.NotSame(shared, painted);
		Assert.Equal(paint.getColor(0x9F7A2B), painted.GetPixels(128, 128, 1, 1)[0]);
		Assert.NotEqual(paint.getColor(0x9F7A2B), shared.GetPixels(128, 128, 1, 1)[0]);
		Object.Destroy(board);
	}
}
