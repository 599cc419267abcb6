using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// What the test classes share: the game's scene, booted once as the player builds it, with every
// address on a closed local port; messages fed in as the session hands them on; and a loopback
// peer standing for the server, to read what the client sends.
public static class TestGame
{
	public static readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametests-" + Environment.ProcessId);

	static TcpListener listener;

	static TcpClient peer;

	// The scene (Main Camera with Camera, Light and CameraPlayer; one Main) started once; the data
	// folder, the server list URL and Canvas.IP/PORT on this machine; no connection, no popup,
	// empty catalogues.
	public static void boot()
	{
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
		loopback();
		if (Main.main == null)
		{
			if (Directory.Exists(dataPath))
			{
				Directory.Delete(dataPath, true);
			}
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<Light>();
			cam.AddComponent<CameraPlayer>();
			new GameObject("Main").AddComponent<Main>();
			Engine.Start();
		}
		hangUp();
		// The desktop branch: the player runs as the Android build; a test of a phone path sets it.
		Application.platform = RuntimePlatform.WindowsPlayer;
		// No connection trouble noted (Canvas offers a restart a few seconds after one).
		Canvas.infoNetWork = string.Empty;
		// A GameData of a fresh start: nothing to download, no login under way.
		Canvas.gamedata = new GameData();
		// No park music (GameScr.show turns it on; with no song chosen its update throws).
		MyScreen.isEnableMusic = false;
		// No dance round under way (a started one makes the park ignore moves).
		DanceScr.me = null;
		// The catalogues as the data check leaves them when the server lists none.
		GameData.listActionInfo = new MyVector();
		GameData.listEmotionInfo = new MyVector();
		// No wait (a map being joined hides the screen until it has loaded), no popup.
		MsgPopup.endNoWait();
		Canvas.currentPopup = null;
		Canvas.currentDialog = null;
		Canvas.currentMenu = null;
		ChatTextField.gI().close();
	}

	// The server list URL and the game server's fixed address (used when the list can't be had)
	// on a closed local port.
	public static void loopback()
	{
		WWW.serverOverride = "http://127.0.0.1:9/";
		Canvas.IP = new string[] { "127.0.0.1", "127.0.0.1" };
		Canvas.PORT = new int[] { 9, 9 };
	}

	public static void frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame();
		}
	}

	public static sbyte[] bytes(Action<DataOutputStream> w)
	{
		DataOutputStream d = new DataOutputStream();
		w(d);
		return d.getData();
	}

	public static Message msg(int cmd, Action<DataOutputStream> w)
	{
		return new Message(cmd, bytes(w));
	}

	// A server message as Session_ME hands it to the game.
	public static void on(int cmd, Action<DataOutputStream> w)
	{
		GlobalMessageHandler.gI().onMessage(msg(cmd, w));
	}

	// Connects Session_ME to a new loopback peer (dropping any other connection).
	public static void listen()
	{
		hangUp();
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Session_ME.gI().connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		var accept = listener.AcceptTcpClientAsync();
		if (!accept.Wait(5000))
		{
			throw new TimeoutException("Session_ME did not connect");
		}
		peer = accept.Result;
		peer.ReceiveTimeout = 3000;
		for (int i = 0; i < 500 && !Session_ME.gI().isConnected(); i++)
		{
			Thread.Sleep(10);
		}
		if (!Session_ME.gI().isConnected())
		{
			throw new TimeoutException("Session_ME not connected");
		}
	}

	public static void hangUp()
	{
		Session_ME.gI().close();
		peer?.Close();
		listener?.Stop();
		peer = null;
		listener = null;
	}

	// The payloads of the messages of command cmd the client sent since the last call.
	public static List<DataInputStream> sent(int cmd)
	{
		if (peer == null)
		{
			throw new InvalidOperationException("listen() first");
		}
		List<DataInputStream> l = new List<DataInputStream>();
		Stream s = peer.GetStream();
		Thread.Sleep(50);
		while (peer.Available > 0)
		{
			byte[] h = read(s, 5);
			byte[] d = read(s, (h[1] << 24) | (h[2] << 16) | (h[3] << 8) | h[4]);
			if ((sbyte)h[0] == cmd)
			{
				l.Add(new DataInputStream(mSystem.convertToSbyte(d)));
			}
		}
		return l;
	}

	static byte[] read(Stream s, int n)
	{
		byte[] b = new byte[n];
		for (int i = 0, r; i < n; i += r)
		{
			r = s.Read(b, i, n - i);
			if (r <= 0)
			{
				throw new EndOfStreamException("the client closed the connection");
			}
		}
		return b;
	}
}
