/// <summary>
/// A farm tree kind: what it costs, how long it lives and what it yields.
/// </summary>
public class TreeIFarmnfo
{
	public sbyte IDTree;
	public string name;
	public int price;
	public int lifeTime;
	public short IDProduct;
	public short productCount;
	public short IDIcon;
	public short IDModel;
	public sbyte LV;
	public short XP;
	public int price2;
}
