// Stand-in for the Unity engine (not available here): only what the game's files call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Bundle files can't be read here: any non-empty data makes a bundle whose assets are blank
	// placeholders named as asked (see Resources); empty data makes none. A clip bundle's model
	// ("b@12", "g@12") carries its one blank clip, named as the game asks for it ("12").
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static AssetBundleCreateRequest CreateFromMemory(byte[] data)
		{
			return new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(data) };
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] data)
		{
			return data == null || data.Length == 0 ? null : new AssetBundle();
		}

		public Object mainAsset { get { return Load("main"); } }

		public Object Load(string name)
		{
			return Load(name, typeof(GameObject));
		}

		public Object Load(string name, Type type)
		{
			string key = type.FullName + ":" + name;
			Object o;
			if (!loaded.TryGetValue(key, out o) || o == null)
			{
				o = Resources.placeholder(name, type);
				if (o is GameObject && name.Length > 2 && name[1] == '@')
				{
					((GameObject)o).AddComponent<Animation>().AddClip(new AnimationClip(), name.Substring(2));
				}
				loaded[key] = o;
			}
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in loaded.Values)
				{
					if (o != null)
					{
						o.OnDestroyed();
					}
				}
			}
			loaded.Clear();
			OnDestroyed();
		}
	}

	public class AssetBundleCreateRequest
	{
		public AssetBundle assetBundle;
		public bool isDone { get { return true; } }
	}
}
