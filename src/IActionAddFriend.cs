/// <summary>
/// Asks the server to add the user idUser as a friend (the button on the dance results).
/// </summary>
public class IActionAddFriend : IAction
{
	private int idUser;

	public IActionAddFriend(int idUser)
	{
		this.idUser = idUser;
	}

	public void perform()
	{
		ParkService.gI().requestAddFriend(idUser);
	}
}
