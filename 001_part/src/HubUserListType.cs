/// <summary>
/// Five hub user list kinds, from all friends to incoming requests; Max is 5.
/// </summary>
public enum HubUserListType
{
    HubUserListType_AllFriends,
    HubUserListType_GameFriends,
    HubUserListType_OtherFriends,
    HubUserListType_MyFriendRequests,
    HubUserListType_FriendRequestedByOthers,
    HubUserListType_Max
};
