/// <summary>
/// Receives the answer to Net.connectHTTP on the main thread. This one takes the server list:
/// the text goes to Canvas.setIP, and a failed request keeps the built-in addresses (setIP with
/// an empty text).
/// </summary>
public class HTTPHandler
{
	public virtual void onOK(string text)
	{
		Out.Log("HTTP OK: " + text);
		Canvas.me.setIP(text.Trim());
	}

	public virtual void onFail(string error)
	{
		Out.Log("HTTP fail: " + error);
		Canvas.me.setIP(string.Empty);
	}
}
