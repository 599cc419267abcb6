// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;

		public float length { get { return clip == null ? 0f : clip.length; } }

		public static implicit operator bool(AnimationState s)
		{
			return s != null;
		}
	}
}
