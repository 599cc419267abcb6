// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		// Every live scene object, in creation order, so Find and the frame loop can reach them.
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		// A placeholder model: a child asked for by name is made on the spot (see Transform.Find).
		internal bool blank;
		bool activeFlag = true;
		Transform tr;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asset)
			{
				live.Add(this);
			}
		}

		public Transform transform { get { return tr; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value)
			{
				return;
			}
			activeFlag = value;
			if (value && activeInHierarchy)
			{
				Engine.awakeTree(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!isAsset && activeInHierarchy)
			{
				Engine.awake(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		internal T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			collect(list, includeInactive);
			return list.ToArray();
		}

		void collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			list.AddRange(GetComponents<T>());
			foreach (Transform child in tr.children)
			{
				child.gameObject.collect(list, includeInactive);
			}
		}

		// Old Unity 4 shortcuts. A placeholder model asked for its animation or audio gets one: an
		// Animation with no clips (a skeleton), an AudioSource with a silent clip of a song's
		// length, 300 s (a song).
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>() ?? (blank ? AddComponent<Animation>() : null); } }

		public AudioSource audio
		{
			get
			{
				AudioSource a = GetComponent<AudioSource>();
				if (a == null && blank)
				{
					a = AddComponent<AudioSource>();
					a.clip = AudioClip.Create(name, 300 * 44100, 2, 44100, false, false);
				}
				return a;
			}
		}
		public Collider collider { get { return GetComponent<Collider>(); } }

		// Calls the named method taking the value on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Engine.call(c, methodName, value);
				}
			}
		}

		// By name among active objects, or by path "a/b" from a root object.
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in live.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[0] || (path.Length > 1 && go.tr.parent != null))
				{
					continue;
				}
				if (path.Length == 1)
				{
					return go;
				}
				Transform t = go.tr.Find(name.TrimStart('/').Substring(path[0].Length + 1));
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		internal override void OnDestroyed()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in tr.children.ToArray())
			{
				child.gameObject.OnDestroyed();
			}
			foreach (Component c in components.ToArray())
			{
				c.OnDestroyed();
			}
			if (tr.parent != null)
			{
				tr.parent.children.Remove(tr);
			}
			live.Remove(this);
			base.OnDestroyed();
		}

		// Deep copy of a hierarchy with its components; references inside the copied tree are
		// pointed at the copies, as Unity's Instantiate does.
		internal static GameObject CopyTree(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = copyNode(original, parent, map);
			foreach (Object o in map.Values)
			{
				if (o is Component && !(o is Transform))
				{
					remap(o, map);
				}
			}
			if (copy.activeInHierarchy)
			{
				Engine.awakeTree(copy);
			}
			return copy;
		}

		static GameObject copyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent != null ? src.name : src.name + "(Clone)");
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeFlag = src.activeFlag;
			go.blank = src.blank;
			map[src] = go;
			map[src.tr] = go.tr;
			go.tr.localPosition = src.tr.localPosition;
			go.tr.localRotation = src.tr.localRotation;
			go.tr.localScale = src.tr.localScale;
			if (parent != null)
			{
				go.tr.setParentRaw(parent);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)c.Copy();
				cc.go = go;
				cc.awoken = false;
				cc.started = false;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.tr.children)
			{
				copyNode(child.gameObject, go.tr, map);
			}
			return go;
		}

		static void remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object v = f.FieldType.IsClass ? f.GetValue(o) as Object : null;
					Object to;
					if ((object)v != null && map.TryGetValue(v, out to))
					{
						f.SetValue(o, to);
					}
				}
			}
		}
	}
}
