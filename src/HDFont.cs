using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FontX with measuring, wrapping and per-call colours. Without a size the size is the number the
/// font's name ends with ("MyriadPro-BoldCond25" is 25), or 22; a number after a dash is part of
/// the name ("Supercell-Magic-2").
/// </summary>
public class HDFont : FontX
{
	public HDFont(int type, string name, int color1, int color2) : base(type, name, sizeOf(name), color1, color2)
	{
	}

	public HDFont(int type, string name, int size, int color1, int color2) : base(type, name, size, color1, color2)
	{
	}

	private static int sizeOf(string name)
	{
		int i = name.Length;
		while (i > 0 && char.IsDigit(name[i - 1]))
		{
			i--;
		}
		return (i < name.Length && i > 0 && name[i - 1] != '-') ? int.Parse(name.Substring(i)) : 22;
	}

	public void drawColorString(MyGraphics g, string text, int x, int y)
	{
		draw(g, text, x, y, LEFT, color1, color2);
	}

	public void drawColorString(MyGraphics g, string text, int x, int y, int anchor)
	{
		draw(g, text, x, y, anchor, color1, color2);
	}

	public void drawColorString(MyGraphics g, string text, int x, int y, int anchor, int color1, int color2)
	{
		draw(g, text, x, y, anchor, color1, color2);
	}

	public int getWidth(string text)
	{
		return (int)style.CalcSize(new GUIContent(text)).x;
	}

	/// <summary>
	/// Width rounded up, so pieces measured one by one never add up short.
	/// </summary>
	public int getWidthVeryExact(string text)
	{
		return Mathf.CeilToInt(style.CalcSize(new GUIContent(text)).x);
	}

	/// <summary>
	/// Word-wraps text into lines no wider than w; "\n" breaks a line, and a word wider than w
	/// is cut between characters.
	/// </summary>
	public string[] splitFontBStrInLine(string text, int w)
	{
		List<string> lines = new List<string>();
		string[] paragraphs = text.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			string line = string.Empty;
			string[] words = paragraphs[p].Split(' ');
			for (int i = 0; i < words.Length; i++)
			{
				string word = words[i];
				string next = (line.Length == 0) ? word : (line + " " + word);
				if (getWidth(next) <= w)
				{
					line = next;
					continue;
				}
				if (line.Length > 0)
				{
					lines.Add(line);
				}
				line = word;
				while (line.Length > 1 && getWidth(line) > w)
				{
					int n = line.Length - 1;
					while (n > 1 && getWidth(line.Substring(0, n)) > w)
					{
						n--;
					}
					lines.Add(line.Substring(0, n));
					line = line.Substring(n);
				}
			}
			lines.Add(line);
		}
		return lines.ToArray();
	}
}
