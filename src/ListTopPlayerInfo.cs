/// <summary>
/// One top list; listPlayerTop holds its TopPlayerDetail entries.
/// </summary>
public class ListTopPlayerInfo
{
	public sbyte ID;
	public string name;
	public MyVector listPlayerTop = new MyVector();
}
