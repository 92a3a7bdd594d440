/*
 * Holds the game's process-wide state as static fields and answers build-dependent questions from
 * a single application type. The private constructor runs once, through the static _instance
 * initializer. That first run creates the item, friend, reward, product, notice and mission
 * containers and picks the credential strings. InitDocument then resets session flags, picks the
 * device language and initialises SaveData, and finally overlays values loaded from the encrypted
 * save file through FileManager. The build query methods all switch on appType, and two of them
 * also read bGoogleLebi for the plain Google builds.
 */
using UnityEngine;

public sealed class Document
{
	/// <summary>
	/// Languages of the text tables, counted as eLanguageType.
	/// </summary>
	public enum Language { Max = (int)eLanguageType.Max }

    /// <summary>
    /// Max marks the type as not chosen yet; both the appType getter and the constructor replace it
    /// with RealServer_Android_Free_Google, and the class never stores any other value.
    /// </summary>
    private static eApplicationType _appType = eApplicationType.Max;
	/// <summary>
	/// Decides, for the two plain Google build types only, whether usingTID is true and whether
	/// GetPriceType answers Lebi instead of Dollar; every other build type ignores it.
	/// </summary>
	private static bool _bGoogleLebi = false;
	
	public static eApplicationType appType
	{
		get {
			// Lazy default, so the switches below receive a listed build type even when read
			// before the constructor's own assignment.
			if (_appType == eApplicationType.Max)
				_appType = eApplicationType.RealServer_Android_Free_Google;
			return _appType;
		}
	}
	
	public static bool bGoogleLebi
	{
		get { return _bGoogleLebi; }
		set { _bGoogleLebi = value; }
	}
	
	public static string language;
	public static short country;
	public static string strCountry;
	public static string MACAddress;

	public static int nLebiBalance = 0;
	public static bool bSetLebiBalance = false;
	
	public static eClassType myClass;
	public static string myNickName;
	
	public static CFriendList friendList;
	public static int currentFriendIdx;
	public static CHubFriendList hubFriendList;
	
	public static CInvenSlotItemList myInvenSlotItem;
	public static CGameSlotItemList myGameSlotItem;
	
	public static eGameItemShopType eGameItemShopType;
	
	public static eCoinShopStatus eCurrentCoinShopStatus;
	public static CCoinShopProduct[] infoCoinShopProduct;
	
	private static int _nSoundOnOff = 0;
	private static int _nVibrateOnOff = 0;
	public static bool bSelectChannel = false;
	
	public static CInvenCostume myInvenCostume;
	
	public static int currentPopupTutorialID = 0;

	public static CTutorial myTutorial;
	public static bool gameTutorialReplay = false;
	
	public static byte missionTutorial = 0;
	
	public static eLanguageType currentDeviceLanguage;
	public static eLanguageType currentLanguage;
	
	public static int	titlePopupIndex = 0;
	
	public static bool bOfflinePlay = false;
	public static bool bHubLogin = false;
	public static long currentHubUID = 0;	
	public static int nInfoSubMenu;
	public static bool bAgreement = false;

	public static bool bFirstConnect;
	public static bool bConnectDuplication = false;

	public static CRewardList myReward;
	public static CRewardAd myRewardAd;

	public static CProductList appProduct;

	public static readonly string defaultNickName = "AKOO";
	public static int nEditorUID = 1;

	public static string strTapjoyAppID = string.Empty;
	public static string strTapjoyAppSecretKey = string.Empty;
	
	public static CNotice notice;
	public static bool bResume;
	public static byte byCPIDisplay;
	public static byte byAdDisplay;
	public static byte byAdDisplayDayPermission;
	
	public static readonly string strPopupOpenAni = "mission_popup_open";
	public static readonly string strPopupCloseAni = "mission_popup_close";
	public static readonly string strPopupLoopAni = "mission_popup_idle";
	
	public static bool bReviewCheck = false;
	
	public static bool bActiveUserEnd = false;
	
	public static bool isGuestPlay = false;
	
	public static CDailyRewardList dailyReward;
	public static byte recvDailyReward;
	
	public static CBattleMissionList battleMission;
	public static string strConnectTime;
	
	public static bool bShowChartboost = false;
	public static bool bShowNewsbanner2 = false;
	
	/// <summary>
	/// Runs once, from the _instance initializer during type initialization, so every container
	/// below exists before any static field is read.
	/// </summary>
	private Document()
	{
		Application.targetFrameRate = 60;

		myInvenSlotItem = new CInvenSlotItemList();
		myGameSlotItem = new CGameSlotItemList();
		
		myInvenCostume = new CInvenCostume();
		myTutorial = new CTutorial();
		
		friendList = new CFriendList();
		hubFriendList = new CHubFriendList();
		
		myReward = new CRewardList();
		myRewardAd = new CRewardAd();

		appProduct = new CProductList();
		notice = new CNotice();

		// Six slots, each null until something assigns it, so reading an unfilled slot gives null.
		infoCoinShopProduct = new CCoinShopProduct[6];
		
		dailyReward = new CDailyRewardList();
		recvDailyReward = 0;
		battleMission = new CBattleMissionList();
		
		// Set before the credential branches below, which read appType; with this value the Google
		// branch is taken.
		_appType = eApplicationType.RealServer_Android_Free_Google;
		// Static initializers run in declaration order, and the one for _bInappUseTestServer sits
		// below _instance, so it runs after this constructor and its value is the one that stands.
		_bInappUseTestServer = false;
		
		// Paid iPhone and Google builds take the first two branches; every other type, the free
		// iPhone builds included, gets the second pair of strings.
		if (appType == eApplicationType.RealServer_iPhone_Paid || appType == eApplicationType.TestServer_iPhone_Paid) {
			strTapjoyAppID = "TAPJOY_APP_ID_PLACEHOLDER";
			strTapjoyAppSecretKey = "TAPJOY_SECRET_KEY_PLACEHOLDER";
		} else if (appType == eApplicationType.RealServer_Android_Free_Google || appType == eApplicationType.TestServer_Android_Free_Google) {
			strTapjoyAppID = "TAPJOY_APP_ID_PLACEHOLDER";
			strTapjoyAppSecretKey = "TAPJOY_SECRET_KEY_PLACEHOLDER";
		} else {
			strTapjoyAppID = "TAPJOY_APP_ID_PLACEHOLDER_2";
			strTapjoyAppSecretKey = "TAPJOY_SECRET_KEY_PLACEHOLDER_2";
		}
	}
	
	/// <summary>
	/// Creating this object is what runs the private constructor; the class has no instance
	/// members, so the object carries no state of its own.
	/// </summary>
	public static Document _instance = new Document();

	private static bool _bInappUseTestServer = false;

	public static bool bInappUseTestServer
	{
		get { return _bInappUseTestServer; }
	}

	/// <summary>
	/// Resets session state to defaults and then loads the save file, so values found in the file
	/// override these defaults; a repeat call resets every field listed here again.
	/// </summary>
	public static void InitDocument()
	{
		myNickName = string.Empty;

		MACAddress = string.Empty;

		// Replaced at once by SetDeviceLanguage, which sets both language fields to EN here.
		currentLanguage = eLanguageType.Max;
		
		language = string.Empty;
		country = 410;
		
			SetDeviceLanguage("en");

		myClass = eClassType.Begginer;
		
		// Must come before FileManager.Load, because loading writes into SaveData.myInfo.
		SaveData.Init();

		// Writes the field rather than the property, so no UI sound plays here; a value restored
		// by the load below goes through the setter instead.
		_nSoundOnOff = 1;
		
		bSelectChannel = false;
		
		currentPopupTutorialID = 0;
		gameTutorialReplay = false;
		
		missionTutorial = 0;
		
		bResume = false;
		bOfflinePlay = false;
		bHubLogin = false;
		currentHubUID = 0;
		
		nInfoSubMenu = -1;

		bAgreement = false;

		bFirstConnect = true;
		bConnectDuplication = false;
		
		byCPIDisplay = 1;
		byAdDisplay = 1;
		byAdDisplayDayPermission = 0;
		
		recvDailyReward = 0;
		
		// Does nothing when no save file exists yet, leaving the defaults above; otherwise the
		// file is decrypted, read and encrypted again.
		FileManager.Load(FileManagerType.SAVE);
		
		eCurrentCoinShopStatus = eCoinShopStatus.None;
		
		strConnectTime = string.Empty;
	}

	public static void SetNickName( string name )
	{
		myNickName = name;
	}

	public static void SetMacAddress( string addr )
	{
		MACAddress = addr;
	}

	public static void SetLanguage( string lang )
	{
		language = lang;
	}
	
	public static void SetCountry( short code )
	{
		country = code;
	}
	
	public static void SetGameItemShopType( eGameItemShopType type )
	{
		eGameItemShopType = type;
	}
	
	/// <summary>
	/// Groups grades in blocks of five starting at 1: grade 7 gives (7 - 1) / 5 = 1, and grades 1
	/// to 5 give group 0. Integer division truncates toward zero, so grade 0 also lands in group 0.
	/// </summary>
	public static eGradeGroup GetGrade( int grade )
	{
		return (eGradeGroup)((grade - 1) / 5);
	}
	
	/// <summary>
	/// Position inside the block of five, from 1 to 5 for positive grades: grade 7 gives 6 % 5 + 1
	/// = 2, grade 10 gives 5. For grade 0 the C# remainder is -1, so the result is 0.
	/// </summary>
	public static int GetSubGrade( int grade )
	{
		return (grade - 1) % 5 + 1;
	}
	
	/// <summary>
	/// Matches exact, case-sensitive codes; anything else, such as "es" or "zh", falls back to EN.
	/// It also overwrites currentLanguage, so any language chosen earlier is replaced, and a null
	/// lang throws on the Equals call.
	/// </summary>
	public static void SetDeviceLanguage(string lang)
	{
		if (lang.Equals("ko")) {
			currentDeviceLanguage = eLanguageType.KR;
		} else if (lang.Equals("en")) {
			currentDeviceLanguage = eLanguageType.EN;
		} else if (lang.Equals("fr")) {
			currentDeviceLanguage = eLanguageType.FR;
		} else if (lang.Equals("de")) {
			currentDeviceLanguage = eLanguageType.DE;
		} else if (lang.Equals("ja")) {
			currentDeviceLanguage = eLanguageType.JP;
		} else if (lang.Equals("zh-Hans")) {
			currentDeviceLanguage = eLanguageType.CN;
		} else if (lang.Equals("zh-Hant")) {
			currentDeviceLanguage = eLanguageType.TW;
		} else {
			currentDeviceLanguage = eLanguageType.EN;
		}
		currentLanguage = currentDeviceLanguage;
	}
	
	/// <summary>
	/// Inverse of GetLanguageAsEnum for the seven listed languages, so converting one to a string
	/// and back returns it unchanged; Max and any other value come out as "EN".
	/// </summary>
	public static string GetLanguageAsString(eLanguageType lang)
	{
		switch(lang){
		case eLanguageType.KR:					return "KR";
		case eLanguageType.EN:					return "EN";
		case eLanguageType.FR:					return "FR";
		case eLanguageType.DE:					return "DE";
		case eLanguageType.JP:					return "JP";
		case eLanguageType.CN:					return "CN";
		case eLanguageType.TW:					return "TW";
		default:					return "EN";
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive match on the codes GetLanguageAsString produces; "kr" or an empty
	/// string yields EN, and a null lang throws on Equals.
	/// </summary>
	public static eLanguageType GetLanguageAsEnum(string lang)
	{
		if(lang.Equals("KR"))					return eLanguageType.KR;
		if(lang.Equals("EN"))					return eLanguageType.EN;
		if(lang.Equals("FR"))					return eLanguageType.FR;
		if(lang.Equals("DE"))					return eLanguageType.DE;
		if(lang.Equals("JP"))					return eLanguageType.JP;
		if(lang.Equals("CN"))					return eLanguageType.CN;
		if(lang.Equals("TW"))					return eLanguageType.TW;
		
		return eLanguageType.EN;				//default
	}
	
	public static int nSoundOnOff
	{
		// Stores any value, but only 1 plays the SoundOn UI sound, and only while the main menu
		// scene or the game menu popup is current; elsewhere the change is silent.
		set{
			_nSoundOnOff = value;
			
			if(_nSoundOnOff == 1)
			{
				if(SceneManager.currentSC == SceneType.MainMenu || PopupSceneManager.currentPSC == PopupSceneType.GameMenu)
				{
					SceneManager.script.audio.PlayUI(SoundUIIndex.SoundOn);
				}
			}
		}
		
		get{
			return _nSoundOnOff;
		}
	}
	
	public static int nVibrateOnOff
	{
		// On a device without vibration the stored value is forced to 0 whatever was passed, so
		// the getter then returns 0. With vibration, storing 1 while in the main menu or game menu
		// vibrates once at once.
		set{
            _nVibrateOnOff = value;

            if (SystemInfo.supportsVibration)
            {
                if (_nVibrateOnOff == 1)
                {
                    if (SceneManager.currentSC == SceneType.MainMenu || PopupSceneManager.currentPSC == PopupSceneType.GameMenu)
                    {
                        Handheld.Vibrate();
                    }
                }
            }
            else
            {
                _nVibrateOnOff = 0;
            }
		}
		
		get{
			return _nVibrateOnOff;
		}
	}
	
	/// <summary>
	/// Reports the same device capability that the nVibrateOnOff setter checks before keeping a
	/// nonzero value.
	/// </summary>
	public static bool bEnableVibrate
	{
		get{
			return SystemInfo.supportsVibration;
		}
	}
	
	public static string appVersion
	{
		get{
			return "1.0.7";
		}
	}
	
	/// <summary>
	/// Splits the fourteen listed build types by their TestServer or RealServer prefix; Max or any
	/// unlisted value is logged and treated as a live server.
	/// </summary>
	public static bool IsTestServer()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
			return true;
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
		case eApplicationType.RealServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return false;
		}
		
		MyDebugMsg.Log("[error] IsTestServer >> undefined appType.   appType : " + appType);
		return false;
	}
	
	/// <summary>
	/// iPhone builds never use it, and the Google_China, Tstore, OllehMarket and OZstore builds
	/// always do. The plain Google builds follow bGoogleLebi, and an unlisted type logs and returns
	/// false.
	/// </summary>
	public static bool usingTID
	{
		get{
			switch(appType)
			{
			case eApplicationType.TestServer_iPhone_Paid:
			case eApplicationType.TestServer_iPhone_Free:
			case eApplicationType.RealServer_iPhone_Paid:
			case eApplicationType.RealServer_iPhone_Free:
				return false;
			case eApplicationType.TestServer_Android_Free_Google:
			case eApplicationType.RealServer_Android_Free_Google:
				if(_bGoogleLebi)
					return true;
				else
					return false;
			case eApplicationType.TestServer_Android_Free_Google_China:
			case eApplicationType.RealServer_Android_Free_Google_China:
				return true;
			case eApplicationType.TestServer_Android_Free_Tstore:
			case eApplicationType.TestServer_Android_Free_OllehMarket:
			case eApplicationType.TestServer_Android_Free_OZstore:
			case eApplicationType.RealServer_Android_Free_Tstore:
			case eApplicationType.RealServer_Android_Free_OllehMarket:
			case eApplicationType.RealServer_Android_Free_OZstore:
				return true;
			}
			
			MyDebugMsg.Log("[error] usingTID >> undefined appType");
			return false;
		}
	}
	
	/// <summary>
	/// Every listed non-iPhone build type counts as Android; unlisted values log and return false.
	/// </summary>
	public static bool IsAndroid()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
			return false;
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
		case eApplicationType.RealServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return true;
		}
		
		MyDebugMsg.Log("[error] IsAndroid >> undefined appType.   appType : " + appType);
		return false;
	}
	
	/// <summary>
	/// True for the iPhone builds and both Google variants, China included; false for Tstore,
	/// OllehMarket and OZstore.
	/// </summary>
	public static bool IsGlobalMarket()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google_China:
			return true;
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return false;
		}
		
		MyDebugMsg.Log("[error] IsGlobalMarket >> undefined appType.   appType : " + appType);
		return false;
	}
	
	/// <summary>
	/// For the Google builds bGoogleLebi picks Lebi over Dollar, so toggling it changes prices at
	/// runtime. China builds always price in Lebi, the Tstore, OllehMarket and OZstore builds in
	/// Won, and unlisted types get the Max sentinel.
	/// </summary>
	public static ePriceType GetPriceType()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
			return ePriceType.Dollar;
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google:
			if(_bGoogleLebi)
				return ePriceType.Lebi;
			else
				return ePriceType.Dollar;
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Google_China:
			return ePriceType.Lebi;
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return ePriceType.Won;
		}
		
		MyDebugMsg.Log("[error] GetPriceType >> undefined appType.   appType : " + appType);
		return ePriceType.Max;
	}
	
	/// <summary>
	/// True only for the iPhone builds and the plain Google builds; UsingTapjoy gives the same
	/// answer for every listed type.
	/// </summary>
	public static bool UsingChartboost()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google:
			return true;
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
		case eApplicationType.RealServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return false;
		}
		
		MyDebugMsg.Log("[error] UsingChartboost >> undefined appType.   appType : " + appType);
		return false;
	}
	
	public static bool UsingTapjoy()
	{
		switch(appType)
		{
		case eApplicationType.TestServer_iPhone_Paid:
		case eApplicationType.TestServer_iPhone_Free:
		case eApplicationType.RealServer_iPhone_Paid:
		case eApplicationType.RealServer_iPhone_Free:
		case eApplicationType.TestServer_Android_Free_Google:
		case eApplicationType.RealServer_Android_Free_Google:
			return true;
		case eApplicationType.TestServer_Android_Free_Google_China:
		case eApplicationType.TestServer_Android_Free_Tstore:
		case eApplicationType.TestServer_Android_Free_OllehMarket:
		case eApplicationType.TestServer_Android_Free_OZstore:
		case eApplicationType.RealServer_Android_Free_Google_China:
		case eApplicationType.RealServer_Android_Free_Tstore:
		case eApplicationType.RealServer_Android_Free_OllehMarket:
		case eApplicationType.RealServer_Android_Free_OZstore:
			return false;
		}
		
		MyDebugMsg.Log("[error] UsingTapjoy >> undefined appType.   appType : " + appType);
		return false;
	}
}
