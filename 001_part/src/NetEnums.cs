/// <summary>
/// A player's state in a battle room, as NetUserInfo.RoomState numbers it.
/// </summary>
public enum eNetState
{
	Wait	= 1,
	Ready	= 2,
	Shop	= 6,
};

/// <summary>
/// Result byte of the room leave reply.
/// </summary>
public enum CommError
{
	NONE	= 0,
};

/// <summary>
/// Result byte of the friend add reply (PopupAddFriend uses the same numbers as constants).
/// </summary>
public enum eSvrRslt
{
	NO_ERROR						= 0,
	FRIEND_DENY_REQUEST				= 1,	// no such user
	FRIEND_HAS_ADDED				= 2,
	FRIEND_MAX_CNT_ADD_REQUEST		= 3,
	FRIEND_DENY_REQUEST_S_SEQ		= 4,	// oneself
	FRIEND_DENY_REQUEST_TEMP_USER	= 6,	// guest account
};

/// <summary>
/// Result byte of the costume buy and equip replies (CostumeShopCharMain uses the same numbers).
/// </summary>
public enum eClienttoServerError
{
	Success					= 0,
	PurchaseAlreadyBought	= 1,
	GiftCantAfford			= 2,
	PurchaseWrongGiftID		= 3,
	RegisterGiftInven		= 4,	// not sold for coins
	PacketError				= 1,	// equip reply: unknown item
};

/// <summary>
/// Packet types by what they tell about the room.
/// </summary>
public enum NetResponse
{
	CheckAlliance			= (int)PacketMessageType.COMM_DISCONNECT,	// same hub id logged in elsewhere
	RoomAccessInOther		= (int)PacketMessageType.COMM_ROOM_JOIN_OTHER,
	RoomAccessOutOther		= (int)PacketMessageType.COMM_ROOM_LEAVE_OTHER,
	RoomAccessReadyOther	= (int)PacketMessageType.COMM_ROOM_READY_OTHER,
	RoomAccessRegameOther	= (int)PacketMessageType.COMM_ROOM_REGAME_OTHER,
	RoomAccessShopIn		= (int)PacketMessageType.COMM_ROOM_IN_SHOP_OTHER,
	RoomAccessShopOut		= (int)PacketMessageType.COMM_ROOM_OUT_SHOP_OTHER,
};

public enum MsgType
{
	SC_CONNECTED_USER_INFO	= (int)PacketMessageType.COMM_DISCONNECT,	// same hub id logged in elsewhere
};
