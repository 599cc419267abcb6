using UnityEngine;

/// <summary>
/// Asset bundles built from the data files that GameData keeps (GameData.ReadPartData), keyed by
/// data type (DownloadData.TYPE_*) and file name. getObjectBytes starts an asynchronous load and
/// returns null until the bundle is ready, so callers poll it each frame; getObjectBytesNOW loads
/// at once. Each call gives a new instance of the named asset. A bundle stays loaded until one of
/// the Delete calls unloads it (the flag is AssetBundle.Unload's unloadAllLoadedObjects).
/// </summary>
public class LoadAssetFromBundle : MonoBehaviour
{
	public static LoadAssetFromBundle main;

	private MyVector listBundle = new MyVector();

	private class BundleInfo
	{
		public int subCmd;
		public string name;
		public AssetBundle bundle;
		public AssetBundleCreateRequest request;
	}

	/// <summary>
	/// Null while the bundle loads, and also when its file is missing (the catalogue is then told
	/// through GameData.removeVersionMissingBundle, so the file is fetched again).
	/// </summary>
	public GameObject getObjectBytes(int subCmd, string nameFile, string nameAsset)
	{
		BundleInfo b = getBundle(subCmd, nameFile);
		if (b == null)
		{
			byte[] data = readData(subCmd, nameFile);
			if (data == null)
			{
				return null;
			}
			b = new BundleInfo();
			b.subCmd = subCmd;
			b.name = nameFile;
			b.request = AssetBundle.CreateFromMemory(data);
			listBundle.addElement(b);
		}
		if (b.bundle == null)
		{
			if (!b.request.isDone)
			{
				return null;
			}
			if (!finishLoad(b))
			{
				return null;
			}
		}
		return newObject(b, nameAsset);
	}

	/// <summary>
	/// A load that getObjectBytes started is waited for.
	/// </summary>
	public GameObject getObjectBytesNOW(int subCmd, string name)
	{
		BundleInfo b = getBundle(subCmd, name);
		if (b == null)
		{
			byte[] data = readData(subCmd, name);
			if (data == null)
			{
				return null;
			}
			b = new BundleInfo();
			b.subCmd = subCmd;
			b.name = name;
			b.bundle = AssetBundle.CreateFromMemoryImmediate(data);
			if (b.bundle == null)
			{
				Out.LogError("LoadAssetFromBundle bad bundle " + subCmd + " " + name);
				return null;
			}
			listBundle.addElement(b);
		}
		else if (b.bundle == null && !finishLoad(b))
		{
			return null;
		}
		return newObject(b, name);
	}

	public void DeleteAsset(int subCmd, string name)
	{
		BundleInfo b = getBundle(subCmd, name);
		if (b != null)
		{
			unload(b, false);
			listBundle.removeElement(b);
		}
	}

	public void DeleteSubAsset(int subCmd, bool unloadAllLoadedObjects)
	{
		for (int i = listBundle.size() - 1; i >= 0; i--)
		{
			BundleInfo b = (BundleInfo)listBundle.elementAt(i);
			if (b.subCmd == subCmd)
			{
				unload(b, unloadAllLoadedObjects);
				listBundle.removeElementAt(i);
			}
		}
	}

	public void DeleteAllAsset(bool unloadAllLoadedObjects)
	{
		for (int i = 0; i < listBundle.size(); i++)
		{
			unload((BundleInfo)listBundle.elementAt(i), unloadAllLoadedObjects);
		}
		listBundle.removeAllElements();
	}

	private BundleInfo getBundle(int subCmd, string name)
	{
		for (int i = 0; i < listBundle.size(); i++)
		{
			BundleInfo b = (BundleInfo)listBundle.elementAt(i);
			if (b.subCmd == subCmd && b.name == name)
			{
				return b;
			}
		}
		return null;
	}

	private byte[] readData(int subCmd, string name)
	{
		byte[] data = Canvas.gamedata.ReadPartData(name, subCmd);
		if (data == null)
		{
			Canvas.gamedata.removeVersionMissingBundle((sbyte)subCmd, name);
		}
		return data;
	}

	/// <summary>
	/// Data that is no bundle is dropped from the cache, so a new file is read next time.
	/// </summary>
	private bool finishLoad(BundleInfo b)
	{
		b.bundle = b.request.assetBundle;
		b.request = null;
		if (b.bundle == null)
		{
			Out.LogError("LoadAssetFromBundle bad bundle " + b.subCmd + " " + b.name);
			listBundle.removeElement(b);
			return false;
		}
		return true;
	}

	private GameObject newObject(BundleInfo b, string nameAsset)
	{
		Object asset = b.bundle.Load(nameAsset);
		if (asset == null)
		{
			asset = b.bundle.mainAsset;
		}
		if (asset == null)
		{
			return null;
		}
		return Instantiate(asset) as GameObject;
	}

	private void unload(BundleInfo b, bool unloadAllLoadedObjects)
	{
		if (b.bundle != null)
		{
			b.bundle.Unload(unloadAllLoadedObjects);
		}
	}
}
