/// <summary>
/// The music-download session. This client loads its music through Session_ME, so this session
/// never opens and update() has nothing to hand on.
/// </summary>
public class SessionMusic
{
	public static void update()
	{
	}
}
