// Stand-in for the Unity player: builds the scene the game expects and runs its frames.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

// Usage: Player [--server URL], then commands on standard input, one a line:
//   frames N       run N frames (each lasts Engine.frameTime, 20 ms, of real time at least)
//   key CODE       press a key (a KeyCode name such as Return, or its number)
//   touch X Y      tap screen pixel X,Y (from the top-left corner, as show prints)
//   touch2 X1 Y1 X2 Y2 X1' Y1' X2' Y2' N
//                  put two fingers down at X1,Y1 and X2,Y2, move them in a straight line to
//                  X1',Y1' and X2',Y2' over N frames, then lift them
//   text STRING    type STRING
//   show           print what the last frame drew
//   quit           end (so does the end of the input)
// Blank lines and lines starting with # are skipped.
public static class Player
{
	// The host of --server: the game's TCP addresses (Canvas.IP) are pointed at it before every
	// frame, so a run whose server list can't be had doesn't reach the built-in addresses.
	static string host;

	public static int Main(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server" && i + 1 < args.Length)
			{
				WWW.serverOverride = args[++i];
				host = new Uri(WWW.serverOverride).Host;
			}
			else
			{
				Console.Error.WriteLine("usage: Player [--server URL]");
				return 2;
			}
		}
		buildScene();
		Engine.Start();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = w.Length > 1 ? w[1] : string.Empty;
			if (!run(w[0], rest))
			{
				break;
			}
		}
		Engine.Quit();
		return 0;
	}

	// The scene: the main camera (with the light the map code switches), the object that holds
	// the game's Main script, and the managers a scene holds, each on an object of its name (the
	// ads SDK calls VServManager back by its object's name).
	static void buildScene()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Light>();
		cam.AddComponent<CameraPlayer>();
		new GameObject("Main").AddComponent<global::Main>();
		foreach (Type t in new Type[] { typeof(ScreenshotManager), typeof(VServManager), typeof(VideoManager), typeof(ParticleManager) })
		{
			new GameObject(t.Name).AddComponent(t);
		}
	}

	static bool run(string cmd, string rest)
	{
		switch (cmd)
		{
		case "frames":
			int n;
			if (!int.TryParse(rest, out n))
			{
				Console.Error.WriteLine("frames: a number is needed");
				return true;
			}
			frames(n);
			return true;
		case "key":
			KeyCode k;
			if (Enum.TryParse(rest, true, out k))
			{
				Input.PressKey(k);
			}
			else
			{
				Console.Error.WriteLine("key: unknown key " + rest);
			}
			return true;
		case "touch":
			float[] xy = numbers(rest);
			if (xy != null && xy.Length == 2)
			{
				Input.Tap(xy[0], xy[1]);
			}
			else
			{
				Console.Error.WriteLine("touch: X Y needed");
			}
			return true;
		case "touch2":
			float[] p = numbers(rest);
			if (p != null && p.Length == 9 && p[8] >= 1)
			{
				Input.Move2(new Vector2[] { new Vector2(p[0], p[1]), new Vector2(p[2], p[3]) }, new Vector2[] { new Vector2(p[4], p[5]), new Vector2(p[6], p[7]) }, (int)p[8]);
			}
			else
			{
				Console.Error.WriteLine("touch2: X1 Y1 X2 Y2 X1' Y1' X2' Y2' FRAMES needed");
			}
			return true;
		case "text":
			Input.Type(rest);
			return true;
		case "show":
			show();
			return true;
		case "quit":
			return false;
		default:
			Console.Error.WriteLine("unknown command: " + cmd);
			return true;
		}
	}

	// The numbers of a command's line, or null if one is no number.
	static float[] numbers(string rest)
	{
		string[] w = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] v = new float[w.Length];
		for (int i = 0; i < w.Length; i++)
		{
			if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
			{
				return null;
			}
		}
		return v;
	}

	static void frames(int n)
	{
		Stopwatch clock = new Stopwatch();
		for (int i = 0; i < n && !Application.isQuitting; i++)
		{
			clock.Restart();
			if (host != null)
			{
				Canvas.IP[0] = Canvas.IP[1] = host;
			}
			Engine.Frame();
			int left = (int)(Engine.frameTime * 1000f - clock.ElapsedMilliseconds);
			if (left > 0)
			{
				Thread.Sleep(left);
			}
		}
	}

	static void show()
	{
		Console.WriteLine("frame " + Time.frameCount + ": " + Engine.drawn.Count + " drawn");
		foreach (DrawCall d in Engine.drawn)
		{
			Console.WriteLine("  " + d);
		}
	}
}
