// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The player loop that Unity runs. A host (stubs/Player, tests) builds the scene, then calls
	// Frame() once a frame: pending Starts, FixedUpdate, Update, coroutines, animation and audio
	// time, LateUpdate, OnGUI for each input event and once for Repaint, then end-of-frame
	// destruction.
	public static class Engine
	{
		// Game seconds a frame lasts (Time.deltaTime, Time.fixedDeltaTime).
		public static float frameTime = 0.02f;

		// What OnGUI's Repaint pass of the last frame drew, in screen pixels (top-left origin).
		public static readonly List<DrawCall> drawn = new List<DrawCall>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Calls Start on every behaviour that has not started yet.
		public static void Start()
		{
			foreach (MonoBehaviour b in behaviours())
			{
				if (!b.started)
				{
					b.started = true;
					object r = call(b, "Start");
					if (r is IEnumerator)
					{
						startCoroutine(b, (IEnumerator)r);
					}
				}
			}
		}

		public static void Frame()
		{
			Time.advance(frameTime);
			Input.beginFrame();
			Start();
			each("FixedUpdate");
			each("Update");
			runCoroutines();
			tickAll();
			each("LateUpdate");
			foreach (Event e in Input.guiEvents())
			{
				gui(e);
			}
			drawn.Clear();
			gui(new Event(EventType.Repaint));
			Event.current = null;
			destroyDue();
		}

		// OnApplicationQuit on every behaviour.
		public static void Quit()
		{
			each("OnApplicationQuit");
		}

		static void gui(Event e)
		{
			foreach (MonoBehaviour b in behaviours())
			{
				if (!b.started)
				{
					continue;
				}
				Event.current = e;
				GUI.beginPass();
				call(b, "OnGUI");
			}
		}

		static void each(string method)
		{
			foreach (MonoBehaviour b in behaviours())
			{
				if (b.started && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					call(b, method);
				}
			}
		}

		static void tickAll()
		{
			foreach (GameObject go in GameObject.live.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					foreach (Component c in go.components.ToArray())
					{
						c.tick(Time.deltaTime);
					}
				}
			}
		}

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.live.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.enabled && b.awoken)
						{
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		internal static void awake(Component c)
		{
			if (!c.awoken && c is MonoBehaviour)
			{
				c.awoken = true;
				call(c, "Awake");
			}
		}

		internal static void awakeTree(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(false))
			{
				awake(b);
			}
		}

		// Calls a method of any access level declared on the type or a base of it, with no
		// argument or the one given.
		internal static object call(object target, string method, params object[] args)
		{
			Type type = target.GetType();
			string key = type.AssemblyQualifiedName + ":" + method + ":" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == method && mi.GetParameters().Length == args.Length)
						{
							m = mi;
						}
					}
				}
				methods[key] = m;
			}
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in a callback is logged and the frame goes on.
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.frame = Time.frameCount;
			step(c);
			if (!c.done)
			{
				coroutines.Add(c);
			}
			return c;
		}

		static void runCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				// A script made with new (no object) keeps its coroutines running.
				if (c.owner.destroyed || (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy))
				{
					c.done = true;
				}
				// As in Unity, a coroutine started this frame goes on from the next frame.
				else if (c.frame != Time.frameCount && ready(c.waitFor))
				{
					step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		// A coroutine waits for a WWW to finish; anything else it yields waits one frame.
		static bool ready(object w)
		{
			return !(w is WWW) || ((WWW)w).isDone;
		}

		static void step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			c.waitFor = c.routine.Current;
		}

		internal static void destroyLater(Object obj, float delay)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void destroyDue()
		{
			KeyValuePair<Object, float>[] all = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (KeyValuePair<Object, float> p in all)
			{
				if (p.Value <= Time.time)
				{
					p.Key.OnDestroyed();
				}
				else
				{
					toDestroy.Add(p);
				}
			}
		}
	}

	// One GUI/Graphics draw call of a frame: a text or a texture and where it went.
	public class DrawCall
	{
		public string text;
		public string texture;
		public float x;
		public float y;
		public float width;
		public float height;

		public override string ToString()
		{
			string what = text != null ? "text \"" + text + "\"" : "texture " + texture;
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} at {1:0},{2:0} size {3:0}x{4:0}", what, x, y, width, height);
		}
	}
}
