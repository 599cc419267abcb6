using UnityEngine;

/// <summary>
/// A downloadable file of one kind (Type): an icon, clan icon, house icon or model, face or
/// particle texture by ID, or a clip file by fileName. version is the one on the device (-1 none),
/// versionNew the server's.
/// </summary>
public class IconPartInfo
{
	public const short TYPE_ANIM = 1;
	public const short TYPE_ICON_CLAN = 2;
	public const short TYPE_ICON_HOUSE_ITEM = 3;
	public const short TYPE_MODEL_HOUSE_ITEM = 4;
	public const short TYPE_TEXTURE_FACE = 5;
	public const short TYPE_TEXTURE_PARTICLE = 6;

	public short ID;
	public string fileName;
	public short version, versionNew;
	public short Type;
	public sbyte TypeData;
	public int sizeData;
	private Image img;
	private Texture2D tex;

	private byte[] data()
	{
		switch (Type)
		{
		case TYPE_ICON_CLAN:
			return Canvas.gamedata.getDataIconClan(ID);
		case TYPE_ICON_HOUSE_ITEM:
			return Canvas.gamedata.getDataIconHouse(ID);
		case TYPE_TEXTURE_FACE:
			return Canvas.gamedata.getDataTextureFace(ID);
		case TYPE_TEXTURE_PARTICLE:
			return Canvas.gamedata.getDataTexturePar(ID);
		default:
			return Canvas.gamedata.getDataIconPart(ID);
		}
	}

	/// <summary>
	/// Decoded once and kept until DeleteData; null while the file is missing.
	/// </summary>
	public Image image()
	{
		if (img == null)
		{
			byte[] d = data();
			if (d != null)
			{
				img = Image.createImage(d);
			}
		}
		return img;
	}

	public Texture2D getTexture()
	{
		if (tex == null)
		{
			byte[] d = data();
			if (d != null)
			{
				tex = new Texture2D(1, 1);
				tex.LoadImage(d);
			}
		}
		return tex;
	}

	public void DeleteData()
	{
		img = null;
		tex = null;
	}
}
