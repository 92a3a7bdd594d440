/*
 * Wraps the game's account and login services in one static class and keeps the current session
 * data in public static fields. Most methods forward to RenvoDex.DRATADEXHub.plugin and pass it a
 * GameObject and the name of a callback method on it. The int these methods return is a fixed
 * code, not the outcome of the request. User ID, device ID and session key are read on demand from
 * the plugin's session JSON. Several members return constants, or read Document, instead of asking
 * the plugin.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

/// <summary>
/// GalrarexHub 연동 class
/// </summary>
public class GalrarexHub {
#region DllImport
    [DllImport("__Internal", EntryPoint = "GalrarexHub_Initiallize")]
    private static extern int GalrarexHub_Initiallize(int gameCode, int ori);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_Start")]
    private static extern int GalrarexHub_Start(int gameCode);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_ShowHubIcon")]
    private static extern void GalrarexHub_ShowHubIcon();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_HideHubIcon")]
    private static extern void GalrarexHub_HideHubIcon();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_ChangeOrientation")]
    private static extern void GalrarexHub_ChangeOrientation(int or);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_Dealloc")]
    private static extern void GalrarexHub_Dealloc();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_Login")]
    private static extern int GalrarexHub_Login(string username, string password);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_AutoLogin")]
    private static extern int GalrarexHub_AutoLogin(int gameCode, int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_ShowLogin")]
    private static extern void GalrarexHub_ShowLogin();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetLogin")]
    private static extern int GalrarexHub_GetLogin();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_ShowLoginEx")]
    private static extern int GalrarexHub_ShowLoginEx(HubLoginViewType type);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_Logout")]
    private static extern int GalrarexHub_Logout();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetProperty")]
    private static extern int GalrarexHub_GetProperty(HubPropertyType type);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetUniqueUserId")]
    private static extern long GalrarexHub_GetUniqueUserId(int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetUniqueDeviceId")]
    private static extern long GalrarexHub_GetUniqueDeviceId(int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetSessionKey")]
    private static extern int GalrarexHub_GetSessionKey(int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetUserName")]
    private static extern int GalrarexHub_GetUserName(int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetEmailAddress")]
    private static extern int GalrarexHub_GetEmailAddress(int login);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetCreateUserList")]
    private static extern int GalrarexHub_GetCreateUserList(int listType);

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetLastLoginInformation")]
    private static extern int GalrarexHub_GetLastLoginInformation();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetLastLoginUsername")]
    private static extern int GalrarexHub_GetLastLoginUsername();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetLastLoginEmailAddress")]
    private static extern int GalrarexHub_GetLastLoginEmailAddress();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_IsLoginTempUser")]
    private static extern bool GalrarexHub_IsLoginTempUser();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetTempUserUniqueID")]
    private static extern long GalrarexHub_GetTempUserUniqueID();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_TempLogin")]
    private static extern int GalrarexHub_TempLogin();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_RemoveTempLogin")]
    private static extern int GalrarexHub_RemoveTempLogin();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_ShowMoreGames")]
    private static extern int GalrarexHub_ShowMoreGames();

    [DllImport("__Internal", EntryPoint = "GalrarexHub_GetCountryCodeNumeric")]
    private static extern int GalrarexHub_GetCountryCodeNumeric();
#endregion

    /// <summary>
    /// _login is cleared only by DataInit, while _hubSessionKey is cleared by both DataInit and
    /// Initiallize.
    /// </summary>
    public static int _login;
    public static string _hubSessionKey;
    /// <summary>
    /// Set by Initiallize from the device orientation and by ChangeOrientation; DataInit leaves it
    /// unchanged.
    /// </summary>
    public static GalrarexHubIconPosition _iconPosition;

    public static string _currentLoginEmail = string.Empty;
    public static string _lastLoginUsername = string.Empty;
    public static string _lastLoginEmail = string.Empty;
    public static long _nGuestUserUniqueID;


    /// <summary>
    /// Resets every session field to empty or zero. Unlike Initiallize, it also clears _login and
    /// _currentLoginEmail, and it keeps _iconPosition as it is.
    /// </summary>
    public static void DataInit() {
        _login = 0;
        _hubSessionKey = string.Empty;

        _currentLoginEmail = string.Empty;
        _lastLoginUsername = string.Empty;
        _lastLoginEmail = string.Empty;

        _nGuestUserUniqueID = 0;
    }

    //최초 시작시 호출해야 되는 함수들
    public static int Initiallize(int gameCode) {
        // Nothing below can change this value, so Initiallize always returns M_E_SUCCESS.
        int result = WrpError.M_E_SUCCESS;

        _hubSessionKey = string.Empty;
        _lastLoginUsername = string.Empty;
        _lastLoginEmail = string.Empty;
        _nGuestUserUniqueID = 0;

        int gameOrientation;
        // Only LandscapeRight selects CCW_270. Every other reading, including Unknown, the
        // portrait values and LandscapeLeft, selects CCW_90.
        if(DeviceOrientation.LandscapeRight == Input.deviceOrientation)
        {
            _iconPosition = GalrarexHubIconPosition.CCW_270;
            gameOrientation = 4;
        }
        else
        {
            _iconPosition = GalrarexHubIconPosition.CCW_90;
            gameOrientation = 1;
        }

        return result;
    }

    public static int Start(int gameCode) {
        // Returns the constant 1000 without any call, whatever gameCode is.
        return 1000;
    }


    public static void ShowHubIcon() {
    }

    public static void HideHubIcon() {
    }

    public static void ChangeOrientation(GalrarexHubIconPosition position) {
        // Records the new position in _iconPosition and makes no plugin call.
        _iconPosition = position;
    }

    //게임 화면이 종료 되기 직전에 호출해야 하는 함수들
    public static void Dealloc() {
    }

    // Galrarex Hub와 ID를 연동하는 방식으로 로그인을 합니다.
    // Login with ID and Password
    public static int Login(GameObject gameObject, string callback, string username, string password) {
        int result = WrpError.M_E_SUCCESS;
        // The plugin receives the target object and the callback method name. This method returns
        // M_E_SUCCESS whatever the login outcome.
        RenvoDex.DRATADEXHub.plugin.Login(gameObject, callback, username, password);
        return result;
    }

    /// AutoLogin을 시도합니다.
    public static int AutoLogin(GameObject gameObject, string callback, int gameCode, int login) {
       int result = WrpError.M_E_INVALID;

       // The M_E_INVALID start value is overwritten at once, so the method returns M_E_SUCCESS.
       // gameCode and login are not passed to the plugin.
       result =  WrpError.M_E_SUCCESS;
       RenvoDex.DRATADEXHub.plugin.AutoLogin(gameObject, callback);

        return result;
    }

    //새로 만든 로그인창을 띄어준다
    public static void ShowLogin() {
        // Opens the same plugin dashboard that OpenDashBoard opens.
        RenvoDex.DRATADEXHub.plugin.DashboardOpen();
    }

    /// 로그인 여부 확인
    public static int GetLogin()
    {
        // Returns -1 whatever the state; _login is not consulted.
        return -1;

    }

    public static int ShowLoginEx(HubLoginViewType type)
    {
        int result = -1;
        // type is not forwarded, so the dashboard always opens in its join form and -1 is
        // returned.
        RenvoDex.DRATADEXHub.plugin.DashBoardOpenForJoin();
        return result;
    }

    public static int	Logout()
    {
        int result = WrpError.M_E_SUCCESS;
        // GameObject.Find returns an active object named "Scene", or null if there is none. The
        // plugin is given OnHubLogoutCB as the callback name on that object.
        RenvoDex.DRATADEXHub.plugin.Logout(GameObject.Find("Scene"), "OnHubLogoutCB");
        return result;
    }

    public static int GetProperty(HubPropertyType type) // 사용하지 마세요.
    {
        int result = -1;
        // type is not used: the find-password URL property is always fetched and handed to
        // Galrarex.HubGetProperty, and the method returns -1.
        string url = 	RenvoDex.DRATADEXHub.plugin.GetProperty(RenvoDex.DRATADEXHub.PROPERTY_FIND_PASSWORD_URL);
        Galrarex.HubGetProperty(url);
        return result;
    }

    public static long GetUniqueUserId()
    {
        long result = 0;
        string uid;
        // Parses the plugin's session info as JSON. If it is an object, the UID field's string is
        // used; otherwise "0" is used. For example, "12345" yields 12345 and a non-object reply
        // yields 0. long.Parse throws FormatException on a non-numeric string and
        // OverflowException beyond the long range.
        JSONObject sessionJson = new JSONObject( RenvoDex.DRATADEXHub.plugin.GetProperty(RenvoDex.DRATADEXHub.PROPERTY_SESSION_INFO_JSON));
        if( sessionJson.type == JSONObject.Type.OBJECT) {
            uid = sessionJson.GetField(RenvoDex.DRATADEXHub.SESSION_INFO_UID).str;
        }
        else {
            MyDebugMsg.Log("GetUniqueUserId >> jsonobject.type != JSONObject.Type.OBJECT");
            uid = "0";
        }
        result = long.Parse(uid);
        return result;
    }

    public static long GetUniqueDeviceId()
    {
        long result = 0;
        string uid;
        // Follows the same path as GetUniqueUserId but reads the device-ID field of the session
        // JSON.
        JSONObject sessionJson = new JSONObject( RenvoDex.DRATADEXHub.plugin.GetProperty(RenvoDex.DRATADEXHub.PROPERTY_SESSION_INFO_JSON));
        if( sessionJson.type == JSONObject.Type.OBJECT) {
            uid = sessionJson.GetField(RenvoDex.DRATADEXHub.SESSION_INFO_DID).str;
        }
        else {
            MyDebugMsg.Log("GetUniqueDeviceId >> jsonobject.type != JSONObject.Type.OBJECT");
            uid = "0";
        }
        result = long.Parse( uid);
        return result;
    }

    public static int GetSessionKey()
    { int result = WrpError.M_E_SUCCESS;
        string sList =  "0";
        return result;
    }

    public static string GetStringSessionKey() {
        string result = "0";
        string sessionKey;
        // Returns the session-key field as a string, or "0" when the reply is not a JSON object.
        // Unlike the ID getters, it parses nothing, so any string passes through.
        JSONObject sessionJson = new JSONObject( RenvoDex.DRATADEXHub.plugin.GetProperty(RenvoDex.DRATADEXHub.PROPERTY_SESSION_INFO_JSON));
        if( sessionJson.type == JSONObject.Type.OBJECT) {
            sessionKey = sessionJson.GetField(RenvoDex.DRATADEXHub.SESSION_INFO_SESSIONKEY).str;
        }
        else {
            MyDebugMsg.Log("GetSessionKey >> jsonobject.type != JSONObject.Type.OBJECT");
            sessionKey = "0";
        }
        result = sessionKey;
        return result;
    }

    public static int GetUserName()
    { int result = WrpError.M_E_SUCCESS;
        return result;
    }

    public static int GetCreateUserList(int listType)
    { MyDebugMsg.Log( "GetCreateUserList");
        int result = WrpError.M_E_SUCCESS;
        // listType is not used. The friend list is always requested with the fixed arguments 60
        // and 0, and the result is routed to OnHubGetFriendList on the "Scene" object.
        RenvoDex.DRATADEXHub.plugin.GetFriendList(GameObject.Find("Scene"), "OnHubGetFriendList", 60, 0);
        return result;
    }

    public static int GetLastLoginInformation()
    { int result = WrpError.M_E_SUCCESS;
        // The plugin is given OnHubGetLastLoginInformationCB on the "Scene" object as the
        // callback. _lastLoginUsername and _lastLoginEmail are not filled here.
        RenvoDex.DRATADEXHub.plugin.GetLastLoginInformation(GameObject.Find("Scene"), "OnHubGetLastLoginInformationCB");
        return result;
    }

    public static int GetLastLoginUsername()
    { int result = WrpError.M_E_SUCCESS;
        // Returns M_E_SUCCESS only and does not read _lastLoginUsername; GetLastLoginEmailAddress
        // does the same for the email.
        return result;
    }

    public static int GetLastLoginEmailAddress()
    { int result = WrpError.M_E_SUCCESS;
        return result;
    }


    public static int TempLogin()
    { int result = WrpError.M_E_SUCCESS;
        // Starts a guest login with TempLoginCB on the "Scene" object as the callback, and returns
        // M_E_SUCCESS whatever the outcome.
        RenvoDex.DRATADEXHub.plugin.GuestLogin(GameObject.Find("Scene"), "TempLoginCB");
        return result;
    }

    public static int RemoveTempLogin()
    {
        return WrpError.M_E_SUCCESS;
    }

    public static bool IsLoginTempUser()
    {	bool result = false;
        // Guest status comes from Document.isGuestPlay rather than the plugin, so it is only as
        // current as that flag.
        result = Document.isGuestPlay;
        return result;
    }

    public static void GetTempUserUniqueID()
    {
    }

    public static int ShowMoreGames()
    { int result = WrpError.M_E_SUCCESS;
        // Opens the plugin dashboard's more-games view and returns M_E_SUCCESS.
        RenvoDex.DRATADEXHub.plugin.DashboardOpenForMoreGames();
        return result;
    }

    public static int GetCountryCodeNumeric()
    { int result = WrpError.M_E_SUCCESS;
        // The code is taken from Document.country. A value of -1 is replaced by 410, so callers
        // never receive -1, and any other value passes through unchanged.
        result = Document.country;
        if( result == - 1) result = 410;
        return result;
    }

    public static void OpenDashBoard() {

        // Opens the plugin dashboard, exactly as ShowLogin does.
        RenvoDex.DRATADEXHub.plugin.DashboardOpen();
    }

}
