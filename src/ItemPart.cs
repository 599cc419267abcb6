/// <summary>
/// A clothes part of the catalogue (GameData.readAvatarPart). idData names its model bundle (type
/// 1) and idDataComponent an optional second one; partical holds its effect slots, slot j sitting
/// on bone type j + 1 (see ParticalObj.loadParticle).
/// </summary>
public class ItemPart
{
	public short ID;
	public string name = string.Empty;
	public sbyte zOrder;
	public sbyte gender;
	public sbyte shop;
	public sbyte moneytype;
	/// <summary>
	/// Records tagged 39 and later carry one price more than the four of older ones.
	/// </summary>
	public int[] price = new int[5];
	public short idData, versionData;
	public short idDataComponent = -1, versionDataComponent = -1;
	public sbyte typeInfo;
	public ParticalInfo[] partical;
	public short actionPart;
	public string infoMore;
}
