using UnityEngine;
using System;

//================================================================================
//================================================================================
/// <summary>
/// App and device values for the connect packet and the redirect URL, and the game server address
/// that ServerRedirection found. Each device string is cut to the width of its field in
/// NetConnectPacket.
/// </summary>
public static class CNetInfo
{
	public const ushort wGameCode = 1;

	static string 	_serverIP 	= string.Empty;
	static int 		_serverPort = 0;

	public static string serverIP
	{get{return _serverIP;}}

	public static int serverPort
	{get{return _serverPort;}}

	//--------------------------------------------------------------------------------
	public static string GetAppId()
	{
		return Document.appType.ToString();
	}

	public static string GetAppVersion()
	{
		return Document.appVersion;
	}

	public static string GetDeviceId()
	{
		return Cut(Environment.MachineName, 64);
	}

	public static string GetDeviceName()
	{
		return Cut(Environment.MachineName, 20);
	}

	// No phone line, so no number.
	public static string GetDeviceMDN()
	{
		return string.Empty;
	}

	public static string GetDeviceOSVersion()
	{
		return Cut(Environment.OSVersion.VersionString, 20);
	}

	// 0 no network, 1 carrier data, 2 local area network (Wi-Fi).
	public static byte GetNetworkType()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			return 2;
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			return 1;
		return 0;
	}

	//--------------------------------------------------------------------------------
	// A refused redirect leaves no address, so the next Connect fails.
	public static void SetGameServerInfo(bool result, string msg, string ip, int port)
	{
		MyDebugMsg.Log("SetGameServerInfo >> result : " + result + ", msg : " + msg + ", " + ip + ":" + port);
		_serverIP 	= result ? ip : string.Empty;
		_serverPort = result ? port : 0;
	}

	static string Cut(string str, int len)
	{
		return (str.Length > len) ? str.Substring(0, len) : str;
	}
}
