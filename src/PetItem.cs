/// <summary>
/// A pet item held by the player; IDinfo points to its PetItemInfo.
/// </summary>
public class PetItem
{
	public short ID;
	public short IDinfo;
	public short count;
	public string timeExp;
}
