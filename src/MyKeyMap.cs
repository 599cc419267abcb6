using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity key to the J2ME key code the screens read: a printable key gives its character,
/// arrows -1 up, -2 down, -3 left, -4 right, Enter -5 (fire), Backspace -8; anything else 0.
/// </summary>
public class MyKeyMap
{
	private static Dictionary<KeyCode, int> h = build();

	private static Dictionary<KeyCode, int> build()
	{
		Dictionary<KeyCode, int> d = new Dictionary<KeyCode, int>();
		for (int i = 0; i < 26; i++)
		{
			d[KeyCode.A + i] = 'a' + i;
		}
		for (int i = 0; i < 10; i++)
		{
			d[KeyCode.Alpha0 + i] = '0' + i;
			d[KeyCode.Keypad0 + i] = '0' + i;
		}
		d[KeyCode.Space] = ' ';
		d[KeyCode.Period] = '.';
		d[KeyCode.Comma] = ',';
		d[KeyCode.Minus] = '-';
		d[KeyCode.Slash] = '/';
		d[KeyCode.UpArrow] = -1;
		d[KeyCode.DownArrow] = -2;
		d[KeyCode.LeftArrow] = -3;
		d[KeyCode.RightArrow] = -4;
		d[KeyCode.Return] = -5;
		d[KeyCode.KeypadEnter] = -5;
		d[KeyCode.Backspace] = -8;
		return d;
	}

	public static int map(KeyCode k)
	{
		int code;
		return h.TryGetValue(k, out code) ? code : 0;
	}
}
