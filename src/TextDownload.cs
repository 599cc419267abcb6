/// <summary>
/// A status line of the download screen (GameData.textCur); id is the command it belongs to.
/// </summary>
public class TextDownload
{
	public string text;
	public short id;

	public TextDownload(string text, short id)
	{
		this.text = text;
		this.id = id;
	}
}
