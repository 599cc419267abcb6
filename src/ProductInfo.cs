/// <summary>
/// A farm product kind; products from 500 on go to tab 1.
/// </summary>
public class ProductInfo
{
	public short IDProduct;
	public string name;
	public int price;
	public short IDIcon;
	public sbyte Tab;
}
