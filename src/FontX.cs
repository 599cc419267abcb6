using UnityEngine;

/// <summary>
/// A game font: a Unity font from Resources/Font drawn with GUI.Label. Type 1 draws color2 as a
/// one-unit shadow under color1 when the two differ; type 0 draws plain text.
/// Text anchors: 0 left, 1 right, 2 centred on x; y is the top of the line.
/// </summary>
public class FontX
{
	public const int LEFT = 0;
	public const int RIGHT = 1;
	public const int CENTER = 2;

	public int type;

	public int color1;

	public int color2;

	protected GUIStyle style;

	protected FontX(int type, string name, int size, int color1, int color2)
	{
		this.type = type;
		this.color1 = color1;
		this.color2 = color2;
		style = new GUIStyle();
		style.font = Resources.Load<Font>("Font/" + name);
		style.fontSize = size;
		style.wordWrap = false;
	}

	public void drawString(MyGraphics g, string text, int x, int y, int anchor)
	{
		draw(g, text, x, y, anchor, color1, color2);
	}

	protected void draw(MyGraphics g, string text, int x, int y, int anchor, int c1, int c2)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		Vector2 size = style.CalcSize(new GUIContent(text));
		float left = x;
		if (anchor == RIGHT)
		{
			left -= size.x;
		}
		else if (anchor == CENTER)
		{
			left -= size.x / 2f;
		}
		if (type == 1 && c2 != c1)
		{
			style.normal.textColor = MyGraphics.toColor(c2);
			g.drawText(text, left + 1f, y + 1, size.x, size.y, style);
		}
		style.normal.textColor = MyGraphics.toColor(c1);
		g.drawText(text, left, y, size.x, size.y, style);
	}

	public int getHeight()
	{
		return (int)style.CalcSize(new GUIContent("Ag")).y;
	}

	/// <summary>
	/// Java's String.split on a literal separator; empty pieces are kept.
	/// </summary>
	public string[] splitString(string text, string separator)
	{
		return text.Split(new string[] { separator }, System.StringSplitOptions.None);
	}
}
