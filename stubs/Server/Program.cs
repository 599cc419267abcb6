// Stand-in for the game's server (not available here): serves the server list over HTTP and
// answers the client's TCP messages from a reply table, with no game rules.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		private static readonly object outLock = new object();

		public static int Main(string[] args)
		{
			int httpPort = 19080;
			int tcpPort = 19160;
			int dataPort = -1;
			string repliesPath = Path.Combine(AppContext.BaseDirectory, "replies.txt");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--http" && i + 1 < args.Length)
				{
					httpPort = int.Parse(args[++i]);
				}
				else if (args[i] == "--tcp" && i + 1 < args.Length)
				{
					tcpPort = int.Parse(args[++i]);
				}
				else if (args[i] == "--data" && i + 1 < args.Length)
				{
					dataPort = int.Parse(args[++i]);
				}
				else if (args[i] == "--replies" && i + 1 < args.Length)
				{
					repliesPath = args[++i];
				}
				else
				{
					Console.Error.WriteLine("usage: Server [--http PORT] [--tcp PORT] [--data PORT] [--replies FILE]");
					return 2;
				}
			}
			if (dataPort < 0)
			{
				dataPort = tcpPort + 1;
			}
			Start(httpPort, dataPort, tcpPort, ReplyTable.Load(repliesPath));
			Print("listening http://127.0.0.1:" + httpPort + "/ data 127.0.0.1:" + dataPort + " game 127.0.0.1:" + tcpPort + " replies " + repliesPath);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// Opens the HTTP port, the data server's port and the game server's port and serves them on
		/// background threads (a host such as a test can run the server in its own process this way).
		/// </summary>
		public static void Start(int httpPort, int dataPort, int tcpPort, ReplyTable table)
		{
			HttpListener http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
			http.Start();
			Listen(dataPort, table, "data");
			Listen(tcpPort, table, "game");
			Background(() => ServeHttp(http, httpPort, dataPort, tcpPort));
		}

		private static void Listen(int port, ReplyTable table, string section)
		{
			TcpListener tcp = new TcpListener(IPAddress.Loopback, port);
			tcp.Start();
			Background(() =>
			{
				while (true)
				{
					TcpClient client = tcp.AcceptTcpClient();
					Background(() => ServeClient(client, table, section));
				}
			});
		}

		private static void Background(ThreadStart run)
		{
			Thread t = new Thread(run);
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// The server list in the form Canvas.setIP reads: entries "ip-port-nameViet-nameEng-
		/// statusLink" joined by "|"; entry 0 is the data server, entry 1 the game server, each a
		/// port of this server. Any path answers the list, except /status (the status link), which answers OK.
		/// </summary>
		public static string ServerList(int httpPort, int dataPort, int tcpPort)
		{
			string rest = "-Local-Local-http://127.0.0.1:" + httpPort + "/status";
			return "127.0.0.1-" + dataPort + rest + "|127.0.0.1-" + tcpPort + rest;
		}

		private static void ServeHttp(HttpListener http, int httpPort, int dataPort, int tcpPort)
		{
			while (true)
			{
				HttpListenerContext ctx = http.GetContext();
				string path = ctx.Request.Url.AbsolutePath;
				Print("http GET " + path);
				byte[] body = Encoding.UTF8.GetBytes(path == "/status" ? "OK" : ServerList(httpPort, dataPort, tcpPort));
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}

		private static void ServeClient(TcpClient client, ReplyTable table, string section)
		{
			string who = section + " " + client.Client.RemoteEndPoint;
			Print("connect " + who);
			try
			{
				NetworkStream s = client.GetStream();
				while (Frame.Read(s, out sbyte command, out byte[] payload))
				{
					string sub = (payload.Length > 0) ? ((sbyte)payload[0]).ToString() : "-";
					Print("recv cmd " + command + " sub " + sub + " len " + payload.Length + " " + Hex(payload));
					foreach (Reply r in table.Find(command, payload, section))
					{
						byte[] frame = Frame.Encode(r.Command, r.Payload);
						s.Write(frame, 0, frame.Length);
						Print("send cmd " + r.Command + " len " + r.Payload.Length + " " + Hex(r.Payload));
					}
				}
			}
			catch (Exception e)
			{
				Print("error " + who + ": " + e.Message);
			}
			client.Close();
			Print("close " + who);
		}

		/// <summary>
		/// The first 64 bytes in hex.
		/// </summary>
		private static string Hex(byte[] data)
		{
			string hex = Convert.ToHexString(data, 0, Math.Min(data.Length, 64));
			return (data.Length > 64) ? hex + "..." : hex;
		}

		private static void Print(string line)
		{
			lock (outLock)
			{
				Console.WriteLine(line);
			}
		}
	}
}
