/// <summary>
/// Hub event codes, grouped into Login, Main, Promotion, PushNotification and GameData sections
/// based at 0 and at 0x1000 through 0x4000. Each event is written as its section's Min plus an
/// offset, so changing a Min moves the whole section. Each Max is Min plus the number of events and
/// must grow with each added event; Count is Max minus Min.
/// </summary>
public enum HubEventType
{
	//--------------------------------------------------------------------------
    // Login
	//------------------------------------
    // Begin(0)
    HubEventType_LoginMin                       = 0x00000000,
    /// <summary>
    /// LoginCreate is LoginMin + 0 = 0, the enum's default value, so an unset HubEventType reads as
    /// LoginCreate (and LoginMin).
    /// </summary>
    HubEventType_LoginCreate                    = HubEventType_LoginMin + 0, // HubLoginView.cs
    HubEventType_LoginDestroy                   = HubEventType_LoginMin + 1, // HubLoginView.cs
    HubEventType_LoginLoginOpen                 = HubEventType_LoginMin + 2, // HubLoginView.cs
    HubEventType_LoginLoginClose                = HubEventType_LoginMin + 3, // HubLoginView.cs
    HubEventType_LoginRegisterBegin             = HubEventType_LoginMin + 4, // HubRegisterView.cs
    HubEventType_LoginRegisterComplete          = HubEventType_LoginMin + 5, // HubRegisterView.cs
    HubEventType_LoginRegisterDone              = HubEventType_LoginMin + 6, // HubRegisterView.cs
    HubEventType_LoginRegisterCancel            = HubEventType_LoginMin + 7, // HubRegisterView.cs
    HubEventType_LoginAvatarDownload            = HubEventType_LoginMin + 8, // HubAvatarInfo.cs
    /// <summary>
    /// Max is 9, one past LoginAvatarDownload at offset 8, so LoginCount is 9.
    /// </summary>
    HubEventType_LoginMax                       = HubEventType_LoginMin + 9,
    HubEventType_LoginCount                     = HubEventType_LoginMax - HubEventType_LoginMin,
    
	//--------------------------------------------------------------------------
    // Main
	//------------------------------------
    HubEventType_MainMin                        =0x00001000,
    /// <summary>
    /// Section bases are 0x1000 apart but one step lower than in GalrarexHubCommandType: Main is
    /// 0x1000 here and 0x2000 there.
    /// </summary>
    HubEventType_MainCreate                     = HubEventType_MainMin + 0,  // HubMainView.cs
    HubEventType_MainDestroy                    = HubEventType_MainMin + 1,  // HubMainView.cs
    HubEventType_MainOpen                       = HubEventType_MainMin + 2,  // HubMainView.cs
    HubEventType_MainClose                      = HubEventType_MainMin + 3,  // HubMainView.cs
    HubEventType_MainBeforePostToFacebookWall   = HubEventType_MainMin + 4,  // HubMainView.cs
    HubEventType_MainBeforePostTwitToAll        = HubEventType_MainMin + 5,  // HubMainView.cs
    HubEventType_MainBeforePostTwitToFriend     = HubEventType_MainMin + 6,  // HubMainView.cs
    HubEventType_MainFriendAdded                = HubEventType_MainMin + 7,  // HubMainView.cs
    HubEventType_MainFriendRemoved              = HubEventType_MainMin + 8,  // HubMainView.cs
    HubEventType_MainFriendRequested            = HubEventType_MainMin + 9,  // HubMainView.cs
    HubEventType_MainNewDirectMessageArrived    = HubEventType_MainMin + 10, // HubMainView.cs
    HubEventType_MainReceiveItem                = HubEventType_MainMin + 11, // HubReceiveItemView.cs
    /// <summary>
    /// MainMax = 0x1000 + 12 = 0x100C, one past ReceiveItem at offset 11; MainCount is 12.
    /// </summary>
    HubEventType_MainMax                        = HubEventType_MainMin + 12,
    HubEventType_MainCount                      = HubEventType_MainMax - HubEventType_MainMin,
    
    //--------------------------------------------------------------------------
    // Promotion
	//------------------------------------
    HubEventType_PromotionMin                   =0x00002000,
    HubEventType_PromotionViewOpen              = HubEventType_PromotionMin + 0,  // HubPromotionView.cs
    HubEventType_PromotionViewClose             = HubEventType_PromotionMin + 1,  // HubPromotionView.cs
    /// <summary>
    /// Two promotion events give PromotionMax 0x2002 and PromotionCount 2.
    /// </summary>
    HubEventType_PromotionMax                   = HubEventType_PromotionMin + 2,
    HubEventType_PromotionCount                 = HubEventType_PromotionMax - HubEventType_PromotionMin,
    
    //--------------------------------------------------------------------------
    // Notification
	//------------------------------------
    HubEventType_PushNotificationMin            =0x00003000,
    /// <summary>
    /// No event is named in this section, yet Max is Min + 1, so PushNotificationCount is 1.
    /// </summary>
    HubEventType_PushNotificationMax            = HubEventType_PushNotificationMin + 1,
    HubEventType_PushNotificationCount          = HubEventType_PushNotificationMax - HubEventType_PushNotificationMin,
    
    //--------------------------------------------------------------------------
    // GameData
	//------------------------------------
    HubEventType_GameDataMin                    =0x00004000,
    /// <summary>
    /// Like PushNotification, no event is named here; GameDataMax is 0x4001 and the count is 1.
    /// </summary>
    HubEventType_GameDataMax                    = HubEventType_GameDataMin + 1,
    HubEventType_GameDataCount                  = HubEventType_GameDataMax - HubEventType_GameDataMin,
    
    //--------------------------------------------------------------------------
    // 최대
	//------------------------------------
    HubEventType_Max = HubEventType_PromotionMax,
    /// <summary>
    /// Count sums the sections, 9 + 12 + 2 + 1 + 1 = 25. Max, just above, equals PromotionMax
    /// (0x2002), so PushNotification and GameData codes from 0x3000 up lie above it, and a check
    /// against Max alone leaves them out.
    /// </summary>
    HubEventType_Count = HubEventType_LoginCount + HubEventType_MainCount + HubEventType_PromotionCount
                       + HubEventType_PushNotificationCount + HubEventType_GameDataCount
};
