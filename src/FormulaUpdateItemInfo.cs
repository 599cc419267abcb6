/// <summary>
/// Upgrade recipe of an item: idMaterial[i] is needed numberMaterial[i] times.
/// </summary>
public class FormulaUpdateItemInfo
{
	public short idItemEf;
	public short idItemUse;
	public int priceXu;
	public int priceGem;
	public int perSuccess;
	public short[] idMaterial;
	public short[] numberMaterial;
}
