/// <summary>
/// A dancer's line on the score board and the result popup. newScores is the real score and
/// lastScores the one shown while it counts up; the couple fields hold the team's totals.
/// </summary>
public class ScorePlayer
{
	public int id;

	public sbyte gender;

	public string name = string.Empty;

	public int newScores;

	public int lastScores;

	public int ScoreHeart;

	public int lastScoreHeart;

	public int TeamCouple = -1;

	public int ScoreCouple;

	public int lastScoreCouple;

	public int ScoreHeartCouple;

	public int lastScoreHeartCouple;

	public int countMissFinish;

	public int IDCouple;

	// Ids of the dancers who invited this one, in the order the invites came.
	public MyVector listInvite = new MyVector();

	public float scaleSize = 21f;

	public bool isFriend;

	public int exp;

	public int gold;

	public int cup;

	public sbyte rankReputation;

	public short numPerfect;

	public short numGood;

	public short numBad;

	public short numMiss;

	public short numStreak;

	public Command cmdAddFriend;

	/// <summary>
	/// Notes an invite from idFrom and returns its place among this dancer's inviters (0 for the
	/// first), which picks where the inviter stands around this dancer.
	/// </summary>
	public int OtherInvite(int idFrom)
	{
		for (int i = 0; i < listInvite.size(); i++)
		{
			if ((int)listInvite.elementAt(i) == idFrom)
			{
				return i;
			}
		}
		listInvite.addElement(idFrom);
		return listInvite.size() - 1;
	}

	public void resetCoubleInfo()
	{
		IDCouple = 0;
		listInvite.removeAllElements();
	}

	public void resetScoreCouple()
	{
		ScoreCouple = lastScoreCouple = 0;
		ScoreHeartCouple = lastScoreHeartCouple = 0;
		countMissFinish = 0;
	}
}
