/*
 * Keeps the player's friend list as an ArrayList of CFriend, capped at 60 entries. On construction
 * and on Clear its first entry is the local player, built from SaveData.myInfo. Packet decoders
 * fill it: DecodeFriendList rebuilds it, DecodeUpdateFriendList refreshes stats and then sorts,
 * DecodeFriendInfo fills in one known friend's details, and DecodeAddFriend appends a new one.
 * Each decoder checks lengths through HasBytes before reading. Sort orders entries with whichever
 * of four IComparer classes SetComparer last chose, and each of those comparers puts nulls last.
 */
using UnityEngine; 
using System.Collections;

public class CFriendList
{
	//----------------------------------------------------------------
	//	맴버변수
	//----------------------------------------------------------------
	public ArrayList list;
	/// <summary>
	/// Every entry goes through Add, which inserts at position count, so count matches list.Count
	/// as long as only Add, RemoveAt and Clear change the list.
	/// </summary>
	public int count;
	
	/// <summary>
	/// The local player's own entry counts toward this cap, so at most 59 other friends fit.
	/// </summary>
	public static readonly int maxCount = 60;
	
	IComparer pointComparer;
	IComparer stateComparer;
	IComparer scoreComparer;
	IComparer weeklyscoreComparer;
	
	/// <summary>
	/// Selects the comparer Sort uses; it starts as Point.
	/// </summary>
	eComparerType _currentComparer;
	
	//----------------------------------------------------------------
	//	프로퍼티
	//----------------------------------------------------------------
	public eComparerType currentComparer { get { return _currentComparer; } }
	
	
	//----------------------------------------------------------------
	//	생성자
	//----------------------------------------------------------------
	public CFriendList()
	{
		list = new ArrayList();
		count = 0;
		
		pointComparer = new CFriendComparerPoint();
		stateComparer = new CFriendComparerState();
		scoreComparer = new CFriendComparerScore();
		weeklyscoreComparer = new CFriendComparerWeeklyScore();
		
		_currentComparer = eComparerType.Point;		
		
		//내 정보를 넣어준다.
		
		CFriend _myFriendInfo;
		
		// The entry gets its own new CCharacterInfo filled by CopyTo from the saved character,
		// rather than SaveData's object itself.
		CCharacterInfo _chr = new CCharacterInfo(null);
		SaveData.myInfo.character.CopyTo(_chr);
		
		// The own entry starts ONLINE and takes its nickname from SaveData.myInfo.szNickName,
		// whereas Clear uses Document.myNickName.
		_myFriendInfo = new CFriend(SaveData.myInfo.netGame.nSEQ, 
									(byte)SaveData.myInfo.szNickName.Length,													
									SaveData.myInfo.szNickName,
									SaveData.myInfo.shCountry,
									
									SaveData.myInfo.netGame.nPoint,
									SaveData.myInfo.netGame.nextGradePoint,
									SaveData.myInfo.netGame.nRanking,
									SaveData.myInfo.netGame.byGrade,
									SaveData.myInfo.netGame.nMatchWinCnt,
									SaveData.myInfo.netGame.nMatchLoseCnt,
									
									FriendState.ONLINE,
									
									SaveData.myInfo.singleGame.nServerRank,
									SaveData.myInfo.singleGame.nServerBestGameScore,
									SaveData.myInfo.singleGame.nServerBestComboCnt,
									SaveData.myInfo.singleGame.nServerBestLevel,
									SaveData.myInfo.singleGame.nServerWeeklyGameScore,
									_chr);
		
		Add(_myFriendInfo);
	}

	//----------------------------------------------------------------
	//	자료구조의 변경
	//----------------------------------------------------------------	
	public void Clear()
	{
		// Afterward the list holds only the local player's entry, at index 0.
		list.Clear();
		count = 0;
		
		CFriend _myFriendInfo;
		
		CCharacterInfo _chr = new CCharacterInfo(null);
		SaveData.myInfo.character.CopyTo(_chr);
				
		_myFriendInfo = new CFriend(SaveData.myInfo.netGame.nSEQ, 
									(byte)Document.myNickName.Length,
									Document.myNickName,//친구 명단에 name 정보가 없기 때문에..일단...
									SaveData.myInfo.shCountry,
									
									SaveData.myInfo.netGame.nPoint,
									SaveData.myInfo.netGame.nextGradePoint,
									SaveData.myInfo.netGame.nRanking,
									SaveData.myInfo.netGame.byGrade,
									SaveData.myInfo.netGame.nMatchWinCnt,
									SaveData.myInfo.netGame.nMatchLoseCnt,
									
									FriendState.ONLINE,
									
									SaveData.myInfo.singleGame.nServerRank,
									SaveData.myInfo.singleGame.nServerBestGameScore,
									SaveData.myInfo.singleGame.nServerBestComboCnt,
									SaveData.myInfo.singleGame.nServerBestLevel,
									SaveData.myInfo.singleGame.nServerWeeklyGameScore,
									_chr);
		
		Add(_myFriendInfo);
	}
	
	public void Add(CFriend friendInfo)
	{
		// Once 60 entries are held, further entries are dropped without notice; because count
		// equals the list length, Insert at count appends.
		if( count < maxCount )
		{
			list.Insert(count, friendInfo);
			count++;
		}		
	}

	public void RemoveAt(int index)
	{
		// An index at or past count is ignored.
		if( count > 0 && index < count )
		{
			list.RemoveAt(index);
			count--;
		}		
	}

	public CFriend GetByIndex(int index)
	{
		// Returns null for an index at or past count; the as cast also yields null for an entry
		// that is not a CFriend.
		if( count > 0 && index < count )
		{
			return list[index] as CFriend;		
		}
		
		return null;
	}
	
	public CFriend GetBySeq(int seq)
	{		
		if( count > 0 )
		{
			// Linear scan in which the first entry with a matching Seq wins; null means none
			// matched.
			for( int i = 0; i < count; i++ )
			{				
				if( (list[i] as CFriend).Seq == seq )
				{
					return list[i] as CFriend;
				}
			}			
			return null;
		}
		return null;
	}
	
	public bool IsMyFriend(int seq)
	{
		// Same scan as GetBySeq, but it only reports whether a match exists.
		for( int i = 0; i < count; i++ )
		{				
			if( (list[i] as CFriend).Seq == seq )
			{
				return true;
			}
		}			
		return false;
	}
	
	public void SetComparer(eComparerType type)
	{
		_currentComparer = type;
	}
		
	public void UpdateMyData()
	{
		// Refreshes the local player's entry in place from SaveData, finding it by Seq. This
		// requires that entry, added by the constructor and by Clear, to be in the list.
		CCharacterInfo _chr = new CCharacterInfo(null);
		SaveData.myInfo.character.CopyTo(_chr);
		
		CFriend _friend = GetBySeq(SaveData.myInfo.netGame.nSEQ);
		
		_friend.point = SaveData.myInfo.netGame.nPoint;
		_friend.nextGradePoint = SaveData.myInfo.netGame.nextGradePoint;
		_friend.battleRank = SaveData.myInfo.netGame.nRanking;
		_friend.grade = (int)SaveData.myInfo.netGame.byGrade;
		_friend.battleWin = SaveData.myInfo.netGame.nMatchWinCnt;
		_friend.battleLose = SaveData.myInfo.netGame.nMatchLoseCnt;
 
		_friend.singleRank = SaveData.myInfo.singleGame.nServerRank;
		_friend.singleScore = SaveData.myInfo.singleGame.nServerBestGameScore;
		_friend.singleCombo = SaveData.myInfo.singleGame.nServerBestComboCnt;
		_friend.singleLevel = SaveData.myInfo.singleGame.nServerBestLevel;
		_friend.singleWeeklyScore = SaveData.myInfo.singleGame.nServerWeeklyGameScore;
		_friend.charInfo = _chr;		
	}
	
	public void Sort()
	{
		// ArrayList.Sort is not stable, so entries with equal keys may end up in any order. The
		// local player's entry is sorted with the rest, so it need not stay at index 0.
		switch( _currentComparer )
		{
		case eComparerType.Point:
			list.Sort(pointComparer);
			break;
		case eComparerType.State:
			list.Sort(stateComparer);
			break;	
		case eComparerType.SingleScore:
			list.Sort(scoreComparer);
			break;					 
		case eComparerType.SingleWeeklyScore:
			list.Sort(weeklyscoreComparer);
			break;					 
		// eComparerType.Max, and any other value, leaves the order unchanged.
		default:
			break;
		}
	}

	//----------------------------------------------------------------
	//	패킷
	//----------------------------------------------------------------	
	//친구리스트 전체에 대한 패킷( F0, 01 )
	public void DecodeFriendList(byte[] buff)
	{
		// Layout is one count byte, then for each friend Seq (4), name length n (1), name (n),
		// country (2), point (4), single score (4), weekly score (4) and grade (1), so 5 + n + 15
		// bytes per friend.
		int offset = 0;
		
		// Clear runs first, so even a null or empty buffer leaves the list holding the local
		// player.
		Clear();
		if( !HasBytes(buff, offset, 1) )
		{
			return;
		}
		
		int _count = (int)buff[offset];
		offset++;		

		MyDebugMsg.Log("DecodeFriendList() !!");
		for( int i = 0; i < _count; ++i )
		{
			// Checks the 5-byte prefix to learn n, then the remaining n + 15 bytes; a short entry
			// ends decoding and keeps the friends already added. Example: n = 3 makes a 23-byte
			// entry.
			if( !HasBytes(buff, offset, 5) || !HasBytes(buff, offset + 5, buff[offset + 4] + 15) )
			{
				break;
			}
			CFriend friend = new CFriend();
			
			//시퀀스			
			friend.Seq = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;
			
			//닉넴
			friend.nickNameLen = buff[offset];
			offset++;
			friend.nickName = CNetUtil.BytesToString(buff, offset, friend.nickNameLen);
			offset += friend.nickNameLen;
			
			//국가
			friend.country = CNetUtil.BytesToInt16(buff, offset);
			offset += 2;			
			MyDebugMsg.Log( i + "-th country : " + friend.country );
			
			//점수
			friend.point = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			//스코어
			friend.singleScore = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			//위클리 스코어
			friend.singleWeeklyScore = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			friend.grade = (int)buff[offset];			
			offset++;	
					
			// Every decoded friend starts OFFLINE, and Add drops any beyond the 60-entry cap.
			friend.state = FriendState.OFFLINE;

			Add(friend);
		}			
	}

	//( F0, 02 )
	public void DecodeUpdateFriendList(byte[] buff)
	{
		// Layout is one count byte, then 18-byte records, each starting with a 4-byte Seq; the
		// whole record, Seq included, goes to CFriend.Update.
		if( !HasBytes(buff, 0, 1) )
		{
			return;
		}
		//점수, 랭킹, [캐릭터 ] 갱신
		  
		int offset = 0;
		
		int _count = (int)buff[offset];
		
		offset++;

		// Caps the count at the number of whole records present. Example: a 40-byte buffer
		// claiming 5 records gives (40 - 1) / 18 = 2.
		_count = Mathf.Min(_count, (buff.Length - offset) / 18);

		// This pass walks the whole list, using the field count rather than the packet's _count.
		// It refreshes the local entry from SaveData and sets it ONLINE, and sets every other
		// entry OFFLINE, all before the records are applied.
		for( int i = 0; i < count; ++i )
		{
			CFriend friend = GetByIndex(i);
			if( friend.Seq == SaveData.myInfo.netGame.nSEQ )
			{
				CCharacterInfo _chr = new CCharacterInfo(null);
				SaveData.myInfo.character.CopyTo(_chr);
				
				friend.state = FriendState.ONLINE;
				friend.point = SaveData.myInfo.netGame.nPoint;
				friend.nextGradePoint = SaveData.myInfo.netGame.nextGradePoint;
				friend.battleRank = SaveData.myInfo.netGame.nRanking;
				friend.grade = (int)SaveData.myInfo.netGame.byGrade;
				friend.battleWin = SaveData.myInfo.netGame.nMatchWinCnt;
				friend.battleLose = SaveData.myInfo.netGame.nMatchLoseCnt;

				friend.singleRank = SaveData.myInfo.singleGame.nServerRank;
				friend.singleScore = SaveData.myInfo.singleGame.nServerBestGameScore;
				friend.singleCombo = SaveData.myInfo.singleGame.nServerBestComboCnt;
				friend.singleLevel = SaveData.myInfo.singleGame.nServerBestLevel;
				friend.singleWeeklyScore = SaveData.myInfo.singleGame.nServerWeeklyGameScore;
				friend.charInfo = _chr;
			}
			else
			{
				friend.state = FriendState.OFFLINE;
			}
		}
		
		for( int i = 0; i < _count; ++i )
		{
			int _seq = CNetUtil.BytesToInt32( buff, offset );	
			
			CFriend friend = GetBySeq( _seq );
			
			if( friend == null )
			{
				// For an unknown Seq, the record's 18 bytes (4 + 4 + 4 + 4 + 1 + 1) are skipped so
				// that later records stay aligned.
				offset = offset + 4 + 4 + 4 + 4 + 1 + 1;
			}
			else
			{
				// Copies the full record, Seq included, into an 18-byte buffer for Update.
				byte[] _temp = new byte[18];
				_temp.Initialize();
				
				for(int j = 0; j < _temp.Length; ++j )
				{
					_temp[j] = buff[offset];
					offset++;
				}			
				friend.Update(_temp);				
			}
		}
		
		// Re-sorts with the current comparer once all records are applied.
		Sort();
	}
	
	//( F0, 04 )
	public byte DecodeFriendInfo(byte[] buff)
	{	
		// Returns the packet's result byte, or 1 when the buffer is null or empty. Only on 0 is an
		// existing friend overwritten, and the method still returns 0 when that friend is absent
		// or the packet is too short.
		int offset = 0;
		
		byte _result = 0x01;
		if( !HasBytes(buff, offset, 1) )
		{
			return _result;
		}
		_result = buff[0];	
		//nResult(0: success, 1: 유저 찾을 수 없음, 2: 유저는 있으나 오프라인, 3: DB 에러)
		if( buff[0] == 0x00 ) //Success
		{
			offset++;
			// The success body is Seq (4), name length n (1), name (n), then 39 fixed bytes
			// (country 2, eight 4-byte stats, grade 1, next grade point 4), plus the 3-byte header
			// of the item block.
			if( !HasBytes(buff, offset, 5) || !HasBytes(buff, offset + 5, buff[offset + 4] + 39 + 3) )
			{
				return _result;
			}
			// Only a friend already in the list is updated; an unknown Seq changes nothing.
			CFriend friend = GetBySeq( CNetUtil.BytesToInt32( buff, offset) );
			if( friend == null )
			{
				return _result;
			}
			
			offset += 4;
			
			//닉넴
			friend.nickNameLen = buff[offset];
			offset++;
			friend.nickName = CNetUtil.BytesToString(buff, offset, friend.nickNameLen);
			offset += friend.nickNameLen;
			
			//국가
			friend.country = CNetUtil.BytesToInt16(buff, offset);
			offset += 2;
		
			friend.point = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			//랭킹(대전)
			friend.battleRank = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			//승리
			friend.battleWin = CNetUtil.BytesToInt32( buff, offset );		
			offset += 4;	
			//패배
			friend.battleLose = CNetUtil.BytesToInt32( buff, offset );		
			offset += 4;	
			
			//점수(솔로)
			friend.singleScore = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			//랭킹(솔로)
			friend.singleRank = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			//콤보(솔로)
			friend.singleCombo = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			//레벨(솔로)
			friend.singleLevel = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			friend.grade = (int)buff[offset];			
			offset++;	

			friend.nextGradePoint = CNetUtil.BytesToInt32( buff, offset );			
			offset += 4;	
			
			// The item block is two bytes, a count byte k at offset + 2, then k * 2 bytes, for 3 +
			// 2k in total. Example: k = 2 makes a 7-byte block, copied whole into _temp for
			// DecodeItemInfo.
			if( !HasBytes(buff, offset, 3 + (int)buff[offset + 2]*2) )
			{
				return _result;
			}
			byte[] _temp = new byte[3+(int)buff[offset + 2]*2];
			int _i = 0;
			
			for(_i = 0; _i < 2; ++_i )
			{
				_temp.SetValue(buff[offset + _i], _i );			
			}

			offset += 2;			

			// _i is 2 after the loop, so the count byte lands in _temp[2]; with k = 0 the block is
			// just these three bytes.
			_temp.SetValue(buff[offset],_i);	
			
			// Copying starts at index 2 and reads from buff[offset + i - 2], so it covers the count
			// byte and the item bytes that follow.
			if(buff[offset] > 0)
			{
				for( _i = 2; _i < _temp.Length; ++_i )
				{
					_temp.SetValue(buff[offset + _i - 2],_i );				
				}
			}

			friend.charInfo.DecodeItemInfo(_temp);
			
			return _result;
		}	
		
		return _result;
	}
		
	//( F0, 06 )
	public void DecodeAddFriend(byte[] buff)
	{
		// Byte 0 is not read. From byte 1 come Seq (4), name length n (1), name (n), country (2),
		// point (4), battle rank (4), grade (1), wins (4) and losses (4), which is 19 fixed bytes
		// after the name. The item block follows, and its 3-byte header is included in the first
		// length check.
		int offset = 0;
		if( !HasBytes(buff, 1, 5) || !HasBytes(buff, 6, buff[5] + 19 + 3) )
		{
			return;
		}
		
		CFriend friend = new CFriend();
		
		offset++;		
		//시퀀스			
		friend.Seq = CNetUtil.BytesToInt32( buff, offset );			
		offset += 4;
		
		//닉넴
		friend.nickNameLen = buff[offset];
		offset++;
		friend.nickName = CNetUtil.BytesToString(buff, offset, friend.nickNameLen);
		offset += friend.nickNameLen;
		
		//국가
		friend.country = CNetUtil.BytesToInt16(buff, offset);
		offset += 2;			
		
		//점수
		friend.point = CNetUtil.BytesToInt32( buff, offset );			
		offset += 4;	
		
		//랭킹(대전)
		friend.battleRank = CNetUtil.BytesToInt32( buff, offset );			
		offset += 4;	
		
		//계급
		friend.grade = (int)buff[offset];			
		offset++;	
		
		//멀티전체 승리횟수
		friend.battleWin = CNetUtil.BytesToInt32( buff, offset );			
		offset += 4;	
		
		//멀티전체 패배횟수
		friend.battleLose = CNetUtil.BytesToInt32( buff, offset );			
		offset += 4;	
		
		//wear char
		if( !HasBytes(buff, offset, 3 + (int)buff[offset + 2]*2) )
		{
			return;
		}
		// The same item-block copy as in DecodeFriendInfo: 3 + 2k bytes, with the count byte k at
		// _temp[2].
		byte[] _temp = new byte[3+(int)buff[offset + 2]*2];
		int _i = 0;
		
		for(_i = 0; _i < 2; ++_i )
		{
			_temp.SetValue(buff[offset + _i], _i );			
		}

		offset += 2;			

		_temp.SetValue(buff[offset],_i);	
		
		if(buff[offset] > 0)
		{
			for( _i = 2; _i < _temp.Length; ++_i )
			{
				_temp.SetValue(buff[offset + _i - 2],_i );				
			}
		}
		
		friend.charInfo.DecodeItemInfo(_temp);
		
		// The friend is appended unsorted, and dropped if the list already holds 60 entries; its
		// state is not set here.
		Add(friend);
	}
	
	/// <summary>
	/// True when buff is non-null and the range from offset to offset + length lies inside it;
	/// comparing offset with Length - length avoids computing offset + length. Example: with Length
	/// 10 and offset 6, a length of 4 passes and a length of 5 fails.
	/// </summary>
	private static bool HasBytes(byte[] buff, int offset, int length)
	{
		return buff != null && offset >= 0 && length >= 0 && offset <= buff.Length - length;
	}
	
	public enum eComparerType
	{
		Point = 0,
		State,
		SingleScore,
		SingleWeeklyScore,
		Max
	}
}
	
	
	//정렬 method
	public class CFriendComparerPoint : IComparer 
	{
		#region IComparer 멤버

		public CFriendComparerPoint()
		{
		}
		
		/// <summary>
		/// Sorts descending by point, since a negative result puts o1 first. Nulls go after every
		/// CFriend, and two nulls compare equal. Example: points 500 and 300 give -1, so 500 comes
		/// first.
		/// </summary>
		public int Compare(object o1, object o2)
		{		
			//내림 차순, 큰숫자부터 작은숫자대로..
			int result = -1;
			
			CFriend friend1 =  o1 as CFriend;		
			CFriend friend2 = o2 as CFriend;
			
			if( friend1 == null  )
			{		
				if( friend2 == null )
					return 0;
				else
				{
					return 1;    // lh is null
				}
			}
			
			if (friend2 == null)
			{
				return -1;    // rh is null
			}		
			
			if(friend1.point > friend2.point)
			{
				result = -1;		
			}
			else if(friend1.point == friend2.point)
			{
				result = 0;			
			}
			else
			{
				result = 1;
			}
	
			
			return result;
		}

		#endregion
	}
	
	//--------------------------------------------------
	//------키 멀티 온라인/오프라인 순으로 정렬
	//--------------------------------------------------
	public class CFriendComparerState : IComparer 
	{
		#region IComparer 멤버

		public CFriendComparerState()
		{
		}
		
		public int Compare(object o1, object o2)
		{		
			int result = -1;
			
			CFriend friend1 =  o1 as CFriend;		
			CFriend friend2 = o2 as CFriend;
			
			if( friend1 == null  )
			{		
				if( friend2 == null )
					return 0;
				else
				{
					return 1;    // lh is null
				}
			}
			
			if (friend2 == null)
			{
				return -1;    // rh is null
			}
			
			// The order is ONLINE, then PLAYING, then OFFLINE; when o1 is in any other state, the
			// result stays at its initial -1.
			if (friend1.state == FriendState.ONLINE )
			{
				if(friend2.state == FriendState.ONLINE)
				{
					result = 0;
				}
				else
				{
					result = -1;			
				}
			}
			else if(friend1.state == FriendState.PLAYING)
			{
				if(friend2.state == FriendState.ONLINE)
				{
					result = 1;	
				}
				else if(friend2.state == FriendState.PLAYING)
				{
					result = 0;
				}
				else
				{
					result = -1;	
				}
			}
			else if(friend1.state == FriendState.OFFLINE)
			{
				if(friend2.state == FriendState.OFFLINE)
				{
					result = 0;
				}
				else
				{
					result = 1;			
				}
			}
			
			return result;
		}

		#endregion
	}
	
	public class CFriendComparerScore : IComparer 
	{
		#region IComparer 멤버

		public CFriendComparerScore()
		{
		}
		
		/// <summary>
		/// Uses the same null handling as the point comparer and sorts descending by singleScore.
		/// </summary>
		public int Compare(object o1, object o2)
		{		
			//내림 차순
			int result = -1;
			
			CFriend friend1 =  o1 as CFriend;		
			CFriend friend2 = o2 as CFriend;
			
			if( friend1 == null  )
			{		
				if( friend2 == null )
					return 0;
				else
				{
					return 1;    // lh is null
				}
			}
			
			if (friend2 == null)
			{
				return -1;    // rh is null
			}		
			
			if(friend1.singleScore > friend2.singleScore)
			{
				result = -1;		
			}
			else if(friend1.singleScore == friend2.singleScore)
			{
				result = 0;			
			}
			else
			{
				result = 1;
			}
	
			
			return result;
		}

		#endregion
	}
	public class CFriendComparerWeeklyScore : IComparer 
	{
		#region IComparer 멤버

		public CFriendComparerWeeklyScore()
		{
		}
		
		/// <summary>
		/// Sorts descending by singleWeeklyScore, with nulls last.
		/// </summary>
		public int Compare(object o1, object o2)
		{		
			//내림 차순
			int result = -1;
			
			CFriend friend1 =  o1 as CFriend;		
			CFriend friend2 = o2 as CFriend;
			
			if( friend1 == null  )
			{		
				if( friend2 == null )
					return 0;
				else
				{
					return 1;    // lh is null
				}
			}
			
			if (friend2 == null)
			{
				return -1;    // rh is null
			}		
			
			if(friend1.singleWeeklyScore > friend2.singleWeeklyScore)
			{
				result = -1;		
			}
			else if(friend1.singleWeeklyScore == friend2.singleWeeklyScore)
			{
				result = 0;			
			}
			else
			{
				result = 1;
			}
	
			
			return result;
		}

		#endregion
	}
