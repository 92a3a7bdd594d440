using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// CNetwork and CNetworkController are static, so these tests run one after another.
[Collection("network")]
public class NetworkTests
{
	// Takes events off CNetwork's queues the way Scene.NetworkEventHandler does, until `want`
	// (for Receive: until a packet of type `type`). Fails after five seconds.
	static void WaitFor(NetState want, PacketMessageType type = PacketMessageType.COMM_MAX)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		while (DateTime.Now < end)
		{
			if (CNetwork.eventQueue.Count == 0)
			{
				Thread.Sleep(5);
				continue;
			}
			// The event is cast through int to NetState and stored in CNetwork.state, the same
			// state field the game's handler reads.
			CNetwork.state = (NetState)(int)CNetwork.eventQueue.Dequeue();
			if (CNetwork.state == NetState.Receive)
				CNetwork.recvPacket = CNetwork.msgQueue.Dequeue() as PacketInfo;
			// Events that are not wanted are dropped, not queued again. For example, waiting for
			// COMM_MY_INFO throws away any COMM_NOTICE packet that arrives before it.
			if (CNetwork.state == want && (want != NetState.Receive || CNetwork.recvPacket.msgType == (byte)type))
				return;
		}
		throw new TimeoutException("no " + want + " " + type);
	}

	static void ConnectTo(int port)
	{
		CNetwork.Init();
		CNetInfo.SetGameServerInfo(true, "OK", "127.0.0.1", port);
		CNetworkController.Connect();
	}

	[Fact]
	public void LoginRequestReachesServerAndMyInfoDecodes()
	{
		// A hub that knows no account: the server names the user itself.
		Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", System.IO.Directory.CreateTempSubdirectory().FullName);
		using (GameServer server = GameServer.Start(0, 0))
		{
			ConnectTo(server.TcpPort);
			WaitFor(NetState.Connected);
			Document.MACAddress = string.Empty;
			GalrarexHub._hubSessionKey = string.Empty;
			CNetwork.connectInfo.Set();
			CNetworkController.BeginSend(PacketMessageType.COMM_CONNECT_GLOBAL, CNetwork.connectInfo.ConvertToBuf());
			WaitFor(NetState.Receive, PacketMessageType.COMM_CONNECT_GLOBAL);
			// The first byte of the login reply is expected to be zero.
			Assert.Equal(0, CNetwork.recvPacket.msg[0]);

			CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO);
			WaitFor(NetState.Receive, PacketMessageType.COMM_MY_INFO);
			SaveData.DecodeMyInfo(CNetwork.recvPacket.msg);

			// With an empty hub the server's first user gets sequence 1, the name User1 and 1000
			// coins.
			Assert.Equal(1, SaveData.myInfo.netGame.nSEQ);
			Assert.Equal("User1", Document.myNickName);
			Assert.Equal(1000, SaveData.myInfo.nNetworkMoney);
			CNetworkController.Disconnect();
		}
	}

	[Fact]
	public void FrameSplitAcrossReadsArrivesWhole()
	{
		TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
		peer.Start();
		ConnectTo(((IPEndPoint)peer.LocalEndpoint).Port);
		using (TcpClient client = peer.AcceptTcpClient())
		{
			WaitFor(NetState.Connected);
			NetworkStream stream = client.GetStream();
			// One frame is sent a byte at a time, 10 ms apart, so the client has to gather it over
			// several reads. It holds a type byte, four length bytes giving 3, and a three-byte
			// payload.
			foreach (byte b in new byte[] { (byte)PacketMessageType.COMM_NOTICE, 0, 0, 0, 3, 7, 8, 9 })
			{
				stream.WriteByte(b);
				Thread.Sleep(10);
			}
			WaitFor(NetState.Receive, PacketMessageType.COMM_NOTICE);
			Assert.Equal(new byte[] { 7, 8, 9 }, CNetwork.recvPacket.msg);
			// An empty msgQueue shows the split reads made exactly one packet.
			Assert.Empty(CNetwork.msgQueue);
		}
		CNetworkController.Disconnect();
		peer.Stop();
	}

	[Fact]
	public void RefusedConnectGivesFailConnect()
	{
		// Binding to port 0 and then stopping the listener yields a free port with no listener, so
		// the connect is refused.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		ConnectTo(port);
		WaitFor(NetState.FailConnect);
		Assert.False(CNetworkController.IsConnected);
	}

	[Fact]
	public void ConnectionDroppedByServerGivesReceiveError()
	{
		GameServer server = GameServer.Start(0, 0);
		ConnectTo(server.TcpPort);
		WaitFor(NetState.Connected);
		Assert.True(CNetworkController.IsConnected);
		// Disposing the server closes the client's connection, and the client reports a receive
		// error.
		server.Dispose();
		WaitFor(NetState.ReceiveError);
		Assert.False(CNetworkController.IsConnected);
	}
}
