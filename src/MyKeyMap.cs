using UnityEngine;

/// <summary>
/// Unity key to the J2ME key code the screens read: a printable key gives the character of the
/// event being handled (with its case), else its key code (Unity numbers those keys by their
/// ASCII code, letters lower case), keypad digits theirs, arrows -1 up,
/// -2 down, -3 left, -4 right, Enter -5 (fire), Backspace -8; anything else 0.
/// </summary>
public class MyKeyMap
{
	public static int map(KeyCode k)
	{
		int code = (int)k;
		if (Event.current != null && Event.current.character >= ' ' && Event.current.character < 127)
		{
			return Event.current.character;
		}
		if (code >= ' ' && code < 127)
		{
			return code;
		}
		if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9)
		{
			return '0' + (k - KeyCode.Keypad0);
		}
		switch (k)
		{
			case KeyCode.UpArrow:
				return -1;
			case KeyCode.DownArrow:
				return -2;
			case KeyCode.LeftArrow:
				return -3;
			case KeyCode.RightArrow:
				return -4;
			case KeyCode.Return:
			case KeyCode.KeypadEnter:
				return -5;
			case KeyCode.Backspace:
				return -8;
		}
		return 0;
	}
}
