/// <summary>
/// Base menu: show makes it Canvas.currentMenu; update, updateKey and paint do nothing here.
/// </summary>
public class MenuMain
{
	public virtual void show()
	{
		Canvas.currentMenu = this;
	}

	public virtual void update()
	{
	}

	public virtual void updateKey()
	{
	}

	public virtual void paint(MyGraphics g)
	{
	}
}
