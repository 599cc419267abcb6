/// <summary>
/// A custom-shop item, looked up by the IDs a tab's listItem holds.
/// </summary>
public class ShopItemInfo
{
	public short ID;
	public short IDimage;
	public string name;
	public string info;
	public sbyte typeShop;
	public short countItem;
	public string timeUse;
	public sbyte typeInfo;
	public sbyte moneyType;
	public int money;
	public string utfBuyItem;
}
