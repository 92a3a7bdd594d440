// Stand-in for the in-app billing plug-in (InAppManager and its inAppUnityPlugin): a store with no
// products listed, where a purchase goes unpaid and answers through the store's failure path to the
// InAppPurchaseReceiver object. Only a test's own PayNextPurchaseForTest makes one purchase paid.
using System;
using System.Text.Json.Nodes;
using UnityEngine;

public static class InAppManager
{
	const string RECEIVER = "InAppPurchaseReceiver";

	// Set by a test only: the next purchase is paid, then it is unpaid again.
	public static bool PayNextPurchaseForTest;

	public static InAppUnityPlugin inAppUnityPlugin;

	public static void InAppModuleCreate()
	{
		inAppUnityPlugin = new InAppUnityPlugin();
	}

	// The stand-in store needs no billing service bound.
	public static void InAppInitialize()
	{
	}

	// The product query: the stand-in store lists no products for the game, so only the end of the list arrives.
	public static void InAppStoreStart()
	{
		Send("RecvInAppPurchaseProductInfoComplete", null);
	}

	public static void RequestInAppBuyItem(string productId, int quantity, string userId, string orderKey)
	{
		if (!PayNextPurchaseForTest)
		{
			Send("RecvInAppPurchaseFail", null);
			return;
		}
		PayNextPurchaseForTest = false;

		JsonObject receipt = new JsonObject();
		receipt["orderId"] = orderKey;
		receipt["productId"] = productId;
		receipt["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		receipt["purchaseState"] = 0;
		receipt["developerPayload"] = userId;
		receipt["purchaseToken"] = Guid.NewGuid().ToString("N");
		// id, signature, receipt; the stand-in store signs nothing.
		Send("RecvGoogleInAppPurchaseSuccessInfo", new string[] { productId, string.Empty, receipt.ToJsonString() });
	}

	public static string getOrderKey()
	{
		return Guid.NewGuid().ToString("N");
	}

	static void Send(string method, string[] value)
	{
		AndroidJavaStandIn.Post(() =>
		{
			GameObject receiver = GameObject.Find(RECEIVER);
			if (receiver == null)
				return;
			if (value == null)
				receiver.SendMessage(method);
			else
				receiver.SendMessage(method, value);
		});
	}
}

public class InAppUnityPlugin
{
	// The game is done with the purchase; the stand-in store keeps no purchase to consume.
	public void iapBuyFinish()
	{
	}
}
