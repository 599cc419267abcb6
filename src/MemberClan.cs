/// <summary>
/// A clan member; coins, gems and cup are the added amounts as display text.
/// </summary>
public class MemberClan
{
	public int id;
	public string name;
	public sbyte pos;
	public int lvlDance;
	public int lvlFarm;
	public long addCoin;
	public string coins;
	public long addGem;
	public string gems;
	public int addCup;
	public string cup;
	public bool isOnline;
	public string utfNotice;
	public string utfPos;
}
