using System;
using UnityEngine;

using RenvoDex;

/// <summary>Android 플랫폼의 Hub 와 연동한다.</summary>
public class RenvoDexAndroid : IRenvoDex {
    /// <summary>첫 번째 파라미터: 메인 액티비티 이름.</summary>
    /// <param name="strMainActivity">메인 액티비티 이름</param>
    public RenvoDexAndroid (string strMainActivity) {
        // Stored only here; every later call depends on Initialize resolving the controller from
        // this class name, so a wrong name fails on the first Initialize rather than at
        // construction.
        MAIN_ACTIVITY = strMainActivity;
    }

    /// <summary>Hub 를 초기화한다.</summary>
    public void Initialize (string gameIndex, string gameDataId, bool useTestServer) {
        AndroidJavaClass jo = new AndroidJavaClass (MAIN_ACTIVITY);
        hub = jo.GetStatic<AndroidJavaObject> ("mHubUnityController");
        // Every other method dereferences hub, so Initialize must run first; DRATADEXHub's static
        // constructor does this right after construction.
        hub.Call ("Initialize", gameIndex, gameDataId, useTestServer);

        Debug.Log ("DRATADEXHub Initialized");
    }

    /// <summary>Hub 의 리소스를 해제한다.</summary>
    public void Uninitialize () {

    }

    /// <summary>마지막으로 로그인을 실행했던 계정정보를 반환을 요청한다. (callback으로 전달, RET_EMAIL 과 RET_USERNAME이 전달됨)</summary>
    public void GetLastLoginInformation (GameObject gameObject, string callback) {
        // Only the GameObject's name and the callback method name cross to Java, so results return
        // later by name lookup; renaming or destroying the object before then drops the reply.
        hub.Call ("GetLastLoginInformation", gameObject.name, callback);
    }

    /// <summary>로그인을 요청한다. (callback으로 전달, strUserName은 email 또는 username이 될 수 있다.)</summary>
    /// <param name="callback">이벤트 전달 콜백 함수</param>
    /// <param name="strUserName">계정 (이메일 주소 또는 유저네임)</param>
    /// <param name="strPassword">비밀번호</param>
    public void Login (GameObject gameObject, string callback, string strUserName, string strPassword) {
        hub.Call ("Login", gameObject.name, callback, strUserName, strPassword);
    }

    /// <summary>자동로그인을 요청한다.</summary>
    public void AutoLogin (GameObject gameObject, string callback) {
        hub.Call ("AutoLogin", gameObject.name, callback);
    }

    /// <summary>게스트 로그인을 요청한다.</summary>
    public void GuestLogin (GameObject gameObject, string callback) {
        hub.Call ("GuestLogin", gameObject.name, callback);
    }

    /// <summary>로그아웃을 요청한다.</summary>
    public void Logout (GameObject gameObject, string callback) {
        hub.Call ("Logout", gameObject.name, callback);
    }

    /// <summary>사용자 패스워드 인증을 요청한다. (callback으로 전달, 인증 성공, 인증 실패가 전달됨)</summary>
    public void VerifyPassword (GameObject gameObject, string callback, string password) {
        hub.Call ("VerifyUserPassword", gameObject.name, callback, password);
    }

    /// <summary>다이얼로그 로그인을 요청한다.</summary>
    public void DashboardOpen () {
        hub.Call ("DashBoardOpen");
    }

    /// <summary>더 많은 게임 다이얼로그 오픈을 요청한다.</summary>
    public void DashboardOpenForMoreGames () {
        hub.Call ("DashBoardOpenForMoreGames");
    }

    /// <summary>Join 다이얼로그 오픈을 요청한다.</summary>
    public void DashBoardOpenForJoin () {
        hub.Call ("DashBoardOpenForJoin");
    }

    /// <summary>GuestData전환하여 Join 다이얼로그 오픈을 요청한다.</summary>
    public void DashBoardOpenForJoinAsGuestTrans () {
        hub.Call ("DashBoardOpenForJoinAsGuestTrans");
    }

    /// <summary>Hub 이벤트 콜백함수를 등록한다.</summary>
    public void SetEventCallbackFunction (GameObject gameObject, string callback) {
        hub.Call ("SetEventCBFunction", gameObject.name, callback);
    }


    /// <summary>Hub 이벤트 콜백함수를 해지한다.</summary>
    public void UnsetEventCallbackFunction () {
        // Unregistering reuses the same native method with empty strings instead of a separate
        // call, so the native side must treat an empty object name as "no listener".
        hub.Call ("SetEventCBFunction", string.Empty, string.Empty);
    }

    /// <summary>사용자 정보를 요청한다. (callback으로 전달)</summary>
    public void GetPlayerInfo (GameObject gameObject, string callback) {
        hub.Call ("GetPlayerInfo", gameObject.name, callback);
    }

    /// <summary>사용자의 친구목록을 요청한다. (callback으로 전달)</summary>
    public void GetFriendList (GameObject gameObject, string callback, int count, int offset) {
        // count and offset go through unchecked; the error codes HUB_ERR_MSG_ID_ZERO_COUNT and
        // HUB_ERR_MSG_ID_INVALID_OFFSET show the hub reports bad values through the callback
        // instead of throwing here.
        hub.Call ("GetFriendList", gameObject.name, callback, count, offset);
    }

    /// <summary>사용자의 UID 목록에 대한 기본 정보를 요청한다. (callback으로 전달, 기본 정보는 UID, 성별, 생년월일, 지역정보, 아바타 URL 임)</summary>
    public void GetUserBasicProfiles (GameObject gameObject, string callback, long [] uids) {
        hub.Call ("GetUserBasicProfiles", gameObject.name, callback, uids);
    }

    /// <summary>게임데이터의 존재여부를 반환을 요청한다. (callback으로 전달, 결과는 RET_GAMEDATA_CHECK_EXIST 혹은 RET_GAMEDATA_CHECK_NO_EXIST가 전달됨)</summary>
    public void GameDataCheck (GameObject gameObject, string callback) {
        hub.Call ("GameDataCheck", gameObject.name, callback);
    }

    /// <summary>게임데이터 업로드를 요청한다.</summary>
    public void GameDataUpload (GameObject gameObject, string callback, bool overwrite, byte [] data) {
        hub.Call ("GameDataUpload", gameObject.name, callback, overwrite, data);
    }

    /// <summary>게임데이터 다운로드를 요청한다.</summary>
    public void GameDataDownload (GameObject gameObject, string callback) {
        hub.Call ("GameDataDownload", gameObject.name, callback);
    }

    public byte [] GameDataGetDownloadedData () {
        // Reads a Java field rather than calling a method, so it returns whatever the last
        // download left there; call it only after the download callback has fired.
        return hub.Get<byte []> ("GameDataDownloaded");
    }

    /// <summary>이전에 수신받은 다운로드 데이터를 처리 완료했음을 알린다.</summary>
    public void GameDataDownloadComplete (GameObject gameObject, string callback) {
        hub.Call ("GameDataDownloadComplete", gameObject.name, callback);
    }

    /// <summary>Hub 에 저장되어 있는 데이터를 반환한다.</summary>
    /// <param name="key">데이터를 식별하기 위해 사용되는 키 (키는 아래의 PROPERTY_XXX 중 하나이며 이외의 키는 오류가 발생함)</param>
    public string GetProperty (string key) {
        // Two-step exchange: the call stores the result in the Java field "property" and the next
        // line reads it, so these two lines must stay together and in this order.
        hub.Call ("GetProperty", key);
        return hub.Get<string> ("property");
    }

    /// <summary>쪽지 발송 (callback으로 전달)</summary>
    public void MessageWrite (GameObject gameObject, string callback, string uidOpponent, string message) {
        hub.Call ("MessageWrite", gameObject.name, callback, uidOpponent, message);
    }

    /// <summary>Gender값을 수정한다(callback으로 전달)</summary>
    public void ModifyGender (GameObject gameObject, string callback, string genderValue) {
        hub.Call ("ModifiyGender", gameObject.name, callback, genderValue);
    }

    /// <summary>국가 플래그 이미지 경로를 반환한다.</summary>
    /// <returns>국가 플래그 이미지 경로를 반환한다. 없을 경우 null를 반환한다.</returns>
    public string GetCountryFlagImagePath (string countryCode) {
        // Lowercase codes work because of ToUpper, but a null countryCode throws here before the
        // lookup.
        int index = DRATADEXHub.ConvertCountryCodeToIndex (countryCode.ToUpper ());
        if (index == -1) {
            return null;
        }

        // Builds a jar URL into the APK's raw resources, e.g. "kr" maps to index 120 and gives
        // ".../base.apk!/res/raw/hub_flag_120.png" when dataPath is the APK path.
        return "jar:file://" + Application.dataPath + "!/res/raw/hub_flag_" + index + ".png";
    }

    /// <summary>메인 액티비티 이름 (플러그인의 요청대상)</summary>
    private string MAIN_ACTIVITY;

    ///  Android HubUnityController 객체
    AndroidJavaObject hub;
};
