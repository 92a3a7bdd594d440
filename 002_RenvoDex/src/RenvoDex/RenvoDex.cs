using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>Hub Plugin 을 사용하는 모듈 DRATADEXHub</summary>
namespace RenvoDex {
    /// <summary>Hub Plugin 인터페이스</summary>
    interface IRenvoDex {
        /// <summary>Hub 를 초기화한다.</summary>
        void Initialize (string gameIndex, string gameDataId, bool useTestServer);

        /// <summary>Hub 의 리소스를 해제한다.</summary>
        void Uninitialize ();

        /// <summary>마지막으로 로그인을 실행했던 계정정보를 반환을 요청한다. (callback으로 전달, RET_EMAIL 과 RET_USERNAME이 전달됨)</summary>
        void GetLastLoginInformation (GameObject gameObject, string callback);

        /// <summary>로그인을 요청한다. (callback으로 전달, strUserName은 email 또는 username이 될 수 있다.)</summary>
        /// <param name="callback">이벤트 전달 콜백 함수</param>
        /// <param name="strUserName">계정 (이메일 주소 또는 유저네임)</param>
        /// <param name="strPassword">비밀번호</param>
        void Login (GameObject gameObject, string callback, string strUserName, string strPassword);

        /// <summary>자동로그인을 요청한다.</summary>
        void AutoLogin (GameObject gameObject, string callback);

        /// <summary>게스트 로그인을 요청한다.</summary>
        void GuestLogin (GameObject gameObject, string callback);

        /// <summary>로그아웃을 요청한다.</summary>
        void Logout (GameObject gameObject, string callback);

        /// <summary>사용자 패스워드 인증을 요청한다. (callback으로 전달, 인증 성공, 인증 실패가 전달됨)</summary>
        void VerifyPassword (GameObject gameObject, string callback, string password);

        /// <summary>다이얼로그 로그인을 요청한다.</summary>
        void DashboardOpen ();

        /// <summary> 더 많은 게임 다이얼로그 오픈을 요청한다.</summary>
        void DashboardOpenForMoreGames ();

        /// <summary>Join 다이얼로그 오픈을 요청한다.</summary>
        void DashBoardOpenForJoin ();

        /// <summary>GuestData전환하여 Join 다이얼로그 오픈을 요청한다.</summary>
        void DashBoardOpenForJoinAsGuestTrans ();

        /// <summary>Hub 이벤트 콜백함수를 등록한다.</summary>
        void SetEventCallbackFunction (GameObject gameObject, string callback);

        /// <summary>Hub 이벤트 콜백함수를 해지한다.</summary>
        void UnsetEventCallbackFunction ();

        /// <summary>사용자 정보를 요청한다. (callback으로 전달)</summary>
        void GetPlayerInfo (GameObject gameObject, string callback);

        /// <summary>사용자의 친구목록을 요청한다. (callback으로 전달)</summary>
        void GetFriendList (GameObject gameObject, string callback, int count, int offset);

        /// <summary>사용자의 UID 목록에 대한 기본 정보를 요청한다. (callback으로 전달, 기본 정보는 UID, 성별, 생년월일, 지역정보, 아바타 URL 임)</summary>
        void GetUserBasicProfiles (GameObject gameObject, string callback, long [] uids);

        /// <summary>게임데이터의 존재여부를 반환을 요청한다. (callback으로 전달, 결과는 RET_GAMEDATA_CHECK_EXIST 혹은 RET_GAMEDATA_CHECK_NO_EXIST가 전달됨)</summary>
        void GameDataCheck (GameObject gameObject, string callback);

        /// <summary>게임데이터 업로드를 요청한다.</summary>
        void GameDataUpload (GameObject gameObject, string callback, bool overwrite, byte [] data);

        /// <summary>게임데이터 다운로드를 요청한다.</summary>
        void GameDataDownload (GameObject gameObject, string callback);

        /// <summary>수신받은 게임데이터를 다운로드한다.</summary>
        byte [] GameDataGetDownloadedData ();

        /// <summary>이전에 수신받은 다운로드 데이터를 처리 완료했음을 알린다.</summary>
        void GameDataDownloadComplete (GameObject gameObject, string callback);

        /// <summary>Hub 에 저장되어 있는 데이터를 반환한다.</summary>
        /// <param name="key">데이터를 식별하기 위해 사용되는 키 (키는 아래의 PROPERTY_XXX 중 하나이며 이외의 키는 오류가 발생함)</param>
        string GetProperty (string key);

        /// <summary>쪽지 발송 (callback으로 전달)</summary>
        void MessageWrite (GameObject gameObject, string callback, string uidOpponent, string message);

        /// <summary>Gender값을 수정한다(callback으로 전달)</summary>
        void ModifyGender (GameObject gameObject, string callback, string genderValue);

        /// <summary>국가 플래그 이미지 경로를 반환한다.</summary>
        /// <returns>국가 플래그 이미지 경로를 반환한다. 없을 경우 null를 반환한다.</returns>
        string GetCountryFlagImagePath (string countryCode);
    }

    /// <summary>DRATADEXHub 포맷</summary>
    /* 
    	Message에대한 Json포맷이 아래와같을 경우
    	{
    		"messageId" : "HUB_MSG_ID_LOGIN_SUCCESS",
    		"message"   : "Hub Server Login Success"
    	}
        콜백의 Json 파라미터에 대한 처리는 아래의 예제와 같습니다.
        - C#
            JsonUtil.JsonReader reader = new JsonUtil.JsonReader(jsonString);
            reader.ReadToken();
            string messageId = reader.GetValue(DRATADEXHub.RET_MESSAGE_ID);
            string message = reader.GetValue(DRATADEXHub.RET_MESSAGE);
     
        - Java
            JSONObject json = new JSONObject(JsonString);
            String messageId = json.getString(RET_MESSAGE_ID);
            String message = json.getString(RET_MESSAGE);
    */
    public static class DRATADEXHub {
        /// <summary>
        /// Runs once, on the first touch of any DRATADEXHub member, including the constants and
        /// ConvertCountryCodeToIndex, so reading a key or flag index also starts the native hub.
        /// </summary>
        static DRATADEXHub () {
            plugin = new RenvoDexAndroid (MAIN_ACTIVITY_NAME);
            // Constructing and initializing here guarantees plugin has a live controller before
            // any caller can reach it through this class.
            plugin.Initialize (GAME_INDEX, GAME_DATA_ID, USE_TEST_SERVER);
        }

        /// <summary>국가코드(ISO 3166-1)로부터 Hub 이미지 리소스 번호를 획득한다.</summary>
        /// <param name="countryCode">국가 코드(ISO 3166-1)</param>
        /// <returns>국가코드에서 지원하는 경우 이미지 리소스 번호, 없는 경우 -1 반환</returns>
        /// <remarks>
        /// Android 이미지 경로는 /res/raw/ + {output}
        /// </remarks>
        public static int ConvertCountryCodeToIndex (string countryCode) {
            // Keys are case-sensitive uppercase two-letter codes; GetCountryFlagImagePath
            // uppercases first, but direct callers must do it themselves.
            return countries.ContainsKey (countryCode) ? countries [countryCode] : -1;
        }

        /// <summary>유니티 객체 전달에 사용하는 객체</summary>
        public static RenvoDexAndroid plugin;

        /// <summary>
        /// These values go unchanged into Initialize, so they must be set before the static
        /// constructor runs; changing them afterwards has no effect on the hub.
        /// </summary>
        public static string GAME_DATA_ID = "YOUR_GAME_DATA_ID";
        private static string GAME_INDEX = "YOUR_GAME_INDEX";
        /// <summary>
        /// Must name the Java class that exposes the static field mHubUnityController, or
        /// Initialize fails.
        /// </summary>
        private static string MAIN_ACTIVITY_NAME = "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity";
        /// <summary>
        /// Read only once, at static construction, so switching servers at runtime is not possible
        /// through this flag.
        /// </summary>
        private static bool USE_TEST_SERVER = false;

        // JSON 파라미터 키 정의 (Game 모듈 JSON 파싱에 사용됨)
        public static string RET_RESULT = "result";
        /// <summary>
        /// Value compared against the RET_RESULT field of callback JSON.
        /// </summary>
        public static string RET_RESULT_SUCCESS = "success";
        public static string RET_RESULT_FAILED = "failed";

        /// <summary>
        /// Key of the JSON array that holds GetFriendList results.
        /// </summary>
        public static string RET_FRIENDS = "friend_array";
        /// <summary>
        /// Key of the JSON array that holds GetUserBasicProfiles results.
        /// </summary>
        public static string RET_PROFILES = "profiles";

        /// <summary>
        /// Field names every callback JSON carries, as in the parsing example above.
        /// </summary>
        public static string RET_MESSAGE_ID = "messageId";
        public static string RET_MESSAGE = "message";
        /// <summary>
        /// Holds one of the DRATADEXHubError.HUB_ERR_REASON_* strings when a request fails.
        /// </summary>
        public static string RET_REASON = "reason";

        // 이벤트 메시지 ID
        public static string RET_MESSAGE_EVENT_DASHBOARD_LOGIN = "dashboard_login";
        /// <summary>
        /// Event IDs reach the function registered with SetEventCallbackFunction, not the
        /// per-request callbacks.
        /// </summary>
        public static string RET_MESSAGE_EVENT_DASHBOARD_LOGOUT = "dashboard_logout";
        public static string RET_MESSAGE_EVENT_JOIN_AS_GUEST = "join_as_guest";

        // 사용자 정보 키
        public static string RET_USER_INFO_UID = "uid";
        /// <summary>
        /// Same string as RET_LAST_LOGIN_INFO_EMAIL; the two constants come from different
        /// callbacks and must stay in step with the native side separately.
        /// </summary>
        public static string RET_USER_INFO_EMAIL = "email";
        public static string RET_USER_INFO_USER_NAME = "username";
        public static string RET_USER_INFO_PHONE_NUMBER = "phone_number";
        public static string RET_USER_INFO_COUNTRY_CODE = "country_code";
        public static string RET_USER_INFO_COUNTRY_NAME = "country_name";
        public static string RET_USER_INFO_AVATAR_URL = "avatar_url";
        public static string RET_USER_INFO_COMMENT = "comment";
        public static string RET_USER_INFO_BIRTHDAY = "birthday";
        /// <summary>
        /// Values match GENDER_MAN and GENDER_FEMALE, also used when calling ModifyGender.
        /// </summary>
        public static string RET_USER_INFO_GENDER = "gender";
        public static string RET_USER_INFO_FRIEND_TYPE = "friend_type";
        public static string RET_USER_INFO_FRIEND_COUNT = "friend_count";

        // 게임 데이터 체크결과
        public static string RET_GAMEDATA_CHECK = "gamedata_check";
        public static string RET_GAMEDATA_CHECK_EXIST = "exist";
        /// <summary>
        /// Contains a space, so compare the whole string and do not treat it as an identifier.
        /// </summary>
        public static string RET_GAMEDATA_CHECK_NO_EXIST = "not exist";
        /// <summary>
        /// Key of the payload in the download callback; the raw bytes come from
        /// GameDataGetDownloadedData instead.
        /// </summary>
        public static string RET_GAMEDATA_DOWNLOAD_DATA = "gamedata_data";

        // 마지막 로그인의 정보
        public static string RET_LAST_LOGIN_INFO_EMAIL = "email";
        public static string RET_LAST_LOGIN_INFO_USERNAME = "username";

        // 사용가능한 Hub 인터페이스 - Peroperty 키 (DRATADEXHub.GetProperty 에 사용됨)
        public static string PROPERTY_UDID = "property_udid"; //DID
        public static string PROPERTY_SESSION_KEY = "property_session_key"; // C2 protocol의 session key
        public static string PROPERTY_APPID = "property_appid"; //AppID
        public static string PROPERTY_FIND_PASSWORD_URL = "property_find_password_url"; // 패스워드 찾기 URL
        /// <summary>
        /// Its value is JSON whose field names are the SESSION_INFO_* constants below.
        /// </summary>
        public static string PROPERTY_SESSION_INFO_JSON = "property_session_info_json"; // DID, UID, SessionKey 가 JSON 으로 저장됨. (JSON 파라미터 키는 아래 참조)

        // JSON 파라미터 키 정의
        public static string SESSION_INFO_UID = "uid";
        public static string SESSION_INFO_DID = "did";
        public static string SESSION_INFO_SESSIONKEY = "sessionkey";

        // 성별 문자열 맞춤을 위한 값
        public static string GENDER_MAN = "M";
        public static string GENDER_FEMALE = "F";

        /// <summary>
        /// Maps uppercase country codes to flag resource numbers 0 to 245; each number must match a
        /// hub_flag_N.png in the APK's res/raw. The numbers follow alphabetical code order, not
        /// list order, so adding a country shifts later indices unless the resources are renumbered
        /// as well. Duplicate keys throw at static construction, which would break the hub start
        /// too.
        /// </summary>
        public static Dictionary<string, int> countries = new Dictionary<string, int> {
            { "AF", 2 },
            { "AX", 15 },
            { "AL", 5 },
            { "DZ", 60 },
            { "AS", 11 },
            { "AD", 0 },
            { "AO", 8 },
            { "AI", 4 },
            { "AQ", 9 },
            { "AG", 3 },
            { "AR", 10 },
            { "AM", 6 },
            { "AW", 14 },
            { "AU", 13 },
            { "AT", 12 },
            { "AZ", 16 },
            { "BS", 31 },
            { "BH", 23 },
            { "BD", 19 },
            { "BB", 18 },
            { "BY", 35 },
            { "BE", 20 },
            { "BZ", 36 },
            { "BJ", 25 },
            { "BM", 27 },
            { "BT", 32 },
            { "BO", 29 },
            { "BA", 17 },
            { "BW", 34 },
            { "BV", 33 },
            { "BR", 30 },
            { "IO", 104 },
            { "BN", 28 },
            { "BG", 22 },
            { "BF", 21 },
            { "BI", 24 },
            { "KH", 115 },
            { "CM", 46 },
            { "CA", 37 },
            { "CV", 51 },
            { "KY", 122 },
            { "CF", 40 },
            { "TD", 211 },
            { "CL", 45 },
            { "CN", 47 },
            { "CX", 52 },
            { "CC", 38 },
            { "CO", 48 },
            { "KM", 117 },
            { "CG", 41 },
            { "CD", 39 },
            { "CK", 44 },
            { "CR", 49 },
            { "CI", 43 },
            { "HR", 96 },
            { "CU", 50 },
            { "CY", 53 },
            { "CZ", 54 },
            { "DK", 57 },
            { "DJ", 56 },
            { "DM", 58 },
            { "DO", 59 },
            { "EC", 61 },
            { "EG", 63 },
            { "SV", 207 },
            { "GQ", 86 },
            { "ER", 65 },
            { "EE", 62 },
            { "ET", 67 },
            { "FK", 70 },
            { "FO", 72 },
            { "FJ", 69 },
            { "FI", 68 },
            { "FR", 73 },
            { "GF", 78 },
            { "PF", 173 },
            { "TF", 212 },
            { "GA", 74 },
            { "GM", 83 },
            { "GE", 77 },
            { "DE", 55 },
            { "GH", 80 },
            { "GI", 81 },
            { "GR", 87 },
            { "GL", 82 },
            { "GD", 76 },
            { "GP", 85 },
            { "GU", 90 },
            { "GT", 89 },
            { "GG", 79 },
            { "GN", 84 },
            { "GW", 91 },
            { "GY", 92 },
            { "HT", 97 },
            { "HM", 94 },
            { "VA", 232 },
            { "HN", 95 },
            { "HK", 93 },
            { "HU", 98 },
            { "IS", 107 },
            { "IN", 103 },
            { "ID", 99 },
            { "IR", 106 },
            { "IQ", 105 },
            { "IE", 100 },
            { "IM", 102 },
            { "IL", 101 },
            { "IT", 108 },
            { "JM", 110 },
            { "JP", 112 },
            { "JE", 109 },
            { "JO", 111 },
            { "KZ", 123 },
            { "KE", 113 },
            { "KI", 116 },
            { "KP", 119 },
            { "KR", 120 },
            { "KW", 121 },
            { "KG", 114 },
            { "LA", 124 },
            { "LV", 133 },
            { "LB", 125 },
            { "LS", 130 },
            { "LR", 129 },
            { "LY", 134 },
            { "LI", 127 },
            { "LT", 131 },
            { "LU", 132 },
            { "MO", 146 },
            { "MK", 142 },
            { "MG", 140 },
            { "MW", 154 },
            { "MY", 156 },
            { "MV", 153 },
            { "ML", 143 },
            { "MT", 151 },
            { "MH", 141 },
            { "MQ", 148 },
            { "MR", 149 },
            { "MU", 152 },
            { "YT", 242 },
            { "MX", 155 },
            { "FM", 71 },
            { "MD", 137 },
            { "MC", 136 },
            { "MN", 145 },
            { "ME", 138 },
            { "MS", 150 },
            { "MA", 135 },
            { "MZ", 157 },
            { "MM", 144 },
            { "NA", 158 },
            { "NR", 167 },
            { "NP", 166 },
            { "NL", 164 },
            { "AN", 7 },
            { "NC", 159 },
            { "NZ", 169 },
            { "NI", 163 },
            { "NE", 160 },
            { "NG", 162 },
            { "NU", 168 },
            { "NF", 161 },
            { "MP", 147 },
            { "NO", 165 },
            { "OM", 170 },
            { "PK", 176 },
            { "PW", 183 },
            { "PS", 181 },
            { "PA", 171 },
            { "PG", 174 },
            { "PY", 184 },
            { "PE", 172 },
            { "PH", 175 },
            { "PN", 179 },
            { "PL", 177 },
            { "PT", 182 },
            { "PR", 180 },
            { "QA", 185 },
            { "RE", 186 },
            { "RO", 187 },
            { "RU", 189 },
            { "RW", 190 },
            { "BL", 26 },
            { "SH", 197 },
            { "KN", 118 },
            { "LC", 126 },
            { "MF", 139 },
            { "PM", 178 },
            { "VC", 233 },
            { "WS", 240 },
            { "SM", 202 },
            { "ST", 206 },
            { "SA", 191 },
            { "SN", 203 },
            { "RS", 188 },
            { "SC", 193 },
            { "SL", 201 },
            { "SG", 196 },
            { "SK", 200 },
            { "SI", 198 },
            { "SB", 192 },
            { "SO", 204 },
            { "ZA", 243 },
            { "GS", 88 },
            { "ES", 66 },
            { "LK", 128 },
            { "SD", 194 },
            { "SR", 205 },
            { "SJ", 199 },
            { "SZ", 209 },
            { "SE", 195 },
            { "CH", 42 },
            { "SY", 208 },
            { "TW", 224 },
            { "TJ", 215 },
            { "TZ", 225 },
            { "TH", 214 },
            { "TL", 217 },
            { "TG", 213 },
            { "TK", 216 },
            { "TO", 220 },
            { "TT", 222 },
            { "TN", 219 },
            { "TR", 221 },
            { "TM", 218 },
            { "TC", 210 },
            { "TV", 223 },
            { "UG", 227 },
            { "UA", 226 },
            { "AE", 1 },
            { "GB", 75 },
            { "US", 229 },
            { "UM", 228 },
            { "UY", 230 },
            { "UZ", 231 },
            { "VU", 238 },
            { "VE", 234 },
            { "VN", 237 },
            { "VG", 235 },
            { "VI", 236 },
            { "WF", 239 },
            { "EH", 64 },
            { "YE", 241 },
            { "ZM", 244 },
            { "ZW", 245 },
        };
    }

    /// <summary>에러코드 정의</summary>
    public static class DRATADEXHubError {
        /// <summary>
        /// Numbers are shared with the native hub, so values must not be reordered or reused.
        /// </summary>
        public enum MessageId {
            HUB_ERR_MSG_ID_UNDEFINED = -1,
            HUB_ERR_MSG_ID_NOT_INITIALIZE = 0,
            HUB_ERR_MSG_ID_NO_SESSION_DATA = 1,
            HUB_ERR_MSG_ID_NO_LOGIN_USER = 2,
            HUB_ERR_MSG_ID_NOT_FOUND_PLAYER_INFO = 3,
            HUB_ERR_MSG_ID_INVALID_FRIEND_LIST = 4,
            HUB_ERR_MSG_ID_ALREADY_REQUESTED = 5,
            HUB_ERR_MSG_ID_ALREADY_LOGINED = 6,
            HUB_ERR_MSG_ID_SEMAPHORE_EXCEPTION = 7,
            HUB_ERR_MSG_ID_NOT_FOR_GUEST = 8,
            HUB_ERR_MSG_ID_NO_DATA = 9,
            HUB_ERR_MSG_ID_NOT_SUPPORT = 10,
            HUB_ERR_MSG_ID_INVALID_OFFSET = 11,
            HUB_ERR_MSG_ID_ZERO_COUNT = 12,
            /// <summary>
            /// Reported as an error ID though it relates to the join_as_guest event; handle it
            /// alongside RET_MESSAGE_EVENT_JOIN_AS_GUEST.
            /// </summary>
            HUB_ERR_MSG_ID_EVENT_JOIN_AS_GUEST = 13,
            /// <summary>
            /// Count of valid IDs 0 to 13 for range checks and array sizing; never sent as a real
            /// error.
            /// </summary>
            HUB_ERR_MSG_ID_END = 14, // This is Only count!!
        }

        /// <summary>
        /// Human-readable reason strings sent in the RET_REASON field; compare the exact text,
        /// including case.
        /// </summary>
        public static string HUB_ERR_REASON_INTERNAL_STATE_ERROR = "Hub Internal State Error";
        public static string HUB_ERR_REASON_SERVER_ERROR = "Hub Server Error";
        public static string HUB_ERR_REASON_MODULE_ERROR = "Hub Module Error";
        public static string HUB_ERR_REASON_INVALID_OPERATION = "Hub Invalid Operation Error";
        public static string HUB_ERR_REASON_INVALID_INPUT_PARAM = "Hub Invalid Input Param Error";
        public static string HUB_ERR_REASON_EVENT_ERROR = "Hub Event Error";
        public static string HUB_ERR_REASON_JSON_EXCEPTION = "HUB JSON Exception Error";
    }
}
