// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections;
using System.IO;

namespace UnityEngine
{
	// No Java VM: a phone with nothing behind the game's Java side. Calls do nothing and return
	// the type's default, but for: the pictures folder (getDirectoryPicture), a folder under the
	// data path; a store purchase (BuyProduct), answered unpaid, as the store's Java side answers,
	// by UnitySendMessage to the scene object "Main" on a later frame (JavaCompletePurchase with
	// the purchase record, purchaseState 1).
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
			GameObject main = GameObject.Find("Main");
			if (methodName == "BuyProduct" && main != null)
			{
				Engine.startCoroutine(main.GetComponent<MonoBehaviour>(), answer(main, "JavaCompletePurchase", "{\"productId\":\"" + args[0] + "\",\"purchaseToken\":\"token-" + args[0] + "\",\"purchaseState\":1}"));
			}
		}

		static IEnumerator answer(GameObject target, string method, string value)
		{
			yield return null;
			target.SendMessage(method, value);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName == "getDirectoryPicture")
			{
				return (T)(object)Path.Combine(Application.persistentDataPath, "Pictures");
			}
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
