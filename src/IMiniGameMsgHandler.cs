/// <summary>
/// Declares one callback that takes a Message and returns nothing.
/// </summary>
public interface IMiniGameMsgHandler
{
	void onMessage(Message msg);
}
