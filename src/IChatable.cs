/// <summary>
/// Declares one callback that is handed a chat text string.
/// </summary>
public interface IChatable
{
	void onChatFromMe(string text);
}
