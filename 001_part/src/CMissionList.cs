/*
 * Loads the single-player mission chain from the XML/mission text resource into CMission objects
 * and per-language title and description tables. It then tracks the previous, current and next
 * mission indices and the score multiplier earned so far. Progress moves forward through
 * CheckMissionSuccess, which marks the current mission complete and saves, followed by
 * SetNextMission. SetCurrentMission and LoadingMissionData jump straight to a given point. The
 * multiplier is 1 at the start and otherwise the nScoreMultiple of the mission before the current
 * one.
 */
using UnityEngine; 
using System.Collections;
using System.Xml;

public class CMissionList
{
	//----------------------------------------------------------------
 	//	∏‚πˆ∫Øºˆ
 	//----------------------------------------------------------------
	ArrayList _list;
	int _maxCount;
	
	/// <summary>
	/// One row per language (0 KR, 1 EN, 2 FR, 3 DE, 4 JP, 5 CN, 6 TW) and one column per mission
	/// idx.
	/// </summary>
	string[,] _strTitle;		//πÆ¿⁄∑Œ πﬁ¥¬∞Õ¿∫ strPush∞° ¿˚«’.
	string[,] _strDescription;
	
	/// <summary>
	/// Positions in _list; _nNextMission is what GetNextMission reports once the current mission is
	/// complete.
	/// </summary>
	int _nPrevMission;
	int _nCurrentMission;
	int _nNextMission;	
	int _nScoreMultiple;
			
	//----------------------------------------------------------------
 	//	«¡∑–∆º
 	//----------------------------------------------------------------
	public ArrayList list { get { return _list; } }
	public int maxCount { get { return _maxCount; } }
	public string[,] strTitle { get { return _strTitle; } }
	public string[,] strDescription { get { return _strDescription; } }
	public int nPrevMission { get { return _nPrevMission; } }
	public int nCurrentMission { get { return _nCurrentMission; } }
	public int nNextMission { get { return _nNextMission; } }
	public int nScoreMultiple { get { return _nScoreMultiple; } }

	public CMissionList()
	{
		int _idx;
		TextAsset textAsset = (TextAsset)Resources.Load("XML/mission", typeof(TextAsset));					
		XmlTextReader _reader = new XmlTextReader(new System.IO.StringReader(textAsset.text));
		XmlTextReader _xtr = new XmlTextReader (new System.IO.StringReader (textAsset.text));
		// Null resolvers keep the readers from fetching external DTDs or entities.
		_reader.XmlResolver = null;
		_xtr.XmlResolver = null;

		
		_list = new ArrayList();
		_maxCount = 0;

		_idx = 0;
		// Consumes the root start tag so that the loop walks its children.
		_reader.ReadStartElement();
		while(_reader.Read())
		{
			if(_reader.NodeType == XmlNodeType.Element && _reader.Name == "TextInfo")
			{
				// Keeps the idx of the last TextInfo element read, so the file has to end with its
				// highest idx.
				_idx = int.Parse(_reader.GetAttribute("idx"));
			}			
		}
		_reader.Close();



		// Example: a final idx of 9 gives 10 columns.
		_maxCount = _idx+1;
		//	πÆ¿⁄∑Œ πﬁ¥¬∞Õ¿∫ strPush∞° ¿˚«’.
		_strTitle = new string[7, _maxCount];
		_strDescription = new string[7, _maxCount];
		
		for(int i=0; i<7; i++)
		{
			for(int j=0; j<_maxCount; j++)
			{
				// Pre-filled so that absent rows read as empty; GetAttribute returns null for a
				// missing attribute, and that null then replaces the empty string.
				_strTitle[i, j] = string.Empty;
				_strDescription[i, j] = string.Empty;
			}
		}
		
		_xtr.ReadStartElement();
		while(_xtr.Read())
		{
			if(_xtr.NodeType == XmlNodeType.Element && _xtr.Name == "TextInfo")
			{
				// Second pass over the same text; int.Parse throws if a numeric attribute is
				// missing or malformed.
				CMission mission = new CMission();
				_idx = int.Parse(_xtr.GetAttribute("idx"));
				
				mission.Set( _idx, 
							int.Parse(_xtr.GetAttribute("multiply")), 
							(eSingleMissionType)int.Parse(_xtr.GetAttribute("missionType")),
							int.Parse(_xtr.GetAttribute("parameter1")),
							int.Parse(_xtr.GetAttribute("parameter2"))							
							);
				
				
				// Missions are appended in file order, while lookups index _list by position, so
				// idx values have to run 0, 1, 2 and so on, in order, for position and idx to
				// agree.
				_list.Add( mission );
				
				_strTitle[1, _idx] = _xtr.GetAttribute("title_EN");
				_strDescription[1, _idx] = _xtr.GetAttribute("content_EN");

				_strTitle[0, _idx] = _xtr.GetAttribute("title_KR");
				_strDescription[0, _idx] = _xtr.GetAttribute("content_KR");

				_strTitle[2, _idx] = _xtr.GetAttribute("title_FR");
				_strDescription[2, _idx] = _xtr.GetAttribute("content_FR");

				_strTitle[3, _idx] = _xtr.GetAttribute("title_DE");
				_strDescription[3, _idx] = _xtr.GetAttribute("content_DE");

				_strTitle[4, _idx] = _xtr.GetAttribute("title_JP");
				_strDescription[4, _idx] = _xtr.GetAttribute("content_JP");
				
				_strTitle[5, _idx] = _xtr.GetAttribute("title_CN");
				_strDescription[5, _idx] = _xtr.GetAttribute("content_CN");

				_strTitle[6, _idx] = _xtr.GetAttribute("title_TW");
				_strDescription[6, _idx] = _xtr.GetAttribute("content_TW");
			}			
		}		
		_xtr.Close();
		
		
	
		
		_nScoreMultiple = 1;		
        _nPrevMission = 0;
		_nCurrentMission = 0;
		_nNextMission = _nCurrentMission + 1;
	}
	

	//----------------------------------------------------------------
 	//	∏ﬁº≠µÂ
 	//----------------------------------------------------------------	
	public void Init()
	{
		// Clears every completion flag and returns to the first mission with a multiplier of 1.
		for( int i = 0; i < _list.Count; ++i )
		{
			(_list[i] as CMission).bComplete = false;
		}
		
		_nScoreMultiple = 1;
		_nPrevMission = 0;
		_nCurrentMission = 0;
		_nNextMission = _nCurrentMission + 1;
	}
	
	public CMission GetMission(int index)
	{
		// The bound uses _maxCount rather than _list.Count, and the two agree only when the file's
		// idx values are contiguous from 0.
		if( index >= _maxCount || index < 0 )
		{
			return null;
		}
		
		return _list[index] as CMission;
	}	
	
	public CMission GetCurrentMission()
	{	
		return _list[_nCurrentMission] as CMission;
	}
	
	public bool CompareMissionType( eSingleMissionType type )
	{
		return type.Equals( (_list[_nCurrentMission] as CMission).eMissionType );					
	}
	
	public int GetMissionParam1()
	{
		return (_list[_nCurrentMission] as CMission).nParam1;
	}

	public int GetMissionParam2()
	{
		return (_list[_nCurrentMission] as CMission).nParam2;
	}
	
	public bool CheckMissionSuccess(eSingleMissionType type, int param1 = 0, int param2 = 0)
	{
		CMission _mission = _list[_nCurrentMission] as CMission;
		// Only a matching type on a current mission that is not yet complete can succeed; a
		// completed mission keeps returning false until SetNextMission advances.
		if( type.Equals( _mission.eMissionType ) && _mission.bComplete == false )
		{
			//Ω∫ƒ⁄æÓ¥¬ ≥—±‚∏È º∫∞¯
			if(type == eSingleMissionType.ReachScore )
			{
				// ReachScore succeeds once param1 meets or exceeds nParam1. Example: with a target
				// of 5000, a score of 5200 completes it.
				if( param1 >= _mission.nParam1 )
				{
					_mission.Complete();
					//¿˙¿Â.
					SaveData.SaveFile( Document.currentHubUID.ToString() );
					return true;
				}
				else
				{
					return false;//«ÿ¥Á π÷¿Ã π´º“∏Ì -  ±‚¥Ÿ∏Æ¡ˆ∏∏.
				}
				
			}
			
			//∫Ø»Ø≈∞¿« ∞ÊøÏ Ω«∆– π÷¿”.
			if( param1 == _mission.nParam1 && param2 == _mission.nParam2 )//πÒ±≥
			{
				// Other types need both parameters to match exactly. Completion is saved at once
				// under the current hub UID.
				_mission.Complete();
				//¿˙¿Â.
				SaveData.SaveFile( Document.currentHubUID.ToString() );
				return true;
			}
			else
			{
				return false;//«ÿ¥Á π÷¿Ã π´º“∏Ì -  ±‚¥Ÿ∏Æ¡ˆ∏∏.
			}			
		}
		
		return false;
	}
	
	public int GetNextMission()
	{
		// Reports where SetNextMission would move, without changing anything.
		CMission _mission = _list[_nCurrentMission] as CMission;
		if( _mission.bComplete == true )
		{
			return _nNextMission;
		}
				
		return _nCurrentMission;
	}
	
	public bool SetNextMission()
	{
		// Advances only from a completed mission, taking that mission's multiplier first. At the
		// end the indices clamp: with 10 missions and current at 9, current and next stay at 9
		// while prev becomes 9.
		CMission _mission = _list[_nCurrentMission] as CMission;
		if( _mission.bComplete == true )
		{
			//º≥¡§¿ª ¡¶¥Î∑Œ « ø‰ ∫Ø¬˜¡°¿∫ æ¯¿Ω ¿Ã ¡§∫∏∏∏ ¿˙¿Â
			_nScoreMultiple = _mission.nScoreMultiple;
			
			//¿Ã¿¸ ∏ÿ√„
	        _nPrevMission = _nCurrentMission;	
			//«ˆ¿Á ∏ÿ√„
			_nCurrentMission = Mathf.Min(_nCurrentMission+1, maxCount-1); 
			//¥Ÿ¿Ω ∏ÿ√„
			_nNextMission = Mathf.Min(_nCurrentMission+1, maxCount-1);
			
			return true;	
		}		
		return false;
	
	}
	
	public void SetCurrentMission(int index)
	{
		// Only moves forward; an index at or below the current one is ignored.
		if( index <= nCurrentMission )
		{
			return;	
		}
		
		// Marks every mission before index as complete and the rest as incomplete. Example: index
		// 3 completes missions 0 to 2, sets prev to 2 and takes mission 2's multiplier.
		for( int i = 0; i < _list.Count; ++i )
		{
			if( i < index )
			{
				(_list[i] as CMission).bComplete = true;	
			}
			else
			{
				(_list[i] as CMission).bComplete = false;
			}
		}
		//«ˆ¿Á ∏ÿ√„
		_nCurrentMission = Mathf.Min(index, maxCount-1);												
		_nPrevMission = Mathf.Max(0, _nCurrentMission-1);  		
		//¥Ÿ¿Ω ∏ÿ√„
		_nNextMission = Mathf.Min(_nCurrentMission+1, maxCount-1);
			
		//∞ËªÍ
		if( _nCurrentMission <= 0 )
		{
			_nScoreMultiple = 1;	
		}
		else
		{
			_nScoreMultiple = (_list[_nPrevMission] as CMission).nScoreMultiple;
		} 
	}
	
	//------------------------------- pure
	public void LoadingMissionData(int savedIndex, bool bComplete)
	{		
		// Missions after savedIndex keep their existing flags, so calling Init beforehand gives a
		// clean start. The loop runs to _maxCount and indexes _list by position.
		for( int i = 0; i < _maxCount; ++i )
		{
			if(i < savedIndex)
			{
				(_list[i] as CMission).Complete();
			}
			else if(i == savedIndex)
			{
				if( bComplete )
				{
					(_list[i] as CMission).Complete();
					
					// Clamped as in SetNextMission: a finished last mission stays current.
					_nCurrentMission = Mathf.Min(savedIndex + 1, maxCount-1);
					_nPrevMission = savedIndex;
					_nNextMission = Mathf.Min(_nCurrentMission + 1, maxCount-1);					
					_nScoreMultiple = (_list[i] as CMission).nScoreMultiple;
				}
				else
				{
					// A saved mission that is incomplete stays current, and its multiplier comes
					// from the mission before it, or is 1 at the start. Example: savedIndex 4
					// gives prev 3 and mission 3's multiplier.
					_nCurrentMission = savedIndex;
					_nPrevMission = Mathf.Max(0, savedIndex - 1);
					_nNextMission = _nCurrentMission + 1;					
					
					if( _nCurrentMission == 0)
					{
						_nScoreMultiple = 1;
					}
					else
					{
						_nScoreMultiple = (_list[_nPrevMission] as CMission).nScoreMultiple;
					}
				}
			}
		}
	}
}
