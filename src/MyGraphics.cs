using UnityEngine;

/// <summary>
/// J2ME Graphics over Unity's immediate GUI: a translation and a clip rectangle (both in GUI
/// units) applied to every image, rectangle and text drawn during OnGUI.
/// Image anchors are J2ME's: HCENTER 1, VCENTER 2, LEFT 4, RIGHT 8, TOP 16, BOTTOM 32; 0 is the
/// top left corner and 3 the centre.
/// </summary>
public class MyGraphics
{
	public const int HCENTER = 1;
	public const int VCENTER = 2;
	public const int RIGHT = 8;
	public const int BOTTOM = 32;

	private float tx;

	private float ty;

	// Absolute (translation applied); null means the whole screen.
	private Rect? clip;

	private Color color = Color.black;

	public void translate(float x, float y)
	{
		tx += x;
		ty += y;
	}

	public float getTranslateX()
	{
		return tx;
	}

	public float getTranslateY()
	{
		return ty;
	}

	/// <summary>
	/// Like J2ME, the rectangle is given in the current translation.
	/// </summary>
	public void setClip(float x, float y, float w, float h)
	{
		clip = new Rect(x + tx, y + ty, w, h);
	}

	/// <summary>
	/// 0xRRGGBB, for fillRect.
	/// </summary>
	public void setColor(int rgb)
	{
		color = toColor(rgb);
	}

	public void setColor(int rgb, float alpha)
	{
		color = toColor(rgb);
		color.a = alpha;
	}

	public static Color toColor(int rgb)
	{
		return new Color((float)((rgb >> 16) & 0xFF) / 255f, (float)((rgb >> 8) & 0xFF) / 255f, (float)(rgb & 0xFF) / 255f, 1f);
	}

	/// <summary>
	/// Back to no translation, no clip and an unscaled GUI, after a frame is painted.
	/// </summary>
	public void reset()
	{
		tx = ty = 0f;
		clip = null;
		GUI.matrix = Matrix4x4.identity;
		GUI.color = Color.white;
	}

	public void fillRect(float x, float y, float w, float h)
	{
		Color old = GUI.color;
		GUI.color = color;
		drawTexture(Texture2D.whiteTexture, new Rect(x + tx, y + ty, w, h));
		GUI.color = old;
	}

	public void drawImage(Image img, float x, float y, int anchor = 0)
	{
		if (img != null)
		{
			drawImageScale(img, x, y, img.w, img.h, anchor);
		}
	}

	public void drawImageScale(Image img, float x, float y, float w, float h, int anchor = 0)
	{
		if (img == null || img.texture == null || w <= 0f || h <= 0f)
		{
			return;
		}
		drawTexture(img.texture, place(x, y, w, h, anchor));
	}

	/// <summary>
	/// Turned by angle degrees (clockwise on screen) around the image's centre.
	/// </summary>
	public void drawImage_Rotate(Image img, float x, float y, int anchor, float angle)
	{
		if (img != null)
		{
			drawImage_ScaleRotate(img, x, y, img.w, img.h, anchor, angle);
		}
	}

	public void drawImage_ScaleRotate(Image img, float x, float y, float w, float h, int anchor, float angle)
	{
		if (img == null || img.texture == null)
		{
			return;
		}
		Rect rect = place(x, y, w, h, anchor);
		if (clip.HasValue && !overlaps(clip.Value, rect))
		{
			return;
		}
		Matrix4x4 old = GUI.matrix;
		Vector3 pivot = new Vector3(rect.center.x, rect.center.y, 0f);
		GUI.matrix = old * Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
		GUI.DrawTexture(rect, img.texture);
		GUI.matrix = old;
	}

	/// <summary>
	/// Text with its top left at (x, y) in the current translation, clipped like images.
	/// </summary>
	public void drawText(string text, float x, float y, float w, float h, GUIStyle style)
	{
		Rect rect = new Rect(x + tx, y + ty, w, h);
		if (!clip.HasValue || contains(clip.Value, rect))
		{
			GUI.Label(rect, text, style);
		}
		else if (overlaps(clip.Value, rect))
		{
			Rect c = clip.Value;
			GUI.BeginGroup(c);
			GUI.Label(new Rect(rect.x - c.x, rect.y - c.y, w, h), text, style);
			GUI.EndGroup();
		}
	}

	private Rect place(float x, float y, float w, float h, int anchor)
	{
		if ((anchor & HCENTER) != 0)
		{
			x -= w / 2f;
		}
		else if ((anchor & RIGHT) != 0)
		{
			x -= w;
		}
		if ((anchor & VCENTER) != 0)
		{
			y -= h / 2f;
		}
		else if ((anchor & BOTTOM) != 0)
		{
			y -= h;
		}
		return new Rect(x + tx, y + ty, w, h);
	}

	private static bool overlaps(Rect a, Rect b)
	{
		return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
	}

	private static bool contains(Rect outer, Rect r)
	{
		return r.xMin >= outer.xMin && r.yMin >= outer.yMin && r.xMax <= outer.xMax && r.yMax <= outer.yMax;
	}

	/// <summary>
	/// Draws only the part of rect inside the clip; texture coordinates count up from the bottom.
	/// </summary>
	private void drawTexture(Texture tex, Rect rect)
	{
		if (!clip.HasValue || contains(clip.Value, rect))
		{
			GUI.DrawTexture(rect, tex);
			return;
		}
		Rect c = clip.Value;
		float x0 = Mathf.Max(rect.xMin, c.xMin);
		float y0 = Mathf.Max(rect.yMin, c.yMin);
		float x1 = Mathf.Min(rect.xMax, c.xMax);
		float y1 = Mathf.Min(rect.yMax, c.yMax);
		if (x1 <= x0 || y1 <= y0)
		{
			return;
		}
		Rect uv = new Rect((x0 - rect.xMin) / rect.width, (rect.yMax - y1) / rect.height, (x1 - x0) / rect.width, (y1 - y0) / rect.height);
		GUI.DrawTextureWithTexCoords(new Rect(x0, y0, x1 - x0, y1 - y0), tex, uv);
	}
}
