/// <summary>
/// What a Command or a popup button does when chosen.
/// </summary>
public interface IAction
{
	void perform();
}
