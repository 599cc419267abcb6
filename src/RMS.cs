using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// J2ME record store: named records of bytes, one file each under
/// Application.persistentDataPath/RMS. Saves are kept in memory and written by update()
/// (Main.FixedUpdate), so many saves in one frame cost one write each record.
/// </summary>
public class RMS
{
	private static Dictionary<string, sbyte[]> pending = new Dictionary<string, sbyte[]>();

	private static string dir()
	{
		return Path.Combine(Application.persistentDataPath, "RMS");
	}

	private static string file(string name)
	{
		return Path.Combine(dir(), name);
	}

	public static void saveRMS(string name, sbyte[] data)
	{
		lock (pending)
		{
			pending[name] = data;
		}
	}

	/// <summary>
	/// null when the record doesn't exist or can't be read.
	/// </summary>
	public static sbyte[] loadRMS(string name)
	{
		lock (pending)
		{
			sbyte[] data;
			if (pending.TryGetValue(name, out data))
			{
				return data;
			}
		}
		try
		{
			if (!File.Exists(file(name)))
			{
				return null;
			}
			return mSystem.convertToSbyte(File.ReadAllBytes(file(name)));
		}
		catch (IOException)
		{
			return null;
		}
	}

	public static void saveRMSString(string name, string text)
	{
		saveRMS(name, mSystem.convertToSbyte(Encoding.UTF8.GetBytes(text)));
	}

	public static string loadRMSString(string name)
	{
		sbyte[] data = loadRMS(name);
		return (data == null) ? null : Encoding.UTF8.GetString(ArrayCast.cast(data));
	}

	public static void deleteKey(string name)
	{
		lock (pending)
		{
			pending.Remove(name);
		}
		if (File.Exists(file(name)))
		{
			File.Delete(file(name));
		}
	}

	public static void deleteAll()
	{
		lock (pending)
		{
			pending.Clear();
		}
		if (Directory.Exists(dir()))
		{
			Directory.Delete(dir(), true);
		}
	}

	/// <summary>
	/// Writes the records saved since the last call.
	/// </summary>
	public static void update()
	{
		KeyValuePair<string, sbyte[]>[] list;
		lock (pending)
		{
			if (pending.Count == 0)
			{
				return;
			}
			list = new KeyValuePair<string, sbyte[]>[pending.Count];
			((ICollection<KeyValuePair<string, sbyte[]>>)pending).CopyTo(list, 0);
			pending.Clear();
		}
		Directory.CreateDirectory(dir());
		for (int i = 0; i < list.Length; i++)
		{
			try
			{
				if (list[i].Value == null)
				{
					File.Delete(file(list[i].Key));
				}
				else
				{
					File.WriteAllBytes(file(list[i].Key), ArrayCast.cast(list[i].Value));
				}
			}
			catch (IOException e)
			{
				Debug.LogError("RMS save " + list[i].Key + ": " + e.Message);
			}
		}
	}
}
