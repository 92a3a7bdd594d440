/*
 * Bridges the native hub plugin and the game's scenes: login, auto-login, guest and global
 * dashboard events arrive as JSON or plain strings, are parsed here, and their outcome is
 * forwarded to the current scene object with SendMessage ("GalrarexHubResult" with a WrpError
 * code, or "GalrarexHubLogoutResult"). Awake registers OnGCBCallback as the global event handler,
 * and HubLogin and HubAutoLogin name OnHubLoginCB and OnHubAutoLoginCB as their reply handlers.
 * Every successful login path calls SetUserInfo before telling the scene, which stores the session
 * key and unique user id and asks the plugin for last-login and player info. Those replies land in
 * further callbacks here. All state is kept in static fields of GalrarexHub and Document that
 * other scenes read. Update keeps the hub icon and the news banner in step with the landscape
 * orientation, but only on the Title scene.
 */
using UnityEngine;

using RenvoDex;

using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

using UnityEngine.SocialPlatforms;

using C2SHub = RenvoDex.DRATADEXHub;

public class Galrarex : MonoBehaviour {
	void Start () {

	}
	/// <summary>
	/// Registers OnGCBCallback by its method name on this GameObject, so renaming that method or
	/// moving this component silently stops global hub events. Guest mode starts off; only the
	/// join-as-guest event or TempLoginCB turn it on.
	/// </summary>
	void Awake () {
		C2SHub.plugin.SetEventCallbackFunction(gameObject, "OnGCBCallback");
		Document.isGuestPlay = false;
	}
	// Update is called once per frame
	void Update () {
		// Acts only when the device orientation differs from the icon's stored position, so
		// repeated frames do nothing once it matches. Example: on Title, device turns
		// LandscapeRight while the icon is at CCW_90, so the icon moves to CCW_270 and the banner
		// is told CCW_270; on the next frame both conditions are already satisfied and nothing
		// runs.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight &&
		   GalrarexHub._iconPosition != GalrarexHubIconPosition.CCW_270) {
			SceneType _SceneType = SceneManager.currentSC;
			{
				// On any other scene Update returns without changing the icon, and the check
				// repeats every frame until Title is shown again.
				if(SceneType.Title != _SceneType)
					return;
				
				GalrarexHub.ChangeOrientation(GalrarexHubIconPosition.CCW_270);
				GalrarexHelp.NoticeRotate(DisplayOrientation.DisplayOrientation_CCW_270);			
			}
		}
		else if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft &&
		        GalrarexHub._iconPosition != GalrarexHubIconPosition.CCW_90) {
			SceneType _SceneType = SceneManager.currentSC;
			{
				if(SceneType.Title != _SceneType)
					return;
				
				GalrarexHub.ChangeOrientation(GalrarexHubIconPosition.CCW_90);
				GalrarexHelp.NoticeRotate(DisplayOrientation.DisplayOrientation_CCW_90);			
			}
		}
	}
	
	/// <summary>
	/// The stored value is what HubAutoLogin later passes to GalrarexHub.AutoLogin; int.Parse
	/// throws a FormatException if msg is not a whole number.
	/// </summary>
	public void HubSetLogin(string msg)
	{
		GalrarexHub._login = int.Parse(msg);
	}
	
	public void HubDoLogin(string msg)
	{
		// The message is parsed to an int so the scene's GalrarexHubResult receives the same kind
		// of code that the JSON login callbacks send.
		SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", int.Parse(msg));
	}
	
	public void HubDoLogout()
	{
		SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubLogoutResult");
	}

	/// <summary>
	/// Refreshes Document.currentHubUID right after the key is stored; HubGetUserName repeats the
	/// same refresh after a name change.
	/// </summary>
	public void HubGetSessionKey(string msg)
	{
		GalrarexHub._hubSessionKey = msg;
		Document.currentHubUID = GalrarexHub.GetUniqueUserId();
	}

	public void HubGetUserName(string msg)
	{ 
		Document.myNickName = msg;
		Document.currentHubUID = GalrarexHub.GetUniqueUserId();
	}

	public void HubGetUserEmail(string msg)
	{ 
		GalrarexHub._currentLoginEmail = msg;
	}

	public void HelpGetLanguageCode3Letter(string msg)
	{
		Document.SetLanguage(msg);
	}
	public void HelpGetCountryCodeNumeric(string msg)
	{
		if(SceneManager.currentSC == SceneType.Title)
			SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvGalrarexGetCountryCode");
	}
	public void NetGetMACAddress(string msg)
	{
		Document.SetMacAddress(msg);
	}
	
	/// <summary>
	/// Static, so it can be called without an instance; msg is opened as a URL by the platform
	/// through Application.OpenURL.
	/// </summary>
	public static void HubGetProperty(string msg)
	{
		Application.OpenURL (msg);
	}

	/// <summary>
	/// Stores the name and then notifies only the Title scene; DontRequireReceiver keeps
	/// SendMessage from reporting an error when that scene has no RecvHubGetLastLoginInfo.
	/// </summary>
	public void HubGetLastLoginUsername(string msg)
	{
		GalrarexHub._lastLoginUsername = msg;
		if(SceneManager.currentSC == SceneType.Title )
			SceneManager.script.objCurrentSC.SendMessage("RecvHubGetLastLoginInfo", SendMessageOptions.DontRequireReceiver);//170328
	}
	
	public void HubGetLastLoginEmail(string msg)
	{
		MyDebugMsg.Log("last login email #1");
		MyDebugMsg.Log("HubGetLastLoginEmail() : "+msg);
		GalrarexHub._lastLoginEmail = msg;

		if(SceneManager.currentSC == SceneType.Title)
			SceneManager.script.objCurrentSC.SendMessage("RecvHubGetLastLoginInfo", SendMessageOptions.DontRequireReceiver);//170328
	}
	
	public void HubFailGetLastLoginInfo()
	{
		SceneManager.script.objCurrentSC.SendMessage("RecvHubFailGetLastLoginInfo", SendMessageOptions.DontRequireReceiver);//170328
	}
	
	/// <summary>
	/// Appends one friend name per call; names are collected until HubEndGetFriendName closes the
	/// batch, as OnHubGetFriendList does.
	/// </summary>
	public void HubGetFriendName(string msg)
	{
		Document.hubFriendList.Add(msg);
	}
	
	/// <summary>
	/// Merges the accumulated hub names with the game's own friend list and then tells the scene
	/// the list is ready, so every name must be added before this is called.
	/// </summary>
	public void HubEndGetFriendName()
	{
		Document.hubFriendList.SetGameFriend(Document.friendList);
		SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvHubFriendList");
	}
	
	public void HubSetForCurrentSC()
	{
		GalrarexHub.HideHubIcon();
	}
	/// <summary>
	/// Returns the plugin's immediate int code; the actual login outcome arrives later in
	/// OnHubLoginCB, which is named here as a string.
	/// </summary>
	public int HubLogin(string username, string password)
	{
		return GalrarexHub.Login(gameObject,"OnHubLoginCB",username,password);
	}
	/// <summary>
	/// Auto-login uses the game code and the _login value set earlier by HubSetLogin; the reply
	/// goes to OnHubAutoLoginCB.
	/// </summary>
	public int HubAutoLogin() 
	{
		MyDebugMsg.Log("CNetInfo.wGameCode : " + CNetInfo.wGameCode);
		MyDebugMsg.Log("GalrarexHub._login : " + GalrarexHub._login);

		return GalrarexHub.AutoLogin(gameObject,"OnHubAutoLoginCB",CNetInfo.wGameCode, GalrarexHub._login);
	}

	public void HubMainClose() // 170328
	{
		SceneManager.script.objCurrentSC.SendMessage("RecvHubMainClose", SendMessageOptions.DontRequireReceiver);//170328
	}
	
	public void HubMainOpen()
	{
		SceneManager.script.objCurrentSC.SendMessage("RecvHubMainOpen", SendMessageOptions.DontRequireReceiver);//170328
	}
	///////////// c2ad 170328 ////////////////
	public void InAppPurchaseReceiveProductInfoId(string strId)
	{}
	public void InAppPurchaseReceiveProductInfoPrice(string price)
	{}
	/// <summary>
	/// Marks store loading as finished; the id and price handlers above do nothing with the values
	/// they receive.
	/// </summary>
	public void InAppPurchaseProductInfoComplete()
	{
		InAppPurchase.bLoadStore = false;
	}

	/// <summary>
	/// Records an ad-click statistic chosen by the current scene: the single wait room logs
	/// BigSingleStart, and the net wait and net ready rooms both log BigOnlineStart. Any other
	/// scene logs nothing. In every case RecvAdClick is then forwarded to the current popup object,
	/// whose handler is optional. RecvAdClick below repeats the same steps on an instance.
	/// </summary>
	public static void staticRecvAdClick()
	{
		MyDebugMsg.Log("staticRecvAdClick()");
		if(SceneManager.currentSC == SceneType.GameSingleWaitRoom)
			GalrarexStatistic.Send("AddClick","BigSingleStart","Click");
		else
		if(SceneManager.currentSC == SceneType.GameNetWaitRoom)
			GalrarexStatistic.Send("AddClick","BigOnlineStart","Click");
		else
		if(SceneManager.currentSC == SceneType.GameNetReadyRoom)
			GalrarexStatistic.Send("AddClick","BigOnlineStart","Click");

		PopupSceneManager.currentPopupSceneObj.SendMessage("RecvAdClick", SendMessageOptions.DontRequireReceiver);
	}

	public void RecvAdClick()
	{
		if(SceneManager.currentSC == SceneType.GameSingleWaitRoom)
			GalrarexStatistic.Send("AddClick","BigSingleStart","Click");
		else
		if(SceneManager.currentSC == SceneType.GameNetWaitRoom)
			GalrarexStatistic.Send("AddClick","BigOnlineStart","Click");
		else
		if(SceneManager.currentSC == SceneType.GameNetReadyRoom)
			GalrarexStatistic.Send("AddClick","BigOnlineStart","Click");

		PopupSceneManager.currentPopupSceneObj.SendMessage("RecvAdClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The SmallReady statistic is recorded on every call. Afterwards, a single-player Game in Play
	/// or ReadyGo with no popup open is paused. Example: single game in ReadyGo with no popup
	/// becomes Pause, while a network game or one with a popup keeps its state.
	/// </summary>
	public void RecvAdDefaultClick()
	{
		GalrarexStatistic.Send("AddClick","SmallReady","Click");

		if(SceneManager.currentSC == SceneType.Game && CGame.gameMode == CGame.GameMode.GameSingle)
			if(CGame.gameState == CGame.GameState.Play || CGame.gameState == CGame.GameState.ReadyGo)
				if(!CPopupController.popupOn)
				CGame.gameState = CGame.GameState.Pause;
	}
	/// <summary>
	/// Handles the reply to HubLogin. A reply that is not a JSON object counts as failure. On
	/// success the scene gets M_E_SUCCESS. On failure, missing message or reason fields are
	/// replaced by placeholder text for the log, the scene gets M_E_ERROR, and the hub session is
	/// logged out.
	/// </summary>
	private void OnHubLoginCB(string strJSON) {
		MyDebugMsg.Log("OnHubLoginCB()");//170404
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
		
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			MyDebugMsg.Log("OnHubLoginCB >> result : " + result);//170404
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				// Runs before the success message so the session key and currentHubUID are already
				// stored when the scene handles the result.
				SetUserInfo();
				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_SUCCESS);
			} else {
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);
				
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else
					r="null reason";
				
				MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+");
				MyDebugMsg.Log("Login failed : \n\tmessage: " + m + "\n\treason : " + r);
				MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+"); //170328

				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_ERROR);
				// Logout is called only after the scene has received the error code.
				GalrarexHub.Logout();
			}
		} else {
			MyDebugMsg.Log("OnHubLoginCB >> process login falied");
			SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_ERROR);//170328
		}
	}

	/// <summary>
	/// Same flow as OnHubLoginCB for the auto-login reply: SetUserInfo and M_E_SUCCESS on success,
	/// M_E_ERROR plus Logout on failure or on a reply that is not a JSON object (that case skips
	/// Logout).
	/// </summary>
	private void OnHubAutoLoginCB(string strJSON) {
		MyDebugMsg.Log("OnHubAutoLoginCB()");//170404
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				// Success AutoLogin.
				SetUserInfo();
				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_SUCCESS);
			} else {
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);
				
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else 
					r="null reason";
				
				MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+");
				UnityEngine.Debug.Log("AutoLogin failed : \n\tmessage: " + m + "\n\treason : " + r); //170328
				MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+"); 
				
				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_ERROR);
				GalrarexHub.Logout();
			}
		} else {
			MyDebugMsg.Log("OnHubAutoLoginCB >> process auto login falied.");
			SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_ERROR);
		}
	}
	
	/// <summary>
	/// Only a successful logout clears guest mode and notifies the scene; a failure or a malformed
	/// reply is logged and the scene is not told.
	/// </summary>
	private void OnHubLogoutCB(string strJSON) {
		MyDebugMsg.Log("OnHubLogoutCB()");//170404
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				Document.isGuestPlay = false;
				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubLogoutResult");
			} else {
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);

				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else 
					r="null reason";
				
				UnityEngine.Debug.Log("Logout failed : \n\tmessage: " + m + "\n\treason : " + r);
			}
		} else {
			MyDebugMsg.Log("OnHubLogoutCB >> process logout falied.");
		}
	}
	
	/// <summary>
	/// Global event handler registered in Awake. A success result is dispatched on its message:
	/// dashboard login and join-as-guest both run SetUserInfo and report M_E_SUCCESS, and dashboard
	/// logout clears guest mode and reports logout. Unknown messages are only logged. A failed
	/// result triggers Logout. Any other result value, or a reply that is not an object, is
	/// ignored.
	/// </summary>
	private void OnGCBCallback(string strJSON) {
    	MyDebugMsg.Log("OnGCBCallback()");//170404
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				string message = jsonObj.GetField(C2SHub.RET_MESSAGE).str;
				if( message.Equals(C2SHub.RET_MESSAGE_EVENT_DASHBOARD_LOGIN) ) {
					SetUserInfo();
					
					SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_SUCCESS);
				} else if( message.Equals(C2SHub.RET_MESSAGE_EVENT_DASHBOARD_LOGOUT) ) {
					Document.isGuestPlay = false;
					SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubLogoutResult");
				} else if( message.Equals(C2SHub.RET_MESSAGE_EVENT_JOIN_AS_GUEST) ) {
					// Guest mode is set before SetUserInfo and before the success message, so the
					// scene sees the guest flag when it handles the result.
					Document.isGuestPlay = true;
					
					SetUserInfo();
					SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_SUCCESS);
				} else {
					MyDebugMsg.Log("Unhandled Global Callback message : " + message);
				}
			} else if(result.Equals(C2SHub.RET_RESULT_FAILED)) {
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				MyDebugMsg.Log("OnGCBCallback failed : " + m);
				GalrarexHub.Logout();
			}
		}
	}
	
	/// <summary>
	/// Reply to the GetLastLoginInformation request made in SetUserInfo; fills the last username
	/// and email from the user-info fields. It sends no scene message, unlike
	/// HubGetLastLoginUsername and HubGetLastLoginEmail.
	/// </summary>
	private void LastLoginInformationCB(string strJSON) 
	{
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				MyDebugMsg.Log("last login email #2");
				MyDebugMsg.Log("LastLoginInformationCB() : ");//170404
				GalrarexHub._lastLoginUsername = jsonObj.GetField(C2SHub.RET_USER_INFO_USER_NAME).str;
				GalrarexHub._lastLoginEmail = jsonObj.GetField(C2SHub.RET_USER_INFO_EMAIL).str;
				MyDebugMsg.Log("_lastLoginUsername : " + GalrarexHub._lastLoginUsername);
				MyDebugMsg.Log("_lastLoginEmail : " + GalrarexHub._lastLoginEmail);
			} else if(result.Equals(C2SHub.RET_RESULT_FAILED)) {
				MyDebugMsg.Log("LastLoginInformationCB >> RET_RESULT_FAILED");
			}
		}
	}
	
	/// <summary>
	/// Picks the Android MainActivity class for the current appType. Real and test builds of each
	/// store variant share a class, and any other appType uses the last branch. It then calls that
	/// class's static GetMacAddress through the Java bridge and stores the result in Document.
	/// </summary>
	void SetMacAddress() {
		string macAddress;
		AndroidJavaClass jc;
		if(Document.appType == eApplicationType.RealServer_Android_Free_Google || Document.appType == eApplicationType.TestServer_Android_Free_Google)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity");
		else if(Document.appType == eApplicationType.RealServer_Android_Free_Google_China || Document.appType == eApplicationType.TestServer_Android_Free_Google_China)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.cn.android.common.MainActivity");
		else if(Document.appType == eApplicationType.RealServer_Android_Free_Tstore || Document.appType == eApplicationType.TestServer_Android_Free_Tstore)
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.tstore.kr.android.common.MainActivity");
		else
			jc = new AndroidJavaClass("com.galrarex.puzzlefamilyvs.dummy.dummy.dummy.dummy.dummy.dummy.MainActivity");
		
		macAddress = jc.CallStatic<string>("GetMacAddress");
		MyDebugMsg.Log("SetMacAddress() >> macAddress : " + macAddress);
		Document.SetMacAddress(macAddress);
	}

	/// <summary>
	/// Handles a guest (temporary) login reply: success turns on guest mode before SetUserInfo and
	/// reports M_E_SUCCESS. On failure it only logs and calls Logout, and the scene receives no
	/// result message.
	/// </summary>
	private void TempLoginCB(string strJSON) {
		MyDebugMsg.Log("TempLoginCB()");//170404
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				MyDebugMsg.Log("TempLoginCB() #1");//170404
				Document.isGuestPlay = true;
				SetUserInfo();
				MyDebugMsg.Log("TempLoginCB() #2");//170404
				SceneManager.script.GetCurrentSCGameObject().SendMessage("GalrarexHubResult", WrpError.M_E_SUCCESS);
				MyDebugMsg.Log("TempLoginCB() #3");//170404
			} else {
				MyDebugMsg.Log("TempLoginCB() @1");//170404
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				MyDebugMsg.Log("TempLoginCB() @2");//170404
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				MyDebugMsg.Log("TempLoginCB() @3");//170404
				MyDebugMsg.Log("GuestLogin failed : " + m);
				GalrarexHub.Logout();
			}
		} else {
			MyDebugMsg.Log("TempLoginCB >> GuestLogin failed : jsonobject.type != JSONObject.Type.OBJECT");
		}
	}

	/// <summary>
	/// Order matters: the MAC address is set first, then the session key is read synchronously from
	/// the plugin, last-login info is requested, currentHubUID is refreshed, and player info is
	/// requested last. The two requests answer through LastLoginInformationCB and
	/// OnHubGetPlayerInfo.
	/// </summary>
	void SetUserInfo()//170404
	{
		SetMacAddress();//170407 위치변경 : player info 보다 나중에 셋해지면 . 최신 국가정보가 설정되면서 시간 세팅이 풀림  

		string val = C2SHub.plugin.GetProperty(C2SHub.PROPERTY_SESSION_KEY);
		GalrarexHub._hubSessionKey = val;
		
		MyDebugMsg.Log("SetUserInfo >> _hubSessionKey : " + GalrarexHub._hubSessionKey);

		// The callback is named as a string on this GameObject, so LastLoginInformationCB must
		// keep that exact name.
		C2SHub.plugin.GetLastLoginInformation(gameObject, "LastLoginInformationCB");
		
		
		Document.currentHubUID = GalrarexHub.GetUniqueUserId();
		
		// Its reply sets Document.country and strCountry in OnHubGetPlayerInfo.
		C2SHub.plugin.GetPlayerInfo(gameObject, "OnHubGetPlayerInfo");
	}

	/// <summary>
	/// On success each friend entry is re-parsed from its string form and its username is passed to
	/// HubGetFriendName. HubEndGetFriendName then always runs, even with zero friends, so the scene
	/// still gets RecvHubFriendList. Example: three entries give three HubGetFriendName calls and
	/// then one merge and notify. A failure is only logged.
	/// </summary>
	private void OnHubGetFriendList(String strJSON) {
		MyDebugMsg.Log("OnHubGetFriendList call");
		
		JSONObject jsonObj = new JSONObject(strJSON);
		JSONObject friendList = null;
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				MyDebugMsg.Log("RET_RESULT_SUCCESS");
				JSONObject objFriend = jsonObj.GetField(C2SHub.RET_FRIENDS.ToString());
				friendList = new JSONObject(JSONObject.Type.OBJECT);
				friendList.AddField("friend count", objFriend.list.Count.ToString());
	

				if(objFriend.list.Count > 0)
				{
					long[] friendUids = new long[objFriend.list.Count];
					for(int i=0;i<objFriend.list.Count;i++)
					{
						JSONObject eachFriend = new JSONObject(objFriend.list[i].ToString());

						string friendname = eachFriend.GetField(C2SHub.RET_USER_INFO_USER_NAME).str;
						
						HubGetFriendName(friendname);
					}		
				}
				
				HubEndGetFriendName();
			} else {
				MyDebugMsg.Log("RET_RESULT_fail");
				// Failed to get frind list information.
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);
				
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else 
					r="null reason";
				
				MyDebugMsg.Log("GetFriendList failed : \n\tmessage: " + m + "\n\treason : " + r);
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Reads the last-login fields, which use different keys from LastLoginInformationCB's
	/// user-info fields. It reports success or failure to the object at path "Scene/Title(Clone)",
	/// so that object must be present when the reply arrives.
	/// </summary>
	private void OnHubGetLastLoginInformationCB(string strJSON) 
	{
		JSONObject jsonObj = new JSONObject(strJSON);
		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				MyDebugMsg.Log("last login email #3");
				MyDebugMsg.Log("OnHubGetLastLoginInformationCB() : " + jsonObj.GetField(C2SHub.RET_LAST_LOGIN_INFO_EMAIL).str);//170404
				GalrarexHub._lastLoginUsername = jsonObj.GetField(C2SHub.RET_LAST_LOGIN_INFO_USERNAME).str;
				GalrarexHub._lastLoginEmail = jsonObj.GetField(C2SHub.RET_LAST_LOGIN_INFO_EMAIL).str;
				GameObject.Find("Scene/Title(Clone)").SendMessage("SuccessGetLastLoginInfo");
			} else {
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);
				
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else 
					r="null reason";
				
				MyDebugMsg.Log("GetLastLoginInformation failed : \n\tmessage: " + m + "\n\treason : " + r);
				GameObject.Find("Scene/Title(Clone)").SendMessage("FailGetLastLoginInfo");
			}
		}
	}
	
	/// <summary>
	/// Document.country is assigned twice: first from C2SHub's index conversion, which is only
	/// logged, and then from CCountryInfo.GetCountry3Digit of the same country string, which is the
	/// value that remains. Failure is logged only.
	/// </summary>
	private void OnHubGetPlayerInfo(string strJSON) 
	{
		MyDebugMsg.Log("OnHubGetPlayerInfo call");
		
		JSONObject jsonObj = new JSONObject(strJSON);

		if(jsonObj.type == JSONObject.Type.OBJECT) {
			string result = jsonObj.GetField(C2SHub.RET_RESULT).str;
			if(result.Equals(C2SHub.RET_RESULT_SUCCESS)) {
				MyDebugMsg.Log("OnHubGetPlayerInfo success");
				//170404
				Document.country = (short)C2SHub.ConvertCountryCodeToIndex(jsonObj.GetField(C2SHub.RET_USER_INFO_COUNTRY_CODE).str);

				Document.strCountry = jsonObj.GetField(C2SHub.RET_USER_INFO_COUNTRY_CODE).str;

				MyDebugMsg.Log("Hub country : " + Document.country);
				MyDebugMsg.Log("Hub strCountry : " + Document.strCountry);

				Document.country = (short)CCountryInfo.GetCountry3Digit(Document.strCountry);
				MyDebugMsg.Log("client country : " + Document.country);
			} else {
				MyDebugMsg.Log("OnHubGetPlayerInfo fail");
				JSONObject objMessage = jsonObj.GetField(C2SHub.RET_MESSAGE);
				JSONObject objReason = jsonObj.GetField(C2SHub.RET_REASON);
				
				string m;
				if(objMessage != null)
					m=objMessage.str;
				else
					m="null message";
				
				string r;
				if(objReason != null)
					r = objReason.str;
				else 
					r="null reason";
				
				MyDebugMsg.Log("GetFriendList failed : \n\tmessage: " + m + "\n\treason : " + r);
			}
		}
	}
}
