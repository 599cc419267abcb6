/// <summary>
/// One entry of the chat log: its wrapped lines (FixS), the emoticons placed in them, colours, and
/// how long it stays (timeOut seconds, counted down while the log is painted).
/// </summary>
public class TextChat
{
	public string[] FixS;

	public int[] offsetAlign;

	public int height;

	public int maxW;

	public int textColor = 16777215;

	public int nameColor = 16768518;

	public Image imgVip;

	public MyVector listEmoztion = new MyVector();

	public bool isVoiceChat;

	public int IDvoice;

	public float timeOut = 30f;
}
