/// <summary>
/// An upgrade material (rock); types 1 and 2 also carry join prices and one particle per part type.
/// </summary>
public class materialUpdateInfo
{
	public short ID;
	public string name;
	public string info;
	public short idImg;
	public int priceXu;
	public int priceGem;
	public sbyte type;
	public int priceXuGhep;
	public int priceGemGhep;
	public short[] idParticle;
}
