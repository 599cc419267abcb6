// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;

namespace UnityEngine
{
	// Draws nothing; in the Repaint pass each label and texture is recorded in Engine.drawn with
	// its place on the screen (through GUI.matrix and the open groups).
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static readonly List<Rect> groups = new List<Rect>();

		// The state Unity resets before each OnGUI call.
		internal static void beginPass()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
			groups.Clear();
		}

		public static void BeginGroup(Rect position)
		{
			groups.Add(position);
		}

		public static void EndGroup()
		{
			groups.RemoveAt(groups.Count - 1);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text))
			{
				record(position, new DrawCall { text = text });
			}
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
			{
				record(position, new DrawCall { texture = image.name });
			}
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			DrawTexture(position, image);
		}

		internal static void record(Rect r, DrawCall d)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint)
			{
				return;
			}
			foreach (Rect g in groups)
			{
				// Outside the group's clip: not shown.
				if (r.xMax <= 0f || r.yMax <= 0f || r.x >= g.width || r.y >= g.height)
				{
					return;
				}
				r.x += g.x;
				r.y += g.y;
			}
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0f));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0f));
			d.x = a.x;
			d.y = a.y;
			d.width = b.x - a.x;
			d.height = b.y - a.y;
			Engine.drawn.Add(d);
		}
	}
}
