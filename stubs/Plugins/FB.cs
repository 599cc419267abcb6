// Stand-in for a third-party SDK that is not available here: only what the game's files call.
// Facebook: the SDK never initialises and no one is ever logged in.
public static class FB
{
	public delegate void InitDelegate();

	public static bool IsInitialized { get { return false; } }
	public static bool IsLoggedIn { get { return false; } }

	// Reports back at once, still uninitialised.
	public static void Init(InitDelegate onInitComplete)
	{
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void ActivateApp()
	{
	}

	public static void Logout()
	{
	}
}
