/// <summary>
/// A finger being tracked in the bubble style: where it went down, its swipe direction, and the
/// music sample at that moment.
/// </summary>
public class TouchObj
{
	public int ID;

	public int x;

	public int y;

	public int dir;

	public int time;
}
