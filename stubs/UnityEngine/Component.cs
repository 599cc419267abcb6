// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }

		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set { if (go == null) base.name = value; else go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		// Old Unity 4 shortcuts.
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }

		// Run once a frame by Engine for components of active objects.
		internal virtual void tick(float dt)
		{
		}

		internal override void OnDestroyed()
		{
			if (destroyed)
			{
				return;
			}
			if (this is MonoBehaviour && awoken)
			{
				Engine.call(this, "OnDestroy");
			}
			if (go != null && !(this is Transform))
			{
				go.components.Remove(this);
			}
			base.OnDestroyed();
		}
	}
}
