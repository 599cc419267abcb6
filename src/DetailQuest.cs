/// <summary>
/// Data of one quest: id, name, texts, progress byte, reward and icon images.
/// </summary>
public class DetailQuest
{
	public short id;
	public string name;
	public string content;
	public string detailDuty;
	public sbyte process;
	public string reward;
	public Image[] imgIcon;
	public string[] utfImg;
}
