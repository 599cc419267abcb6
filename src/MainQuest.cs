/// <summary>
/// Plain data for a main quest: an id byte, a name and a vector of quest details.
/// </summary>
public class MainQuest
{
	public sbyte idMainQuest;
	public string name;
	public MyVector listQuestDetail;
}
