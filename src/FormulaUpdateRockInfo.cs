/// <summary>
/// Upgrade recipe of a rock: idMaterial[i] is needed numberMarial[i] times.
/// </summary>
public class FormulaUpdateRockInfo
{
	public short idRock;
	public int priceXu;
	public int priceGem;
	public int perSuccess;
	public short[] idMaterial;
	public short[] numberMarial;
}
