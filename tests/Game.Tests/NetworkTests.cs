using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// The client's side of the wire (GlobalService, Session_ME, GlobalMessageHandler, Net) against the
// server stand-in's framing and reply table, in this process on free loopback ports.
public class NetworkTests : IDisposable
{
	/// <summary>
	/// Each row answers a command -1 whose payload starts with handler 0, 1 or 2 with a -1 reply
	/// carrying that same number.
	/// </summary>
	private const string Table = "-1 0 => -1 byte:0\n-1 1 => -1 byte:1\n-1 2 => -1 byte:2\n";

	private static int httpPort;

	private static int dataPort;

	private static int tcpPort;

	private static void setUp()
	{
		TestGame.boot();
		if (httpPort == 0)
		{
			httpPort = freePort();
			dataPort = freePort();
			tcpPort = freePort();
			Program.Start(httpPort, dataPort, tcpPort, ReplyTable.Parse(Table));
			MyTT.loadLangEng();
		}
		WWW.serverOverride = "http://127.0.0.1:" + httpPort + "/";
		Canvas.IP = new[] { "127.0.0.1", "127.0.0.1" };
		Canvas.PORT = new[] { tcpPort, tcpPort };
		// Drops any connection a previous test left open and restores the default handler chain,
		// so each test starts disconnected with no mini-game handler.
		Session_ME.gI().close();
		Session_ME.messageHandler = GlobalMessageHandler.gI();
		GlobalMessageHandler.gI().miniGameMessageHandler = null;
		Canvas.currentPopup = null;
		Canvas.infoNetWork = string.Empty;
	}

	public void Dispose()
	{
		Session_ME.gI().close();
	}

	/// <summary>
	/// Port 0 makes the OS pick an unused loopback port, which is read back and then released.
	/// </summary>
	private static int freePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Runs the frame's network steps (Main.Update's Net.update, Main.FixedUpdate's
	// Session_ME.update) until done() holds, for at most 5 seconds.
	private static void pump(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Thread.Sleep(10);
			Net.update();
			Session_ME.update();
		}
		// Fails the test if all 500 rounds of 10 ms ran out before done() held.
		Assert.True(done());
	}

	// A server message as the stand-in's table row would send it.
	private static Message row(string reply)
	{
		// Prefixing command 0 builds a one-row table, which Find(0, empty) returns. The Array cast
		// reinterprets its byte payload as sbyte[].
		Reply r = ReplyTable.Parse("0 => " + reply).Find(0, new byte[0])[0];
		return new Message(r.Command, (sbyte[])(Array)r.Payload);
	}

	private static string popupText()
	{
		return (Canvas.currentPopup != null && Canvas.currentPopup == InfoPopup.me) ? string.Join(" ", InfoPopup.me.texts) : null;
	}

	[Fact]
	public void RequestIsReadByServerFramingAndTable_ThenDisconnectIsReported()
	{
		setUp();
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Session_ME.gI().connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
		GlobalService.gI().doGetHandler(2);
		using (TcpClient peer = server.AcceptTcpClient())
		{
			peer.ReceiveTimeout = 5000;
			Assert.True(Frame.Read(peer.GetStream(), out sbyte cmd, out byte[] payload));
			Assert.Equal(-1, cmd);
			byte[] id = System.Text.Encoding.UTF8.GetBytes(Main.GetDeviceID());
			// The payload is the handler byte, then a big-endian two-byte length, then the UTF-8
			// device ID. A 16-byte ID gives 2, 0, 16, followed by the ID from index 3.
			Assert.Equal(2, payload[0]);
			Assert.Equal(id.Length, (payload[1] << 8) | payload[2]);
			Assert.Equal(id, payload[3..(3 + id.Length)]);
			Reply reply = ReplyTable.Parse(Table).Find(cmd, payload)[0];
			Assert.Equal(new byte[] { 2 }, reply.Payload);
		}
		server.Stop();
		pump(() => Canvas.infoNetWork == MyTT.DangKetNoiLai);
		Assert.False(Session_ME.gI().isConnected());
	}

	[Fact]
	public void ServerReplyReachesHandlerOnUpdateOnly()
	{
		setUp();
		Session_ME.gI().connect("127.0.0.1", tcpPort);
		GlobalService.gI().doGetHandler(1);
		// The reply has had time to arrive, yet the handler must stay unset until
		// Session_ME.update dispatches it.
		Thread.Sleep(300);
		Assert.Null(GlobalMessageHandler.gI().miniGameMessageHandler);
		pump(() => GlobalMessageHandler.gI().miniGameMessageHandler == ParkMessageHandler.gI());
		Assert.True(Session_ME.gI().isConnected());
	}

	[Fact]
	public void ConnectFailureIsReported()
	{
		setUp();
		// Nothing listens on a fresh free port, so the connect attempt fails.
		Session_ME.gI().connect("127.0.0.1", freePort());
		pump(() => Canvas.infoNetWork == MyTT.KoThayPhanHoiTuMayChu);
		Assert.False(Session_ME.connecting);
	}

	[Fact]
	public void HandlerReplyHandsParkMessagesToParkHandler()
	{
		setUp();
		GlobalMessageHandler.gI().onMessage(row("50 short:7 short:-1 utf:\"Phòng đầy\""));
		// With no mini-game handler, message 50 shows nothing; once handler 1 is chosen, the same
		// message shows its text.
		Assert.Null(popupText());
		GlobalMessageHandler.gI().onMessage(row("-1 byte:1"));
		GlobalMessageHandler.gI().onMessage(row("50 short:7 short:-1 utf:\"Phòng đầy\""));
		Assert.Equal("Phòng đầy", popupText());
		// A short count, then two friend rows, each with an int id, a name, a sex byte, an online
		// flag and a short status.
		GlobalMessageHandler.gI().onMessage(row("-18 short:2 int:70000 utf:Lan byte:1 bool:true short:300 int:-5 utf:\"Hà Nội\" byte:0 bool:false short:-2"));
		Friend a = (Friend)ProfileScr.friendList.elementAt(0);
		Friend b = (Friend)ProfileScr.friendList.elementAt(1);
		Assert.Equal((70000, "Lan", (sbyte)1, true, (short)300), (a.id, a.name, a.sex, a.isOnline, a.idStatus));
		Assert.Equal((-5, "Hà Nội", (sbyte)0, false, (short)-2), (b.id, b.name, b.sex, b.isOnline, b.idStatus));
	}

	[Theory]
	[InlineData(2, typeof(FarmMessageHandle))]
	[InlineData(0, null)]
	public void HandlerReplyChoosesMiniGameHandler(int handler, Type expected)
	{
		setUp();
		GlobalMessageHandler.gI().miniGameMessageHandler = ParkMessageHandler.gI();
		GlobalMessageHandler.gI().onMessage(row("-1 byte:" + handler));
		Assert.Equal(expected, GlobalMessageHandler.gI().miniGameMessageHandler?.GetType());
	}

	// A message cut short, or with a command nobody handles, is dropped: nothing escapes and no
	// state changes.
	[Theory]
	[InlineData("-1")]
	[InlineData("50 short:7 short:-1 bytes:0005416E68")]
	[InlineData("50 short:7 short:-1 bytes:00")]
	[InlineData("120 byte:1")]
	public void BadMessageIsDropped(string reply)
	{
		setUp();
		GlobalMessageHandler.gI().miniGameMessageHandler = ParkMessageHandler.gI();
		GlobalMessageHandler.gI().onMessage(row(reply));
		Assert.Same(ParkMessageHandler.gI(), GlobalMessageHandler.gI().miniGameMessageHandler);
		Assert.Null(popupText());
	}

	[Fact]
	public void ServerListFromHttpSetsAddressesAndConnects()
	{
		setUp();
		WWW.serverOverride = "http://127.0.0.1:" + httpPort + "/";
		GlobalMessageHandler.gI().miniGameMessageHandler = ParkMessageHandler.gI();
		// The HTTP server list sets both IP entries to loopback, and PORT to the data port and
		// then the TCP port.
		Canvas.updateIP();
		pump(() => Canvas.IP[0] == "127.0.0.1");
		Assert.Equal(new[] { "127.0.0.1", "127.0.0.1" }, Canvas.IP);
		Assert.Equal(new[] { dataPort, tcpPort }, Canvas.PORT);
		Assert.Equal(1, DownloadScr.listSV.size());
		// setIP goes on to connect to the data server and ask for handler 0.
		pump(() => GlobalMessageHandler.gI().miniGameMessageHandler == null);
	}
}
