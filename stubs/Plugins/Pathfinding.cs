// Stand-in for a third-party SDK that is not available here: only what the game's files call.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	// A* stand-in: every search succeeds with the straight line start, middle, end, delivered to
	// the callback on the next frame as the real seeker does.
	public class Seeker : MonoBehaviour
	{
		Path pending;
		OnPathDelegate callback;

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			pending = new Path();
			pending.vectorPath = new List<Vector3> { start, Vector3.Lerp(start, end, 0.5f), end };
			this.callback = callback;
			return pending;
		}

		void Update()
		{
			if (pending != null)
			{
				Path p = pending;
				OnPathDelegate c = callback;
				pending = null;
				callback = null;
				if (c != null)
				{
					c(p);
				}
			}
		}

		// Drops a search still pending.
		public void OnDestroy()
		{
			pending = null;
			callback = null;
		}
	}

	public class Path
	{
		public List<Vector3> vectorPath;
		public bool error;
	}
}

// The scene's A* graph: nothing to scan. active is made on first use when no scene holds one.
public class AstarPath : MonoBehaviour
{
	static AstarPath instance;
	public AstarData astarData = new AstarData();

	public static AstarPath active
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("AstarPath").AddComponent<AstarPath>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void Scan()
	{
	}

	public class AstarData
	{
		public GridGraph gridGraph = new GridGraph();
	}

	public class GridGraph
	{
		public Vector3 rotation;
	}
}
