/*
 * Holds a player's profile together with the single-game scores behind the local high-score table.
 * CSingleGameRecordData is one dated score and level entry. CSingleGameRecord keeps current,
 * local-best, server-best and weekly counters, each clamped by its setter. It packs a run into a
 * 24-byte buffer and keeps a sorted local table, capped at ten entries, ordered by
 * LocalSavedataComparer. CPlayerInfo owns one instance each of the single, net, character and
 * mission records, and its Init resets them in place.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;


/// <summary>
/// One row of the local high-score table; LocalSavedataComparer orders rows by score, then level,
/// then year, month and day.
/// </summary>
public class CSingleGameRecordData
{
	public int year;
	public int month;
	public int day;
	public int score;
	public int level;

	/// <summary>
	/// Stamps the entry with the device's local date from System.DateTime.Today, so a new run sorts
	/// after an older run with the same score and level.
	/// </summary>
	public CSingleGameRecordData (int _score, int _level) 
	{
		year	= System.DateTime.Today.Year;
		month 	= System.DateTime.Today.Month;
		day		= System.DateTime.Today.Day;
		score 	= _score;
		level	= _level;
	}

	/// <summary>
	/// Builds an entry with an explicit date; no field here is range-checked, unlike the
	/// CSingleGameRecord setters.
	/// </summary>
	public CSingleGameRecordData (int _score, int _level, int _year, int _month, int _day) 
	{
		year	= _year;
		month	= _month;
		day		= _day;
		score	= _score;
		level	= _level;
	}
};
 
public class CSingleGameRecord 
{
	private int				_nCurrentMission;
	private int				_nCurrentGameScore;
	private int				_nCurrentGameLevel;
	private int				_nCurrentGameComboCnt;

	private int				_nLocalBestGameScore;
	private int				_nLocalBestLevel;
	private int				_nLocalBestComboCnt;

	private int				_nServerBestGameScore;
	private int				_nServerBestLevel;
	private int				_nServerBestComboCnt;


	/// <summary>
	/// Nothing in this class copies the best values into these fields, so they change only through
	/// their setters or Init.
	/// </summary>
	private int				_nServerBestGameScoreOld;
	private int				_nServerBestLevelOld;
	private int				_nServerBestComboCntOld;

	private int				_nServerRank;

	private int				_nServerWeeklyGameScore;
	private int				_nServerWeeklyLevel;
	private int				_nServerWeeklyComboCnt;

	/// <summary>
	/// Each weekly setter writes its previous value here before storing the new one. Example: the
	/// weekly score is 500 and is then set to 800, so this becomes 500. Setting the same value
	/// twice leaves Old equal to the current value.
	/// </summary>
	public int				nServerWeeklyGameScoreOld;
	public int				nServerWeeklyLevelOld;
	public int				nServerWeeklyComboCntOld;
	
	private System.Collections.ArrayList _LocalSaveData;
	private System.Collections.IComparer _LocalSavedataComparer;
	
	/// <summary>
	/// Upper bound on _LocalSaveData; InsertLocalData trims the list back to this count after each
	/// insert.
	/// </summary>
	public readonly int 	nMaxLocalSaveDataCount = 10;

	public CSingleGameRecord ()
	{
		_LocalSaveData = new System.Collections.ArrayList();
		_LocalSavedataComparer = new LocalSavedataComparer();
		Init();
	}

	public System.Collections.ArrayList LocalSaveData
	{
		get
		{
			return _LocalSaveData;
		}
	}

	/// <summary>
	/// The level bests start at 1, while the current and weekly levels start at 0. The local table
	/// is emptied too, so calling Init wipes saved history held in memory.
	/// </summary>
	public void Init ()
	{
				
		_nCurrentMission		= 0;

		_nCurrentGameScore		= 0;
		_nCurrentGameLevel		= 0;
		_nCurrentGameComboCnt	= 0;

		_nLocalBestGameScore	= 0;
		_nLocalBestLevel		= 1;
		_nLocalBestComboCnt		= 0;

		_nServerBestGameScore	= 0;
		_nServerBestLevel		= 1;
		_nServerBestComboCnt	= 0;
		
		_nServerBestGameScoreOld= 0;
		_nServerBestLevelOld	= 1;
		_nServerBestComboCntOld	= 0;

		_nServerRank			= 0;

		_nServerWeeklyGameScore	= 0;
		_nServerWeeklyLevel		= 0;
		_nServerWeeklyComboCnt	= 0;

		nServerWeeklyGameScoreOld =	0;
		nServerWeeklyLevelOld	  = 0;
		nServerWeeklyComboCntOld  = 0;
		
		if(_LocalSaveData.Count > 0)
		{
			_LocalSaveData.Clear();
		}
	}

	public int nCurrentMission
	{
		get
		{
			return _nCurrentMission;
		}
		set
		{
			// Only negatives are clamped; the mission index has no upper bound.
			if( value <0) _nCurrentMission = 0;
			else  _nCurrentMission = value;
		}
	}

	public int nCurrentGameScore
	{
		get
		{
			return _nCurrentGameScore;
		}
		set
		{
			// Scores are kept within 0..99999999. For example, 123456789 is stored as 99999999 and
			// -5 as 0. The same range applies to every score property below.
			if( value <0) _nCurrentGameScore = 0;
			else if( 99999999 < value) _nCurrentGameScore = 99999999;
			else  _nCurrentGameScore = value;
		}
	}

	public int nCurrentGameLevel
	{
		get
		{
			return _nCurrentGameLevel;
		}
		set
		{
			// Levels are kept within 0..999 here and in every level property below.
			if( value <0) _nCurrentGameLevel = 0;
			else if( 999 < value) _nCurrentGameLevel = 999;
			else  _nCurrentGameLevel = value;
		}
	}

	public int nCurrentGameComboCnt
	{
		get
		{
			return _nCurrentGameComboCnt;
		}
		set
		{
			// Combo counts are kept within 0..100 here and in every combo property below.
			if( value <0) _nCurrentGameComboCnt = 0;
			else if( 100 < value) _nCurrentGameComboCnt = 100;
			else  _nCurrentGameComboCnt = value;
		}
	}

	public int nLocalBestGameScore
	{
		get
		{
			return _nLocalBestGameScore;
		}
		set
		{
			if( value <0) _nLocalBestGameScore = 0;
			else if( 99999999 < value) _nLocalBestGameScore = 99999999;
			else  _nLocalBestGameScore = value;
		}
	}

	public int nLocalBestLevel
	{
		get
		{
			return _nLocalBestLevel;
		}
		set
		{
			if( value <0) _nLocalBestLevel = 0;
			else if( 999 < value) _nLocalBestLevel = 999;
			else  _nLocalBestLevel = value;
		}
	}

	public int nLocalBestComboCnt
	{
		get
		{
			return _nLocalBestComboCnt;
		}
		set
		{
			if( value <0) _nLocalBestComboCnt = 0;
			else if( 100 < value) _nLocalBestComboCnt = 100;
			else  _nLocalBestComboCnt = value;
		}
	}

	public int nServerBestGameScore
	{
		get
		{
			return _nServerBestGameScore;
		}
		set
		{
			if( value <0) _nServerBestGameScore = 0;
			else if( 99999999 < value) _nServerBestGameScore = 99999999;
			else  _nServerBestGameScore = value;
		}
	}

	public int nServerBestLevel
	{
		get
		{
			return _nServerBestLevel;
		}
		set
		{
			if( value <0) _nServerBestLevel = 0;
			else if( 999 < value) _nServerBestLevel = 999;
			else  _nServerBestLevel = value;
		}
	}

	public int nServerBestComboCnt
	{
		get
		{
			return _nServerBestComboCnt;
		}
		set
		{
			if( value <0) _nServerBestComboCnt = 0;
			else if( 100 < value) _nServerBestComboCnt = 100;
			else  _nServerBestComboCnt = value;
		}
	}

	public int nServerBestGameScoreOld
	{
		get
		{
			return _nServerBestGameScoreOld;
		}
		set
		{
			if( value <0) _nServerBestGameScoreOld = 0;
			else if( 99999999 < value) _nServerBestGameScoreOld = 99999999;
			else  _nServerBestGameScoreOld = value;
		}
	}

	public int nServerBestLevelOld
	{
		get
		{
			return _nServerBestLevelOld;
		}
		set
		{
			if( value <0) _nServerBestLevelOld = 0;
			else if( 999 < value) _nServerBestLevelOld = 999;
			else  _nServerBestLevelOld = value;
		}
	}

	public int nServerBestComboCntOld
	{
		get
		{
			return _nServerBestComboCntOld;
		}
		set
		{
			if( value <0) _nServerBestComboCntOld = 0;
			else if( 100 < value) _nServerBestComboCntOld = 100;
			else  _nServerBestComboCntOld = value;
		}
	}

	public int nServerRank
	{
		get
		{
			return _nServerRank;
		}
		// Rank is floored at 0 with no upper bound.
		set
		{
			if( value <0) _nServerRank = 0;
			else _nServerRank = value;
		}
	}


	public int nServerWeeklyGameScore
	{
		get
		{
			return _nServerWeeklyGameScore;
		}
		set
		{
			// The old value is captured before clamping, so Old holds the last stored value,
			// already clamped, rather than the raw input.
			nServerWeeklyGameScoreOld = _nServerWeeklyGameScore;
			
			if( value <0) _nServerWeeklyGameScore = 0;
			else if( 99999999 < value) _nServerWeeklyGameScore = 99999999;
			else  _nServerWeeklyGameScore = value;
		}
	}

	public int nServerWeeklyLevel
	{
		get
		{
			return _nServerWeeklyLevel;
		}
		set
		{
			nServerWeeklyLevelOld = _nServerWeeklyLevel;
			
			if( value <0) _nServerWeeklyLevel = 0;
			else if ( 999 < value) _nServerWeeklyLevel = 999;
			else  _nServerWeeklyLevel = value;
		}
	}

	public int nServerWeeklyComboCnt
	{
		get
		{
			return _nServerWeeklyComboCnt;
		}
		set
		{
			nServerWeeklyComboCntOld = _nServerWeeklyComboCnt;
			
			if( value <0) _nServerWeeklyComboCnt = 0;
			else if ( 100 < value) _nServerWeeklyComboCnt = 100;
			else _nServerWeeklyComboCnt = value;
		}
	}

	/// <summary>
	/// Six 4-byte integers are packed in this order: mission, current score, current level, current
	/// combo, fever count, play time. Offsets run 0, 4, 8, 12, 16 and 20, giving 24 bytes. Byte
	/// order is whatever CNetUtil.Int32ToBytes produces. The mission value comes from the argument,
	/// not from nCurrentMission.
	/// </summary>
	public byte[] ConvertToBuffSingleRecord(int currentMission,int fevermodeCnt,int playTime)
	{
		byte[] ret;
		int offset = 0;

		ret = new byte[4 * 6];
		CNetUtil.Int32ToBytes(currentMission).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nCurrentGameScore).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nCurrentGameLevel).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nCurrentGameComboCnt).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(fevermodeCnt).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(playTime).CopyTo(ret,offset);
		offset += 4;

		return ret;
	}

	/// <summary>
	/// Uses the same 24-byte layout as ConvertToBuffSingleRecord, but fills slots 2 to 4 with the
	/// local best score, level and combo.
	/// </summary>
	public byte[] ConvertToBuffSingleRecordLocal(int currentMission,int fevermodeCnt,int playTime)
	{
		byte[] ret;
		int offset = 0;

		ret = new byte[4 * 6];
		CNetUtil.Int32ToBytes(currentMission).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nLocalBestGameScore).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nLocalBestLevel).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(nLocalBestComboCnt).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(fevermodeCnt).CopyTo(ret,offset);
		offset += 4;
		CNetUtil.Int32ToBytes(playTime).CopyTo(ret,offset);
		offset += 4;

		return ret;
	}

	public void ClearLocalData()
	{
		_LocalSaveData.Clear();
	}

	/// <summary>
	/// Adds the entry, sorts the whole list best-first, then drops the last row if the count
	/// exceeds nMaxLocalSaveDataCount. Example: with ten rows present, an eleventh that ranks below
	/// all of them is appended and removed at once, so the table is unchanged. At most one row is
	/// removed per call, so the cap holds only if the list is filled through this method.
	/// </summary>
	public void InsertLocalData (CSingleGameRecordData data)
	{
		_LocalSaveData.Add(data);
		_LocalSaveData.Sort(_LocalSavedataComparer);
		
		if( _LocalSaveData.Count > nMaxLocalSaveDataCount)
		{
			_LocalSaveData.RemoveAt(_LocalSaveData.Count - 1);
		}
	}

	/// <summary>
	/// Wraps the score and level in an entry stamped with today's date and inserts it through the
	/// overload above.
	/// </summary>
	public void InsertLocalData (int gameScore, int level)
	{
		CSingleGameRecordData data = new CSingleGameRecordData (gameScore, level);
		InsertLocalData (data);
	}
}

/// <summary>
/// Sorts CSingleGameRecordData rows in descending order: higher score first, then higher level,
/// then the later date.
/// </summary>
public class LocalSavedataComparer : System.Collections.IComparer
{
	
	public LocalSavedataComparer ()
	{
	}
  
	public int Compare (object o1, object o2)
	{
		CSingleGameRecordData pSavedataPlayerInfo1 = o1 as CSingleGameRecordData;
		CSingleGameRecordData pSavedataPlayerInfo2 = o2 as CSingleGameRecordData;
    
		// Objects that are null or not CSingleGameRecordData sort after real entries, and two such
		// objects compare equal.
		if (null == pSavedataPlayerInfo1)
		{
			if (null == pSavedataPlayerInfo2)
			{
        		return 0;
			}
        
			return 1;
		}
    
		if (null == pSavedataPlayerInfo2)
		{
			return -1;
		}
		// Returning -1 when the first row is greater gives a descending order. Each tie on score
		// falls through to level, then year, month and day. Only rows that match on all five
		// fields return 0.
		if (pSavedataPlayerInfo1.score > pSavedataPlayerInfo2.score)
		{
			return -1;
		}
		else if (pSavedataPlayerInfo1.score == pSavedataPlayerInfo2.score)
		{
			if (pSavedataPlayerInfo1.level > pSavedataPlayerInfo2.level)
			{
				return -1;
			}
			else if (pSavedataPlayerInfo1.level == pSavedataPlayerInfo2.level)
			{
				if (pSavedataPlayerInfo1.year > pSavedataPlayerInfo2.year)
				{
					return -1;
				}
				else if (pSavedataPlayerInfo1.year == pSavedataPlayerInfo2.year)
				{
					if (pSavedataPlayerInfo1.month > pSavedataPlayerInfo2.month)
					{
						return -1;
					}
					else if (pSavedataPlayerInfo1.month == pSavedataPlayerInfo2.month)
					{
						if (pSavedataPlayerInfo1.day > pSavedataPlayerInfo2.day)
						{
							return -1;
						}
						else if (pSavedataPlayerInfo1.day == pSavedataPlayerInfo2.day)
						{
							return 0;
						}
						else 
						{
							return 1;
						}
					}
					else 
					{
						return 1;
					}
				}
				else 
				{
					return 1;
				}
			}
			else 
			{
				return 1;
			}
		}
		else 
		{
			return 1;
		}
  }
}

/// <summary>
/// Aggregates one player's identity, money and the record objects it owns; the record getters
/// expose these same instances without copying.
/// </summary>
public class CPlayerInfo
{
	private string					_szNickname;
	private long					_nHubUID;
	private CSingleGameRecord 		_singleGame;
	private CNetGameRecord			_netGame;
	private int						_nNetworkMoney;
	private int						_nCurrentGetNetworkMoney;
	private CCharacterInfo			_character;
	private CMissionList			_singleMission;
	private	short					_shCountry;
	private eLanguageType			_eLanguage;
	
	/// <summary>
	/// _nNetworkMoney and _eLanguage keep their type defaults here. The character is built with a
	/// null argument.
	/// </summary>
	public CPlayerInfo ()
	{
		_nCurrentGetNetworkMoney	= 0;
		_szNickname					= string.Empty;
		_nHubUID					= 0;
		_shCountry					= 0;
		_singleGame					= new CSingleGameRecord();
		_netGame					= new CNetGameRecord();
		_character					= new CCharacterInfo(null);
		_singleMission				= new CMissionList();
	}

	/// <summary>
	/// Resets the existing sub-records instead of creating new ones, so references taken earlier
	/// through the getters stay attached to this player. _eLanguage is not reset.
	/// </summary>
	public void Init()
	{
		_nCurrentGetNetworkMoney	= 0;
		_szNickname					= string.Empty;
		_singleGame.Init();
		_netGame.Init();
		_character.Init();
		_nNetworkMoney				= 0;
		_nHubUID					= 0;
		_shCountry					= 0;
		_singleMission.Init();
	}

	public string szNickName
	{
		get
		{
			return _szNickname;
		}
		set
		{
			_szNickname = value;
		}
	}

	public long nHubUID
	{
		get
		{
			return _nHubUID;
		}
		set
		{
			_nHubUID = value;
		}
	}
	
	public short shCountry
	{
		get
		{
			return _shCountry;
		}
		set
		{
			_shCountry = value;
		}
	}	
	
	public eLanguageType eLanguage
	{
		get
		{
			return _eLanguage;
		}
		set
		{
			_eLanguage = value;
		}
	}	
	
	public CSingleGameRecord singleGame
	{
		get
		{
			return _singleGame;
		}
	}

	public CNetGameRecord netGame
	{
		get
		{
			return _netGame;
		}
	}

	public CCharacterInfo character
	{
		get
		{
			return _character;
		}
	}

	public int nNetworkMoney
	{
		get
		{
			return _nNetworkMoney;
		}
		set
		{
			// Money is floored at 0 with no upper cap; nCurrentGetNetworkMoney below follows the
			// same rule.
			if (0 > value)
				_nNetworkMoney = 0;
			else
				_nNetworkMoney = value;
		}
	}

	public int nCurrentGetNetworkMoney
	{
		get
		{
			return _nCurrentGetNetworkMoney;
		}
		set
		{
			if (0 > value)
				_nCurrentGetNetworkMoney = 0;
			else
				_nCurrentGetNetworkMoney = value;
		}
	}

	public CMissionList singleMission
	{
		get
		{
			return _singleMission;
		}
	}
}
