// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// No assets ship here: each load gives a blank placeholder of the asked type, named by its
	// path (a 64x64 texture but for the sizes below, an empty model, a silent clip, an empty
	// text), the same one for the same path and type. Without a type the asset is taken for a model.
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Textures the game lays a list out on: the park chat log wraps its lines to the tab's
		// width less 40 px and drops entries past 200 px, so a 64-px tab would show none.
		static readonly Dictionary<string, Vector2> sizes = new Dictionary<string, Vector2> { { "imgTabChat", new Vector2(400, 220) } };

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (!cache.TryGetValue(key, out o) || o == null)
			{
				o = placeholder(path, type);
				if (o != null)
				{
					cache[key] = o;
				}
			}
			return o;
		}

		internal static Object placeholder(string name, Type type)
		{
			Object o;
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				go.blank = true;
				if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
				{
					return go.AddComponent(type);
				}
				return go;
			}
			if (type == typeof(Texture) || type == typeof(Texture2D))
			{
				Vector2 size;
				sizes.TryGetValue(name.Substring(name.LastIndexOf('/') + 1), out size);
				o = size == Vector2.zero ? new Texture2D(64, 64) : new Texture2D((int)size.x, (int)size.y);
			}
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				o = (Object)Activator.CreateInstance(type);
			}
			else
			{
				return null;
			}
			o.name = name;
			return o;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
