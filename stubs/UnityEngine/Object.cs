// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string objName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		public int GetInstanceID()
		{
			return id;
		}

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed;
			bool bn = (object)b == null || b.destroyed;
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Objects are destroyed at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				Engine.destroyLater(obj, t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				obj.OnDestroyed();
			}
		}

		internal virtual void OnDestroyed()
		{
			destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go == null && c == null)
			{
				// The copy keeps the original's name in this stub, unlike Unity's Instantiate,
				// which appends "(Clone)" to it.
				return original.Copy();
			}
			GameObject copy = GameObject.CopyTree(go ?? c.gameObject, null);
			if (go != null)
			{
				return copy;
			}
			return copy.components[c.gameObject.components.IndexOf(c)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : (o is Component ? ((Component)o).transform : null);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}

		// A shallow copy; types holding arrays copy them themselves.
		internal virtual Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			return o;
		}
	}
}
