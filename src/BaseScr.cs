/// <summary>
/// What every screen answers to: Canvas routes key polling, key presses and painting here, and a
/// Command made with a screen hands its index to commandAction.
/// </summary>
public class BaseScr
{
	// Ad reports (GlobalService.sendAdmodInfo): the ad kind, then what happened to it. VServManager
	// sends 3 (shown) and 4 (dismissed) as literals, so no constant takes those.
	public const sbyte TYPE_INTERTITIAL_QUEST = 1;
	public const sbyte TYPE_INTERTITIAL_MAX_FAIL = 2;
	public const sbyte DID_CACHE_ADMOB = 0;
	public const sbyte DID_LOAD_ADMOB = 1;
	public const sbyte DIDFAILTOCACHE_ADMOB = 2;
	public const sbyte DIDFAILTOLOAD_ADMOB = 7;
	public const sbyte COMPLETE_ADVIDEO = 8;
	public const sbyte DIDINTERRUPT_ADVIDEO = 5;
	public const sbyte FAIL_ADVIDEO = 6;

	// Scale of the HD resources (MyTT.getPath gives "hd/"): widths given at 1x are multiplied by it.
	public static int hd = 1;

	public virtual void updateKey()
	{
	}

	public virtual void paint(MyGraphics g)
	{
	}

	public virtual void keyPress(int keyCode)
	{
	}

	public virtual void commandAction(int index)
	{
	}
}
