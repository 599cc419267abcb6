// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	// Old Unity 4 particles: settings kept, nothing emitted.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool useWorldSpace;
		public float minEmission;
		public float maxEmission;
		public float minSize;
		public float maxSize;
		public Vector3 worldVelocity;
		public Vector3 localVelocity;
		public Vector3 rndVelocity;
		public float rndAngularVelocity;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation;
	}
}
