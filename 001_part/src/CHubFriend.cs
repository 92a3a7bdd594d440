/*
 * Holds one name from the hub friend list. bSetInfo is true only when the constructor that takes a
 * name built it. CHubFriendList sets bGameFriend when the name matches a game friend's nickname.
 */
using UnityEngine;

public class CHubFriend
{
	//----------------------------------------------------------------
	//	π‚πˆ∫Øºˆ
	//----------------------------------------------------------------
	bool _bSetInfo;
	public bool bGameFriend;
	string _name;

	//----------------------------------------------------------------
	//	«¡∑–∆º
	//----------------------------------------------------------------
	public bool bSetInfo { get { return _bSetInfo; } }
	public string name { get { return _name; } }
	

	//----------------------------------------------------------------
	//	∏ﬁº≠µÂ
	//----------------------------------------------------------------
	public CHubFriend()
	{
		_bSetInfo = false;
		_name = string.Empty;
	}
	
	public CHubFriend(string username)
	{
		_bSetInfo = true;
		_name = username;
	}

		
}
