/// <summary>
/// A modal box over the screen: while it is Canvas.currentPopup it gets the keys before the
/// dialog and the screen, and is painted above them.
/// </summary>
public class Popup
{
	public virtual void show()
	{
		Canvas.currentPopup = this;
	}

	public virtual void close()
	{
		if (Canvas.currentPopup == this)
		{
			Canvas.currentPopup = null;
		}
	}

	/// <summary>
	/// The usable screen height changed (ih), e.g. when the on-screen keyboard opens.
	/// </summary>
	public virtual void init(int ih)
	{
	}

	public virtual void update()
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
}
