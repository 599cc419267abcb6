// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections.Generic;

namespace UnityEngine
{
	// No device: the host injects input with PressKey, Tap and Type. Each press lasts one frame
	// (GetKey/GetKeyDown/GetMouseButtonDown, a Began touch, a KeyDown GUI event) and is released
	// the next frame (GetMouseButtonUp, an Ended touch, a KeyUp GUI event); queued actions follow
	// one another.
	public static class Input
	{
		class Action
		{
			public KeyCode key;
			public string text;
			public Vector2 point;
			public bool isTouch;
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
			queue.Enqueue(new Action { point = new Vector2(x, y), isTouch = true });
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
			if (pressed != null)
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
			if (a.isTouch)
			{
				mousePosition = new Vector3(a.point.x, Screen.height - a.point.y, 0f);
				mouseDown = mouseHeld = true;
				touchList = new Touch[] { touch(TouchPhase.Began) };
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
			if (a.isTouch)
			{
				mouseUp = true;
				mouseHeld = false;
				touchList = new Touch[] { touch(TouchPhase.Ended) };
			}
			else
			{
				held.Remove(a.key);
				events.Add(new Event(EventType.KeyUp) { keyCode = a.key });
			}
		}

		static Touch touch(TouchPhase phase)
		{
			Vector2 p = mousePosition;
			return new Touch { fingerId = 0, position = p, rawPosition = p, phase = phase, deltaTime = Time.deltaTime };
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
