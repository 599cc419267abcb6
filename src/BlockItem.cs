/// <summary>
/// Holds an item id with its count, both as 16-bit shorts.
/// </summary>
public class BlockItem
{
	public short id;
	public short count;
}
