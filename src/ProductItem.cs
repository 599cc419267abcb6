/// <summary>
/// A farm product the player holds: its ProductInfo fields and the count.
/// </summary>
public class ProductItem : ProductInfo
{
	public int countProduct;
}
