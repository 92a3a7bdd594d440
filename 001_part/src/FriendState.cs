/// <summary>
/// Three friend states, OFFLINE, ONLINE and PLAYING; MAX is 3, their count.
/// </summary>
public enum FriendState
{
    OFFLINE,
    ONLINE,
    PLAYING,
    
	MAX
}
