/// <summary>
/// A support shop; listTab holds its SuportTabItem tabs.
/// </summary>
public class SuportShop
{
	public sbyte ID;
	public string nameButton;
	public MyVector listTab;
}
