/*
 * Keeps one static C2STapjoyPlugin, exposes static helpers that each call it, and forwards app
 * pause and resume to it. TapjoyCreate must run before the other helpers, since they use tapjoy
 * without a null check. It also passes the names InAppPurchaseReceiver and TapjoyCallback to
 * setNotifier. TapjoyCallback reads its message as an integer, logs known CallbackType codes and
 * asks for points again on CLOSE. Any other value is treated as points times 100.
 */
using UnityEngine;
using System;

public class TapjoyManager : MonoBehaviour {
	private int point;
	
	public static C2STapjoyPlugin tapjoy = null;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnApplicationPause(bool isPause) {
        Debug.Log("isPause : " + isPause);
		
        // This Unity callback can fire before TapjoyCreate has set tapjoy, hence the null check.
        if(tapjoy != null) {
            if(isPause) {
                tapjoy.pause();
            }
            else {
                tapjoy.resume();
            }
        }
    }
	
	/*******************/
	/* TAPJOY FUNCTION */
	/*******************/
	
	public static void TapjoyCreate() {
		MyDebugMsg.Log("TapjoyCreate #1");
		tapjoy = new C2STapjoyPlugin();
		MyDebugMsg.Log("TapjoyCreate #2");
		MyDebugMsg.Log("TapjoyCreate #3");
		
		MyDebugMsg.Log("[version] tapjoy : " + tapjoy.getVersion());
		
		tapjoy.setNotifier("InAppPurchaseReceiver", "TapjoyCallback");	
	}

	public static void TapjoySetUserID(string uid) {
		tapjoy.setUserID(uid);
	}
	
	public static void TapjoyConnect() {
		MyDebugMsg.Log("TapjoyConnect()");
		
		MyDebugMsg.Log("Document.strTapjoyAppID : " + Document.strTapjoyAppID);
		
		tapjoy.setConnectInfo(Document.strTapjoyAppID, Document.strTapjoyAppSecretKey);
		tapjoy.tapjoyConnect();
	}
	
	public static void TapjoyShowOffers() {
		MyDebugMsg.Log("TapjoyShowOffers()");
		
		tapjoy.showOffers();
	}
	
	public static void TapjoyFeaturedApp() {
		MyDebugMsg.Log("TapjoyFeaturedApp()");
		
		tapjoy.getFeaturedApp();
	}
	
	public static void TapjoyGetPoints() {
		MyDebugMsg.Log("TapjoyGetPoints()");
		
		tapjoy.getPoints();
	}
	
	public static void TapjoySpendPoints() {
		MyDebugMsg.Log("TapjoySpendPoints()");
		
		// The amount is fixed at 10, here and in TapjoyAwardPoints.
		tapjoy.spendPoints(10);
	}
	
	public static void TapjoyAwardPoints() {
		MyDebugMsg.Log("TapjoyAwardPoints()");
		
		tapjoy.awardPoints(10);
	}
	
	void TapjoyCallback(string callbackMsg) {
		// Convert.ToInt32 throws FormatException on non-numeric text, and a null message becomes
		// 0.
		int temp = Convert.ToInt32(callbackMsg);
		
		switch(temp) {
		case (int)CallbackType.GETPOINTS :
			MyDebugMsg.Log("TAPJOY_GETPOINTS");
			break;
		case (int)CallbackType.FEATUREDAPP :
			MyDebugMsg.Log("TAPJOY_FEATUREDAPP");
			break;
		case (int)CallbackType.SPENDPOINTS :
			MyDebugMsg.Log("TAPJOY_SPENDPOINTS");
			break;
		case (int)CallbackType.AWARDPOINTS :
			MyDebugMsg.Log("TAPJOY_AWARDPOINTS");
			break;
		case (int)CallbackType.CLOSE :
			MyDebugMsg.Log("TAPJOY_CLOSE");
			tapjoy.getPoints();
			break;
		case (int)CallbackType.GETPOINTS_FAILED :
			MyDebugMsg.Log("TAPJOY_GETPOINTS_FAILED");
			break;
		case (int)CallbackType.FEATUREDAPP_FAILED :
			MyDebugMsg.Log("TAPJOY_FEATUREDAPP_FAILED");
			break;
		case (int)CallbackType.SPENDPOINTS_FAILED :
			MyDebugMsg.Log("TAPJOY_SPENDPOINTS_FAILED");
			break;
		case (int)CallbackType.AWARDPOINTS_FAILED :
			MyDebugMsg.Log("TAPJOY_AWARDPOINTS_FAILED");
			break;
		default :
			// Example: 2550, if no CallbackType has that value, gives point 25, since integer
			// division drops the remainder.
			MyDebugMsg.Log("TAPJOY default point : " + (temp/100));
			point = temp / 100;
			Galrarex.staticRecvAdClick();
			break;
		}
	}
}
