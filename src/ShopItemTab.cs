/// <summary>
/// A shop tab; listItem holds the ShopItemInfo IDs of the tab, in order.
/// </summary>
public class ShopItemTab
{
	public sbyte IDshop;
	public short IDimage;
	public string NameShop;
	public short countItem;
	public MyVector listItem;
}
