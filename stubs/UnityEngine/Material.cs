// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color c)
		{
			colors[name] = c;
		}

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : Color.white;
		}

		public void SetTextureOffset(string name, Vector2 offset)
		{
			offsets[name] = offset;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}

		public void SetTexture(string name, Texture t)
		{
			// Only "_MainTex" is kept in this stub, so a texture set under any other name is
			// dropped, unlike Unity, which stores it on that material property.
			if (name == "_MainTex")
			{
				mainTexture = t;
			}
		}
	}
}
