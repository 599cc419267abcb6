using UnityEngine;

/// <summary>
/// Catching a pet through the camera: the pet found is shown, the player may turn, raise and
/// scale it, and the catch button sends GlobalService.catchPet; the server answers with the
/// result (onCatchPet: its text, and while the pet looks around, its lines).
/// </summary>
public class WebcamScr : BackScr
{
	public static WebcamScr me;

	public Pet pet;

	public int idPlayer;

	public short idInteract;

	public short action;

	public float angle;

	public float high;

	public float scaleValue = 1f;

	public string textCatch = string.Empty;

	public MyVector listText = new MyVector();

	public static WebcamScr gI()
	{
		if (me == null)
		{
			me = new WebcamScr();
		}
		return me;
	}

	public void loadWebcamPet(Pet pet, int idPlayer, short idInteract, short action)
	{
		this.pet = pet;
		this.idPlayer = idPlayer;
		this.idInteract = idInteract;
		this.action = action;
		angle = high = 0f;
		scaleValue = 1f;
		textCatch = string.Empty;
		listText.removeAllElements();
		keepLast();
		show();
	}

	public void onCatchPet(sbyte type, short action, short idPet, string text, short timeCG, short timeLook, MyVector listActionWaitMsg)
	{
		this.action = action;
		textCatch = text;
		listText = listActionWaitMsg;
	}

	public void changeHigh(float newHigh)
	{
		high = Mathf.Clamp(high - newHigh, -50f, 50f);
	}

	public void rotate(float angle)
	{
		this.angle = (this.angle + angle) % 360f;
	}

	public void scale(float newFOV)
	{
		scaleValue = Mathf.Clamp(scaleValue + newFOV / 100f, 0.3f, 3f);
	}

	public void updateRotateCamera(Vector2 delta)
	{
		rotate(delta.x);
		changeHigh(delta.y);
	}

	public override void updateKey()
	{
		if (tap(70) && pet != null && Canvas.isPoint(Canvas.w / 2 - 100, Canvas.h - 100, 200, 70))
		{
			GlobalService.gI().catchPet(idInteract, 0, ARManager.isLoadAR, angle);
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x101010, null);
		if (pet == null)
		{
			return;
		}
		Canvas.text32.drawString(g, pet.name, Canvas.w / 2, 60, 2);
		Canvas.normal21.drawString(g, textCatch, Canvas.w / 2, 110, 2);
		for (int i = 0; i < listText.size(); i++)
		{
			Canvas.normal21.drawString(g, (string)listText.elementAt(i), Canvas.w / 2, 140 + i * 26, 2);
		}
		Canvas.iPaint.paintButton(g, Canvas.w / 2, Canvas.h - 100, 0, MyTT.OK);
	}
}
