// Stand-in for Java's com.unity3d.player.UnityPlayer as the plug-ins use it: a message for a named
// GameObject, delivered on the main thread at the next frame as on a device.
using UnityEngine;

static class UnityPlayer
{
	// An empty object name is "no listener".
	public static void UnitySendMessage(string gameObjectName, string method, string message)
	{
		if (string.IsNullOrEmpty(gameObjectName))
			return;
		AndroidJavaStandIn.UnitySendMessage(gameObjectName, method, message);
	}
}
