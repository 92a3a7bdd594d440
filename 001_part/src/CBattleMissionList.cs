/*
 * Keeps the battle mission catalogue and the player's daily selection from it. The constructor
 * builds one CBattleMission per Mission element of the XML/TodayMissionText resource. DecodeData
 * resets everything through Init, marks the server-chosen missions as today's, copies them into
 * _todayList and passes the trailing bytes to the shared CRewardBattleMission. Game code updates
 * progress through the eBattleMissionType accessors, CheckProgress completes missions whose
 * targets are met, ConvertToBufSendMissionClear packs the completed ones, and the two
 * DecodeMissionClear methods apply the replies. _todayList holds the same objects as _list, so a
 * change made through either is seen by both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class CBattleMissionList
{
	private ArrayList _list;
	/// <summary>
	/// Derived from the MissionType of the last Mission element, plus one; Init resets only the
	/// first _maxCount entries of _list.
	/// </summary>
	private int _maxCount;	
	private ArrayList _todayList;
	private CRewardBattleMission _reward;
	private bool _bShowComplete;
	
	public CBattleMissionList()
	{
		_list = new ArrayList();
		_reward = new CRewardBattleMission();
		_todayList = new ArrayList();

		TextAsset ta = (TextAsset)Resources.Load("XML/TodayMissionText", typeof(TextAsset)) as TextAsset;
		XmlTextReader reader = new XmlTextReader(new StringReader(ta.text));
		// The same text is parsed twice: the first reader only finds _maxCount, and the second
		// builds the missions.
		XmlTextReader reader2 = new XmlTextReader(new StringReader(ta.text));

		_list = new ArrayList();
		_maxCount = 0;

		int missionType = 0;

		// ReadStartElement consumes the root element's start tag, so the loop sees the Mission
		// children.
		reader.ReadStartElement();
		while (reader.Read())
		{
			if (reader.NodeType == XmlNodeType.Element && reader.Name == "Mission")
			{
				missionType = int.Parse(reader.GetAttribute("MissionType"));
			}
		}
		reader.Close();

		// For example, if the last Mission element has MissionType 9, _maxCount is 10, whatever
		// the number of elements.
		_maxCount = missionType + 1;

		reader2.ReadStartElement();

		// Slot order is KR 0, EN 1, FR 2, DE 3, JP 4, CN 5, TW 6; the same array object is
		// refilled and passed to Set for every mission.
		string[,] text = new string[7, 1];
		for( int j = 0; j < 7; j ++)
		{
			text [j, 0] = string.Empty;
		}

		while (reader2.Read())
		{
			if (reader2.NodeType == XmlNodeType.Element && reader2.Name == "Mission")
			{				
				CBattleMission data = new CBattleMission();

				text [1, 0] = reader2.GetAttribute( "Content_EN");
				text [0, 0] = reader2.GetAttribute( "Content_KR");
				text [2, 0] = reader2.GetAttribute( "Content_FR");
				text [3, 0] = reader2.GetAttribute( "Content_DE");
				text [4, 0] = reader2.GetAttribute( "Content_JP");
				text [5, 0] = reader2.GetAttribute( "Content_CN");
				text [6, 0] = reader2.GetAttribute( "Content_TW");

				data.Set((eBattleMissionType)int.Parse(reader2.GetAttribute("MissionType")), text, byte.Parse(reader2.GetAttribute("Progress")));
				// List position follows element order in the XML, and the accessors below index it
				// by (int)eBattleMissionType, so the file's k-th mission is the one reached by
				// type value k.
				_list.Add(data);
			}
		}
		reader2.Close();

		_bShowComplete = false;
	}

	public ArrayList list { get { return _list; } }
	public ArrayList todayList { get { return _todayList; } }
	public CRewardBattleMission reward { get { return _reward; } }
	
	public bool bShowComplete
	{
		get { return _bShowComplete; }
		set { _bShowComplete = value; }
	}	

	public void Init()
	{
		_reward.Init();

		// Assumes _list holds at least _maxCount missions; fewer would throw
		// ArgumentOutOfRangeException.
		for (int i = 0; i < _maxCount; i ++)
			((CBattleMission)_list[i]).Init();
		
		_todayList.Clear();
		_bShowComplete = false;
	}
	
	public void DecodeData(byte[] buff)
	{
		int count = 0;
		int id = 0;
		byte type = 0;

		// Init runs first, so a buffer rejected below still leaves the list reset with no today
		// missions.
		Init();

		// A non-zero first byte aborts decoding, and the reward part is not read then.
		if (buff[count] != 0)
			return;
		
		count ++;

		byte b = buff[count];	// 오늘의 미션 개수
		count ++;

		for (int i = 0; i < b; i ++)
		{
			// Each entry is 10 bytes: a 4-byte id, a 1-byte type, a 4-byte value for Set and a
			// 1-byte completion flag. A short tail stops the loop, and those bytes then go to the
			// reward decoder.
			if (count + 10 > buff.Length)
				break;

			id = CNetUtil.BytesToInt32(buff, count);
			count += 4;

			type = buff[count];	//	캐릭터 아이디
			count ++;

			// Type is 1-based, so type 1 selects _list[0]. An out-of-range type skips the entry's
			// remaining 5 bytes, which keeps the next entry aligned.
			if ((type - 1) < 0 || (type - 1) >= _list.Count) {
				count += 4;
				count ++;
				continue;
			}
			
			((CBattleMission)_list[type - 1]).Set(id, CNetUtil.BytesToInt32(buff, count), 0);
			count += 4;
			((CBattleMission)_list[type - 1]).SetTodayMission(true);
			((CBattleMission)_list[type - 1]).byComplete = buff[count];
			count ++;
			
			_todayList.Add(((CBattleMission)_list[type - 1]));
		}

		
		// Reward
		byte[] rewardBuff = new byte[buff.Length - count];
		// Everything after the last entry is copied out, so the reward decoder reads from offset
		// 0.
		for (int i = 0; i < rewardBuff.Length; i++)
		{
			rewardBuff.SetValue(buff[count], i);
			count++;
		}
		
		_reward.DecodeData(rewardBuff);
	}

	public byte[] ConvertToBufSendMissionClear()
	{
		int count = 0;
		int len = 0;
		
		// Only missions completed locally (byComplete 1) and not already settled by the server
		// (bServerMission) are sent.
		for (int i = 0; i < _todayList.Count; i++)
		{
			if (((CBattleMission)_todayList[i]).byComplete == 1 && !((CBattleMission)_todayList[i]).bServerMission) {
				len++;
			}
		}
		
		// Layout is one count byte, then 8 bytes per mission (id, progress); two missions give 1 +
		// 2*8 = 17 bytes.
		byte[] buff = new byte[len * 4 * 2+1];
		buff[count] = (byte)len;
		count ++;

		for (int i = 0; i < _todayList.Count; i++)
		{			
			if (((CBattleMission)_todayList[i]).byComplete == 1 && !((CBattleMission)_todayList[i]).bServerMission)
			{
				CNetUtil.Int32ToBytes(((CBattleMission)_todayList[i]).nID).CopyTo(buff, count);
				count += 4;
				CNetUtil.Int32ToBytes(((CBattleMission)_todayList[i]).GetProgress()).CopyTo(buff, count);
				count += 4;				
			}
		}
		
		return buff;
	}
	
	public void DecodeMissionClear(byte[] buff)
	{
		int count = 0;
		int len = 0;
		int missionID = 0;
		
		// Reply layout is a count byte, then per mission a 4-byte id and a 1-byte completion
		// value; every today mission with that id takes the value.
		len = buff[count];
		count ++;

		for (int j = 0; j < len; j ++)
		{
			missionID = CNetUtil.BytesToInt32(buff, count);
			count += 4;
			
			for (int i = 0; i < _todayList.Count; i++)
			{
				if (((CBattleMission)_todayList[i]).nID == missionID)
				{
					//완료과정에서 서버로 보낸 미션의 완료여부. 1일때만 서버에 보낸 미션임.
					((CBattleMission)_todayList[i]).byComplete = buff[count];
				}
			}
			// The completion byte is stepped over even when no today mission matched, keeping the
			// 5-byte stride.
			count ++;
		}
		
		// Next come a count byte and 9-byte reward records: a type byte (0 coin, otherwise
		// costume), a 4-byte reward and a 4-byte network money total. With several records, the
		// last record's values remain.
		len = buff[count];
		count ++;
		
		for (int i = 0; i < len; i ++)
		{
			// Reward
			if (buff[count] == 0)
			{
				_reward.type = eRewardType.Coin;
			}
			else
			{
				_reward.type = eRewardType.Costume;
			}

			count ++;

			_reward.missionReward = CNetUtil.BytesToInt32(buff, count);
			count += 4;
			
			SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32(buff, count);
			count += 4;
		}
	}

	// 미션 클리어한 아이템에 대한 보상 정보
	public void DecodeMissionClearFromServer(byte[] buff)
	{
		int count = 0;
		int len = 0;
		int missionID = 0;
		int progress = 0;

		// Each entry is 10 bytes: an order byte that is skipped, then the id, the progress and a
		// completion byte.
		len = buff[count];
		count ++;

		//미션완료
		for (int j = 0; j < len; j ++)
		{
			count ++; // 미션 순서 idx
			
			//미션ID
			missionID = CNetUtil.BytesToInt32(buff, count);
			count += 4;
			//progress
			progress = CNetUtil.BytesToInt32(buff, count);
			count += 4;
			
			for (int i = 0; i < _todayList.Count; i++)
			{
				// Setting bServerMission keeps these missions out of CheckProgress and
				// ConvertToBufSendMissionClear.
				if (((CBattleMission)_todayList[i]).nID.Equals(missionID))
				{
					((CBattleMission)_todayList[i]).SetProgress(progress);
					//완료과정에서 서버로 보낸 미션의 완료여부. 1일때만 서버에 보낸 미션임.
					((CBattleMission)_todayList[i]).byComplete = buff[count];
					((CBattleMission)_todayList[i]).bServerMission = true;
				}
			}
			count ++;
		}
	}

	/// <summary>
	/// False when _list is null or empty. Otherwise true only if no today mission has byComplete 0
	/// or 1, so any other value counts as done, and no today missions at all gives true.
	/// </summary>
	public bool isComplete
	{
		get
		{
			if (_list == null)
			{
				return false;
			}

			bool bComplete = true;

			//미션이 하나도 없을 경우
			if (_list.Count == 0)
			{
				return false;
			}
			
			for (int i = 0; i < _todayList.Count; i ++)
			{
				if (((CBattleMission)_todayList[i]).byComplete == 0 || 
				    ((CBattleMission)_todayList[i]).byComplete == 1)
				{
					bComplete = false;
				}
			}
			
			return bComplete;
		}
	}

	/// <summary>
	/// Counts today missions whose byComplete is still 0.
	/// </summary>
	public int remainMissionCount
	{
		get
		{
			int count = 0;

			if (_list == null || _todayList == null)
			{
				return 0;
			}

			for (int i = 0; i < _todayList.Count; i ++)
			{
				if (((CBattleMission)_todayList[i]).byComplete == 0)
				{
					count ++;
				}
			}
			
			return count;
		}
	}

	/// <summary>
	/// True if at least one today mission has byComplete 1.
	/// </summary>
	public bool isNewClearMission
	{
		get
		{
			if (_list == null)
			{
				return false;
			}
			
			bool bNew = false;
			
			//미션이 하나도 없을 경우
			if (_list.Count == 0)
			{
				return false;
			}
			
			for (int i = 0; i < _todayList.Count; i ++)
			{
				if (((CBattleMission)_todayList[i]).byComplete == 1)
				{
					bNew = true;
				}
			}
			
			return bNew;
		}
	}

	/// <summary>
	/// These accessors index _list by (int)type directly, unlike DecodeData's 1-based server type;
	/// an out-of-range value throws.
	/// </summary>
	public void SetParam2(eBattleMissionType type, int data)
	{
		((CBattleMission)_list[(int)type]).nParam2 = data;
	}
	
	public int GetParam2(eBattleMissionType type)
	{
		return ((CBattleMission)_list[(int)type]).nParam2;
	}

	public void SetProgress(eBattleMissionType type, int data)
	{
		((CBattleMission)_list[(int)type]).SetProgress(data);
	}

	public void AddProgress(eBattleMissionType type, int data)
	{
		((CBattleMission)_list[(int)type]).AddProgress(data);
	}

	public int GetProgress(eBattleMissionType type)
	{
		return ((CBattleMission)_list[(int)type]).GetProgress();
	}

	public void InitProgress(eBattleMissionType type)
	{
		((CBattleMission)_list[(int)type]).InitProgress();
	}


	/// <summary>
	/// Only open missions (byComplete 0) that the server has not settled are checked.
	/// </summary>
	public void CheckProgress()
	{
		CBattleMission tempMission = null;

		for (int i = 0; i < _todayList.Count; i++)	
		{
			tempMission = ((CBattleMission)_todayList[i]);

			MyDebugMsg.Log("tempMission >> id : " + tempMission.nID + 
			               ", param : " + tempMission.nParam1 +
			               ", progress : " + tempMission.GetProgress()+
			               " , complete : " + tempMission.byComplete);

			//서버 완료 과정에서 이미 완료 처리한 미션들은 체크 안함
			if (tempMission.byComplete == 0 && ! ((CBattleMission)_todayList[i]).bServerMission)
			{
				// The two equip types complete only when progress equals nParam1 exactly. Every
				// other type completes once progress reaches or passes it; for example, progress 5
				// against nParam1 3 completes.
				if (tempMission.eMissionType == eBattleMissionType.EquipSlotItem ||
				    tempMission.eMissionType == eBattleMissionType.EquipCostumeItemSet)
				{
					if (tempMission.GetProgress() == tempMission.nParam1)
					{
						tempMission.Complete();
					}
				}
				else
				{
					if (tempMission.GetProgress() >= tempMission.nParam1)
					{
						tempMission.Complete();
					}
				}
			}
		}
	}
}
