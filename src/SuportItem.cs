/// <summary>
/// An item of the support shop: a shop item with a sale price, whether several may be bought, and
/// the count chosen to buy.
/// </summary>
public class SuportItem : ShopItemInfo
{
	public int SaleOffMoney;
	public bool isMultiBuy;
	public int countBuy;
}
