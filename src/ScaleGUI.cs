using UnityEngine;

/// <summary>
/// The GUI is laid out for a screen 720 units high; Main scales it by scaleH around (0, 0), so
/// WIDTH follows the screen's aspect. scaleX/scaleY turn screen pixels into GUI units.
/// </summary>
public class ScaleGUI
{
	public const float DESIGN_HEIGHT = 720f;

	public static float scaleH = 1f;

	public static void initScaleGUI()
	{
		scaleH = (Screen.height > 0) ? (Screen.height / DESIGN_HEIGHT) : 1f;
	}

	public static float WIDTH
	{
		get { return Screen.width / scaleH; }
	}

	public static float HEIGHT
	{
		get { return Screen.height / scaleH; }
	}

	public static float scaleX(float x)
	{
		return x / scaleH;
	}

	public static float scaleY(float y)
	{
		return y / scaleH;
	}
}
