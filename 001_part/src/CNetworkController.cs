using UnityEngine;
using System;
using System.Net.Sockets;
using System.Threading;

//================================================================================
//================================================================================
/// <summary>
/// TCP link to the game server at the address CNetInfo holds. Every packet, both ways, is one
/// frame: [u8 type][i32 big-endian payload length][payload]. Results come back as NetState events
/// through CNetwork: Connected or FailConnect for Connect, IsConnected when Connect finds the link
/// already open, Ready after each send, SendError, Receive for each packet, and ReceiveError when
/// the link breaks or the server drops it. Disconnect posts nothing.
/// </summary>
public static class CNetworkController
{
	static readonly object 	_lock = new object();
	static TcpClient 		_client;
	static NetworkStream 	_stream;

	public static bool IsConnected
	{
		get{return _stream != null;}
	}

	public static bool IsNetworkEnable
	{
		get
		{
			return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
				|| Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
		}
	}

	//--------------------------------------------------------------------------------
	public static void Connect()
	{
		if (IsConnected)
		{
			CNetwork.PostEvent(NetState.IsConnected);
			return;
		}

		TcpClient client = new TcpClient();
		lock (_lock)
		{
			_client = client;
		}

		string 	ip 		= CNetInfo.serverIP;
		int 	port 	= CNetInfo.serverPort;
		Thread thread = new Thread(() => Run(client, ip, port));
		thread.IsBackground = true;
		thread.Start();
	}

	// Connects, then reads frames until the link breaks. Events of a client that Disconnect has
	// already replaced are dropped.
	static void Run(TcpClient client, string ip, int port)
	{
		NetworkStream stream;
		try
		{
			client.Connect(ip, port);
			stream = client.GetStream();
		}
		catch (Exception)
		{
			if (Drop(client))
				CNetwork.PostEvent(NetState.FailConnect);
			return;
		}

		lock (_lock)
		{
			if (_client != client)
			{
				client.Close();
				return;
			}
			_stream = stream;
		}
		CNetwork.PostEvent(NetState.Connected);

		try
		{
			byte[] head = new byte[5];
			while (true)
			{
				ReadFully(stream, head);
				byte[] payload = new byte[CNetUtil.BytesToInt32(head, 1)];
				ReadFully(stream, payload);
				CNetwork.PostPacket(new PacketInfo(head[0], payload));
			}
		}
		catch (Exception)
		{
			if (Drop(client))
				CNetwork.PostEvent(NetState.ReceiveError);
		}
	}

	static void ReadFully(NetworkStream stream, byte[] buff)
	{
		int offset = 0;
		while (offset < buff.Length)
		{
			int n = stream.Read(buff, offset, buff.Length - offset);
			if (n <= 0)
				throw new SocketException((int)SocketError.ConnectionReset);
			offset += n;
		}
	}

	// Closes client if it is still the current one, and tells whether it was.
	static bool Drop(TcpClient client)
	{
		lock (_lock)
		{
			if (_client != client)
				return false;
			_client = null;
			_stream = null;
		}
		client.Close();
		return true;
	}

	//--------------------------------------------------------------------------------
	public static void BeginSend(PacketMessageType type)
	{
		BeginSend(type, new byte[0]);
	}

	public static void BeginSend(PacketMessageType type, byte[] body)
	{
		byte[] frame = new byte[5 + body.Length];
		frame[0] = (byte)type;
		CNetUtil.Int32ToBytes(body.Length).CopyTo(frame, 1);
		body.CopyTo(frame, 5);

		TcpClient 		client;
		NetworkStream 	stream;
		lock (_lock)
		{
			client = _client;
			stream = _stream;
		}

		if (stream == null)
		{
			CNetwork.PostEvent(NetState.SendError);
			return;
		}
		try
		{
			stream.Write(frame, 0, frame.Length);
		}
		catch (Exception)
		{
			Drop(client);
			CNetwork.PostEvent(NetState.SendError);
			return;
		}
		CNetwork.PostEvent(NetState.Ready);
	}

	//--------------------------------------------------------------------------------
	public static void Disconnect()
	{
		TcpClient client;
		lock (_lock)
		{
			client = _client;
		}
		if (client != null)
			Drop(client);
	}

	public static void ShutDown()
	{
		Disconnect();
	}
}
