// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	// Keeps its size and pixels (row 0 at the bottom, as in Unity). Images given to LoadImage are
	// measured (PNG, JPEG), not decoded; EncodeToPNG writes a real PNG of the pixels.
	public class Texture2D : Texture
	{
		Color[] pixels;
		static Texture2D white;

		public static Texture2D whiteTexture
		{
			// The pixels of this texture are never set here, so unlike Unity's white texture it
			// holds only default colours.
			get { return white ?? (white = new Texture2D(4, 4) { name = "white" }); }
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Format and mipmap are ignored here; Unity creates the texture in that format, with or
		/// without mip levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		Color[] px
		{
			get
			{
				if (pixels == null || pixels.Length != width * height)
				{
					pixels = new Color[width * height];
				}
				return pixels;
			}
		}

		public bool LoadImage(byte[] data)
		{
			int w;
			int h;
			if (!measure(data, out w, out h))
			{
				return false;
			}
			width = w;
			height = h;
			pixels = null;
			return true;
		}

		static bool measure(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24)
			{
				return false;
			}
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return true;
			}
			if (d[0] != 0xFF || d[1] != 0xD8)
			{
				return false;
			}
			// JPEG: walk the segments to a start-of-frame marker.
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF)
			{
				int m = d[i + 1];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
				{
					h = d[i + 5] << 8 | d[i + 6];
					w = d[i + 7] << 8 | d[i + 8];
					return true;
				}
				i += 2 + (d[i + 2] << 8 | d[i + 3]);
			}
			return false;
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				Array.Copy(px, (y + j) * width + x, r, j * blockWidth, blockWidth);
			}
			return r;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, px, Math.Min(colors.Length, px.Length));
		}

		// The block is cut to the texture's edges.
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					if (x + i >= 0 && x + i < width && y + j >= 0 && y + j < height)
					{
						px[(y + j) * width + x + i] = colors[j * blockWidth + i];
					}
				}
			}
		}

		Color at(int x, int y)
		{
			return px[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}

		// u, v from 0 to 1 over the texture, between pixel centres.
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f;
			float fy = v * height - 0.5f;
			int x = Mathf.FloorToInt(fx);
			int y = Mathf.FloorToInt(fy);
			float tx = fx - x;
			float ty = fy - y;
			return Color.Lerp(Color.Lerp(at(x, y), at(x + 1, y), tx), Color.Lerp(at(x, y + 1), at(x + 1, y + 1), tx), ty);
		}

		// No rendered screen to read: the pixels stay as they are.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>
		/// Empty here, while Unity uploads the changed pixels to the GPU; reads in this stub
		/// already see what SetPixels wrote.
		/// </summary>
		public void Apply()
		{
		}

		// No JPEG encoder here: no bytes.
		public byte[] EncodeToJPG()
		{
			return new byte[0];
		}

		// 8-bit RGBA, top row first.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = px[y * width + x];
						z.Write(new byte[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			put(ihdr, 0, width);
			put(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			chunk(png, "IHDR", ihdr);
			chunk(png, "IDAT", raw.ToArray());
			chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void put(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			put(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				b[4 + i] = (byte)type[i];
			}
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			put(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}

		internal override Object Copy()
		{
			Texture2D t = (Texture2D)base.Copy();
			if (pixels != null)
			{
				t.pixels = (Color[])pixels.Clone();
			}
			return t;
		}
	}
}
