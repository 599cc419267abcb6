/// <summary>
/// Holds the support-shop tabs sold in the tool kit (sbyte tab ids), which ShopToolKit shows.
/// </summary>
public class ItemKitDiag : Dialog
{
	public static ItemKitDiag me;

	public MyVector listIDTabSell = new MyVector();

	public static ItemKitDiag gI()
	{
		if (me == null)
		{
			me = new ItemKitDiag();
		}
		return me;
	}
}
