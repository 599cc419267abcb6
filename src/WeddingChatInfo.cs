/// <summary>
/// Holds one chat entry: player id, timing, face action, text and visibility flag.
/// </summary>
public class WeddingChatInfo
{
	public int idPlayer;
	public float timeChat;
	public short actionFace;
	public string infoChat;
	public bool isShow;
}
