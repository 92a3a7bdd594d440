using UnityEngine;
using System.Collections;

//================================================================================
//================================================================================
/// <summary>
/// State shared between the socket threads of CNetworkController and Scene.NetworkEventHandler:
/// events are boxed NetState ints, and each received packet goes into msgQueue before its one
/// Receive event, so Scene always finds the packet when it dequeues Receive.
/// </summary>
public static class CNetwork
{
	public enum NetResult
	{
		Success			= 0,
		FailEquip		= 1,
		NotEnoughMoney	= 2,
		FailUnknownItem	= 3,
		FailInteraction	= 4,
		FailMaxQuantity	= 5,
	};

	public enum NetLogidx
	{
		Shop			= 0,
	};

	public static NetState 			state;
	public static Queue 			eventQueue;
	public static Queue 			msgQueue;
	public static PacketInfo 		recvPacket;
	public static NetRoomPacket 	roomInfo;
	public static NetConnectPacket 	connectInfo;

	// Seconds a request may wait for its answer.
	public static float 			fLimitTime = 10f;

	//--------------------------------------------------------------------------------
	public static void Init()
	{
		state 		= NetState.Init;
		eventQueue 	= Queue.Synchronized(new Queue());
		msgQueue 	= Queue.Synchronized(new Queue());
		recvPacket 	= new PacketInfo((byte)PacketMessageType.COMM_MAX, new byte[0]);
		roomInfo 	= new NetRoomPacket();
		connectInfo = new NetConnectPacket();
	}

	//--------------------------------------------------------------------------------
	public static void PostEvent(NetState netState)
	{
		eventQueue.Enqueue((int)netState);
	}

	public static void PostPacket(PacketInfo packet)
	{
		msgQueue.Enqueue(packet);
		eventQueue.Enqueue((int)NetState.Receive);
	}
}

//================================================================================
//================================================================================
public class PacketInfo
{
	public byte 	msgType;
	public int 		msgLen;
	public byte[] 	msg;		// payload only, without the frame header

	//--------------------------------------------------------------------------------
	public PacketInfo(byte type, byte[] payload)
	{
		msgType = type;
		msg 	= payload;
		msgLen 	= payload.Length;
	}
}
