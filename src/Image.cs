using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A texture with its size, as MyGraphics draws it. Textures made here from bytes belong to the
/// Image and are freed by destroy(); those loaded from Resources belong to Unity.
/// </summary>
public class Image
{
	public Texture2D texture;

	public int w;

	public int h;

	private bool isAsset;

	// Freed on the next update(), so a frame still painting the image doesn't lose it.
	private static List<Texture2D> listDestroy = new List<Texture2D>();

	public int getWidth()
	{
		return w;
	}

	public int getHeight()
	{
		return h;
	}

	/// <summary>
	/// path is under Resources without extension, e.g. MyTT.getPath() + "Other/tf0". A missing
	/// texture gives an empty Image (size 0) that draws nothing.
	/// </summary>
	public static Image createImagePNG(string path)
	{
		Image image = new Image();
		image.texture = Resources.Load<Texture2D>(path);
		image.isAsset = true;
		if (image.texture == null)
		{
			Out.LogWarning("Image not found: " + path);
			return image;
		}
		image.w = image.texture.width;
		image.h = image.texture.height;
		return image;
	}

	/// <summary>
	/// PNG or JPG bytes; null when there are none (not downloaded yet). Bytes that don't decode
	/// still give an Image, of the texture LoadImage leaves, as callers use it at once.
	/// </summary>
	public static Image createImage(byte[] data)
	{
		if (data == null)
		{
			return null;
		}
		Texture2D tex = new Texture2D(1, 1);
		tex.LoadImage(data);
		Image image = createImage(tex);
		setTextureQuality(image);
		return image;
	}

	public static Image createImage(Texture2D tex)
	{
		if (tex == null)
		{
			return null;
		}
		Image image = new Image();
		image.texture = tex;
		image.w = tex.width;
		image.h = tex.height;
		return image;
	}

	public static void setTextureQuality(Image img)
	{
		if (img != null && img.texture != null)
		{
			img.texture.filterMode = FilterMode.Bilinear;
			img.texture.wrapMode = TextureWrapMode.Clamp;
		}
	}

	/// <summary>
	/// A new texture of w x h sampled bilinearly from src.
	/// </summary>
	public static Texture2D ScaleTexture(Texture2D src, int w, int h)
	{
		Texture2D tex = new Texture2D(w, h);
		Color[] pixels = new Color[w * h];
		for (int y = 0; y < h; y++)
		{
			for (int x = 0; x < w; x++)
			{
				pixels[y * w + x] = src.GetPixelBilinear(((float)x + 0.5f) / w, ((float)y + 0.5f) / h);
			}
		}
		tex.SetPixels(pixels);
		tex.Apply();
		return tex;
	}

	/// <summary>
	/// The centred square of src, as large as its shorter side.
	/// </summary>
	public static Texture2D CropTextureSquare(Texture2D src)
	{
		int size = Mathf.Min(src.width, src.height);
		Texture2D tex = new Texture2D(size, size);
		tex.SetPixels(src.GetPixels((src.width - size) / 2, (src.height - size) / 2, size, size));
		tex.Apply();
		return tex;
	}

	public void destroy()
	{
		if (!isAsset && texture != null)
		{
			lock (listDestroy)
			{
				listDestroy.Add(texture);
			}
		}
		texture = null;
		w = h = 0;
	}

	public static void destroy(Image img)
	{
		if (img != null)
		{
			img.destroy();
		}
	}

	public static void update()
	{
		lock (listDestroy)
		{
			for (int i = 0; i < listDestroy.Count; i++)
			{
				Object.Destroy(listDestroy[i]);
			}
			listDestroy.Clear();
		}
	}
}
