/// <summary>
/// A member without a value takes the previous value plus one. Inserting one mid-run renumbers
/// every later code up to the next explicit value.
/// </summary>
public enum PacketMessageType
{	
	// ZNET START
	COMM_CONNECT_GLOBAL,
	COMM_PING,
	COMM_DISCONNECT,
	COMM_ERROR,
	COMM_ZOMBIE,
        COMM_SUSPEND,
        COMM_RESUME,
        /// <summary>
        /// The explicit 10 leaves 7 to 9 unused after COMM_RESUME at 6.
        /// </summary>
        COMM_CRYPT_KEY = 10,
        COMM_NOTICE,
        // ZNET END
        
        // COMM START
        COMM_MISSION_INFO = 12,

        /// <summary>
        /// The explicit 20 leaves 13 to 19 unused.
        /// </summary>
        COMM_NICKNAME_REG = 20,
       	COMM_NICKNAME_CHANGE ,

       	/// <summary>
       	/// The explicit 25 skips 22 to 24, and the run then reaches COMM_MISSION_CLEAR at 41.
       	/// </summary>
       	COMM_MY_INFO = 25 ,
       	COMM_MY_INFO_INVEN_COSTUME ,
      	COMM_MY_INFO_INVEN_SLOT  ,
	COMM_MY_REWARD,

       COMM_UPDATE_CHANNEL	,
	COMM_UPDATE_LANGUAGE,
	COMM_UPDATE_COUNTRY ,
     	COMM_UPDATE_ITEM_EQUIP_COSTUME ,
	COMM_UPDATE_ITEM_EQUIP_SLOT ,

	COMM_ITEM_BUY_COSTUME ,
	COMM_ITEM_BUY_SLOT ,

	COMM_INAPP_INFO  ,
	COMM_INAPP_APPLE_BUY ,

	COMM_ADVERTISEMENT_CLICK  ,

	COMM_DAILY_INFO ,	
	COMM_DAILY_REWARD ,
        COMM_MISSION_CLEAR,
	
	// COMM END
	
        // BATTLE START
        COMM_ROOM_FINISH_MISSION_DATA = 42,

	/// <summary>
	/// From 50, the rest is one implicit run: COMM_BATTLE_REQ is 55 and COMM_MAX is 91. Because of
	/// the gaps, COMM_MAX is not a count.
	/// </summary>
	COMM_FRIEND_LIST = 50 ,
	COMM_FRIEND_LIST_UPDATE ,
        COMM_FRIEND_ADD ,
        COMM_FRIEND_DEL ,
        COMM_FRIEND_INFO,
	
	COMM_BATTLE_REQ ,
	COMM_BATTLE_REQ_OTHER ,
	COMM_BATTLE_ANS ,
	COMM_BATTLE_ANS_OTHER ,
	COMM_BATTLE_CANCEL ,
	COMM_BATTLE_CANCEL_OTHER ,

	COMM_SINGLE_START , 
	COMM_SINGLE_FINISH ,

	COMM_RANKING_BATTLE ,
	COMM_RANKING_SINGLE ,

	COMM_ROOM_JOIN ,
	COMM_ROOM_INFO ,
	COMM_ROOM_JOIN_OTHER ,
	COMM_ROOM_LEAVE ,
	COMM_ROOM_LEAVE_OTHER ,
	COMM_ROOM_HOST_CHANGED ,
	COMM_ROOM_READY ,
	COMM_ROOM_READY_OTHER ,
	COMM_ROOM_START ,
	COMM_ROOM_FINISH ,
	COMM_ROOM_GAME_DATA ,
	COMM_ROOM_GAME_DATA_OTHER ,
	COMM_ROOM_GAME_ITEM ,
	COMM_ROOM_GAME_ITEM_OTHER ,
	COMM_ROOM_REGAME,
	COMM_ROOM_REGAME_OTHER,
	COMM_ROOM_IN_SHOP,
	COMM_ROOM_IN_SHOP_OTHER,
	COMM_ROOM_OUT_SHOP,
	COMM_ROOM_OUT_SHOP_OTHER,

	COMM_INAPP_GOOGLE_BUY_REQ,
	COMM_INAPP_GOOGLE_BUY_RES,

	COMM_INAPP_STORE_TID_REQ,
	COMM_INAPP_STORE_TID_RES,

	COMM_INAPP_STORE_BUY_REQ,
	COMM_INAPP_STORE_BUY_RES,

        // BATTLE END
        
	COMM_MAX
};
