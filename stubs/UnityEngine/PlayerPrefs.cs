// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// Kept in the file PlayerPrefs.txt under Application.persistentDataPath, one "key<TAB>value" a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> load()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
						{
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
			}
			return values;
		}

		static void save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values)
			{
				lines.Add(p.Key + "\t" + p.Value);
			}
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return load().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			load()[key] = value.ToString();
			// This stub rewrites the whole file on every SetInt, unlike Unity, which writes prefs
			// to disk only on PlayerPrefs.Save or at quit.
			save();
		}
	}
}
