using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The TCP session with the game server. A message on the wire is its command (1 signed byte),
/// the payload length (4-byte big-endian int) and the payload. Connecting and reading run on a
/// background thread; what arrives is queued and handed to messageHandler on the main thread by
/// update() (nothing is logged off the main thread). Messages sent while the connection is being made go out once it is open.
/// </summary>
public class Session_ME
{
	public static IMessageHandler messageHandler;

	public static volatile bool connecting;

	protected static Session_ME instance;

	private static readonly object CONNECT_OK = new object();

	private static readonly object CONNECT_FAIL = new object();

	private static readonly object DISCONNECTED = new object();

	private TcpClient client;

	private Stream stream;

	private volatile bool connected;

	private readonly object sendLock = new object();

	private readonly List<Message> pending = new List<Message>();

	// Received messages and connection events, in arrival order.
	private readonly Queue<object> received = new Queue<object>();

	public static Session_ME gI()
	{
		if (instance == null)
		{
			instance = new Session_ME();
		}
		return instance;
	}

	public bool isConnected()
	{
		return connected;
	}

	public void connect(string host, int port)
	{
		if (connected || connecting)
		{
			return;
		}
		connecting = true;
		TcpClient c = new TcpClient();
		client = c;
		Thread thread = new Thread(() => run(c, host, port));
		thread.IsBackground = true;
		thread.Start();
	}

	private void run(TcpClient c, string host, int port)
	{
		try
		{
			c.Connect(host, port);
			lock (sendLock)
			{
				if (c != client)
				{
					c.Close();
					return;
				}
				stream = c.GetStream();
				foreach (Message m in pending)
				{
					write(m);
				}
				pending.Clear();
				connected = true;
				connecting = false;
			}
		}
		catch (Exception)
		{
			if (lose(c))
			{
				post(c, CONNECT_FAIL);
			}
			return;
		}
		post(c, CONNECT_OK);
		try
		{
			Stream s = c.GetStream();
			while (true)
			{
				int command = s.ReadByte();
				if (command < 0)
				{
					break;
				}
				byte[] head = readFully(s, 4);
				int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
				byte[] data = readFully(s, length);
				sbyte[] payload = new sbyte[length];
				Buffer.BlockCopy(data, 0, payload, 0, length);
				post(c, new Message((sbyte)command, payload));
			}
		}
		catch (Exception)
		{
			// A read error ends the connection as the end of the stream does.
		}
		if (lose(c))
		{
			post(c, DISCONNECTED);
		}
	}

	private static byte[] readFully(Stream s, int length)
	{
		byte[] data = new byte[length];
		int n = 0;
		while (n < length)
		{
			int r = s.Read(data, n, length - n);
			if (r <= 0)
			{
				throw new EndOfStreamException();
			}
			n += r;
		}
		return data;
	}

	private void write(Message m)
	{
		sbyte[] data = m.getData();
		byte[] frame = new byte[5 + data.Length];
		frame[0] = (byte)m.command;
		frame[1] = (byte)(data.Length >> 24);
		frame[2] = (byte)(data.Length >> 16);
		frame[3] = (byte)(data.Length >> 8);
		frame[4] = (byte)data.Length;
		Buffer.BlockCopy(data, 0, frame, 5, data.Length);
		stream.Write(frame, 0, frame.Length);
	}

	/// <summary>
	/// Drops connection c if it is still the current one; true when it was.
	/// </summary>
	private bool lose(TcpClient c)
	{
		lock (sendLock)
		{
			if (c != client)
			{
				return false;
			}
			client = null;
			stream = null;
			connected = false;
			connecting = false;
			pending.Clear();
		}
		c.Close();
		return true;
	}

	private void post(TcpClient c, object item)
	{
		lock (received)
		{
			if (c == client || item == CONNECT_FAIL || item == DISCONNECTED)
			{
				received.Enqueue(item);
			}
		}
	}

	public void sendMessage(Message m)
	{
		TcpClient c = null;
		lock (sendLock)
		{
			if (connecting)
			{
				pending.Add(m);
				return;
			}
			if (!connected)
			{
				Out.Log("Session_ME not connected, drop " + m.command);
				return;
			}
			try
			{
				write(m);
				return;
			}
			catch (Exception e)
			{
				Out.Log("Session_ME write " + e.Message);
				c = client;
			}
		}
		if (lose(c))
		{
			post(c, DISCONNECTED);
		}
	}

	/// <summary>
	/// Closes the connection without reporting it to the handler, and drops what was not handed
	/// on yet.
	/// </summary>
	public void close()
	{
		TcpClient c;
		lock (sendLock)
		{
			c = client;
			client = null;
			stream = null;
			connected = false;
			connecting = false;
			pending.Clear();
		}
		lock (received)
		{
			received.Clear();
		}
		if (c != null)
		{
			c.Close();
		}
	}

	public static void update()
	{
		if (instance != null && messageHandler != null)
		{
			instance.dispatch();
		}
	}

	private void dispatch()
	{
		while (true)
		{
			object item;
			lock (received)
			{
				if (received.Count == 0)
				{
					return;
				}
				item = received.Dequeue();
			}
			if (item == CONNECT_OK)
			{
				messageHandler.onConnectOK();
			}
			else if (item == CONNECT_FAIL)
			{
				messageHandler.onConnectionFail();
			}
			else if (item == DISCONNECTED)
			{
				messageHandler.onDisconnected();
			}
			else
			{
				messageHandler.onMessage((Message)item);
			}
		}
	}
}
