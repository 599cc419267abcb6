/// <summary>
/// An action the player owns, shown in MenuIcon. A count of -99 from the server marks it free.
/// </summary>
public class MyActionInfo
{
	public short IDAction;
	public short count;
	public string name;
	public sbyte type;
	public short IDIcon;
	public bool isFree;
	private Image img;

	/// <summary>
	/// Decoded once from the action icon file; an empty Image when there is none.
	/// </summary>
	public Image image()
	{
		if (img == null && IDIcon > 0)
		{
			byte[] data = Canvas.gamedata.getImgActionData(IDIcon);
			if (data != null)
			{
				img = Image.createImage(data);
			}
		}
		if (img == null)
		{
			img = new Image();
		}
		return img;
	}
}
