// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps local position, rotation and scale; world values follow the parent chain.
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform par;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return par; }
			set { reparent(value); }
		}

		// The world place stays as it was.
		void reparent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			setParentRaw(p);
			position = pos;
			rotation = rot;
			if (p != null && gameObject.activeInHierarchy)
			{
				Engine.awakeTree(gameObject);
			}
		}

		internal void setParentRaw(Transform p)
		{
			if (par != null)
			{
				par.children.Remove(this);
			}
			par = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		// A placeholder model makes the children up to index, blank, each with a mesh renderer.
		public Transform GetChild(int index)
		{
			while (gameObject.blank && children.Count <= index)
			{
				GameObject g = new GameObject("child" + children.Count, gameObject.isAsset);
				g.blank = true;
				g.AddComponent<MeshRenderer>();
				g.transform.setParentRaw(this);
			}
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// A child by name, or a path "a/b" below this transform; a placeholder model makes it, but
		// of a numbered series (names differing only in their ending number: posS0, posS1, ...) no
		// more than two, so that a loop counting them ends.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null && t.gameObject.blank && t.series(part) < 2)
				{
					GameObject g = new GameObject(part, t.gameObject.isAsset);
					g.blank = true;
					g.transform.setParentRaw(t);
					next = g.transform;
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		// How many children are of name's numbered series (none if name ends in no number).
		int series(string name)
		{
			char[] digits = "0123456789".ToCharArray();
			string stem = name.TrimEnd(digits);
			int n = 0;
			foreach (Transform c in children)
			{
				if (stem != name && c.name != stem && c.name.TrimEnd(digits) == stem)
				{
					n++;
				}
			}
			return n;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		internal Vector3 lossy
		{
			get { return par == null ? localScale : Vector3.Scale(par.lossy, localScale); }
		}

		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossy, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossy;
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		// About the object's own axes.
		public void Rotate(Vector3 euler)
		{
			localRotation = localRotation * Quaternion.Euler(euler);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 target)
		{
			LookAt(target, Vector3.up);
		}

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 d = target - position;
			if (d != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(d, worldUp);
			}
		}
	}
}
