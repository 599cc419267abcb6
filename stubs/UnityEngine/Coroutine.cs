// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections;

namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal bool done;
		internal int frame;
	}
}
