using UnityEngine;

/// <summary>
/// A kind of pet. sizeAction holds its action IDs.
/// </summary>
public class PetInfo
{
	public short IDInfo;
	public sbyte type;
	public sbyte typeMoney;
	public short Price;
	public short IDIcon;
	public short IDmodel;
	public short IDtexture;
	public short IDParticle;
	public sbyte nameHigh;
	public float sizeShadow;
	public string name;
	public string info;
	public MyVector sizeAction = new MyVector();
	public Image img;

	/// <summary>
	/// Decodes the icon once; without data an empty Image is cached.
	/// </summary>
	public Image image()
	{
		if (img == null)
		{
			byte[] b = Canvas.gamedata.getDataTexturePar(IDIcon);
			img = b != null ? Image.createImage(b) : new Image();
		}
		return img;
	}
}
