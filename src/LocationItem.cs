/// <summary>
/// An item placed at a map location for the compass screen; typeItem -1 means deleted.
/// </summary>
public class LocationItem
{
	public int IDitem;
	public sbyte typeItem;
	public short IDimg;
	public string nameItem;
	public float latitude;
	public float longtitude;
	public Image img;

	/// <summary>
	/// (Re)loads the icon for the current IDimg.
	/// </summary>
	public void loadItem()
	{
		delete();
		byte[] b = Canvas.gamedata.getDataTexturePar(IDimg);
		if (b != null)
		{
			img = Image.createImage(b);
		}
	}

	public void delete()
	{
		if (img != null)
		{
			Image.destroy(img);
			img = null;
		}
	}
}
