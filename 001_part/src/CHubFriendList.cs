/*
 * Keeps three lists of CHubFriend: every name added through Add; the subset whose name matches no
 * nickname in a CFriendList; and the part of that subset found by a substring search.
 * SetGameFriend has to run before GetSearchList and GetIndex find anything, because both work only
 * on the filtered hub list. Each getter returns null for an index outside its list.
 */
using UnityEngine;
using System.Collections;

public class CHubFriendList
{
	//----------------------------------------------------------------
	//	π‚πˆ∫Øºˆ
	//----------------------------------------------------------------
	ArrayList _list;
	ArrayList _searchList;
	ArrayList _hubList;

	//----------------------------------------------------------------
	//	«¡∑–∆º
	//----------------------------------------------------------------
	public ArrayList list { get { return _list; } }
	public ArrayList searchList { get { return _searchList; } }
	public ArrayList hubList { get { return _hubList; } }
		

	//----------------------------------------------------------------
	//	∏ﬁº≠µÂ
	//----------------------------------------------------------------	
	public CHubFriendList()
	{
		_list = new ArrayList();
		_searchList = new ArrayList();
		_hubList = new ArrayList();
	}
	
	public void Init()
	{
		_list.Clear();
		_searchList.Clear();
		_hubList.Clear();
	}
	
	public CHubFriend GetFriend(int index)
	{
		if( index < 0 || index >= _list.Count )
		{
			return null;	
		}
		
		return _list[index] as CHubFriend;
	}	
	
	public CHubFriend GetSearchFriend(int index)
	{
		if( index < 0 || index >= _searchList.Count )
		{
			return null;	
		}
		
		return _searchList[index] as CHubFriend;
	}
		
	public CHubFriend GetHubFriend(int index)
	{
		if( index < 0 || index >= _hubList.Count )
		{
			return null;	
		}
		
		return _hubList[index] as CHubFriend;
	}
	
	// ƒ£±∏µÓ∑œ
	public void Add(string username)
	{
		CHubFriend friend = new CHubFriend(username);
		friend.bGameFriend = false;
		_list.Add(friend);
	}
	
	public void SetGameFriend(CFriendList gameFriend)
	{
		// Rebuilds the hub list. Flags are recomputed from scratch by exact, case-sensitive
		// nickname comparison, and only unflagged names are kept. The game list includes the local
		// player's entry, so a hub name equal to the player's own nickname is left out as well.
		_hubList.Clear();
		
		for(int i = 0; i < _list.Count; ++i)
		{
			CHubFriend friend = _list[i] as CHubFriend;
			friend.bGameFriend = false;
			
			for(int j = 0; j < gameFriend.list.Count; ++j)
			{
				CFriend _friend = gameFriend.GetByIndex(j);
				if( _friend.nickName.Equals( friend.name ) )
				{
					friend.bGameFriend = true;
					break;
				}
			}	
		}
		
		//ƒ£±∏ ∏Ò∑œ
		for(int i = 0; i < _list.Count; ++i)
		{
			CHubFriend friend = _list[i] as CHubFriend;
			if( !friend.bGameFriend )
			{
				_hubList.Add(friend);
			}
		}
	}
	
	public void UpdateGameFriend(CFriendList gameFriend)
	{
		//ƒ£±∏ ∏Ò∑œ
		for(int i = 0; i < _hubList.Count; ++i)
		{
			// Only sets flags; matched names stay in the hub list until SetGameFriend runs again.
			CHubFriend friend = _hubList[i] as CHubFriend;

			for(int j = 0; j < gameFriend.list.Count; ++j)
			{
				CFriend _friend = gameFriend.GetByIndex(j);
				if( _friend.nickName.Equals( friend.name ) )
				{
					friend.bGameFriend = true;
					break;
				}
			}	
		}
	}
	
	public void GetSearchList(string word)
	{
		_searchList.Clear();
		for(int i = 0; i < _hubList.Count; ++i)
		{
			CHubFriend friend = _hubList[i] as CHubFriend;
			// Contains is case-sensitive, and an empty word matches every name.
			if( friend.name.Contains(word) )
			{
				_searchList.Add(friend);
			}
		}
	}
	
	public int GetIndex(string name)
	{		
		// Returns an index within the hub list, not the full list, or -1 when the name is absent.
		int _idx = -1;
		for(int i = 0; i < _hubList.Count; ++i)
		{
			CHubFriend friend = _hubList[i] as CHubFriend;
			if( friend.name.Equals(name) )
			{
				_idx = i;
				break;
			}
		}	
		return _idx;
	}
	
}
