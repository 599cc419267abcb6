/// <summary>
/// One touch bubble of a step in the bubble style. type 0/10 is a tap, 1/11 a hold, 2/12 and 3/13
/// a swipe toward dir (0 up, clockwise in eighths); the 1x types are the special ones. x, y are
/// screen units; timeStart and timeEnd are seconds from the step's start (timeEnd: hold length).
/// touchResult is -1 until graded 0 perfect, 1 good, 2 bad, 3 miss.
/// </summary>
public class BubbleInfo
{
	public int type;

	public int x;

	public int y;

	public int dir;

	public float timeStart;

	public float timeEnd;

	public bool isPaint;

	public bool isTouch;

	public int touchID = -1;

	public int touchResult = -1;

	public int curTouchState = -1;

	public float curScale;
}
