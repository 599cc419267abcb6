/// <summary>
/// An inventory item, also used for the item catalogue (GameData.listItemInventory). typeItem marks
/// the source: 0 item, 1 NPC item, 2 timed item (status 0 counting down, 1 openable for gems).
/// </summary>
public class ItemInventory
{
	public short ID;
	public short IDInfo;
	public sbyte type;
	public short IDIcon;
	public short IDModel;
	public string name;
	public string info;
	public string askQuestion;
	public short count;
	public string leftTime;
	public sbyte typeItem;
	public sbyte status;
	public int timeLeftOpen;
	public short priceGemOpenQuick;
	public Image img;

	/// <summary>
	/// Decodes the icon once. Missing bytes cache an empty Image and report the missing bundle.
	/// </summary>
	public Image getImage()
	{
		if (img == null)
		{
			byte[] b = Canvas.gamedata.getDataTexturePar(IDIcon);
			if (b != null)
			{
				img = Image.createImage(b);
			}
			else
			{
				img = new Image();
				Canvas.gamedata.removeVersionMissingBundle(-8, IDIcon + string.Empty);
			}
		}
		return img;
	}
}
