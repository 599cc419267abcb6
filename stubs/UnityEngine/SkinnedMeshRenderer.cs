// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;

		public float GetBlendShapeWeight(int index)
		{
			float w;
			return weights.TryGetValue(index, out w) ? w : 0f;
		}

		public void SetBlendShapeWeight(int index, float value)
		{
			weights[index] = value;
		}
	}
}
