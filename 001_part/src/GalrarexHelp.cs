/*
 * Static helpers for device queries, the news banner notice and local push notifications. The
 * query methods call native __Internal functions only on the iPhone player and return
 * WrpError.M_E_SUCCESS elsewhere. The results of those native calls come back separately from the
 * int they return. All notice methods share one static C2SNewsBanner2Plugin created in
 * NoticeInitialize, so that call must come before Show, Hide, Suspend, Resume or Destroy.
 * AddLocalNotification selects an Android MainActivity class by appType and registers the
 * notification through the Java bridge.
 */
using UnityEngine;
using System.Collections; //170328
using System.Collections.Generic; //170328
using System.Runtime.InteropServices;

using C2SNewsBanner2SKD;
using C2SGPGSPlugin;
using C2SPushPlugin;

public class GalrarexHelp : MonoBehaviour {
	//GalrarexNotice
	[DllImport("__Internal")]
	private static extern void _GetDeviceLanguage();
	
	[DllImport("__Internal")]
	private static extern int GalrarexHelp_GetLanguageCode3Letter();
	
	[DllImport("__Internal")]
	private static extern int GalrarexHelp_GetCountryCodeNumeric();
	
	[DllImport("__Internal")]
	private static extern int GalrarexNet_GetMACAddress();
	
	
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_UseTestServer();
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Initialize(int orientation, int offsetVal);
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Destroy();
	
	[DllImport("__Internal")]
	private static extern void Com2suNotice_Rotate(DisplayOrientation orientation);
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Show();
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Hide();
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Suspend();
	
	[DllImport("__Internal")]
	private static extern void GalrarexNotice_Resume();
	
	
	[DllImport("__Internal")]
	private static extern bool GalrarexPush_Start();
	
	[DllImport("__Internal")]
	private static extern bool GalrarexPush_IsAvail();
	
	
	
	[DllImport("__Internal")]
	private static extern int GalrarexHelp_DownloadCheck();
	
	[DllImport("__Internal")]
	private static extern void GalrarexPush_AddLocalNotification(string msg, int day, bool repeat, int repeatInterval);

	/// <summary>
	/// NewsBanner2
	/// </summary>
	public static C2SNewsBanner2Plugin newsbanner2 = null;
	
	public GalrarexHelp()
	{
		
	}
	
	static GalrarexHelp()
	{ 
	
	}
	
	///////////////////
	public static void GetDeviceLanguage() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_GetDeviceLanguage();
		}
	}
	
	/// <summary>
	/// On iPhone this returns the native function's int code; on every other platform it returns
	/// M_E_SUCCESS without querying anything. GetCountryCodeNumeric and GetMACAddress follow the
	/// same pattern.
	/// </summary>
	public static int GetLanguageCode3Letter() {
		int errCode = WrpError.M_E_SUCCESS;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			errCode = GalrarexHelp_GetLanguageCode3Letter();
		}
		return errCode;
	}
	
	public static int GetCountryCodeNumeric() {
		int errCode = WrpError.M_E_SUCCESS;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			errCode = GalrarexHelp_GetCountryCodeNumeric();
		}
		return errCode;
	}
	public static int GetMACAddress() {
		int errCode = WrpError.M_E_SUCCESS;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			errCode = GalrarexNet_GetMACAddress();
		}
		return errCode;
	}
	
	public static void NoticeUseTestServer() {
		MyDebugMsg.Log("newsbanner2.setNotifier");
	}
	
	/// <summary>
	/// The banner plugin is created only when newsbanner2 is null, so later calls just log.
	/// Callbacks go by name to the method NewsBanner2Callback on a GameObject named Title(Clone),
	/// and both must exist.
	/// </summary>
	public static void NoticeInitialize(int offsetVal) {
		//c2ad=================================
		DisplayOrientation _orientation = DisplayOrientation.DisplayOrientation_CCW_90;

		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			_orientation = DisplayOrientation.DisplayOrientation_CCW_270;
		else
			_orientation = DisplayOrientation.DisplayOrientation_CCW_90;

		if (newsbanner2 == null) {
			newsbanner2 = new C2SNewsBanner2Plugin();
			newsbanner2.init(3, 2, 0);
			MyDebugMsg.Log("[version] newsbanner2 : " + newsbanner2.getVersion());
			newsbanner2.setNotifier("Title(Clone)", "NewsBanner2Callback");
		}
		
		MyDebugMsg.Log("newsbanner2.init");
		//c2ad=================================
	}
	
	/// <summary>
	/// Uses the instance made by NoticeInitialize. newsbanner2 is not reset to null here, so a
	/// later NoticeInitialize keeps the destroyed instance and does not create a new one.
	/// </summary>
	public static void NoticeDestroy() {
		//c2ad=================================
		newsbanner2.destroy();

		MyDebugMsg.Log("newsbanner2.destroy");
		//c2ad=================================
	}
	
	public static void NoticeRotate(DisplayOrientation orientation) {
		MyDebugMsg.Log("//newsbanner2.rotate");
	}
	
	/// <summary>
	/// Show, Hide, Suspend and Resume all act on the shared newsbanner2 instance and so require
	/// NoticeInitialize first.
	/// </summary>
	public static void NoticeShow() { 
		newsbanner2.show();

		MyDebugMsg.Log("newsbanner2.show");
	}
	
	public static void NoticeHide() {
		newsbanner2.hide();

		MyDebugMsg.Log("newsbanner2.hide");
	}
	
	public static void NoticeSuspend() {
		newsbanner2.suspend();

		MyDebugMsg.Log("newsbanner2.suspend");
	}

	public static void NoticeResume() { 

		newsbanner2.resume();

		MyDebugMsg.Log("newsbanner2.resume");
	}
	
	
	
	///////////////
	public static void PushStart() { 
	}
	
	
	/// <summary>
	/// Reports push as available on every platform.
	/// </summary>
	public static bool IsPushAvail() { 
		bool bAvail = true;
		
		return bAvail;
	}
	

	
	/// <summary>
	/// Sound, icon and alias are fixed names, and the big picture is empty. An appType outside the
	/// three listed store variants falls back to the Google China class. pushID goes first to
	/// RegisterLocalpush, followed by the texts, resource names and the after value.
	/// </summary>
	public static void AddLocalNotification(int pushID, string title, string msg, string ticker, long after) {


		string soundResName = "bar";						// sound/bar.mp3
		string resIconName = "app_icon";
		string bigPictureResName = string.Empty;
		string alias = "app";
		
		AndroidJavaClass jc;

		if(Document.appType == eApplicationType.RealServer_Android_Free_Google || Document.appType == eApplicationType.TestServer_Android_Free_Google)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity");
		else if(Document.appType == eApplicationType.RealServer_Android_Free_Google_China || Document.appType == eApplicationType.TestServer_Android_Free_Google_China)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.cn.android.common.MainActivity");
		else if(Document.appType == eApplicationType.RealServer_Android_Free_Tstore || Document.appType == eApplicationType.TestServer_Android_Free_Tstore)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.tstore.kr.android.common.MainActivity");
		else
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.cn.android.common.MainActivity");

		// pushID = pushType
		jc.CallStatic("RegisterLocalpush", pushID, title, msg, ticker, soundResName, resIconName, bigPictureResName, alias, after);
	}
	
	/// <summary>
	/// Always returns M_E_SUCCESS.
	/// </summary>
	public static int DownloadCheck() {
		int errCode = WrpError.M_E_SUCCESS;
		
		return errCode;
	}	
}
