// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// No Java VM: calls do nothing and return the type's default.
	public class AndroidJavaObject : System.IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public static class AndroidJNIHelper
	{
		public static bool debug;
	}
}
