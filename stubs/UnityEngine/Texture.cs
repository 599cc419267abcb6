// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}
}
