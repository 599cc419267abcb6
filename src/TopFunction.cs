/// <summary>
/// A button of the top row: imgIcon[index] is drawn (index 1 while pressed) and type is the
/// MyScreen.BT_ value it performs.
/// </summary>
public class TopFunction
{
	public Image[] imgIcon;

	public int index;

	public int type;

	public void doPerform()
	{
		Canvas.currentScreen.doPerformButton(type);
	}
}
