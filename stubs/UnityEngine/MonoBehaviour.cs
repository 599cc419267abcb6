// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections;

namespace UnityEngine
{
	// Awake, Start, Update, FixedUpdate, LateUpdate, OnGUI and OnDestroy are called by Engine.
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.startCoroutine(this, routine);
		}
	}
}
