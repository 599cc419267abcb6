// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;

namespace UnityEngine
{
	// No device: the host injects input with PressKey, Tap, Move2 and Type. Each press lasts one
	// frame (GetKey/GetKeyDown/GetMouseButtonDown, Began touches, a KeyDown GUI event) and is
	// released the next frame (GetMouseButtonUp, Ended touches, a KeyUp GUI event), or after the
	// frames of a two-finger move; queued actions follow one another. The mouse follows the first
	// finger.
	public static class Input
	{
		class Action
		{
			public KeyCode key;
			public string text;
			public Vector2[] from, to;
			public int steps, step;
		}

		static readonly Queue<Action> queue = new Queue<Action>();
		static Action pressed;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly List<Event> events = new List<Event>();
		static bool mouseHeld;
		static bool mouseDown;
		static bool mouseUp;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static readonly LocationService location = new LocationService();
		public static readonly Gyroscope gyro = new Gyroscope();

		// A key pressed in the next free frame.
		public static void PressKey(KeyCode key)
		{
			queue.Enqueue(new Action { key = key });
		}

		// A tap at screen pixel (x, y), measured from the top-left corner like GUI coordinates.
		public static void Tap(float x, float y)
		{
			Vector2[] p = { new Vector2(x, y) };
			queue.Enqueue(new Action { from = p, to = p });
		}

		// Two fingers put down at from[0] and from[1] (measured as a tap's point), moved in a
		// straight line to to[0] and to[1] over the next `steps` frames (Moved, each with that
		// frame's deltaPosition), then lifted.
		public static void Move2(Vector2[] from, Vector2[] to, int steps)
		{
			queue.Enqueue(new Action { from = from, to = to, steps = steps });
		}

		// Typed text, all in one frame: per character a KeyDown and a KeyUp GUI event with its key
		// (a letter's key for a letter: Unity's key numbers follow ASCII).
		public static void Type(string text)
		{
			queue.Enqueue(new Action { text = text });
		}

		internal static void beginFrame()
		{
			down.Clear();
			events.Clear();
			mouseDown = mouseUp = false;
			touchList = new Touch[0];
			if (pressed != null && pressed.step < pressed.steps)
			{
				pressed.step++;
				touches(TouchPhase.Moved);
			}
			else if (pressed != null)
			{
				release(pressed);
				pressed = null;
			}
			else if (queue.Count > 0)
			{
				press(queue.Dequeue());
			}
		}

		static void press(Action a)
		{
			if (a.text != null)
			{
				foreach (char c in a.text)
				{
					KeyCode k = c < 128 ? (KeyCode)char.ToLowerInvariant(c) : KeyCode.None;
					events.Add(new Event(EventType.KeyDown) { keyCode = k, character = c });
					events.Add(new Event(EventType.KeyUp) { keyCode = k });
				}
				return;
			}
			pressed = a;
			if (a.from != null)
			{
				mouseDown = mouseHeld = true;
				touches(TouchPhase.Began);
			}
			else
			{
				down.Add(a.key);
				held.Add(a.key);
				events.Add(new Event(EventType.KeyDown) { keyCode = a.key });
			}
		}

		static void release(Action a)
		{
			if (a.from != null)
			{
				mouseUp = true;
				mouseHeld = false;
				touches(TouchPhase.Ended);
			}
			else
			{
				held.Remove(a.key);
				events.Add(new Event(EventType.KeyUp) { keyCode = a.key });
			}
		}

		// The pressed action's touches at its step, from the bottom-left corner as Unity gives them;
		// rawPosition is where each began.
		static void touches(TouchPhase phase)
		{
			Action a = pressed;
			touchList = new Touch[a.from.Length];
			for (int i = 0; i < touchList.Length; i++)
			{
				Vector2 d = a.step > 0 ? (a.to[i] - a.from[i]) / a.steps : Vector2.zero;
				Vector2 p = a.from[i] + d * a.step;
				touchList[i] = new Touch { fingerId = i, position = new Vector2(p.x, Screen.height - p.y), rawPosition = new Vector2(a.from[i].x, Screen.height - a.from[i].y), deltaPosition = phase == TouchPhase.Moved ? new Vector2(d.x, -d.y) : Vector2.zero, phase = phase, deltaTime = Time.deltaTime };
			}
			mousePosition = touchList[0].position;
		}

		internal static List<Event> guiEvents()
		{
			return events;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static float GetAxis(string axis) { return 0f; }

		public static int touchCount { get { return touchList.Length; } }

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}
	}
}
