// Stand-in for the game's Android MainActivity (Java), one class under the store builds' names: the
// hub controller, Flurry statistics, local push and the MAC address, reached through AndroidJavaClass.
using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;

[JavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity")]
[JavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.cn.android.common.MainActivity")]
[JavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.tstore.kr.android.common.MainActivity")]
public class MainActivity
{
	public static HubUnityController mHubUnityController = new HubUnityController();

	public static void FlurryStart()
	{
		FlurryAgent.onStartSession();
	}

	public static void FlurryEnd()
	{
		FlurryAgent.onEndSession();
	}

	// param holds pairCount name/value pairs, names at even indices.
	public static void FlurrySend(string eventName, int pairCount, string[] param)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for (int i = 0; i < pairCount; i++)
		{
			parameters[param[i * 2]] = param[i * 2 + 1];
		}
		FlurryAgent.logEvent(eventName, parameters);
	}

	// The notification is scheduled with the system; the stand-in has no notification bar and logs it.
	public static void RegisterLocalpush(int pushId, string title, string msg, string ticker, string soundResName, string iconResName, string bigPictureResName, string alias, long after)
	{
		Debug.Log("Local push " + pushId + " (" + alias + ") in " + after + ": " + title + " / " + msg + " / " + ticker);
	}

	/// <summary>
	/// The first running network interface's hardware address, as AA:BB:CC:DD:EE:FF; empty when
	/// there is none.
	/// </summary>
	public static string GetMacAddress()
	{
		foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
		{
			byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
			if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Length == 6)
			{
				return System.BitConverter.ToString(mac).Replace('-', ':');
			}
		}
		return string.Empty;
	}
}
