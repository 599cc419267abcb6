/// <summary>
/// One offer of the money screen (ids 1-2 coins, 3-4 gems, 5-6 the third list).
/// </summary>
public class MoneyItem
{
	public sbyte id;
	public string name;
	public string time;
	public string priceMoney;
	public string info;
	public string msg;

	public MoneyItem(sbyte id, string name, string time, string priceMoney, string info, string msg)
	{
		this.id = id;
		this.name = name;
		this.time = time;
		this.priceMoney = priceMoney;
		this.info = info;
		this.msg = msg;
	}
}
