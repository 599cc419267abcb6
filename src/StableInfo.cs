/// <summary>
/// A kind of stable animal; IDinfo matches the stable's house item info.
/// </summary>
public class StableInfo
{
	public short IDinfo;
	public string namePet;
	public sbyte typeMoney;
	public int money;
	public short IDimagePet;
	public short IDmodel;
	public sbyte maxSize;
	public float vPet;
	public sbyte distanceMove;
	public sbyte timeEatGrow;
	public int timeHarvest;
	public int timeExp;
	public short IDproduct;
	public short IDfood;
	public short lvUnlock;
	public short exp;
}
