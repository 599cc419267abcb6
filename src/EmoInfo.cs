/// <summary>
/// An emoticon the player owns or one placed in a chat line: id names its EmotionInfo, x and y
/// (inherited) place it inside the line, row is the line.
/// </summary>
public class EmoInfo : EmotionInfo
{
	public short id;

	public int row;
}
