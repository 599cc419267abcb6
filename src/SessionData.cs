/// <summary>
/// The data-download session. This client loads its data through Session_ME, so this session
/// never opens and update() has nothing to hand on.
/// </summary>
public class SessionData
{
	public static void update()
	{
	}
}
