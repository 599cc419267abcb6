/// <summary>
/// A panel shown as Canvas.currentDialog: updated and painted over the screen. The screen keeps
/// getting keys only while canUpdateKeyScreen is set.
/// </summary>
public class Dialog
{
	public bool canUpdateKeyScreen;

	public virtual void show()
	{
		Canvas.currentDialog = this;
	}

	public virtual void close()
	{
		if (Canvas.currentDialog == this)
		{
			Canvas.currentDialog = null;
		}
	}

	public virtual void update()
	{
	}

	public virtual void updateFunction()
	{
	}

	public virtual void updateKey()
	{
	}

	public virtual void keyPress(int keyCode)
	{
	}

	public virtual void paint(MyGraphics g)
	{
	}

	public virtual void commandAction(int index)
	{
	}
}
