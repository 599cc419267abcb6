/// <summary>
/// Describes a kind of pet item, which a PetItem refers to through IDinfo.
/// </summary>
public class PetItemInfo
{
	public short IDinfo;
	public sbyte type;
	public short IDIcon;
	public short IDmodel;
	public string name;
	public string info;
	public sbyte useMulti;
	public sbyte typeMoney;
	public short Price;
	public string timeExp;
}
