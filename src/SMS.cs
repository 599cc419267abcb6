/// <summary>
/// SMS sending runs through Main.sendSMS at once, so no queued SMS waits here for the main thread.
/// </summary>
public class SMS
{
	public static void update()
	{
	}
}
