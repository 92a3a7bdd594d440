/// <summary>
/// Numeric hub command codes, grouped into five sections (Login, Main, Promotion, PushNotification,
/// GameData) whose bases step by 0x1000 from 0x1000 to 0x5000. Each section has a Min equal to its
/// first command, consecutive commands after it, a Max one past the last command, and a Count of
/// Max minus Min. Unknown and Error sit below every section. A whole-set Max and Count close the
/// list.
/// </summary>
public enum GalrarexHubCommandType
{
	//--------------------------------------------------------------------------
	// Ignore
	//------------------------------------
	HubCommandType_Unknown = 0x00000000,
	/// <summary>
	/// Unknown (0) and Error (1) belong to no section, so they fall outside every Min to Max range
	/// and are not part of any Count.
	/// </summary>
	HubCommandType_Error   = 0x00000001,
	
	
	//----------------------------------
	// Bit 12-15 : Category
	//----------------------------------
	// Login : 0x00001000 (4096)
	// Main  : 0x00002000 (8192)
	
	//----------------------------------
	// Bit 0-11 : Command
	//----------------------------------
	
	//--------------------------------------------------------------------------
	// Login
    //------------------------------------
    HubCommandType_LoginMin                  = 0x00001000,
    /// <summary>
    /// CheckRegister shares 0x1000 with LoginMin, so a switch cannot give both names their own case
    /// label; the same holds for every section's first command and its Min.
    /// </summary>
    HubCommandType_CheckRegister             = 0x00001000,
    HubCommandType_Register                  = 0x00001001,
    HubCommandType_RegisterTempUser          = 0x00001002,
    HubCommandType_TempUsername              = 0x00001003,
	HubCommandType_ModifyOptionInfo          = 0x00001004,
    HubCommandType_Login                     = 0x00001005,
    HubCommandType_LoginWithSessionKey       = 0x00001006,
    HubCommandType_Logout                    = 0x00001007,
    HubCommandType_RefreshSessionKey         = 0x00001008,
    HubCommandType_CheckUserinfoWithUDID     = 0x00001009,	// v2.4서버가 연동되어 있는 클라이언트의 UDID를 조회하는 커맨드
    /// <summary>
    /// Max is built from the last command's name, so a login command added after
    /// CheckUserinfoWithUDID must replace it here or the new command falls outside the range; now
    /// Max = 0x1009 + 1 = 0x100A.
    /// </summary>
    HubCommandType_LoginMax                  = HubCommandType_CheckUserinfoWithUDID+1,
    /// <summary>
    /// 0x100A minus 0x1000 gives 10, the ten commands from CheckRegister to CheckUserinfoWithUDID.
    /// </summary>
    HubCommandType_LoginCount                = HubCommandType_LoginMax-HubCommandType_LoginMin,
    
    
	//--------------------------------------------------------------------------
	// Main
    //------------------------------------
    // user info
    HubCommandType_MainMin                   = 0x00002000,
	HubCommandType_AccountInfo               = 0x00002000,
	HubCommandType_PublicAvatarModify        = 0x00002001,
	HubCommandType_PrivateAvatarModify       = 0x00002002,
    HubCommandType_AccountInfoModify         = 0x00002003,
    HubCommandType_FeaturedInfo              = 0x00002004,
    HubCommandType_FeaturedInfoGameList      = 0x00002005,
    HubCommandType_PublicAvatarList          = 0x00002006,
    /// <summary>
    /// Per the bit layout above, 0x2007 &gt;&gt; 12 gives category 2 (Main) and 0x2007 &amp; 0xFFF
    /// gives command 7.
    /// </summary>
    HubCommandType_FriendRequest             = 0x00002007,
    HubCommandType_FriendRequestAction       = 0x00002008,
    HubCommandType_FriendRequestInvite       = 0x00002009,
    HubCommandType_FriendRequestList         = 0x0000200A,
    HubCommandType_FriendSearch              = 0x0000200B,
    HubCommandType_FriendRegisterAccount     = 0x0000200C,
    HubCommandType_UserProfile               = 0x0000200D,
    HubCommandType_FriendList                = 0x0000200E,
    HubCommandType_GameFriendList            = 0x0000200F,
    HubCommandType_UploadData                = 0x00002010,
    HubCommandType_DownloadData              = 0x00002011,
    HubCommandType_UserGameList              = 0x00002012,
    HubCommandType_GameList                  = 0x00002013,
    HubCommandType_PortalRSS                 = 0x00002014,
    HubCommandType_HubNews                   = 0x00002015,
    HubCommandType_Update                    = 0x00002016,
    HubCommandType_StatusChange              = 0x00002017,
    HubCommandType_DMWrite                   = 0x00002018,
    HubCommandType_DMRead                    = 0x00002019,
    HubCommandType_DMReadConfirm             = 0x0000201A,
    HubCommandType_DMDelete                  = 0x0000201B,
    HubCommandType_MainMax                   = HubCommandType_DMDelete+1,
    /// <summary>
    /// MainMax = 0x201B + 1 = 0x201C, so MainCount is 0x1C, which is 28 commands.
    /// </summary>
    HubCommandType_MainCount                 = HubCommandType_MainMax-HubCommandType_MainMin,
    
    //--------------------------------------------------------------------------
	// PromotionView
    //------------------------------------
    HubCommandType_PromotionMin              = 0x00003000,
	
	HubCommandType_PromotionList             = 0x00003000,
	HubCommandType_JoinPromotion             = 0x00003001,
	HubCommandType_CheckPromotionReward      = 0x00003002,
    HubCommandType_PromotionReward           = 0x00003003,
    HubCommandType_PromotionAppLaunch        = 0x00003004,
    HubCommandType_PromotionMax              = HubCommandType_PromotionAppLaunch+1,
    /// <summary>
    /// 0x3004 + 1 minus 0x3000 gives 5 promotion commands.
    /// </summary>
    HubCommandType_PromotionCount            = HubCommandType_PromotionMax-HubCommandType_PromotionMin,
    
    //--------------------------------------------------------------------------
	// PushNotification
    //------------------------------------
    HubCommandType_PushNotificationMin       = 0x00004000,
	
	HubCommandType_RegisterPushNotificationToken  = 0x00004000,
    HubCommandType_PushNotificationMax       = HubCommandType_RegisterPushNotificationToken+1,
    /// <summary>
    /// The section holds a single command, so its Max is 0x4001 and its Count is 1.
    /// </summary>
    HubCommandType_PushNotificationCount     = HubCommandType_PushNotificationMax-HubCommandType_PushNotificationMin,
    
    //--------------------------------------------------------------------------
    // GameData
    HubCommandType_GameDataMin               = 0x00005000,
    
    HubCommandType_GameDataCheckExist        = 0x00005000,
    HubCommandType_GameDataBackup            = 0x00005001,
    HubCommandType_GameDataBackupComplete    = 0x00005002,
    HubCommandType_GameDataRestore           = 0x00005003,
    HubCommandType_GameDataRestoreComplete   = 0x00005004,
    
    HubCommandType_GameDataMax               = HubCommandType_GameDataRestoreComplete+1,
    /// <summary>
    /// 0x5005 minus 0x5000 gives 5 game-data commands.
    /// </summary>
    HubCommandType_GameDataCount             = HubCommandType_GameDataMax-HubCommandType_GameDataMin,
    
	//--------------------------------------------------------------------------
	HubCommandType_Max = HubCommandType_GameDataMax,
	/// <summary>
	/// Count adds the section counts, 10 + 28 + 5 + 1 + 5 = 49, so it leaves out Unknown and Error.
	/// It cannot be taken as Max minus a Min, because the sections are 0x1000 apart with gaps
	/// between them. Max, just above, equals GameDataMax, 0x5005 (20485).
	/// </summary>
	HubCommandType_Count = HubCommandType_LoginCount + HubCommandType_MainCount + HubCommandType_PromotionCount
	                     + HubCommandType_PushNotificationCount + HubCommandType_GameDataCount,
	
};
