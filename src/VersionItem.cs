/// <summary>
/// Holds an item's type, ID and version, plus two flags for data checking and fetching.
/// </summary>
public class VersionItem
{
	public sbyte type;

	public short ID;

	public short version;

	public bool sendCheckData;

	public bool isGetData;

	public VersionItem()
	{
	}

	public VersionItem(short ID1, short version1)
	{
		ID = ID1;
		version = version1;
	}
}
