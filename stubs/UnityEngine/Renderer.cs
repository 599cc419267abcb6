// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats;

		public Material material
		{
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		public Material[] materials
		{
			get
			{
				if (mats == null)
				{
					mats = new Material[] { new Material((Shader)null) };
				}
				return mats;
			}
		}

		// No geometry: an empty box at the object's position.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}
}
