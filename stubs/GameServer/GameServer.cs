// Stand-in for the game's servers, on 127.0.0.1 only: the redirect web service that
// ServerRedirection asks over HTTP (it answers with this server's own TCP port), the currency
// callback the offer wall's server calls over HTTP (.../offer_credit?snuid=HUBUID&currency=COINS),
// and the game server that CNetworkController talks to over TCP. Every TCP packet, both ways, is one frame:
// [u8 type][i32 big-endian payload length][payload]; payload integers are big-endian.
// The game protocol itself is in Protocol.cs.
//
// Command line: GameServer [--tcp PORT] [--http PORT] [--data DIR] [--notice "TITLE|BODY"]... [--missions A,B,C] [--log]
// (--missions: today's three battle missions, as eBattleMissionType numbers, instead of the day's pick)
// The game reaches the redirect service through the standard proxy setting of .NET's HTTP stack:
// run it with http_proxy=http://127.0.0.1:HTTPPORT (ServerRedirection's URL stays as written).
// DIR is the game's Resources/XML folder, read for the prices of slot items, costumes and
// characters; by default it is looked for above the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed partial class GameServer : IDisposable
{
	readonly TcpListener _tcp, _http;
	readonly object _gate = new object();	// all game state is touched under this lock
	readonly List<Session> _sessions = new List<Session>();
	TextWriter _log;

	public int TcpPort { get { return ((IPEndPoint)_tcp.LocalEndpoint).Port; } }
	public int HttpPort { get { return ((IPEndPoint)_http.LocalEndpoint).Port; } }

	// Port 0 picks a free port; read the one taken from TcpPort and HttpPort.
	public static GameServer Start(int tcpPort, int httpPort, string dataDir = null)
	{
		return new GameServer(tcpPort, httpPort, dataDir ?? FindData());
	}

	GameServer(int tcpPort, int httpPort, string dataDir)
	{
		LoadCatalog(dataDir);
		_tcp = new TcpListener(IPAddress.Loopback, tcpPort);
		_http = new TcpListener(IPAddress.Loopback, httpPort);
		_tcp.Start();
		_http.Start();
		Run(AcceptGame);
		Run(AcceptHttp);
	}

	public void Dispose()
	{
		_tcp.Stop();
		_http.Stop();
		lock (_gate)
		{
			foreach (Session s in _sessions.ToArray())
				s.Client.Close();
		}
	}

	static void Run(ThreadStart start)
	{
		new Thread(start) { IsBackground = true }.Start();
	}

	static string FindData()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			foreach (string sub in new[] { "Resources/XML", "001_part/Resources/XML" })
			{
				if (Directory.Exists(Path.Combine(d.FullName, sub)))
					return Path.Combine(d.FullName, sub);
			}
		}
		return null;
	}

	//--------------------------------------------------------------------------------
	// HTTP: GET .../redirect.c2s?appid=..&uid=..&ver=..&lang=.. (through the proxy setting the
	// request line carries the whole URL). ServerRedirection reads code, msg and server_index,
	// then the index/ip/port triples inside servers; each element must be followed by a
	// whitespace node, because its reader steps once more after reading an element's content.
	void AcceptHttp()
	{
		while (true)
		{
			TcpClient client;
			try { client = _http.AcceptTcpClient(); }
			catch (Exception) { return; }
			Run(() => AnswerHttp(client));
		}
	}

	void AnswerHttp(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				StringBuilder head = new StringBuilder();
				while (!head.ToString().EndsWith("\r\n\r\n"))
				{
					int c = stream.ReadByte();
					if (c < 0)
						return;
					head.Append((char)c);
				}
				string target = head.ToString().Split(' ')[1];
				string status = "404 Not Found", body = "";
				Dictionary<string, string> query = new Dictionary<string, string>();
				int q = target.IndexOf('?');
				foreach (string pair in target.Substring(q + 1).Split('&'))
				{
					string[] kv = pair.Split('=');
					if (kv.Length == 2)
						query[kv[0]] = Uri.UnescapeDataString(kv[1]);
				}
				long uid;
				int coins;
				if (target.Contains("/offer_credit?") && long.TryParse(query.GetValueOrDefault("snuid"), out uid)
					&& int.TryParse(query.GetValueOrDefault("currency"), out coins))
				{
					CreditOffer(uid, coins);
					status = "200 OK";
				}
				else if (target.Contains("redirect.c2s"))
				{
					string lang;
					if (long.TryParse(query.GetValueOrDefault("uid"), out uid) && query.TryGetValue("lang", out lang) && lang.Length == 2)
					{
						lock (_gate)
							_langByUid[uid] = lang.ToUpperInvariant();
					}
					status = "200 OK";
					body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<redirect>\n<code>0</code>\n<msg>OK</msg>\n<server_index>0</server_index>\n<servers>\n"
						+ "<index>0</index>\n<ip>127.0.0.1</ip>\n<port>" + TcpPort + "</port>\n</servers>\n</redirect>\n";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
					+ bytes.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(header, 0, header.Length);
				stream.Write(bytes, 0, bytes.Length);
			}
			catch (IOException)
			{
			}
		}
	}

	//--------------------------------------------------------------------------------
	// TCP: one thread per connection reads frames and handles each under the lock.
	void AcceptGame()
	{
		while (true)
		{
			TcpClient client;
			try { client = _tcp.AcceptTcpClient(); }
			catch (Exception) { return; }
			Session s = new Session(client);
			lock (_gate)
				_sessions.Add(s);
			Run(() => Serve(s));
		}
	}

	void Serve(Session s)
	{
		try
		{
			byte[] head = new byte[5];
			while (true)
			{
				ReadFully(s.Stream, head);
				byte[] body = new byte[I32(head, 1)];
				ReadFully(s.Stream, body);
				lock (_gate)
				{
					if (_log != null)
						_log.WriteLine("recv " + (MsgType)head[0] + " (" + body.Length + " bytes) from " + (s.User == null ? "new connection" : s.User.Nick));
					Handle(s, (MsgType)head[0], body);
				}
			}
		}
		catch (Exception e)
		{
			if (!(e is IOException || e is ObjectDisposedException) && _log != null)
				_log.WriteLine("session ended: " + e);
		}
		lock (_gate)
			Drop(s);
	}

	static void ReadFully(Stream stream, byte[] buff)
	{
		for (int offset = 0, n; offset < buff.Length; offset += n)
		{
			n = stream.Read(buff, offset, buff.Length - offset);
			if (n <= 0)
				throw new IOException("closed");
		}
	}

	sealed class Session
	{
		public readonly TcpClient Client;
		public readonly NetworkStream Stream;
		public User User;
		public Room Room;
		public byte RoomState;	// 1 waiting, 2 ready, 6 in the shop
		public int Score;		// running score of the current match

		public Session(TcpClient client)
		{
			Client = client;
			Stream = client.GetStream();
		}

		public void Send(MsgType type, PacketWriter body)
		{
			byte[] payload = body.ToArray();
			byte[] frame = new byte[5 + payload.Length];
			frame[0] = (byte)type;
			frame[1] = (byte)(payload.Length >> 24);
			frame[2] = (byte)(payload.Length >> 16);
			frame[3] = (byte)(payload.Length >> 8);
			frame[4] = (byte)payload.Length;
			payload.CopyTo(frame, 5);
			try { Stream.Write(frame, 0, frame.Length); }
			catch (Exception) { Client.Close(); }	// its reader thread then drops the session
		}
	}

	// Payload writer, big-endian.
	sealed class PacketWriter
	{
		readonly List<byte> _b = new List<byte>();

		public PacketWriter U8(int v) { _b.Add((byte)v); return this; }
		public PacketWriter I16(int v) { return U8(v >> 8).U8(v); }
		public PacketWriter I32(int v) { return I16(v >> 16).I16(v); }
		public PacketWriter Raw(byte[] b, int from = 0) { for (int i = from; i < b.Length; i++) _b.Add(b[i]); return this; }
		public PacketWriter S8(string s) { byte[] b = Encoding.UTF8.GetBytes(s); return U8(b.Length).Raw(b); }
		public PacketWriter S16(string s) { byte[] b = Encoding.UTF8.GetBytes(s); return I16(b.Length).Raw(b); }
		public byte[] ToArray() { return _b.ToArray(); }
	}

	static int I32(byte[] b, int o) { return b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]; }
	static int U16(byte[] b, int o) { return b[o] << 8 | b[o + 1]; }
	static long I64(byte[] b, int o) { return (long)I32(b, o) << 32 | (uint)I32(b, o + 4); }
	static string S8(byte[] b, int o) { return Encoding.UTF8.GetString(b, o + 1, b[o]); }

	//--------------------------------------------------------------------------------
	static int Main(string[] args)
	{
		int tcp = 15000, http = 15080;
		string data = null;
		List<string> notices = new List<string>();
		bool log = false;
		int[] missions = null;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--tcp": tcp = int.Parse(args[++i]); break;
			case "--http": http = int.Parse(args[++i]); break;
			case "--data": data = args[++i]; break;
			case "--notice": notices.Add(args[++i]); break;
			case "--log": log = true; break;
			case "--missions": missions = Array.ConvertAll(args[++i].Split(','), int.Parse); break;
			default:
				Console.Error.WriteLine("usage: GameServer [--tcp PORT] [--http PORT] [--data DIR] [--notice \"TITLE|BODY\"]... [--missions A,B,C] [--log]");
				return 2;
			}
		}
		using (GameServer server = Start(tcp, http, data))
		{
			foreach (string n in notices)
				server.AddNotice(n.Split('|')[0], n.Substring(n.IndexOf('|') + 1));
			if (missions != null)
				server.SetMissions(missions[0], missions[1], missions[2]);
			if (log)
				server._log = Console.Out;
			Console.WriteLine("GameServer: game TCP 127.0.0.1:" + server.TcpPort + ", redirect HTTP 127.0.0.1:" + server.HttpPort
				+ " (run the game with http_proxy=http://127.0.0.1:" + server.HttpPort + ")");
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}
}
