/// <summary>
/// One row of the idol gift ranking: user id, name and score.
/// </summary>
public class TopGiftInfo
{
	public int IDuser;
	public string Name;
	public int score;
}
