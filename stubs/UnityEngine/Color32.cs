// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(To(c.r), To(c.g), To(c.b), To(c.a));
		}

		static byte To(float f)
		{
			return (byte)Mathf.Clamp(Mathf.RoundToInt(f * 255f), 0, 255);
		}
	}
}
