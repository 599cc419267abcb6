/// <summary>
/// A plain data record of an id, name, sex, online flag and status id.
/// </summary>
public class Friend
{
	public int id;
	public string name;
	public sbyte sex;
	public bool isOnline;
	public short idStatus;
}
