/// <summary>
/// A shop tab of emotions; listEmotionID holds the EmotionInfo IDs of the tab.
/// </summary>
public class EmotionTab
{
	public short tabID;
	public sbyte type;
	public string name;
	public sbyte moneyType;
	public int money;
	public short idSound;
	public short idImgShop;
	public short idImgTab;
	public short[] listEmotionID;
}
