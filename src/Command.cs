/// <summary>
/// A button: caption plus either an IAction, or an index handed to a screen's commandAction.
/// x, y place it on screen when its owner paints it.
/// </summary>
public class Command
{
	public string caption;

	public IAction action;

	public int idAction;

	public BaseScr screen;

	public int x;

	public int y;

	public Command(string caption, IAction action)
	{
		this.caption = caption;
		this.action = action;
	}

	public Command(string caption, int idAction, BaseScr screen)
	{
		this.caption = caption;
		this.idAction = idAction;
		this.screen = screen;
	}

	public void perform()
	{
		if (action != null)
		{
			action.perform();
		}
		else if (screen != null)
		{
			screen.commandAction(idAction);
		}
	}
}
