/// <summary>
/// Receives the session's messages and connection events, on the main thread.
/// </summary>
public interface IMessageHandler
{
	void onMessage(Message msg);

	void onConnectOK();

	void onConnectionFail();

	void onDisconnected();
}
