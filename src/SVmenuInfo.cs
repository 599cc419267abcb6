/// <summary>
/// Menu entry holding type, map, ids and image; image() builds the picture from game data once and
/// falls back to an empty Image.
/// </summary>
public class SVmenuInfo
{
	public int type;

	public int map;

	public short IDmenu;

	public short IDimg;

	public Image img;

	public const int Type_MenuLeft = 0;

	public Image image()
	{
		if (this.img == null && this.IDimg > 0)
		{
			byte[] imgActionData = Canvas.gamedata.getImgActionData(this.IDimg);
			if (imgActionData != null)
			{
				this.img = Image.createImage(imgActionData);
			}
		}
		if (this.img == null)
		{
			this.img = new Image();
		}
		return this.img;
	}
}
