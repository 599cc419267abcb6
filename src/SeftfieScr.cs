using UnityEngine;

/// <summary>
/// Selfie mode: the camera turns to the selfie view around the avatar, drags turn it, a button
/// takes the picture, back returns to the screen it came from. listEffect holds effect objects
/// shown meanwhile; ClearAllEffect removes them.
/// </summary>
public class SeftfieScr : BackScr
{
	public static SeftfieScr me;

	public static bool isSeftfie;

	public short action = -1;

	public MyVector listEffect = new MyVector();

	public static SeftfieScr gI()
	{
		if (me == null)
		{
			me = new SeftfieScr();
		}
		return me;
	}

	public void startSeftfie()
	{
		keepLast();
		show();
		isSeftfie = true;
		if (Main.myCamera != null)
		{
			Main.myCamera.setCamera(CameraPlayer.Type_Seftfie);
		}
	}

	/// <summary>A selfie action of the own avatar opens the mode with that action.</summary>
	public void openSelfie(short action)
	{
		this.action = action;
		startSeftfie();
	}

	public void ClearAllEffect()
	{
		for (int i = 0; i < listEffect.size(); i++)
		{
			Object.Destroy((GameObject)listEffect.elementAt(i));
		}
		listEffect.removeAllElements();
		action = -1;
	}

	public void updateRotateAround(float angle)
	{
		if (Canvas.avatar != null && Canvas.avatar.transform != null)
		{
			Camera.main.transform.RotateAround(Canvas.avatar.transform.position, Vector3.up, angle);
		}
	}

	public void updateRotateCamera(Vector2 delta)
	{
		updateRotateAround(delta.x);
	}

	public override void back()
	{
		if (Main.myCamera != null)
		{
			Main.myCamera.setCamera(CameraPlayer.Type_Map);
		}
		base.back();
	}

	public override void update()
	{
		Canvas.load.update();
	}

	public override void updateKey()
	{
		if (!tapBack(70) && Canvas.isPointerRelease && Canvas.isPoint(Canvas.w / 2 - 60, Canvas.h - 130, 120, 120))
		{
			Canvas.isPointerRelease = false;
			ScreenshotManager.captureScreenshot();
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, -1, null);
		Canvas.iPaint.paintButton(g, Canvas.w / 2, Canvas.h - 110, 0, "Selfie");
	}
}
